using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bestiary button or trophy text. Its entry is saved under stateName by EnemyStats.enemySave.
/// </summary>
public class EnemyBestiary : MonoBehaviour
{
    public bool IsOpen;
    public string stateName;
    public string stateText;
    public string EngStateText;
    public Text buttonText;

    /// <summary>
    /// Opens the entry when its key was saved and shows its label: in buttonText for a bestiary
    /// button, in the Text on this object for a trophy.
    /// </summary>
    public void loadBedstiary()
    {
        if (PlayerPrefs.HasKey(stateName))
        {
            IsOpen = true;
            if (GetComponent<Button>() != null) { GetComponent<Button>().interactable = true; }

            Text label = buttonText != null ? buttonText : GetComponent<Text>();
            if (label != null)
            {
                if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
                {
                    label.text = stateText;
                }
                else
                {
                    label.text = EngStateText;
                }
            }
        }
    }
}
