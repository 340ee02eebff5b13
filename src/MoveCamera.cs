/*
 * On each physics step, moves the camera a smoothSpeed × deltaTime fraction toward a point 2 units
 * right of the target, at y 0.5 and z -10.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    public Transform target;
    public float smoothSpeed = 5f;

    void FixedUpdate()
    {
        Vector3 desiredPosition = new Vector3(target.position.x + 2f, 0.5f, -10);
        transform.position = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed * Time.deltaTime);
    }
}
