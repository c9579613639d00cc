/*
 * On start, enables gravity and applies force and torque once to the required Rigidbody; the gizmo
 * draws a unit red line along force.
 */
using UnityEngine;

[ RequireComponent ( typeof( Rigidbody ) ) ]
public class Eject : MonoBehaviour {

    public Vector3 force;
    public Vector3 torque;

    // Use this for initialization
    void Start () {
        this.rigidbody.useGravity = true;
        this.rigidbody.AddForce(force);
        this.rigidbody.AddTorque(torque);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + force.normalized);
    }

}
