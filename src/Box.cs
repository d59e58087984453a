/*
 * Unity component holding one public boolean flag, Status.
 */
using UnityEngine;

public class Box : MonoBehaviour {

    /// <summary>
    /// Public fields are serialized, so the Inspector can set this.
    /// </summary>
    public bool Status;
}
