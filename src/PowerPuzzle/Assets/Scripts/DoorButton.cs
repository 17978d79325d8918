/*
 * Lets the robot toggle a connected door only while the room is powered, and shuts an open door
 * once that room loses power.
 */
using UnityEngine;

public class DoorButton : MonoBehaviour
{
    // Door to be opened
    [Header("Objects")]
    [SerializeField] private Door connectedDoor;
    [SerializeField] private BoxCollider collider;
    [SerializeField] private PowerController powerController;
    // Room index for powered
    [Header("Values")]
    [SerializeField] private int roomIndex;

    private void Update()
    {
        // This check runs every frame, so cutting power closes the door without a button press.
        if (connectedDoor.GetIsOpen() && !powerController.GetPowerStatus(roomIndex))
        {
            connectedDoor.Toggle();
        }
    }

    public void ToggleDoor()
    {
        if (powerController.GetPowerStatus(roomIndex))
        {
            connectedDoor.Toggle();
        }
    }
}
