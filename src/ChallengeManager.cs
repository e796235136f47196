using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Challenges, one entry per index in each list: the event that advances it ("Video", "Intro",
/// "Reaction"), how many times, and the money it pays. Progress is saved as "Challenge" plus the
/// index.
/// </summary>
public class ChallengeManager : MonoBehaviour
{
    public static ChallengeManager instance;

    public List<string> challengeTypes = new List<string>();
    public List<int> challengeGoals = new List<int>();
    public List<int> challengeRewards = new List<int>();
    public List<Text> challengeTexts = new List<Text>();

    private void Awake()
    {
        instance = this;
    }

    //Advances each unfinished challenge of the type by one, or starts it over with reset
    public void HandleChallengeProgress(string type, bool reset)
    {
        for (int i = 0; i < challengeTypes.Count; i++)
        {
            int progress = PlayerPrefs.GetInt("Challenge" + i);
            if (challengeTypes[i] == type && progress < challengeGoals[i])
            {
                progress = reset ? 0 : progress + 1;
                PlayerPrefs.SetInt("Challenge" + i, progress);
                if (progress == challengeGoals[i])
                {
                    DataManager.instance.AddDataToPlayerPref(1, "NewChallenge");
                }
            }
        }
    }

    //Pays the challenges finished since the report last showed them
    public void RevealChallenges()
    {
        for (int i = 0; i < challengeTypes.Count; i++)
        {
            if (PlayerPrefs.GetInt("Challenge" + i) >= challengeGoals[i] && PlayerPrefs.GetInt("ChallengeRevealed" + i) == 0)
            {
                PlayerPrefs.SetInt("ChallengeRevealed" + i, 1);
                GameManager.instance.ModifyCurrency(challengeRewards[i]);
            }
        }
        PlayerPrefs.SetInt("NewChallenge", 0);
    }

    public void UpdateChallengePageEndscreen()
    {
        for (int i = 0; i < challengeTypes.Count; i++)
        {
            challengeTexts[i].text = challengeTypes[i].ToUpper() + " " + PlayerPrefs.GetInt("Challenge" + i) + "/" + challengeGoals[i];
        }
    }
}
