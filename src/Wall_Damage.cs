/*
 * Takes 30 health from a soldier each time contact with this wall begins, but only if that
 * soldier's On_Ground is true at that moment.
 */
using UnityEngine;

public class Wall_Damage : MonoBehaviour
{
    

    private Soldier Soldier_Bot;
    private Soldier Soldier_Player;
    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find sees only active objects, so both soldiers must exist under these names
        // when this starts.
        Soldier_Bot = GameObject.Find("Soldier_Bot").gameObject.GetComponent<Soldier>();
        Soldier_Player = GameObject.Find("Soldier_Player").gameObject.GetComponent<Soldier>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // On_Ground is read from the collided object's component, while the damage goes to the
        // component cached at Start.
        if (collision.gameObject.name == "Soldier_Player" && collision.gameObject.GetComponent<Soldier>().On_Ground == true)
        {
            Soldier_Player.Health = Soldier_Player.Health - 30f;
        }
        if (collision.gameObject.name == "Soldier_Bot" && collision.gameObject.GetComponent<Soldier>().On_Ground == true)
        {
            Soldier_Bot.Health = Soldier_Bot.Health - 30f;
        }
    }
}
