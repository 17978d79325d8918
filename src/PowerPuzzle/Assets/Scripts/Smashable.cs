/*
 * Breakable object: Smash plays its sound through the SoundController and destroys this
 * GameObject. As in Computer, Start replaces the inspector SoundController with the one on the
 * first root object of the DontDestroyOnLoad scene. It reaches that scene by briefly creating and
 * destroying a temporary object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Smashable : MonoBehaviour
{
    [SerializeField] SoundController soundController;
    [SerializeField] AudioClip smashSFX;

    void Start()
    {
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

    public void Smash()
    {
        soundController.PlaySFX(smashSFX);
        Destroy(gameObject);
    }
}
