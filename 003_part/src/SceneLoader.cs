using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    /// <summary>
    /// All scene methods have empty bodies and load or quit nothing yet.
    /// </summary>
    public void LoadHome(){}
    public void LoadGameplay(){}
    public void RestartGameplay(){}
    public void QuitGame(){}
}
