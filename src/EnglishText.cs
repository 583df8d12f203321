using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marks a Text that has an English version.
/// </summary>
public class EnglishText : MonoBehaviour
{
    public string engText;

    public void translate()
    {
        if (Application.systemLanguage != SystemLanguage.Russian && Application.systemLanguage != SystemLanguage.Ukrainian && Application.systemLanguage != SystemLanguage.Belarusian)
        {
            GetComponent<Text>().text = engText;
        }
    }
}
