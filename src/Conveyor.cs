/*
 * Shifts every touching object 0.04 units along its own x axis each physics step.
 */
using UnityEngine;

public class Conveyor : MonoBehaviour{
    private void OnCollisionStay2D(Collision2D collision) {
        collision.gameObject.transform.Translate(0.04f, 0, 0);
    }
}
