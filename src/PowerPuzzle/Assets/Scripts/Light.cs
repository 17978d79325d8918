/*
 * Sets its light object to the given state only when the index matches roomIndex; PowerController
 * calls every Light for a room change.
 */
using UnityEngine;

public class Light : MonoBehaviour
{
    [SerializeField] private GameObject light;
    [SerializeField] private int roomIndex;

    public void TurnOnOff(int index, bool state)
    {        
        if (roomIndex == index)
        {
            if (state) { light.SetActive(true); }
            else { light.SetActive(false); }
        }
    }
}
