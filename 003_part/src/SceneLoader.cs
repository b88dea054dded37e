/*
 * Loads the Home or Gameplay scene by name, or quits the application; LoadGameplay and
 * RestartGameplay load the same scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    /// <summary>
    /// Called by the menu buttons.
    /// </summary>
    public void LoadHome(){ SceneManager.LoadScene("Home"); }
    public void LoadGameplay(){ SceneManager.LoadScene("Gameplay"); }
    public void RestartGameplay(){ SceneManager.LoadScene("Gameplay"); }
    public void QuitGame(){ Application.Quit(); }
}
