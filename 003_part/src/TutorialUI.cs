using UnityEngine;

public class TutorialUI : MonoBehaviour
{
    public GameObject tutorialPanel;

    /// <summary>
    /// ShowTutorial and HideTutorial are empty and do not toggle tutorialPanel.
    /// </summary>
    public void ShowTutorial(){}
    public void HideTutorial(){}
}
