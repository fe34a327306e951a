/*
 * Places this object below the wheel: one radius above ground hit within suspension reach,
 * otherwise at full suspension extension.
 */
using UnityEngine;

public class FollowCollider : MonoBehaviour
{
    public WheelCollider collider = null;
    void Update()
    {
        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(collider.transform.position, -Vector3.up, out hit, collider.radius + collider.suspensionDistance))
        {
            transform.position = hit.point + Vector3.up * collider.radius;
        }
        else
        {
            transform.position = collider.transform.position - collider.transform.up * collider.suspensionDistance;
        }
    }
}
