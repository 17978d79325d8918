/*
 * Loads scenes by build index and shows or hides the pause, options and level-complete panels.
 * Pausing and completing a level both stop the robot's input loop, and resuming restarts it. Start
 * hides all three panels and leaves the robot unpaused.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class SceneController : MonoBehaviour
{
    // Indexes for scenes
    [Header("Scene Indexes")]
    [SerializeField] private int mainMenu;
    [SerializeField] private int currentLevel;
    [SerializeField] private int nextLevel;
    // Game objects to display
    [Header("Objects")]
    [SerializeField] private GameObject optionsMenu;
    [SerializeField] private GameObject pauseMenu;
    [SerializeField] private GameObject levelCompletedMenu;
    [SerializeField] private Robot robot;

    private void Start()
    {
        ResumeGame();
        CloseOptions();
        levelCompletedMenu.SetActive(false);
    }

    public void LoadSceneFromIndex(int index)
    {
        // LoadScene replaces the current scene by default, so objects not marked DontDestroyOnLoad
        // are discarded.
        SceneManager.LoadScene(index);
    }

    public void ResetLevel()
    {
        SceneManager.LoadScene(currentLevel);
    }

    public void GoToMainMenu()
    {
        SceneManager.LoadScene(mainMenu);
    }

    public void NextLevel()
    {
        SceneManager.LoadScene(nextLevel);
    }

    public void PauseGame()
    {
        robot.GamePaused();
        pauseMenu.SetActive(true);
    }

    public void ResumeGame()
    {
        pauseMenu.SetActive(false);
        robot.GameUnpaused();
    }

    public void LevelCompleted()
    {
        levelCompletedMenu.SetActive(true);
        robot.GamePaused();
    }

    public void QuitGame()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    public void OpenOptions()
    {
        optionsMenu.SetActive(true);
    }

    public void CloseOptions()
    {
        optionsMenu.SetActive(false);
    }
}
