/*
 * Player robot: while movement is allowed, each frame reads keyboard input to move, jump and turn,
 * keeps any held object in front of the robot, and refreshes the held-item and grab-button labels.
 * SceneController stops and restarts this loop through GamePaused and GameUnpaused. Held objects
 * come from RobotObjectDetector or are handed over directly, and a dropped object is placed
 * slightly above where it was carried.
 */
using UnityEngine;
using TMPro;

public class Robot : MonoBehaviour
{
    // Variables for movement and rotation
    [Header("Movement Variables")]
    [SerializeField] private float moveSpeed;
    [SerializeField] private float turnSpeed;
    [SerializeField] private float jumpVelocity;
    [SerializeField] private float velocityBuffer;
    [SerializeField] private bool allowMove;
    // Positioning of item the robot is currently holding
    [Header("Held Item Position Variables")]
    [SerializeField] private float deltaHorizontal;
    [SerializeField] private float deltaVertical;
    // Script references and objects to manage
    [Header("Objects")]
    [SerializeField] private GameObject heldObject;
    [SerializeField] private RobotObjectDetector objectDetector;      
    [SerializeField] private TextMeshProUGUI heldItemText;
    [SerializeField] private TextMeshProUGUI grabButtonText;
    // Refernece to rigidbody
    private Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        heldObject = null;
        GameUnpaused();
    }

    void Update()
    {
        if (!allowMove)
            return;
        Move();
        Rotate();
        MoveHeldObject();
        UpdateHeldItemText();
    }

    public void GamePaused()
    {
        allowMove = false;
    }

    public void GameUnpaused()
    {
        allowMove = true;
    }

    private void Move()
    {
        // A jump is allowed only when the absolute vertical speed is under velocityBuffer, so a
        // near-zero y velocity counts as standing.
        if (Input.GetKeyDown("space") && Mathf.Abs(rb.velocity.y) < velocityBuffer)
        {
            rb.velocity += new Vector3(0, jumpVelocity, 0);
        }

        if (Input.GetKey("up") || Input.GetKey("w"))
        {
            transform.position = transform.position + transform.forward * moveSpeed * Time.deltaTime;
        }

        if (Input.GetKey("down") || Input.GetKey("s"))
        {
            transform.position = transform.position + -1 * transform.forward * moveSpeed * Time.deltaTime;
        }

        // turnSpeed changes sign when reversing starts and changes back on release, so left and
        // right steer mirrored while backing up. Each down press needs a matching release seen by
        // Update to restore the sign.
        if (Input.GetKeyDown("down") || Input.GetKeyDown("s"))
        {
            turnSpeed *= -1;
        }
        if (Input.GetKeyUp("down") || Input.GetKeyUp("s"))
        {
            turnSpeed *= -1;
        }
        
    }

    private void Rotate()
    {
        if (Input.GetKey("right") || Input.GetKey("d"))
        {
            transform.Rotate(new Vector3(0, turnSpeed * Time.deltaTime, 0));
        }

        if (Input.GetKey("left") || Input.GetKey("a"))
        {
            transform.Rotate(new Vector3(0, -1 * turnSpeed * Time.deltaTime, 0));
        }

    }

    public void PickUpObject()
    {
        // With empty hands the robot takes whatever the detector reports, which can be null.
        // Otherwise it drops the held object in front, 0.25 above its carried height.
        if (heldObject is null)
        {
            heldObject = objectDetector.PickUpObject();
        }
        else
        {
            var obj = heldObject;
            heldObject = null;
            obj.transform.position = new Vector3(transform.position.x + transform.forward.x * deltaHorizontal, transform.position.y + deltaVertical + 0.25f, transform.position.z + transform.forward.z * deltaHorizontal);
        }
    }

    public void PickUpObject(GameObject carryable)
    {
        // Used when a generator or mount hands an object straight to the robot, bypassing the
        // detector.
        heldObject = carryable;
    }

    public GameObject GetHeldObject()
    {
        return heldObject;
    }

    private void MoveHeldObject()
    {
        if (!(heldObject is null))
        {
            // Only the x and z of forward are used, so the object stays deltaVertical above the
            // robot's pivot, and it copies the robot's rotation.
            heldObject.transform.position = new Vector3(transform.position.x + transform.forward.x * deltaHorizontal, transform.position.y + deltaVertical, transform.position.z + transform.forward.z * deltaHorizontal);
            heldObject.transform.rotation = transform.rotation;
        }
    }

    private void UpdateHeldItemText()
    {
        if (heldObject is null)
        {
            heldItemText.text = "None";
            grabButtonText.text = "Grab Item";
        }
        else
        {
            // Every held object is expected to carry a Carryable component for its name.
            heldItemText.text = heldObject.GetComponent<Carryable>().GetName();
            grabButtonText.text = "Drop Item";
        }
    }
}
