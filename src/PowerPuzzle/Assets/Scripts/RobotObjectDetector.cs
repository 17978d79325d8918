/*
 * Tracks what the robot's trigger volume touches and turns it into four actions: grab, use held
 * item, interact and smash. OnTriggerStay records the last carryable, Interactable-tagged and
 * Smashable objects seen, and OnTriggerExit clears them. Both then recompute which UI buttons are
 * interactable through the LookFor checks. The public action methods repeat the matching checks
 * and call the target component, then use Robot.PickUpObject to drop or take items. Call them only
 * while the matching button is enabled, because they expect the tracked object and any held object
 * they read to be non-null.
 */
using UnityEngine;
using UnityEngine.UI;

public class RobotObjectDetector : MonoBehaviour
{
    // Robot script
    [Header("Robot Parent Objects")]
    [SerializeField] private Robot robot;

    // For detecting objects with collider
    [Header("Objects Detected With Collider")]
    [SerializeField] private GameObject detectedObject;
    [SerializeField] private GameObject carryableObject;
    [SerializeField] private GameObject interactableObject;
    [SerializeField] private GameObject smashableObject;

    // Buttons that change depending on items detected
    [Header("Interaction Buttons")]
    [SerializeField] private Button grabButton;
    [SerializeField] private Button useButton;
    [SerializeField] private Button interactButton;
    [SerializeField] private Button smashButton;

    private void Start()
    {
        grabButton.interactable = false;
        useButton.interactable = false;
        interactButton.interactable = false;
        smashButton.interactable = false;

        detectedObject = null;
        carryableObject = null;
        interactableObject = null;
    }

    // Used by Robot script to get grabbed object
    public GameObject PickUpObject()
    {
        // Returns the last carryable seen even if it is tagged CantGrab; LookForGrab is what
        // refuses those.
        return carryableObject;
    }

    public void UseItemOnObject()
    {
        // Each branch removes the item from the robot: the disk is destroyed, and a battery or
        // camera goes to its slot. Calling robot.PickUpObject while holding something clears the
        // robot's reference, and the slot's Update then moves the object into place.
        GameObject _heldObject = robot.GetHeldObject();

        // Computer
        if (interactableObject.TryGetComponent<Computer>(out Computer comp))
        {
            // Unlike LookForUse, this also requires the computer's room to be powered, so the
            // button can be enabled yet have no effect.
            if (_heldObject.TryGetComponent<DataDisk>(out DataDisk disk) && comp.Powered())
            {
                comp.InsertDataDisk();
                Destroy(disk.gameObject);
                robot.PickUpObject();
                // Clearing the target means the next trigger stay must detect it again before
                // another action.
                interactableObject = null;
                return;
            }
        }

        // Battery
        else if (interactableObject.TryGetComponent<Generator>(out Generator generator))
        {
            // Batteries and cameras are recognised by their Carryable name, so a different name in
            // the inspector stops the item fitting its slot.
            if (_heldObject.TryGetComponent<Carryable>(out Carryable car) && car.GetName() == "Battery")
            {
                generator.InsertBattery(_heldObject);
                robot.PickUpObject();
                interactableObject = null;
                return;
            }
        }

        // Camera
        else if (interactableObject.TryGetComponent<CameraMount>(out CameraMount mount))
        {
            if (_heldObject.TryGetComponent<Carryable>(out Carryable camera) && camera.GetName() == "Portable Camera")
            {
                mount.MountCamera(_heldObject);
                robot.PickUpObject();
                interactableObject = null;
            }
        }
    }

    /// <summary>
    /// Tries door buttons, then power buttons, then a filled generator, then a filled camera mount.
    /// Taking a battery or camera needs empty hands, and the item goes straight into the robot's
    /// hand.
    /// </summary>
    public void InteractWithObject()
    {
        // Door button
        if (interactableObject.TryGetComponent<DoorButton>(out DoorButton button))
        {
            button.ToggleDoor();
            return;
        }

        // Power button
        if (interactableObject.TryGetComponent<PowerButton>(out PowerButton powerB))
        {
            powerB.ToggleButton();
            return;
        }

        // Empty battery
        if (interactableObject.TryGetComponent<Generator>(out Generator generator))
        {
            if (generator.HasBattery())
            {
                if (robot.GetHeldObject() is null)
                {
                    // TakeBattery removes one unit of power before the battery is handed over,
                    // which can switch off a room.
                    robot.PickUpObject(generator.TakeBattery());
                }
            }
        }

        // Camera mount
        else if (interactableObject.TryGetComponent<CameraMount>(out CameraMount mount))
        {
            if (mount.HasCamera())
            {
                if (robot.GetHeldObject() is null)
                {
                    robot.PickUpObject(mount.TakeCamera());
                }
            }
        }
    }

    /// <summary>
    /// The held item must be a Carryable named Mallet; the Smashable then plays its sound and
    /// destroys itself.
    /// </summary>
    public void SmashObject()
    {
        if (smashableObject.TryGetComponent<Smashable>(out Smashable smash))
        {
            if (robot.GetHeldObject().TryGetComponent<Carryable>(out Carryable mallet))
            {
                if (mallet.GetName() == "Mallet")
                {
                    smash.Smash();
                }
            }
        }
    }

    /// <summary>
    /// Grab stays enabled whenever something is held, because the same button then drops it.
    /// Otherwise it needs a carryable in range that is not tagged CantGrab, which excludes
    /// batteries sitting in a generator.
    /// </summary>
    private bool LookForGrab()
    {
        if (!(robot.GetHeldObject() is null))
            return true;
        
        if (!(carryableObject is null))
        {
            if (carryableObject.tag == "CantGrab")
                return false;
            return true;
        }
        return false;
    }

    private bool LookForUse()
    {
        GameObject _heldObject = robot.GetHeldObject();

        // Matches items to targets the same way as UseItemOnObject, but ignores the computer's
        // power state.
        if (!(interactableObject is null) && !(_heldObject is null))
        {
            // Computer
            if (interactableObject.TryGetComponent<Computer>(out Computer comp))
            {
                if (_heldObject.TryGetComponent<DataDisk>(out DataDisk disk))
                {
                    return true;
                }
            }

            // Battery
            else if (interactableObject.TryGetComponent<Generator>(out Generator generator))
            {
                if (_heldObject.TryGetComponent<Carryable>(out Carryable car) && car.GetName() == "Battery")
                {
                    return true;
                }
            }

            // Camera
            else if (interactableObject.TryGetComponent<CameraMount>(out CameraMount mount))
            {
                if (_heldObject.TryGetComponent<Carryable>(out Carryable camera) && camera.GetName() == "Portable Camera")
                {
                    return true;
                }
            }
        }
        return false;
    }

    private bool LookForInteract()
    {
        // Door and power buttons always count, even when the room is unpowered. Generators and
        // mounts count only when they hold something and the robot's hands are empty.
        if (!(interactableObject is null))
        {
            // Door button
            if (interactableObject.TryGetComponent<DoorButton>(out DoorButton button))
            {
                return true;
            }

            // Power button
            if (interactableObject.TryGetComponent<PowerButton>(out PowerButton powerB))
            {
                return true;
            }

            // Empty battery
            if (interactableObject.TryGetComponent<Generator>(out Generator generator))
            {
                if (generator.HasBattery())
                {
                    if (robot.GetHeldObject() is null)
                    {
                        return true;
                    }
                }
            }

            // Camera mount
            else if (interactableObject.TryGetComponent<CameraMount>(out CameraMount mount))
            {
                if (mount.HasCamera())
                {
                    if (robot.GetHeldObject() is null)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    private bool LookForSmash()
    {
        // Both a tracked smashable and a held object must exist before the component checks run.
        if (smashableObject == null || robot.GetHeldObject() == null)
            return false;

        if (smashableObject.TryGetComponent<Smashable>(out Smashable smash))
        {
            if (robot.GetHeldObject().TryGetComponent<Carryable>(out Carryable mallet))
            {
                if (mallet.GetName() == "Mallet")
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Called on every trigger stay and exit, so the buttons follow the robot's contacts each
    /// physics step.
    /// </summary>
    private void UpdateInteractionButtons()
    {
        grabButton.interactable = LookForGrab();
        useButton.interactable = LookForUse();
        interactButton.interactable = LookForInteract();
        smashButton.interactable = LookForSmash();
    }

    // Found collider object
    private void OnTriggerStay(Collider other)
    {
        // One contact can fill several slots; if several colliders are inside, each slot keeps
        // whichever matching object reported last.
        detectedObject = other.gameObject;

        // Grab detected
        if (detectedObject.TryGetComponent<Carryable>(out Carryable carryable))
        {
            carryableObject = detectedObject;
        }

        // Interact detected
        if (detectedObject.tag == "Interactable")
        {
            interactableObject = detectedObject;
        }

        // Smash detected
        if (detectedObject.TryGetComponent<Smashable>(out Smashable smash))
        {
            smashableObject = detectedObject;
        }

        UpdateInteractionButtons();
    }

    // Lost collider object
    private void OnTriggerExit(Collider other)
    {
        // Lost grabbable
        if (other.TryGetComponent<Carryable>(out Carryable carryable))
        {
            // Slots are cleared by kind, not by identity, so one carryable leaving empties the
            // slot even if another is still inside, until the next stay call refills it.
            carryableObject = null;
        }

        // Lost interactable
        if (other.tag == "Interactable")
        {
            interactableObject = null;
        }

        if (other.TryGetComponent<Smashable>(out Smashable smash))
        {
            smashableObject = null;
        }

        UpdateInteractionButtons();
    }
}
