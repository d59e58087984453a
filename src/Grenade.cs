/*
 * After 2 seconds of FixedUpdate time it explodes once. The blast pushes each Player-tagged
 * collider that has a Rigidbody2D within radius 4 away from the grenade and takes 75 Health from
 * its Soldier.
 */
using UnityEngine;

public class Grenade : MonoBehaviour
{
    float Timer = 0;

    bool status = true;

    void FixedUpdate()
    {
        if (status)
        {
            Timer += Time.deltaTime;
        }
        if (Timer >= 2 && status)
        {
            status = false;
            Explode();
        }
    }
    void Explode()
    {
        Collider2D[] targets = Physics2D.OverlapCircleAll(transform.position, 4);
        foreach (Collider2D target in targets)
        {
            if (target.attachedRigidbody != null && target.tag == "Player")
            {
                Vector3 direction = target.transform.position - transform.position;

                Vector3 explosion = direction.normalized * 10;

                direction.z = 0;
                // Nearer targets get more push: a target 2 units away gets 10 - 2 = 8, and one 4
                // units away gets 6.
                target.attachedRigidbody.AddForce(explosion - direction, ForceMode2D.Impulse);
                target.GetComponent<Soldier>().Health -= 75;
            }
        }
    }
}
