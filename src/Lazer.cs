/*
 * Drives a moving laser. It slides left and right toward random x targets between -8.5 and 6.55.
 * It draws a line straight down from just below itself to the first raycast hit. The line is shown
 * and hidden in alternating periods of 5 to 10 seconds, and while it is shown, any Player-tagged
 * object it hits loses 5 health per step.
 */
using UnityEngine;

public class Lazer : MonoBehaviour{
    private float Rand, Timer;
    private bool Status = true;
    private LineRenderer LineRend;
    private Vector3 vect;
    private bool Status_2 = true, Status_3 = true;
    private int Rand_2;

    // Start is called before the first frame update
    void Start(){
        LineRend = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void FixedUpdate() {
        // The ray starts 0.875 below the pivot.
        vect = new Vector3(transform.position.x, transform.position.y - 0.875f, transform.position.z);
        RaycastHit2D hit = Physics2D.Raycast(vect, -transform.up);
        LineRend.SetPosition(0, vect);
        LineRend.SetPosition(1, hit.point);
        Timer += Time.deltaTime;
        if (hit.collider.gameObject.tag == "Player" && LineRend.enabled == true) {
            hit.collider.gameObject.GetComponent<Soldier>().Health -= 5f;
        }
        // This starts a new period: it resets the timer, draws a length of 5 to 10 seconds, and
        // applies the visibility chosen by Status_3.
        if (Status_2) {
            Status_2 = false;
            Timer = 0;
            Rand_2 = Random.Range(5, 11);
            if (Status_3) {
                LineRend.enabled = true;
            }
            else {
                LineRend.enabled = false;
            }
        }
        // Once the period runs out, this flips Status_3, and the next step applies it. For
        // example, a draw of 7 keeps the beam on for about 7 seconds, then a new draw sets how
        // long it stays off.
        if (Timer > Rand_2) {
            Status_2 = true;
            if (Status_3) {
                Status_3 = false;
            }
            else {
                Status_3 = true;
            }
        }
        if (Status) {
            Rand = Random.Range(-8.5f, 6.55f);
            Status = false;
        }
        // Each step moves 0.02, so the 0.05-wide arrival window cannot be skipped over.
        if (System.Math.Abs(transform.position.x - Rand) <= 0.025f)
            Status = true;
        if (!Status) {
            if (Rand > transform.position.x) {
                transform.Translate(0.02f, 0, 0);
            } else {
                transform.Translate(-0.02f, 0, 0);
            }
        }
    }
}
