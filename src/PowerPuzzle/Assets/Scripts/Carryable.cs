using UnityEngine;

/// <summary>
/// Robot reads this name for any held object, so grabbable objects need this component.
/// </summary>
public class Carryable : MonoBehaviour
{
    // Name displayed on heldItemText
    [SerializeField] private string objectName;

    // Used by robot's respective script
    public string GetName()
    {
        return objectName;
    }
}
