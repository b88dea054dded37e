using UnityEngine;

public class TutorialUI : MonoBehaviour
{
    public GameObject tutorialPanel;

    /// <summary>
    /// ShowTutorial and HideTutorial show and hide tutorialPanel.
    /// </summary>
    public void ShowTutorial(){ tutorialPanel.SetActive(true); }
    public void HideTutorial(){ tutorialPanel.SetActive(false); }
}
