/*
 * Holds a portable camera object at a fixed offset and rotation from this mount, and reapplies
 * both every frame while it holds one. RobotObjectDetector mounts a camera with MountCamera and
 * removes it with TakeCamera after checking HasCamera.
 */
using UnityEngine;

public class CameraMount : MonoBehaviour
{
    [SerializeField] private Vector3 cameraLocation;
    [SerializeField] private Vector3 cameraRotation;
    [SerializeField] private GameObject heldCamera;

    private Quaternion currentRotation;

    private void Update()
    {
        if (heldCamera == null)
            return;
        heldCamera.transform.position = transform.position + cameraLocation;
        // The stored Euler angles are used as set, so cameraRotation is a world rotation and
        // ignores how the mount itself is turned.
        currentRotation.eulerAngles = cameraRotation;
        heldCamera.transform.rotation = currentRotation;
    }

    public void MountCamera(GameObject camera)
    {
        heldCamera = camera;
    }

    public GameObject TakeCamera()
    {
        GameObject camera = heldCamera;
        heldCamera = null;
        return camera;
    }

    public bool HasCamera()
    {
        if (heldCamera is null)
            return false;
        return true;
    }
}
