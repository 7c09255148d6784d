/*
 * Before the attached camera renders each frame, moves this object to the main camera's position.
 */
using UnityEngine;

public class AttachToCurrentCamera : MonoBehaviour
{
    void OnPreRender()
    {
        transform.position = Camera.mainCamera.transform.position;
    }
}
