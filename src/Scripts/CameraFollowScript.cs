/*
 * Each frame, eases the camera toward the target's x and y while keeping its own z; speed times
 * deltaTime is the Lerp fraction per frame.
 */
using UnityEngine;

public class CameraFollowScript : MonoBehaviour
{
    public Transform target;
    public float speed = 1.0f;

    void Start()
    {
    }

    void Update()
    {
        Vector3 camPos = target.position;
        camPos.z = transform.position.z;
        transform.position = Vector3.Lerp(transform.position, camPos, speed * Time.deltaTime);
    }
}
