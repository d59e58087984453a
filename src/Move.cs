/*
 * Glides this object to a target at 1 unit per second, like Luke's return movement. On arrival, it
 * clears Luke's go_back, Status and Status2 and re-enables its Animator. With both flags false,
 * Luke goes straight to its closing branch, where it waits for its timer and then fires "Right".
 */
using UnityEngine;

public class Move : MonoBehaviour{
    public GameObject Obj;
    private Luke Luke;

    // Start is called before the first frame update
    void Start(){
        // Luke is only set here, so MoveTowardsTarget relies on Start having run.
        Luke = Obj.GetComponent<Luke>();
    }

    public void MoveTowardsTarget (Vector3 targetPosition){
        Debug.Log("moving");
        float speed = 1f;
        Vector3 currentPos = transform.position;
        if (Vector3.Distance (currentPos, targetPosition) > 0.1f) {
            Vector3 directionOfTravel = targetPosition - currentPos;
            directionOfTravel.Normalize();
            transform.Translate(
                (directionOfTravel.x * speed * Time.deltaTime),
                (directionOfTravel.y * speed * Time.deltaTime),
                (directionOfTravel.z * speed * Time.deltaTime),
                Space.World );
        }
         else {
            transform.position = targetPosition;
            Luke.go_back = false;
            Luke.Status2 = false;
            Luke.Status = false;
            Luke.Animator.enabled = true;
        }
    }
}
