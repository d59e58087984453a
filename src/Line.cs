using UnityEngine;

/// <summary>
/// Draws a beam straight down from one unit below the object named "Lazer" to the first collider
/// hit.
/// </summary>
public class Line : MonoBehaviour{
    private LineRenderer LineRend;
    private Transform Lazer;
    private float y;
    private Vector3 vect;

    // Start is called before the first frame update
    void Start(){
        Lazer = GameObject.Find("Lazer").gameObject.GetComponent<Transform>();
        LineRend = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void FixedUpdate(){
        y = Lazer.position.y - 1;
        vect = new Vector3(Lazer.position.x, y, Lazer.position.z);
        RaycastHit2D hit = Physics2D.Raycast(vect, -Lazer.up);
        LineRend.SetPosition(0, vect);
        LineRend.SetPosition(1, hit.point);
    }
}
