/*
 * Animates a cycle through Animator triggers. It waits 4 to 6 seconds and fires "Left", waits 1 to
 * 3 more seconds, then re-enables Obj's collider and fires "Right". When the Luke_Stop on Obj
 * reports a player contact through its back flag, this script clears that flag and stops the
 * cycle. It also disables the Animator and glides the object back to (x, y, 0) before resuming.
 */
using UnityEngine;

public class Luke : MonoBehaviour{
    public Animator Animator;
    public bool Status = true, go_back = false, Status2 = true;
    private int Rand;
    public GameObject Obj, Upp;
    private float Timer = 0;
    private Luke_Stop Scr;
    private BoxCollider2D Collider;
    private Vector3 vector;
    public float x, y;

    void Start(){
        Animator = GetComponent<Animator>();
        Collider = Obj.GetComponent<BoxCollider2D>();
        Scr = Obj.GetComponent<Luke_Stop>();
        vector = new Vector3(x, y, 0);
    }

    void FixedUpdate(){
        if (Status && Status2) {
            Rand = Random.Range(4, 7);
            Status = false; // another action called
        }
        if (!Status && Status2) { // another action
            Timer += Time.deltaTime;
            // The timer is not reset after "Left", so Rand becomes a running total: a wait of 5
            // plus 2 fires "Right" at about 7 seconds.
            if (Timer >= Rand) {
                Animator.ResetTrigger("Right");
                Animator.SetTrigger("Left");
                Status2 = false;
                Rand += Random.Range(1, 4);
            }
        }
        if(!Status && !Status2) { // another action
            Timer += Time.deltaTime;
            if (Timer >= Rand) {
                // This restores the collider that Luke_Stop disables on contact.
                Collider.enabled = true;
                Animator.SetTrigger("Right");
                Animator.ResetTrigger("Left");
                Timer = 0;
                Status = true;
                Status2 = true;
            }
        }
        // With Status true and Status2 false, none of the three phase branches can run. The cycle
        // stays frozen until MoveTowardsTarget sets Status2 back on arrival.
        if (Scr.back) {
            Status2 = false;
            Status = true;
            Animator.enabled = false;
            Scr.back = false;
            go_back = true;
        }
        if (go_back) {
            MoveTowardsTarget(vector);
        }
    }

    /// <summary>
    /// Moves 1 unit per second in world space along the normalised direction. At a 0.02 s step,
    /// that is 0.02 units per call. Within 0.1 of the target, it snaps there instead.
    /// </summary>
    public void MoveTowardsTarget(Vector3 targetPosition) {
        float speed = 1f;
        Vector3 currentPos = transform.position;
        if (Vector3.Distance(currentPos, targetPosition) > 0.1f) {
            Vector3 directionOfTravel = targetPosition - currentPos;
            directionOfTravel.Normalize();
            transform.Translate(
                (directionOfTravel.x * speed * Time.deltaTime),
                (directionOfTravel.y * speed * Time.deltaTime),
                (directionOfTravel.z * speed * Time.deltaTime),
                Space.World);
        } else {
            transform.position = targetPosition;
            go_back = false;
            // Status is still true here, so the next step draws a new wait and the cycle restarts
            // from zero.
            Status2 = true;
            Animator.enabled = true;
            Animator.ResetTrigger("Right");
            Animator.SetTrigger("Flex");
            Timer = 0;
        }
    }
}
