/*
 * Gives each box a single rightward impulse of 3 on its first contact. Its Status flag blocks
 * later pushes.
 */
using UnityEngine;

public class Move_Box : MonoBehaviour{
    
    private void OnCollisionEnter2D(Collision2D collision) {
        if (!collision.gameObject.GetComponent<Box>().Status) {
            collision.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(3, 0), ForceMode2D.Impulse);
            collision.gameObject.GetComponent<Box>().Status = true;
        }
    }
}
