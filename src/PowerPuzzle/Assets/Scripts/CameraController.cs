using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one powered camera at a time and colors the camera buttons: green for the active camera,
/// yellow for powered, red for unpowered. Camera i, button i and room i share one index.
/// </summary>
public class CameraController : MonoBehaviour
{
    // Script references
    [SerializeField] private PowerController powerController;
    // Camera variable settings
    [Header("Cameras")]
    [SerializeField] private int cameraIndex;
    [SerializeField] private Camera currentCamera;
    [SerializeField] private Camera[] cameraList;
    // Images for buttons, to visually tell the player what camera is active
    [Header("Camera Buttons")]
    [SerializeField] private Image[] buttonImages;
    // System specifics
    [Header("Values")]
    [SerializeField] private int maxCameras;

    private void Start()
    {
        // Turn off all cameras
        foreach (Camera _c in cameraList)
        {
            _c.enabled = false;
        }

        // Set starting camera to active
        currentCamera = cameraList[cameraIndex];
        currentCamera.enabled = true;

        // Set button colors
        foreach (Image _i in buttonImages)
        {
            _i.color = new Color32(255, 255, 95, 255);
        }
        UpdateButtonColors(cameraIndex);
    }

    private void Update()
    {
        // If active camera is unpowered, go to other camera if there is one. If not, don't show a camera.
        if (!powerController.GetPowerStatus(cameraIndex))
        {
            // Picks the lowest-index powered camera. The camera count is used as room indices, so
            // the power array needs at least that many rooms.
            for (int i = 0; i < cameraList.Length; i++)
            {
                if (powerController.GetPowerStatus(i))
                {
                    ChangeCamera(i);
                    return;
                }
            }
            // cameraIndex is kept, so this check repeats every frame until some room has power.
            if (!(currentCamera is null))
            {
                currentCamera.enabled = false;
                currentCamera = null;
            }
        }
    }

    public void ChangeCamera(int index)
    {
        // Only switch to the camera if it is powered
        if (powerController.GetPowerStatus(index))
        {
            // Update camera variable
            cameraIndex = index;
            // Turn off active camera
            if (!(currentCamera is null))
            {
                currentCamera.enabled = false;
            }
            // Switch camera
            currentCamera = cameraList[cameraIndex];
            currentCamera.enabled = true;
            // Update button colors
            UpdateButtonColors(cameraIndex);
        }
    }

    public void UpdateButtonColors(int index)
    {
        // The active camera's green takes priority over the power colors.
        for (int i = 0; i < buttonImages.Length; i++)
        {
            if (i == cameraIndex)
            {
                buttonImages[i].color = new Color32(113, 255, 96, 255);
            }
            else if (powerController.GetPowerStatus(i))
            {
                buttonImages[i].color = new Color32(255, 255, 95, 255);
            }
            else
            {
                buttonImages[i].color = new Color32(255, 71, 73, 255);
            }
        }
    }
}
