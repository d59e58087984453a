/*
 * Drives a saw along a fixed graph of seven waypoints and deals continuous damage to either
 * soldier it touches. On each physics step, if the saw is idle exactly on a waypoint, it picks a
 * random neighbour, aims that waypoint's right axis at it and starts moving. While moving, it
 * slides toward the target at one unit per second and spins the target waypoint until its right
 * axis points back toward the start. Snapping onto the target makes it idle again, so the next
 * step picks the following leg. Waypoint positions are read once at Start, while aiming uses live
 * transforms.
 */
using UnityEngine;

public class Saw : MonoBehaviour
{
    private Soldier Soldier_Bot, Soldier_Player;
    /// <summary>
    /// The Switch_ vectors are waypoint positions copied at Start and used for arrival tests and
    /// movement. Target_1 and From_1 hold the current leg's end and start.
    /// </summary>
    private Vector3 Switch_1, Switch_2, Switch_3, Switch_4, Switch_5, Switch_6, Switch_7, Target_1, Dir, Norm, From_1;
    /// <summary>
    /// Live transforms of the same waypoints, rotated to show direction. Target_2 is the transform
    /// at the leg's end.
    /// </summary>
    private Transform Switch1, Switch2, Switch3, Switch4, Switch5, Switch6, Switch7, Target_2, From_2;
    private int Rand;
    /// <summary>
    /// True while the saw waits on a waypoint to choose a leg and false while a leg is in progress.
    /// It starts true so the first step can choose from the starting waypoint.
    /// </summary>
    private bool Status = true;
    private float Angle, Timer;
    Quaternion rotation;
    // Start is called before the first frame update
    void Start()
    {
        Norm = new Vector3(-1, -1, 0);
        // GameObject.Find returns only active objects. Every named soldier and waypoint must
        // therefore exist and be active here, or the member access after it throws.
        Soldier_Bot = GameObject.Find("Soldier_Bot").gameObject.GetComponent<Soldier>();
        Soldier_Player = GameObject.Find("Soldier_Player").gameObject.GetComponent<Soldier>();
        Switch_1 = GameObject.Find("Switch_1").gameObject.GetComponent<Transform>().position;
        Switch_2 = GameObject.Find("Switch_2").gameObject.GetComponent<Transform>().position;
        Switch_3 = GameObject.Find("Switch_3").gameObject.GetComponent<Transform>().position;
        Switch_4 = GameObject.Find("Switch_4").gameObject.GetComponent<Transform>().position;
        Switch_5 = GameObject.Find("Switch_5").gameObject.GetComponent<Transform>().position;
        Switch_6 = GameObject.Find("Switch_6").gameObject.GetComponent<Transform>().position;
        Switch_7 = GameObject.Find("Switch_7").gameObject.GetComponent<Transform>().position;
        Switch1 = GameObject.Find("Switch_1").gameObject.GetComponent<Transform>();
        Switch2 = GameObject.Find("Switch_2").gameObject.GetComponent<Transform>();
        Switch3 = GameObject.Find("Switch_3").gameObject.GetComponent<Transform>();
        Switch4 = GameObject.Find("Switch_4").gameObject.GetComponent<Transform>();
        Switch5 = GameObject.Find("Switch_5").gameObject.GetComponent<Transform>();
        Switch6 = GameObject.Find("Switch_6").gameObject.GetComponent<Transform>();
        Switch7 = GameObject.Find("Switch_7").gameObject.GetComponent<Transform>();
    }

    /// <summary>
    /// Runs on each physics step of contact, so damage grows with contact time: 1.5 per step, or 75
    /// health per second at a 0.02 s fixed step. It changes the cached components, not the
    /// collider's own, so the names must be unique.
    /// </summary>
    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Soldier_Player" )
        {
            Soldier_Player.Health = Soldier_Player.Health - 1.5f;
        }
        if (collision.gameObject.name == "Soldier_Bot" )
        {
            Soldier_Bot.Health = Soldier_Bot.Health - 1.5f;
        }
    }

    /// <summary>
    /// Each waypoint block needs Status true and an exact position match. The first block that
    /// fires sets Status false, so at most one leg is chosen per step, and the moving block then
    /// runs in the same step. If the saw does not start exactly on a waypoint, nothing ever fires.
    /// </summary>
    void FixedUpdate()
    {
        
        // Unity's Vector3 equality tolerates tiny differences, and MoveTowardsTarget snaps exactly
        // onto the target, so arrivals compare equal.
        if (Status == true && transform.position == Switch_1)
        {

            Status = false;
            // Integer Random.Range excludes the upper bound, so Range(1, 4) yields 1 to 3, one
            // case per neighbour. Waypoint 1 links to 2, 4 and 5.
            Rand = Random.Range(1, 4);
            From_1 = Switch_1;
            From_2 = Switch1;
            switch (Rand)
            {
                case 1:
                    // Points the departure waypoint's right axis along the chosen leg.
                    Switch1.right = new Vector3(
                        Switch2.position.x - Switch1.position.x,
                        Switch2.position.y - Switch1.position.y,
                        Switch2.position.z - Switch1.position.z
                    );
                    Target_1 = Switch_2;
                    Target_2 = Switch2;
                    break;
                case 2:
                    Switch1.right = new Vector3(
                        Switch4.position.x - Switch1.position.x,
                        Switch4.position.y - Switch1.position.y,
                        Switch4.position.z - Switch1.position.z
                    );
                    Target_1 = Switch_4;
                    Target_2 = Switch4;
                    break;
                case 3:
                    Switch1.right = new Vector3(
                        Switch5.position.x - Switch1.position.x,
                        Switch5.position.y - Switch1.position.y,
                        Switch5.position.z - Switch1.position.z
                    );
                    Target_1 = Switch_5;
                    Target_2 = Switch5;
                    break;
            }
        }

        // Waypoint 2 links to 1, 3, 5 and 6.
        if (Status == true && transform.position == Switch_2)
        {

            Status = false;
            // Range(1, 5) gives 1 to 4, matching the four cases.
            Rand = Random.Range(1, 5);
            From_1 = Switch_2;
            From_2 = Switch2;
            switch (Rand)
            {
                case 1:
                    Switch2.right = new Vector3(
                        Switch1.position.x - Switch2.position.x,
                        Switch1.position.y - Switch2.position.y,
                        Switch1.position.z - Switch2.position.z
                    );
                    Target_1 = Switch_1;
                    Target_2 = Switch1;
                    break;
                case 2:
                    Switch2.right = new Vector3(
                        Switch3.position.x - Switch2.position.x,
                        Switch3.position.y - Switch2.position.y,
                        Switch3.position.z - Switch2.position.z
                    );
                    Target_1 = Switch_3;
                    Target_2 = Switch3;
                    break;
                case 3:
                    Switch2.right = new Vector3(
                        Switch5.position.x - Switch2.position.x,
                        Switch5.position.y - Switch2.position.y,
                        Switch5.position.z - Switch2.position.z
                    );
                    Target_1 = Switch_5;
                    Target_2 = Switch5;
                    break;
                case 4:
                    Switch2.right = new Vector3(
                        Switch6.position.x - Switch2.position.x,
                        Switch6.position.y - Switch2.position.y,
                        Switch6.position.z - Switch2.position.z
                    );
                    Target_1 = Switch_6;
                    Target_2 = Switch6;
                    break;

            }
        }

        // Waypoint 3 links to 2, 6 and 7.
        if (Status == true && transform.position == Switch_3)
        {

            Status = false;
            Rand = Random.Range(1, 4);
            From_1 = Switch_3;
            From_2 = Switch3;
            switch (Rand)
            {
                case 1:
                    Switch3.right = new Vector3(
                        Switch2.position.x - Switch3.position.x,
                        Switch2.position.y - Switch3.position.y,
                        Switch2.position.z - Switch3.position.z
                    );
                    Target_1 = Switch_2;
                    Target_2 = Switch2;
                    break;
                case 2:
                    Switch3.right = new Vector3(
                        Switch6.position.x - Switch3.position.x,
                        Switch6.position.y - Switch3.position.y,
                        Switch6.position.z - Switch3.position.z
                    );
                    Target_1 = Switch_6;
                    Target_2 = Switch6;
                    break;
                case 3:
                    Switch3.right = new Vector3(
                        Switch7.position.x - Switch3.position.x,
                        Switch7.position.y - Switch3.position.y,
                        Switch7.position.z - Switch3.position.z
                    );
                    Target_1 = Switch_7;
                    Target_2 = Switch7;
                    break;
            }
        }

        // Waypoint 4 links to 1 and 5 only, hence Range(1, 3).
        if (Status == true && transform.position == Switch_4)
        {

            Status = false;
            Rand = Random.Range(1, 3);
            From_1 = Switch_4;
            From_2 = Switch4;
            switch (Rand)
            {
                case 1:
                    Switch4.right = new Vector3(
                        Switch1.position.x - Switch4.position.x,
                        Switch1.position.y - Switch4.position.y,
                        Switch1.position.z - Switch4.position.z
                    );
                    Target_1 = Switch_1;
                    Target_2 = Switch1;
                    break;
                case 2:
                    Switch4.right = new Vector3(
                        Switch5.position.x - Switch4.position.x,
                        Switch5.position.y - Switch4.position.y,
                        Switch5.position.z - Switch4.position.z
                    );
                    Target_1 = Switch_5;
                    Target_2 = Switch5;
                    break;
            }
        }

        // Waypoint 5 links to 1, 2, 4 and 6.
        if (Status == true && transform.position == Switch_5)
        {

            Status = false;
            Rand = Random.Range(1, 5);
            From_1 = Switch_5;
            From_2 = Switch5;
            switch (Rand)
            {
                case 1:
                    Switch5.right = new Vector3(
                        Switch1.position.x - Switch5.position.x,
                        Switch1.position.y - Switch5.position.y,
                        Switch1.position.z - Switch5.position.z
                    );
                    Target_1 = Switch_1;
                    Target_2 = Switch1;
                    break;
                case 2:
                    Switch5.right = new Vector3(
                        Switch2.position.x - Switch5.position.x,
                        Switch2.position.y - Switch5.position.y,
                        Switch2.position.z - Switch5.position.z
                    );
                    Target_1 = Switch_2;
                    Target_2 = Switch2;
                    break;
                case 3:
                    Switch5.right = new Vector3(
                        Switch4.position.x - Switch5.position.x,
                        Switch4.position.y - Switch5.position.y,
                        Switch4.position.z - Switch5.position.z
                    );
                    Target_1 = Switch_4;
                    Target_2 = Switch4;
                    break;
                case 4:
                    Switch5.right = new Vector3(
                        Switch6.position.x - Switch5.position.x,
                        Switch6.position.y - Switch5.position.y,
                        Switch6.position.z - Switch5.position.z
                    );
                    Target_1 = Switch_6;
                    Target_2 = Switch6;
                    break;
            }
        }

        // Waypoint 6 links to 2, 3, 5 and 7.
        if (Status == true && transform.position == Switch_6)
        {

            Status = false;
            Rand = Random.Range(1, 5);
            From_1 = Switch_6;
            From_2 = Switch6;
            switch (Rand)
            {
                case 1:
                    Switch6.right = new Vector3(
                        Switch2.position.x - Switch6.position.x,
                        Switch2.position.y - Switch6.position.y,
                        Switch2.position.z - Switch6.position.z
                    );
                    Target_1 = Switch_2;
                    Target_2 = Switch2;
                    break;
                case 2:
                    Switch6.right = new Vector3(
                        Switch3.position.x - Switch6.position.x,
                        Switch3.position.y - Switch6.position.y,
                        Switch3.position.z - Switch6.position.z
                    );
                    Target_1 = Switch_3;
                    Target_2 = Switch3;
                    break;
                case 3:
                    Switch6.right = new Vector3(
                        Switch5.position.x - Switch6.position.x,
                        Switch5.position.y - Switch6.position.y,
                        Switch5.position.z - Switch6.position.z
                    );
                    Target_1 = Switch_5;
                    Target_2 = Switch5;
                    break;
                case 4:
                    Switch6.right = new Vector3(
                        Switch7.position.x - Switch6.position.x,
                        Switch7.position.y - Switch6.position.y,
                        Switch7.position.z - Switch6.position.z
                    );
                    Target_1 = Switch_7;
                    Target_2 = Switch7;
                    break;
            }
        }

        // Waypoint 7 links to 3 and 6. Every link in these blocks appears in both directions, so
        // the saw can always return the way it came.
        if (Status == true && transform.position == Switch_7)
        {

            Status = false;
            Rand = Random.Range(1, 3);
            From_1 = Switch_7;
            From_2 = Switch7;
            switch (Rand)
            {
                case 1:
                    Switch7.right = new Vector3(
                        Switch3.position.x - Switch7.position.x,
                        Switch3.position.y - Switch7.position.y,
                        Switch3.position.z - Switch7.position.z
                    );
                    Target_1 = Switch_3;
                    Target_2 = Switch3;
                    break;
                case 2:
                    Switch7.right = new Vector3(
                        Switch6.position.x - Switch7.position.x,
                        Switch6.position.y - Switch7.position.y,
                        Switch6.position.z - Switch7.position.z
                    );
                    Target_1 = Switch_6;
                    Target_2 = Switch6;
                    break;
            }
        }

        if (Status == false)
        {
            // Spins the destination waypoint until its right axis points back toward the leg's
            // start. A gap of 0.1 between unit vectors is about 5.7 degrees. At 150 degrees per
            // second and a 0.02 s step, each turn is 3 degrees, so the spin lands inside that
            // window.
            if ((Target_2.right.normalized - (From_1 - Target_1).normalized).magnitude >= 0.1f)
            {
                Target_2.Rotate(Vector3.forward, Time.deltaTime * 150);
            }
            // Movement and spinning run together. If the saw arrives first, the spin stops,
            // because the next leg picks a new Target_2.
            MoveTowardsTarget(Target_1);
        }
        // Arrival re-arms the choice for the next physics step, because this step's waypoint
        // blocks have already run.
        if (transform.position == Target_1)
        {
            Status = true;
            Timer = 0;
        }
    }

    /// <summary>
    /// Moves in world space along the straight line to the target at a fixed 1 unit per second.
    /// </summary>
    void MoveTowardsTarget(Vector3 targetPosition)
    {

        float speed = 1f;
        Vector3 currentPos = transform.position;
        // Within 0.1 units it snaps exactly onto the target, which is what lets the equality tests
        // in FixedUpdate succeed. At 0.02 units per step, the last jump is under 0.1 units.
        if (Vector3.Distance(currentPos, targetPosition) > .1f)
        {
            Vector3 directionOfTravel = targetPosition - currentPos;
            directionOfTravel.Normalize();
            transform.Translate(
                (directionOfTravel.x * speed * Time.deltaTime),
                (directionOfTravel.y * speed * Time.deltaTime),
                (directionOfTravel.z * speed * Time.deltaTime),
                Space.World);
        }
        else
        {
            transform.position = targetPosition;
        }


    }

}
