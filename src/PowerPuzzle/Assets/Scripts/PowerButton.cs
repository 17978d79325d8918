/*
 * Flips a stored on/off flag, adding one unit of free power when switched on and removing one when
 * switched off.
 */
using UnityEngine;

public class PowerButton : MonoBehaviour
{
    [SerializeField] private PowerController powerController;
    [SerializeField] private bool activated;

    public void ToggleButton()
    {
        if (activated)
        {
            powerController.RemovePower();
            activated = false;
            return;
        }
        powerController.AddPower();
        activated = true;
    }
}
