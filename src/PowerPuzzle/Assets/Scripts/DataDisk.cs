/*
 * Empty marker component; RobotObjectDetector checks for it to recognise a disk that a Computer
 * accepts.
 */
using UnityEngine;

public class DataDisk : MonoBehaviour
{
    
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
