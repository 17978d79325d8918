/*
 * Slides the object along its own up axis toward openY or closeY at glideSpeed units per second
 * and stops exactly at the target. Toggle only flips the target state, and DoorButton drives it.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    [SerializeField] private bool isOpen;
    [SerializeField] private float glideSpeed;
    [SerializeField] private float closeY;
    [SerializeField] private float openY;

    private void Update()
    {
        if (isOpen && transform.position.y < openY)
        {
            transform.position += transform.up * glideSpeed * Time.deltaTime;
            // The clamp handles overshoot on a long frame: with openY 5, a step from y 4.9 by 0.3
            // would reach 5.2 and is set back to 5.
            if (transform.position.y >= openY)
                transform.position = new Vector3(transform.position.x, openY, transform.position.z);
        }
        if (!isOpen && transform.position.y > closeY)
        {
            transform.position -= transform.up * glideSpeed * Time.deltaTime;
            if (transform.position.y <= closeY)
                transform.position = new Vector3(transform.position.x, closeY, transform.position.z);
        }
    }

    public void Toggle()
    {
        if (isOpen)
        {
            isOpen = false;
            return;
        }
        isOpen = true;
    }

    public bool GetIsOpen()
    {
        return isOpen;
    }
}
