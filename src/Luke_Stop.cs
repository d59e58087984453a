/*
 * Reports player contact to Luke through the back flag. It turns off its own collider until Luke
 * re-enables it.
 */
using UnityEngine;

public class Luke_Stop : MonoBehaviour{
    public bool back = false;
    private BoxCollider2D Collider;

    void Start(){
        Collider = GetComponent<BoxCollider2D>();
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.tag == "Player") {
            back = true;
            Collider.enabled = false;
        }
    }
}
