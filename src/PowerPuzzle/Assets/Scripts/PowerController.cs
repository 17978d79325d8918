/*
 * Keeps the shared power budget: powerAvailable counts free units, and poweredRooms holds one flag
 * per room that other scripts read through GetPowerStatus. TogglePower spends or refunds one unit
 * per room, and generators and power buttons change the free total through AddPower and
 * RemovePower. Each change refreshes the pip sprites, the room button colours and the room's
 * lights.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerController : MonoBehaviour
{
    // Power settings
    [Header("Power Values")]
    [SerializeField] private int powerAvailable;
    [SerializeField] private int maxPower;
    [SerializeField] private bool[] poweredRooms;
    // UI
    [Header("Power UI")]
    [SerializeField] private Sprite fullPower;
    [SerializeField] private Sprite emptyPower;
    [SerializeField] private Image[] symbolList;
    [SerializeField] private RoomPowerButton[] powerButtons;

    void Start()
    {
        // The same index i picks the pip slot, the room flag and the room button, so the three
        // arrays must line up for every i below maxPower.
        for (int i = 0; i < symbolList.Length; i++)
        {
            // Max count lights
            if (i < maxPower)
            {
                symbolList[i].gameObject.SetActive(true);
                UpdateLights(i);
                if (poweredRooms[i])
                {
                    powerButtons[i].PowerOn();
                }
                else
                {
                    powerButtons[i].PowerOff();
                }
            }
            else
            {
                symbolList[i].gameObject.SetActive(false);
            }
            // Power display
            if (i < powerAvailable)
                symbolList[i].sprite = fullPower;
            else
                symbolList[i].sprite = emptyPower;
        }
    }

    public void TogglePower(int index)
    {
        // Switching a room off refunds its unit. Switching one on needs at least one free unit;
        // without it the method returns before any display update.
        if (poweredRooms[index])
        {
            poweredRooms[index] = false;
            powerAvailable++;
            powerButtons[index].PowerOff();
        }
        else if (powerAvailable >= 1)
        {
            poweredRooms[index] = true;
            powerAvailable--;
            powerButtons[index].PowerOn();
        }
        else
        {
            return;
        }
        UpdatePowerDisplay();
        UpdateLights(index);
    }

    private void CheckPower()
    {
        // If a removed source leaves the budget negative, the first powered room by index is
        // switched off and the total is reset to 0. For example, at -1 with rooms 1 and 2 on, only
        // room 1 goes dark.
        if (powerAvailable < 0)
        {
            for (int i = 0; i < poweredRooms.Length; i++)
            {
                if (poweredRooms[i])
                {
                    poweredRooms[i] = false;
                    powerButtons[i].PowerOff();
                    UpdateLights(i);
                    break;
                }
            }
            powerAvailable = 0;
        }
    }

    public void AddPower()
    {
        powerAvailable++;
        UpdatePowerDisplay();
    }

    public void RemovePower()
    {
        powerAvailable--;
        UpdatePowerDisplay();
        CheckPower();
    }

    private void UpdatePowerDisplay()
    {
        // Pips with an index below powerAvailable show full and the rest show empty; with maxPower
        // 4 and 2 free units this gives full, full, empty, empty.
        for (int i = 0; i < maxPower; i++)
        {
            if (i < powerAvailable)
                symbolList[i].sprite = fullPower;
            else
                symbolList[i].sprite = emptyPower;
        }
    }

    private void UpdateLights(int index)
    {
        // The scene is searched on every call, and each Light ignores indices other than its own.
        Light[] lights = FindObjectsOfType<Light>();
        foreach (Light _l in lights)
        {
            _l.TurnOnOff(index, poweredRooms[index]);
        }
    }

    public bool GetPowerStatus(int index)
    {
        return poweredRooms[index];
    }
}
