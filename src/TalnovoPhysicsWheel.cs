/*
 * Places the wheel mesh by raycasting down, over suspension plus radius, from the collider centre:
 * on a hit it sits one radius above the ground, otherwise at full suspension extension.
 */
using UnityEngine;

//Update wheel position using raycasts
public class TalnovoPhysicsWheel : MonoBehaviour {
    public WheelCollider wheelC;
    Vector3 wheelCCenter;
    RaycastHit hit;
    void Update () {
        wheelCCenter = wheelC.transform.TransformPoint(wheelC.center);
        if (Physics.Raycast(wheelCCenter, -wheelC.transform.up, out hit, wheelC.suspensionDistance + wheelC.radius)){
            transform.position = hit.point + (wheelC.transform.up * wheelC.radius);
        }
        else {
            transform.position = wheelCCenter - (wheelC.transform.up * wheelC.suspensionDistance);
        }   
    }
}
