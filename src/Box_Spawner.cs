/*
 * Spawns one of five box prefabs at this object's position and rotation at random intervals. While
 * Status is true, a wait of 1 to 5 seconds is drawn. While it is false, the elapsed time is added
 * up until the wait is reached. A second draw then picks the prefab. Example: a wait of 3 and a
 * pick of 4 give a Box_4 after about three seconds.
 */
using UnityEngine;

public class Box_Spawner : MonoBehaviour{
    public GameObject Box_1, Box_2, Box_3, Box_4, Box_5;
    private GameObject Temp;
    private float Timer = 0;
    private int Rand;
    private bool Status = true;

    // Update is called once per frame
    void FixedUpdate(){
        if (Status) {
            // The integer overload excludes the maximum, so this yields 1 to 5.
            Rand = Random.Range(1, 6); // instance type action
            Status = false;
        }
        if (!Status) {
            Timer += Time.deltaTime;
            if (Timer >= Rand) {
                Timer = 0;
                Status = true;
                // This redraw only selects the prefab; the next step draws a fresh wait because
                // Status is true again.
                Rand = Random.Range(1, 6);
                switch (Rand) {
                    case 1:
                        Temp = Instantiate(Box_1, transform.position, transform.rotation);
                        // The clone is renamed so it carries the plain prefab name instead of the
                        // "(Clone)" suffix.
                        Temp.name = "Box_1";
                        break;
                    case 2:
                        Temp = Instantiate(Box_2, transform.position, transform.rotation);
                        Temp.name = "Box_2";
                        break;
                    case 3:
                        Temp = Instantiate(Box_3, transform.position, transform.rotation);
                        Temp.name = "Box_3";
                        break;
                    case 4:
                        Temp = Instantiate(Box_4, transform.position, transform.rotation);
                        Temp.name = "Box_4";
                        break;
                    case 5:
                        Temp = Instantiate(Box_5, transform.position, transform.rotation);
                        Temp.name = "Box_5";
                        break;
                }
            }
        }
    }
}
