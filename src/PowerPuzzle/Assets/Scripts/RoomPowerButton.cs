/*
 * UI button for one room: ToggleRoomPower asks PowerController to switch that room, and
 * PowerController calls PowerOn or PowerOff to colour this button and the linked camera button.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomPowerButton : MonoBehaviour
{
    [SerializeField] private PowerController powerController;
    [SerializeField] private Image cameraButton;
    [SerializeField] private int roomIndex;

    public void PowerOn()
    {
        cameraButton.color = new Color32(255, 255, 95, 255);
        GetComponent<Image>().color = new Color32(113, 255, 96, 255);
    }

    public void PowerOff()
    {
        cameraButton.color = new Color32(255, 71, 73, 255);
        GetComponent<Image>().color = new Color32(255, 71, 73, 255);
    }

    public void ToggleRoomPower()
    {
        powerController.TogglePower(roomIndex);
    }
}
