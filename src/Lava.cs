/*
 * Works like the bottom hazard but drains 1.5 health per physics step from a soldier touching it.
 */
using UnityEngine;

public class Lava : MonoBehaviour{
    
    private Soldier Soldier_Bot, Soldier_Player;

    // Start is called before the first frame update
    void Start(){
        Soldier_Bot = GameObject.Find("Soldier_Bot").gameObject.GetComponent<Soldier>();
        Soldier_Player = GameObject.Find("Soldier_Player").gameObject.GetComponent<Soldier>();
    }

    /// <summary>
    /// This runs every step the contact lasts, so the damage keeps adding up until the soldier
    /// leaves.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision) {
        if (collision.gameObject.name == "Soldier_Player"){
            Soldier_Player.Health -= 1.5f;
        }
        if(collision.gameObject.name == "Soldier_Bot") {
            Soldier_Bot.Health -= 1.5f;
        }
    }

}
