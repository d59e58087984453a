/*
 * Drains health from either soldier while it stays in contact with this object, at 0.2 per physics
 * step. Both Soldier components are found by object name once, in Start.
 */
using UnityEngine;

public class Bottom : MonoBehaviour{

    private Soldier Soldier_Bot, Soldier_Player;

    // Start is called before the first frame update
    void Start(){
        Soldier_Bot = GameObject.Find("Soldier_Bot").gameObject.GetComponent<Soldier>();
        Soldier_Player = GameObject.Find("Soldier_Player").gameObject.GetComponent<Soldier>();
    }

    /// <summary>
    /// This callback runs on every physics step the contact lasts, so the damage scales with how
    /// long the soldier stays and with the fixed timestep.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision) {
        if (collision.gameObject.name == "Soldier_Player"){
            Soldier_Player.Health -= 0.2f;
        }
        if(collision.gameObject.name == "Soldier_Bot") {
            Soldier_Bot.Health -= 0.2f;
        }
    }

}
