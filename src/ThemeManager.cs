using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Themes of the collection, each unlocked by a number of subscribers. An unlock is saved as
/// "ThemeUnlocked" plus the theme's index.
/// </summary>
public class ThemeManager : MonoBehaviour
{
    public static ThemeManager instance;

    public List<string> themeNames = new List<string>();
    public List<int> themeRequirements = new List<int>();
    public List<Text> themeTexts = new List<Text>();

    private void Awake()
    {
        instance = this;
    }

    //Each theme reached since the last check adds one "NewTheme" notification
    public void CheckForNewUnlocks()
    {
        for (int i = 0; i < themeNames.Count; i++)
        {
            if (GameManager.subscribers >= themeRequirements[i] && PlayerPrefs.GetInt("ThemeUnlocked" + i) == 0)
            {
                PlayerPrefs.SetInt("ThemeUnlocked" + i, 1);
                DataManager.instance.AddDataToPlayerPref(1, "NewTheme");
            }
        }
    }

    public void UpdateThemePage()
    {
        for (int i = 0; i < themeNames.Count; i++)
        {
            if (PlayerPrefs.GetInt("ThemeUnlocked" + i) == 1)
            {
                themeTexts[i].text = themeNames[i];
            }
            else
            {
                themeTexts[i].text = "LOCKED: " + DataManager.grandsAndMillions(themeRequirements[i]) + " SUBS";
            }
        }
    }
}
