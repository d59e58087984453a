/*
 * Networked twin of the grenade, with the same timing and blast. It accumulates FixedUpdate time
 * and, at 2 seconds, explodes once, pushing Player-tagged rigidbodies within radius 4 outward and
 * subtracting 75 from each one's SoldierNet Health.
 */
using UnityEngine;
using UnityEngine.Networking;

public class GrenadeNet : NetworkBehaviour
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
            // Clearing status first stops the timer and prevents a repeat explosion on later
            // ticks.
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
                target.attachedRigidbody.AddForce(explosion - direction, ForceMode2D.Impulse);
                target.GetComponent<SoldierNet>().Health -= 75;
            }
        }
    }
}
