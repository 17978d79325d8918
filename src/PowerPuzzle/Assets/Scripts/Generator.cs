/*
 * Slot that holds a battery object upright at a fixed offset and adds one unit of free power while
 * it holds it. Inserting a battery tags it CantGrab so the detector's grab check refuses it.
 * TakeBattery removes the power, resets the tag to Untagged and returns the object.
 */
using UnityEngine;

public class Generator : MonoBehaviour
{
    [SerializeField] private Vector3 batteryLocation;
    [SerializeField] private GameObject heldBattery;
    [SerializeField] private PowerController powerController;

    private void Update()
    {
        if (heldBattery == null)
            return;
        heldBattery.transform.position = transform.position + batteryLocation;
        heldBattery.transform.rotation = Quaternion.identity;
    }

    public void InsertBattery(GameObject battery)
    {
        heldBattery = battery;
        heldBattery.tag = "CantGrab";
        powerController.AddPower();
    }

    public GameObject TakeBattery()
    {
        powerController.RemovePower();
        heldBattery.tag = "Untagged";
        GameObject battery = heldBattery;
        heldBattery = null;
        return battery;
    }

    public bool HasBattery()
    {
        if (heldBattery is null)
            return false;
        return true;
    }
}
