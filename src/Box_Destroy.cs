using UnityEngine;

public class Box_Destroy : MonoBehaviour{

    /// <summary>
    /// This box survives. Any "Box"-tagged object that hits it is destroyed, whichever one moved.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision) { // if another box collides to box that is in normal position
        if (collision.gameObject.tag == "Box") // and the type of box is it
        {
            Destroy(collision.gameObject); // then another box should be destroyed!
        }
    }
}
