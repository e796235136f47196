/*
 * Connects the game to Google Play Games through Unity's Social API and turns game progress into
 * achievement and leaderboard reports. Start activates the Play Games platform and signs in
 * silently when the AutoLogin preference is 1. The sign-in callback stores the result in
 * IsConnectedToGoogleServices, schedules the one-time diamond restore, refreshes the extras menu
 * and closes the login screen. The Handle methods read counters from GameManager or PlayerPrefs
 * and pass them to CompleteAchievement, AddToAchievement or AddHiscoreToLeaderboard. The
 * AutoLogin, UnsavedIapDiamonds and RestoredDiamonds PlayerPrefs keys carry state between
 * sessions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.Apple.ReplayKit;

public class GooglePlayCrap : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so it points at whichever instance woke last.
    /// </summary>
    public static GooglePlayCrap googlePlayInstance;
    /// <summary>
    /// Written only by the sign-in callback and cleared by ToAchievement and ToLeaderboard, so it
    /// can lag behind Social.localUser.authenticated, which CheckIfConnected reads directly.
    /// </summary>
    public bool IsConnectedToGoogleServices { get; set; }
    /// <summary>
    /// Incremental achievements: HandleTotalVideos adds one step to all six of these on each call.
    /// </summary>
    private string achievementIncDestroyerBeginner5 = "CgkI-vywt8AQEAIQBA";
    private string achievementIncDestroyerAmateur25 = "CgkI-vywt8AQEAIQBQ";
    private string achievementIncDestroyerHobbyist100 = "CgkI-vywt8AQEAIQBg";
    private string achievementIncDestroyerPro250 = "CgkI-vywt8AQEAIQBw";
    private string achievementIncDestroyerMaster500 = "CgkI-vywt8AQEAIQCA";
    private string achievementIncDestroyerBrirario1000 = "CgkI-vywt8AQEAIQCQ";
    private string achievementTrending = "CgkI-vywt8AQEAIQCg";
    private string achievementCuttingVideo = "CgkI-vywt8AQEAIQCw";
    private string achievementBurningVideo = "CgkI-vywt8AQEAIQDA";
    private string achievementDroppingVideo = "CgkI-vywt8AQEAIQDQ";
    private string achievementShreddingVideo = "CgkI-vywt8AQEAIQDg";
    private string achievementSlicingVideo = "CgkI-vywt8AQEAIQDw";
    private string achievement1kSubs = "CgkI-vywt8AQEAIQEA";
    private string achievement10kSubs = "CgkI-vywt8AQEAIQEQ";
    private string achievement100kSubs = "CgkI-vywt8AQEAIQEg";
    private string achievement1000kSubs = "CgkI-vywt8AQEAIQEw";
    private string achievement10000kSubs = "CgkI-vywt8AQEAIQFA";
    private string achievementCommentStrak10 = "CgkI-vywt8AQEAIQFQ";
    private string achievementCommentStrak100 = "CgkI-vywt8AQEAIQFg";
    private string achievementCommentStrak200 = "CgkI-vywt8AQEAIQFw";
        // Leaderboards mappings
    private string leaderboardsSubs = "CgkI-vywt8AQEAIQAQ";
    private string leaderboardsStreak = "CgkI-vywt8AQEAIQAg";
    private string leaderboardsStars = "CgkI-vywt8AQEAIQAw";
    private string leaderboardsTotalVideos = "CgkI-vywt8AQEAIQGA";
    /// <summary>
    /// Incremental achievement whose step count equals the number of staged IAP diamonds.
    /// ReturnPurchasedDiamonds later turns each step into 50 special currency.
    /// </summary>
    private string stagedTotalDiamondIapPurchasedAchievement = "CgkI-vywt8AQEAIQGw";

    public GameObject googlePlayLogInHolder;

    public GameObject leaderBoardButton;
    public GameObject achievementButton;
    public GameObject leaderBoardButtonEndScreen;
    public GameObject achievementButtonEndScreen;
    public GameObject endScreenExitButton;


// Extras menu login holders
    public GameObject extrasLoginHolder;
    public GameObject extrasLoggedInHolder;

// Login screen stuff
    public Animator loginScreenCurtainAnimator;
    public GameObject loginScreen;
    public Text settingsLogInText;


// activate on awake
    void Awake()
    {
        googlePlayInstance = this;
    }

    /// <summary>
    /// Neither flag is read. It plays the curtain sound and activates the screen, and
    /// CloseLoginScreenOrder later hides it.
    /// </summary>
    public void ShowLoginScreen(bool firstTime, bool purchaseInformation)
    {
        SoundManager.instance.CurtainSoundFunction();
        loginScreen.SetActive(true);
    }

    public void AddHiscoreToLeaderboard(int scoreToSubmit, string hiscoreString)
    {
        // Scores are dropped, not queued, while signed out, and the result callback ignores
        // success.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(scoreToSubmit, hiscoreString, (bool success) => { });
        }

    }

    public void AddToAchievement(string achiString, int amount)
    {
        // Unlike the score and unlock methods, this makes no authentication check before calling
        // the platform.
        PlayGamesPlatform.Instance.IncrementAchievement(achiString, amount,
        (bool success) => { });

    }

    public void HandleSubscriberStuff()
    {
        // The checks are independent, not else-if, so every threshold reached is reported. For
        // example, 150000 subscribers completes the 1k, 10k and 100k achievements and submits
        // 150000 to the subscriber leaderboard.
        int currentSubscibers = GameManager.subscribers;

        if (currentSubscibers >= 1000)
        {
            CompleteAchievement(achievement1kSubs);
        }
        if (currentSubscibers >= 10000)
        {
            CompleteAchievement(achievement10kSubs);
        }
        if (currentSubscibers >= 100000)
        {
            CompleteAchievement(achievement100kSubs);
        }
        if (currentSubscibers >= 1000000)
        {
            CompleteAchievement(achievement1000kSubs);
        }
        if (currentSubscibers >= 10000000)
        {
            CompleteAchievement(achievement10000kSubs);
        }
        AddHiscoreToLeaderboard(currentSubscibers, leaderboardsSubs);
    }

    public void HandleCommentStreakStuff()
    {
        // GetInt returns 0 when the key is missing, so no achievement fires. A streak of 120
        // completes the 10 and 100 achievements only.
        int currentStreak = PlayerPrefs.GetInt("CommentStreak");
        if (currentStreak >= 10)
        {
            CompleteAchievement(achievementCommentStrak10);
        }
        if (currentStreak >= 100)
        {
            CompleteAchievement(achievementCommentStrak100);
        }
        if (currentStreak >= 200)
        {
            CompleteAchievement(achievementCommentStrak200);
        }
        AddHiscoreToLeaderboard(currentStreak, leaderboardsStreak);
    }

    public void HandleTotalVideos()
    {
        AddToAchievement(achievementIncDestroyerBeginner5, 1);
        AddToAchievement(achievementIncDestroyerAmateur25, 1);
        AddToAchievement(achievementIncDestroyerHobbyist100, 1);
        AddToAchievement(achievementIncDestroyerPro250, 1);
        AddToAchievement(achievementIncDestroyerMaster500, 1);
        AddToAchievement(achievementIncDestroyerBrirario1000, 1);
        // The leaderboard value comes from the stored total, not from the achievement steps added
        // above.
        int totalVideosUploaded = PlayerPrefs.GetInt("TotalVids");
        AddHiscoreToLeaderboard(totalVideosUploaded, leaderboardsTotalVideos);
    }

    public void HandleStarLeaderboard()
    {
        int currentAmount = GameManager.instance.universalCompletionAmount;
        AddHiscoreToLeaderboard(currentAmount, leaderboardsStars);
    }

    public void HandleCuttingVideo()
    {
        CompleteAchievement(achievementCuttingVideo);
    }
    public void HandleBurningVideo()
    {
        CompleteAchievement(achievementBurningVideo);
    }
    public void HandleDroppingVideo()
    {
        CompleteAchievement(achievementDroppingVideo);
    }
    public void HandleShreddingVideo()
    {
        CompleteAchievement(achievementShreddingVideo);
    }
    public void HandleSlicingVideo()
    {
        CompleteAchievement(achievementSlicingVideo);
    }
    public void HandleTrendingVideo()
    {
        CompleteAchievement(achievementTrending);
    }

    public void UpdateTotalDiamondIapAchi()
    {
        if (Social.localUser.authenticated)
        {
            // The staged count is read and reset to 0 before the increment. A value of 0 or less
            // sends nothing.
            int newDimaondsAmount = PlayerPrefs.GetInt("UnsavedIapDiamonds");
            PlayerPrefs.SetInt("UnsavedIapDiamonds", 0);
            if (newDimaondsAmount > 0)
            {
                AddToAchievement(stagedTotalDiamondIapPurchasedAchievement, newDimaondsAmount);
            }
        }
        else
        {
            // When signed out, the staged diamonds stay in PlayerPrefs and the login screen is
            // shown instead.
            googlePlayInstance.ShowLoginScreen(false, true);
        }

    }

    /// <summary>
    /// Runs after a successful sign-in. It first flushes staged diamonds into the achievement, then
    /// performs a restore once per PlayerPrefs store.
    /// </summary>
    public void ReturnPurchasedDiamonds()
    {
        //check the staged achievement
        UpdateTotalDiamondIapAchi();
        // check for restored diamonds
        if (!PlayerPrefs.HasKey("RestoredDiamonds") && IsConnectedToGoogleServices)
        {
            // The key is set before the steps are read, so the restore is not repeated even if it
            // grants nothing.
            PlayerPrefs.SetInt("RestoredDiamonds", 1);
            int achiPurchasedAmount = PlayGamesPlatform.Instance.GetAchievement(stagedTotalDiamondIapPurchasedAchievement).CurrentSteps;
            if (achiPurchasedAmount > 0)
            {
                // Each achievement step is worth 50, so 3 recorded steps grant 150 special
                // currency.
                GameManager.instance.ModifySpecialCurrency(achiPurchasedAmount * 50);
            }
        }
    }

    IEnumerator returnPurchasedAfterFrame()
    {
        // Delays the restore until the end of the frame in which the sign-in callback ran.
        yield return new WaitForEndOfFrame();
        ReturnPurchasedDiamonds();
    }


    public void CompleteAchievement(string achievementString)
    {
        if (Social.localUser.authenticated)
        {
            // Progress of 100.0 marks the achievement as fully unlocked. It is silently skipped
            // while signed out.
            Social.ReportProgress(achievementString, 100.0f, (bool success) => { });
        }

    }



    void Start()
    {
        // Activate makes Play Games the active Social platform, which is what the Social calls in
        // this class go through.
        PlayGamesPlatform.Activate();
        PlayGamesPlatform.DebugLogEnabled = true;
        // A stored 1 means an earlier sign-in succeeded. Both 0 and a missing key skip the silent
        // sign-in.
        if (PlayerPrefs.HasKey("AutoLogin") && PlayerPrefs.GetInt("AutoLogin") == 1)
        {
            AutoLogIn();
        }

    }

    public void AutoLogIn()
    {
        ConnectToGoogleServices(false);
    }

    public void LogIn()
    {
        ConnectToGoogleServices(true);
        // The screen is closed now and closed again from the auth callback; both paths run the
        // same close coroutine. Pressing login is a choice, so this close records no AutoLogin 0.
        if (loginScreen.activeInHierarchy)
        {
            StartCoroutine(CloseLoginScreenOrder());
        }

    }

    public void LogInThroughExtras()
    {
        LogIn();
    }

    public bool CheckIfConnected()
    {
        // Reports the live platform state, not the cached IsConnectedToGoogleServices flag.
        bool isConnectedTo = false;
        if (Social.localUser.authenticated)
        {
            isConnectedTo = true;
        }
        return isConnectedTo;
    }


    public bool ConnectToGoogleServices(bool loginWithButton)
    {
        // If the user is already authenticated, no callback runs and the current flag is returned
        // unchanged.
        if (!Social.localUser.authenticated)
            Social.localUser.Authenticate((bool success) =>
            {

                IsConnectedToGoogleServices = success;
                if (!success)
                {

                    // A failure writes 0 only over an existing key. With no key, CloseLoginScreen
                    // below writes the 0 instead.
                    if (PlayerPrefs.HasKey("AutoLogin"))
                    {
                        PlayerPrefs.SetInt("AutoLogin", 0);
                    }

                }
                else
                {
                    StartCoroutine(returnPurchasedAfterFrame());

                    // Set before CloseLoginScreen runs, so a first success stores 1 rather than 0.
                    // An existing 0 is left as it is.
                    if (!PlayerPrefs.HasKey("AutoLogin"))
                    {
                        PlayerPrefs.SetInt("AutoLogin", 1);
                    }

                    if (GameManager.instance.extrasHolder.activeInHierarchy)
                    {
                        UpdateExtrasGooglePlayStuff();
                    }
                }
                CloseLoginScreen();
            });

        // Read right after Authenticate is called, so it is whatever the flag holds at that
        // moment, not necessarily this attempt's result.
        return IsConnectedToGoogleServices;

    }

    public void ToAchievement()
    {
        // The same three-step check appears in ToLeaderboard. When the flag is false but the user
        // is authenticated, both the login screen and the platform UI are shown.
        if (!Social.localUser.authenticated)
        {
            IsConnectedToGoogleServices = false;
        }
        if (!IsConnectedToGoogleServices)
        {
            ShowLoginScreen(false, false);
        }

        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }

    }

    public void LoadScoresTest()
    {
    }

    public void ToLeaderboard()
    {
        if (!Social.localUser.authenticated)
        {
            IsConnectedToGoogleServices = false;
        }
        
        if (!IsConnectedToGoogleServices)
        {
            ShowLoginScreen(false, false);
        }
       
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }

    }

    public void UpdateExtrasGooglePlayStuff()
    {
        // Follows the cached flag, not the live authentication state.
        if (IsConnectedToGoogleServices)
        {
            extrasLoginHolder.SetActive(false);
            extrasLoggedInHolder.SetActive(true);
        }
        else
        {
            extrasLoginHolder.SetActive(true);
            extrasLoggedInHolder.SetActive(false);
        }
    }

    public void CloseLoginScreen()
    {
        // Only a missing key is written, so closing the screen records that the player has made a
        // choice without overwriting an earlier 1.
        if (!PlayerPrefs.HasKey("AutoLogin"))
        {
            PlayerPrefs.SetInt("AutoLogin", 0);
        }
        StartCoroutine(CloseLoginScreenOrder());
    }
    IEnumerator CloseLoginScreenOrder()
    {
        // Starts the curtain animation, then waits half a second so it can play before the screen
        // object is deactivated.
        loginScreenCurtainAnimator.SetInteger("State", 1);
        yield return new WaitForSeconds(0.5f);
        loginScreen.SetActive(false);


    }

    public void UpdateSettingsLogInText()
    {
    }

}
