/*
 * Goal terminal for a level: inserting a data disk reports completion to SceneController and plays
 * the upload sound, and Powered reports whether this room has power. The SoundController is looked
 * up when the game runs, replacing any value set in the inspector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Computer : MonoBehaviour
{
    [Header("Computer")]
    // SceneController reference
    [SerializeField] private SceneController sceneController;
    // PowerController reference
    [SerializeField] private PowerController powerController;
    // Index of the room for power purposes
    [SerializeField] private int roomIndex;

    [Header("SFX")]
    [SerializeField] private SoundController soundController;
    [SerializeField] private AudioClip uploadSFX;

    void Start()
    {
        // A temporary object is marked DontDestroyOnLoad only to reach that special scene, and the
        // SoundController is read from that scene's first root object. The finally block destroys
        // the temporary object if an exception occurs before it is cleaned up.
        GameObject _go = null;
        try
        {
            _go = new GameObject();
            GameObject.DontDestroyOnLoad(_go);
            Scene _scene = _go.scene;
            GameObject.DestroyImmediate(_go);
            _go = null;
            soundController = _scene.GetRootGameObjects()[0].GetComponent<SoundController>();
        }
        finally
        {
            if (_go != null)
                GameObject.DestroyImmediate(_go);
        }
    }

    void Update()
    {
        
    }

    public void InsertDataDisk()
    {
        sceneController.LevelCompleted();
        soundController.PlaySFX(uploadSFX);
    }

    public bool Powered()
    {
        return powerController.GetPowerStatus(roomIndex);
    }
}
