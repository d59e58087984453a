using UnityEngine;

public class Hit_Player : MonoBehaviour
{
    public bool HitPlayer;
    Soldier soldier;
    Animator Animator;

    // Start is called before the first frame update
    void Start()
    {
    }
    /// <summary>
    /// Takes 20 health from whatever "Player" this collider touches.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            soldier = collision.gameObject.GetComponent<Soldier>();
            soldier.Health -= 20;
        }

    }
}
