/*
 * Drives the post-round and pause-exit flow: tearing down the destruction scene back to the menu,
 * switching the six daily-report tabs, and rolling and paying the collab reward. The end screen
 * closes through CloseEndScreen, which may stop for a comment-streak warning, pays out any stored
 * collab reward, then starts CloseEndScreenOrder. That coroutine resets the run through
 * ReturnToMainmenuFromGame and, when the collab countdown has run out, calls SetNewCollabItem.
 * Collab state lives in PlayerPrefs ("CollabReward", "SelectedCollabItem", "DaysTillCollab") and
 * is shared between picking, the COLLAB tab display and the payout. Reward sizes come from
 * requestMoneyReward, which scales with the static subscriber count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public partial class GameManager : MonoBehaviour {
    /// <summary>
    /// Static handle to this manager, so other managers and UI callbacks can reach it without a
    /// scene reference.
    /// </summary>
    public static GameManager instance;
    /// <summary>
    /// Cleared by ReturnToMainmenuFromGame when a round is left.
    /// </summary>
    public static bool gameOnSecond;
    /// <summary>
    /// Subscriber count that drives every reward formula in requestMoneyReward and
    /// SetNewCollabItem, along with the 500-subscriber threshold for their minimum reward of 10.
    /// </summary>
    public static int subscribers;

    public Animator collabBounceAnimator;

    /// <summary>
    /// Objects shown only on the menu; both return coroutines reactivate each entry after hiding
    /// the destruction tools.
    /// </summary>
    public List<GameObject> menuOnlyWorldItems = new List<GameObject>();
    public GameObject selectedDroppingTool;
    public GameObject droppingShadow;
    public Animator droppingLeverHolderAnimator;
    public Animator droppingLeverAnimator;
    public Animator shreddingButtonAnimator;
    public Animator pressureMeterAnimator;
    public GameObject currentItem;
    public GameObject itemShadowHolder;
    /// <summary>
    /// Master item list. A collab pick is saved as its index in this list, so reordering it changes
    /// which item a stored "SelectedCollabItem" value refers to.
    /// </summary>
    public List<GameObject> allItems = new List<GameObject>();
    /// <summary>
    /// The five collab lists are picked from by rarity 1 to 5 in SetNewCollabItem. Each list used
    /// by a rolled rarity needs at least one entry, or the indexer throws.
    /// </summary>
    public List<GameObject> commonCollabItems = new List<GameObject>();
    public List<GameObject> uncommonCollabItems = new List<GameObject>();
    public List<GameObject> rareCollabItems = new List<GameObject>();
    public List<GameObject> epicCollabItems = new List<GameObject>();
    public List<GameObject> legendaryCollabItems = new List<GameObject>();
    public GameObject allItemsWorldHolder;
    public GameObject destructionMethodsWorldHolder;
    public GameObject menuButtons;
    public Animator cameraYanimator;
    public Animator largeTableAnimator;
    public Animator worldCameraAnimator;
    public Animator leftBoostersHolderAnimator;
    public Animator rightBoostersHolderAnimator;
    public Animator topBarCurrenciesAlphaAnimator;
    public Animator topBarToolsAlphaAnimator;
    /// <summary>
    /// Indexed with rarity minus one, so rarities 1 to 5 read elements 0 to 4.
    /// </summary>
    public List<Color> rarityColorsList = new List<Color>();
    public Color selectedButton;
    public Color unselectedButton;

    public Animator endScreenOverviewOverallScoreBarAnimator;
    public GameObject endScreen;

    public GameObject pauseScreen;

    /// <summary>
    /// The header and the six tab buttons and contents below are matched by number: button N and
    /// content N belong to tab N in OpenDailyReportTab.
    /// </summary>
    public Text dailyReportHeaderText;
    public Image dailyReportTabButtonImage1;
    public Image dailyReportTabButtonImage2;
    public Image dailyReportTabButtonImage3;
    public Image dailyReportTabButtonImage4;
    public Image dailyReportTabButtonImage5;
    public Image dailyReportTabButtonImage6;

    public Animator endScreenAnimator;

    public Text dailyReportCollabScreenRewardText;
    public Text dailyReportCollabScreenDoubledRewardText;
    public GameObject dailyReportContent1;
    public GameObject dailyReportContent2;
    public GameObject dailyReportContent3;
    public GameObject dailyReportContent4;
    public GameObject dailyReportContent5;
    public GameObject dailyReportContent6;
    public Animator dailyReportSliderPipeAnimator;
    public Animator dailyReportCollabTabAnimator;



    /// <summary>
    /// Animates the pause screen away and returns the world to menu state in two 0.25-second steps,
    /// so each change lines up with the animations started before it. Only the controls of the
    /// current destruction method (5, 3 or 4) get their animators reset.
    /// </summary>
    IEnumerator ClosePauseScreenOrder() {
        if (currentDestructionMethod == 5) {
            pressureMeterAnimator.SetInteger("State", 0);   
        }
        if (currentDestructionMethod == 3) {
            droppingLeverHolderAnimator.SetInteger("State", 0); 
            droppingLeverAnimator.SetInteger("State", 0);   
        }
        if (currentDestructionMethod == 4) {
            shreddingButtonAnimator.SetInteger("State", 0); 
        }
        topBarCurrenciesAlphaAnimator.SetInteger("State", 0);
        topBarToolsAlphaAnimator.SetInteger("State", 1);
        leftBoostersHolderAnimator.SetInteger("State", 1);
        rightBoostersHolderAnimator.SetInteger("State", 1); 

        worldCameraAnimator.SetInteger("State", 0);   
        cameraYanimator.SetInteger("State", 0);  
        pauseScreen.GetComponent<Animator>().SetInteger("State", 1);    
        

        // Objects are hidden only after this wait, so they stay visible while the camera and pause
        // screen animate out.
        yield return new WaitForSeconds(0.25f);  
        itemShadowHolder.SetActive(false);
        droppingShadow.SetActive(false);
        currentItem.SetActive(false);
        if (currentDestructionMethod == 3) {
            // The dropping tool is moved back under its holder child before every holder child is
            // deactivated below. For method 3 this leaves it parked in the tool hierarchy rather
            // than wherever it was attached during play.
            selectedDroppingTool.transform.parent = destructionMethodsWorldHolder.transform.GetChild(2).GetChild(0);
        }
        
        foreach (Transform child in destructionMethodsWorldHolder.transform) {
            child.gameObject.SetActive(false);
        }
        TutorialManager.instance.anniWorld.SetActive(true);

        foreach (GameObject obj in menuOnlyWorldItems) {
            obj.SetActive(true);
        }
        // The large table is reactivated only once the tutorial is done.
        if (tutorialCompleted == true) {
            largeTableAnimator.gameObject.SetActive(true);
        }
        
        // A second wait before the boosters leave their state 1 and the pause screen is turned
        // off, giving the exit animations time to finish.
        yield return new WaitForSeconds(0.25f);
        leftBoostersHolderAnimator.SetInteger("State", 0);
        rightBoostersHolderAnimator.SetInteger("State", 0);
        pauseScreen.SetActive(false);
        menuButtons.SetActive(true);
    }





    /// <summary>
    /// Changes only buttons 5 and 6, raising button 6 to the selected height and colour and
    /// lowering button 5. The other buttons and every content panel are left as they are.
    /// </summary>
    public void OpenChallengeTabFromCollab() {
        dailyReportTabButtonImage5.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage5.rectTransform.sizeDelta.x, 95);
        dailyReportTabButtonImage6.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage6.rectTransform.sizeDelta.x, 105);

        dailyReportTabButtonImage5.color = unselectedButton;
        dailyReportTabButtonImage6.color = selectedButton;
    }

    /// <summary>
    /// Shows tab 1 to 6. Each branch activates only its own content panel, gives its button height
    /// 105 and the selected colour while the other five get 95 and the unselected colour, sets the
    /// header, runs that tab's refresh and then updates the notification markers. Any other number
    /// changes nothing.
    /// </summary>
    public void OpenDailyReportTab(int tab) {
        if (tab == 1) {
            dailyReportSliderPipeAnimator.SetInteger("State", 0);
            dailyReportContent1.SetActive(true);
            dailyReportContent2.SetActive(false);
            dailyReportContent3.SetActive(false);
            dailyReportContent4.SetActive(false);
            dailyReportContent5.SetActive(false);
            dailyReportContent6.SetActive(false);

            dailyReportTabButtonImage1.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage1.rectTransform.sizeDelta.x, 105);
            dailyReportTabButtonImage2.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage2.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage3.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage3.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage4.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage4.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage5.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage5.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage6.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage6.rectTransform.sizeDelta.x, 95);

            dailyReportTabButtonImage1.color = selectedButton;
            dailyReportTabButtonImage2.color = unselectedButton;
            dailyReportTabButtonImage3.color = unselectedButton;
            dailyReportTabButtonImage4.color = unselectedButton;
            dailyReportTabButtonImage5.color = unselectedButton;
            dailyReportTabButtonImage6.color = unselectedButton;

            // The overview tab restarts the overall score bar animation and refreshes the
            // thumbnail before the notifications update.
            endScreenOverviewOverallScoreBarAnimator.SetInteger("State", 1);
            UpdateThumbnail();
            dailyReportHeaderText.text = "OVERVIEW"; 
            UpdateAllNotificationTextsAndHolders();
        }
        if (tab == 2) {
            dailyReportSliderPipeAnimator.SetInteger("State", 0);
            dailyReportContent1.SetActive(false);
            dailyReportContent2.SetActive(true);
            dailyReportContent3.SetActive(false);
            dailyReportContent4.SetActive(false);
            dailyReportContent5.SetActive(false);
            dailyReportContent6.SetActive(false);

            dailyReportTabButtonImage1.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage1.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage2.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage2.rectTransform.sizeDelta.x, 105);
            dailyReportTabButtonImage3.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage3.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage4.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage4.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage5.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage5.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage6.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage6.rectTransform.sizeDelta.x, 95);

            dailyReportTabButtonImage1.color = unselectedButton;
            dailyReportTabButtonImage2.color = selectedButton;
            dailyReportTabButtonImage3.color = unselectedButton;
            dailyReportTabButtonImage4.color = unselectedButton;
            dailyReportTabButtonImage5.color = unselectedButton;
            dailyReportTabButtonImage6.color = unselectedButton;

            CommentManager.instance.OpenCommentsTabHandleAnimators();
            dailyReportHeaderText.text = "COMMENTS"; 
            UpdateAllNotificationTextsAndHolders();
        }
        if (tab == 3) {
            // Tab 3 is the only tab that puts the slider pipe in state 1. Every other tab sets it
            // back to 0.
            dailyReportSliderPipeAnimator.SetInteger("State", 1);
            dailyReportContent1.SetActive(false);
            dailyReportContent2.SetActive(false);
            dailyReportContent3.SetActive(true);
            dailyReportContent4.SetActive(false);
            dailyReportContent5.SetActive(false);
            dailyReportContent6.SetActive(false);

            dailyReportTabButtonImage1.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage1.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage2.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage2.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage3.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage3.rectTransform.sizeDelta.x, 105);
            dailyReportTabButtonImage4.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage4.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage5.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage5.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage6.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage6.rectTransform.sizeDelta.x, 95);

            dailyReportTabButtonImage1.color = unselectedButton;
            dailyReportTabButtonImage2.color = unselectedButton;
            dailyReportTabButtonImage3.color = selectedButton;
            dailyReportTabButtonImage4.color = unselectedButton;
            dailyReportTabButtonImage5.color = unselectedButton;
            dailyReportTabButtonImage6.color = unselectedButton;
            dailyReportHeaderText.text = "DETAILS";
            // Starts a coroutine on each visit to this tab, so repeated clicks can run several of
            // these coroutines at once.
            StartCoroutine(EndScreenVideoDetailFlashesOrder());

            UpdateAllNotificationTextsAndHolders();
        }
        if (tab == 4) {
            dailyReportSliderPipeAnimator.SetInteger("State", 0);
            dailyReportContent1.SetActive(false);
            dailyReportContent2.SetActive(false);
            dailyReportContent3.SetActive(false);
            dailyReportContent4.SetActive(true);
            dailyReportContent5.SetActive(false);
            dailyReportContent6.SetActive(false);

            dailyReportTabButtonImage1.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage1.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage2.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage2.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage3.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage3.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage4.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage4.rectTransform.sizeDelta.x, 105);
            dailyReportTabButtonImage5.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage5.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage6.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage6.rectTransform.sizeDelta.x, 95);

            dailyReportTabButtonImage1.color = unselectedButton;
            dailyReportTabButtonImage2.color = unselectedButton;
            dailyReportTabButtonImage3.color = unselectedButton;
            dailyReportTabButtonImage4.color = selectedButton;
            dailyReportTabButtonImage5.color = unselectedButton;
            dailyReportTabButtonImage6.color = unselectedButton;

            UpdateDailyReportItemInfo();
            dailyReportHeaderText.text = "ITEM"; 
            UpdateAllNotificationTextsAndHolders();
        }
        if (tab == 5) {
            dailyReportSliderPipeAnimator.SetInteger("State", 0);
            dailyReportContent1.SetActive(false);
            dailyReportContent2.SetActive(false);
            dailyReportContent3.SetActive(false);
            dailyReportContent4.SetActive(false);
            dailyReportContent5.SetActive(true);
            dailyReportContent6.SetActive(false);

            dailyReportTabButtonImage1.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage1.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage2.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage2.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage3.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage3.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage4.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage4.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage5.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage5.rectTransform.sizeDelta.x, 105);
            dailyReportTabButtonImage6.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage6.rectTransform.sizeDelta.x, 95);

            dailyReportTabButtonImage1.color = unselectedButton;
            dailyReportTabButtonImage2.color = unselectedButton;
            dailyReportTabButtonImage3.color = unselectedButton;
            dailyReportTabButtonImage4.color = unselectedButton;
            dailyReportTabButtonImage5.color = selectedButton;
            dailyReportTabButtonImage6.color = unselectedButton;

            dailyReportHeaderText.text = "COLLAB"; 

            // Shows the stored reward and double that amount. The value is paid, then zeroed, by
            // CloseEndScreen, so after a payout these read 0 and 0.
            dailyReportCollabScreenRewardText.text = PlayerPrefs.GetInt("CollabReward") + string.Empty;
            dailyReportCollabScreenDoubledRewardText.text = (PlayerPrefs.GetInt("CollabReward")*2) + string.Empty;


            // With no pending reward, the collab content animator goes to state 2.
            if (PlayerPrefs.GetInt("CollabReward") == 0) {
                dailyReportContent5.GetComponent<Animator>().SetInteger("State", 2);
            }
            UpdateAllNotificationTextsAndHolders();
            dailyReportCollabTabAnimator.SetInteger("State", 1);
        }
        if (tab == 6) {
            dailyReportSliderPipeAnimator.SetInteger("State", 0);
            dailyReportContent1.SetActive(false);
            dailyReportContent2.SetActive(false);
            dailyReportContent3.SetActive(false);
            dailyReportContent4.SetActive(false);
            dailyReportContent5.SetActive(false);
            dailyReportContent6.SetActive(true);

            dailyReportTabButtonImage1.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage1.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage2.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage2.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage3.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage3.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage4.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage4.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage5.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage5.rectTransform.sizeDelta.x, 95);
            dailyReportTabButtonImage6.rectTransform.sizeDelta = new Vector2(dailyReportTabButtonImage6.rectTransform.sizeDelta.x, 105);

            dailyReportTabButtonImage1.color = unselectedButton;
            dailyReportTabButtonImage2.color = unselectedButton;
            dailyReportTabButtonImage3.color = unselectedButton;
            dailyReportTabButtonImage4.color = unselectedButton;
            dailyReportTabButtonImage5.color = unselectedButton;
            dailyReportTabButtonImage6.color = selectedButton;

            dailyReportHeaderText.text = "CHALLENGES"; 
            ChallengeManager.instance.RevealChallenges();
            ChallengeManager.instance.UpdateChallengePageEndscreen();
            UpdateAllNotificationTextsAndHolders();
            // Hidden after the notification refresh, so this holder ends hidden whatever that
            // refresh set it to.
            endScreenChallengesNotificationHolder.SetActive(false);
        }
    }

    


    public GameObject endScreenChallengesNotificationHolder;

    /// <summary>
    /// Rarity (1 to 5) of the last collab item rolled by SetNewCollabItem.
    /// </summary>
    int currentCollabRarity = 0;

    public GameObject collaborationScreen;
    public Image collaborationScreenRarityImage;
    public Image collaborationScreenRarityHalo;
    public Image collaborationScreenRarityHalo2;
    public Image collaborationScreenRarityStamp;
    /// <summary>
    /// Closes the end screen. With ignoreInterrupts false and an active comment streak, any of the
    /// three comments left unrated opens the streak warning and stops here. With ignoreInterrupts
    /// true, the warning is closed, the streak is reset to 0 and the loss sound plays. Either way,
    /// once not interrupted, a pending collab reward is paid out.
    /// </summary>
    public void CloseEndScreen(bool ignoreInterrupts) {
        bool interruptCancel = false;

        if (!ignoreInterrupts) {
            if (PlayerPrefs.GetInt("CommentStreak") > 0) {
                if (!CommentManager.instance.ratedComment1 || !CommentManager.instance.ratedComment2 || !CommentManager.instance.ratedComment3) {
                    interruptCancel = true;
                    CommentManager.instance.OpenCommentStreakWarningScreen();
                }
            }
        }


        if (!interruptCancel) {
            if (ignoreInterrupts) {
                CommentManager.instance.CloseCommentStreakWarningToMenu();
                PlayerPrefs.SetInt("CommentStreak", 0);
                SoundManager.instance.LoseCommentStreakSoundFunction();
            }
            
            if (PlayerPrefs.GetInt("CollabReward") > 0) {
                int amount = PlayerPrefs.GetInt("CollabReward");
                // The reward is zeroed right after being credited, so closing again cannot pay it
                // twice.
                ModifyCurrency(amount);
                PlayerPrefs.SetInt("CollabReward", 0);
            }
            endScreenAnimator.SetInteger("State", 1);
            StartCoroutine(CloseEndScreenOrder()); 
        }
    }

    /// <summary>
    /// Resets the run first, then repeats the world teardown used when leaving the pause screen.
    /// After that it either delivers a new collab or, while the countdown is still running, bounces
    /// the collab indicator after 0.3 seconds.
    /// </summary>
    IEnumerator CloseEndScreenOrder() {
        ReturnToMainmenuFromGame();
        yield return new WaitForSeconds(0.25f); 
        itemShadowHolder.SetActive(false);
        droppingShadow.SetActive(false);
        currentItem.SetActive(false);
        if (currentDestructionMethod == 3) {
            // The same reparenting as when leaving the pause screen, done before the holder
            // children are deactivated.
            selectedDroppingTool.transform.parent = destructionMethodsWorldHolder.transform.GetChild(2).GetChild(0);
        }
        
        foreach (Transform child in destructionMethodsWorldHolder.transform) {
            child.gameObject.SetActive(false);
        }
        TutorialManager.instance.anniWorld.SetActive(true);

        foreach (GameObject obj in menuOnlyWorldItems) {
            obj.SetActive(true);
        }
        if (tutorialCompleted == true) {
            largeTableAnimator.gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.25f);
        leftBoostersHolderAnimator.SetInteger("State", 0);
        rightBoostersHolderAnimator.SetInteger("State", 0);

        
        endScreen.SetActive(false);
        menuButtons.SetActive(true);
        // Runs after the menu buttons are shown and before the collab check.
        UseBrirario();

        // A countdown at or below zero means a collab is due. It is reset to 3, 4 or 5, because
        // Random.Range with integers excludes its upper bound.
        if (PlayerPrefs.GetInt("DaysTillCollab") <= 0) {
            SoundManager.instance.ReceiveCollabFunction();
            if (PlayerPrefs.GetInt("DaysTillCollab") <= 0) {
                PlayerPrefs.SetInt("DaysTillCollab", UnityEngine.Random.Range(3, 6));
                UpdateDaysTillCollabTexts();
            }
           
            // Picks the item and stores its reward before the collaboration screen is shown, so
            // that screen opens with fresh data.
            SetNewCollabItem();
            collaborationScreen.SetActive(true);
        }
        else {
            yield return new WaitForSeconds(0.3f);
            collabBounceAnimator.SetTrigger("Bounce");
        }
    }


    


    





/// <summary>
/// Rolls a rarity, takes a random item from that rarity's list, and repeats while the pick matches
/// the previously stored item. Resetting j to 0 on each match keeps the loop from running out, so
/// it ends only on a different item. It then colours the collab screen by rarity, saves the pick
/// and stores the reward in "CollabReward".
/// </summary>
public void SetNewCollabItem() {
        int rarity = 0;
        GameObject chosenItemObject = null;

        for (int j = 0; j < 100; j++) {
            rarity = randomRarity("Collab");
            if (rarity == 1) {
                chosenItemObject = commonCollabItems[Random.Range(0, commonCollabItems.Count)];
            }
            if (rarity == 2) {
                chosenItemObject = uncommonCollabItems[Random.Range(0, uncommonCollabItems.Count)];
            }
            if (rarity == 3) {
                chosenItemObject = rareCollabItems[Random.Range(0, rareCollabItems.Count)];
            }
            if (rarity == 4) {
                chosenItemObject = epicCollabItems[Random.Range(0, epicCollabItems.Count)];
            }
            if (rarity == 5) {
                chosenItemObject = legendaryCollabItems[Random.Range(0, legendaryCollabItems.Count)];
            }          
            // A stored value of 0 is treated as no previous pick, so the first roll is accepted
            // without comparison.
            if (PlayerPrefs.GetInt("SelectedCollabItem") != 0) {
                if (allItems.IndexOf(chosenItemObject) == PlayerPrefs.GetInt("SelectedCollabItem")) {
                    j = 0;
                    Debug.Log("Was the same, restart");
                }
                else {
                    break;
                }
            }
            else {
                break;
            }
        }
        currentCollabRarity = rarity;
        collaborationScreenRarityImage.color = rarityColorsList[rarity-1];
        collaborationScreenRarityHalo.color = rarityColorsList[rarity-1];
        collaborationScreenRarityHalo2.color = rarityColorsList[rarity-1];
        collaborationScreenRarityStamp.color = rarityColorsList[rarity-1];

        // Saved as the index in allItems, which the next call compares against. WriteSaveString
        // receives the same index with the "AvailabilitySave" key.
        PlayerPrefs.SetInt("SelectedCollabItem", allItems.IndexOf(chosenItemObject));
        WriteSaveString(false, "b", allItems.IndexOf(chosenItemObject), "AvailabilitySave", allItemsWorldHolder);

        int moneyReward = 5;


        int moneyMultiplier = 1;
        int staticSubs = subscribers/100;
        if (subscribers > 500000) {
            staticSubs = subscribers/125;
        }
        if (subscribers > 750000) {
            staticSubs = subscribers/150;
        }
        if (subscribers > 1000000) {
            staticSubs = subscribers/175;
        }
        if (subscribers > 2000000) {
            staticSubs = subscribers/200;
        }
        if (subscribers > 5000000) {
            staticSubs = subscribers/250;
        }
        if (subscribers > 10000000) {
            staticSubs = subscribers/300;
        }
        if (staticSubs < 5) {
            staticSubs = 5;
        }

        // The base amount is taken from requestMoneyReward with the "Collab" type.
        staticSubs = requestMoneyReward("Collab", 0);

        moneyMultiplier = staticSubs;

        // Scales the base by rarity plus one, so a legendary (5) pays six times the base and a
        // common (1) pays twice. For example, a base of 90 at rarity 3 gives 360.
        moneyMultiplier *= (rarity+1);


        // Rounds up to the next multiple of 5. Each increment resets p to 0 so the loop keeps
        // going, and p = 200 ends it. For example, 23 becomes 24 and then 25.
        for (int p = 0; p < 100; p++) {
            if (moneyMultiplier % 5 != 0) {
                moneyMultiplier += 1;
                p = 0; 
            }
            else {
                p = 200;
            }
        }

        moneyReward = moneyMultiplier;

        // Players above 500 subscribers get at least 10.
        if (subscribers > 500 && moneyReward < 10) {
            moneyReward = 10;
        }
        
        Debug.Log(moneyReward);
        PlayerPrefs.SetInt("CollabReward", moneyReward);
        UpdateCollabLetterVisuals();

    }


    /// <summary>
    /// Computes a subscriber-based money amount. Each threshold test overwrites the previous one,
    /// so the divisor belonging to the largest threshold exceeded wins, with a strict greater-than
    /// at each boundary. The result is divided by 3 and floored at 5. For "Duplicate" it is also
    /// divided by 5 before the floor and multiplied by additionalInt after it. For any other type
    /// it is halved, and all types are then rounded up to a multiple of 5.
    /// </summary>
    public int requestMoneyReward(string type, int additionalInt) {
        int moneyReward = 5;
        
        int staticSubs = subscribers/100;
        if (subscribers > 50000) {
            staticSubs = subscribers/110;
        }
        if (subscribers > 75000) {
            staticSubs = subscribers/115;
        }
        if (subscribers > 100000) {
            staticSubs = subscribers/120;
        }
        if (subscribers > 125000) {
            staticSubs = subscribers/130;
        }
        if (subscribers > 150000) {
            staticSubs = subscribers/140;
        }
        if (subscribers > 175000) {
            staticSubs = subscribers/150;
        }
        if (subscribers > 200000) {
            staticSubs = subscribers/175;
        }
        if (subscribers > 250000) {
            staticSubs = subscribers/200;
        }
        if (subscribers > 300000) {
            staticSubs = subscribers/225;
        }
        if (subscribers > 350000) {
            staticSubs = subscribers/250;
        }
        if (subscribers > 400000) {
            staticSubs = subscribers/275;
        }
        if (subscribers > 500000) {
            staticSubs = subscribers/300;
        }
        if (subscribers > 750000) {
            staticSubs = subscribers/325;
        }
        if (subscribers > 1000000) {
            staticSubs = subscribers/350;
        }
        if (subscribers > 2000000) {
            staticSubs = subscribers/375;
        }
        if (subscribers > 5000000) {
            staticSubs = subscribers/400;
        }
        if (subscribers > 10000000) {
            staticSubs = subscribers/500;
        }
        // Integer truncation happens here. For example, 60000 subscribers use divisor 110 to give
        // 545, and 545 divided by 3 gives 181.
        staticSubs = (int)(staticSubs/3f);
        if (type == "Duplicate") {
            staticSubs = (int)(staticSubs/5f);
        }
        
        // The floor of 5 applies before the duplicate multiplier and before halving. With 1000
        // subscribers this gives 10, then 3, raised to 5.
        if (staticSubs < 5) {
            staticSubs = 5;
        }
        if (type == "Duplicate") {
            staticSubs *= additionalInt;
        }
        moneyReward = staticSubs;
        if (type != "Duplicate") {
            // Non-duplicate amounts are halved with truncation. Continuing the 60000 example, 181
            // becomes 90, which is already a multiple of 5, so 90 is returned.
            staticSubs = (int)(staticSubs*0.5f);
        }

        // The same round-up-to-5 loop as in SetNewCollabItem. As a duplicate example, 10000
        // subscribers with additionalInt 2 give 100, then 33, then 6, then 12, which rounds up to
        // 15.
        for (int j = 0; j < 100; j++) {
            if (staticSubs % 5 != 0) {
                staticSubs += 1;
                j = 0;
            }
            else {
                j = 200;
            }
        }

        moneyReward = staticSubs;

        // The minimum of 10 above 500 subscribers applies only to non-duplicate types. With 1000
        // subscribers the halved 5 becomes 2, rounds back up to 5, and is then raised to 10.
        if (type != "Duplicate") {
            if (subscribers > 500 && moneyReward < 10) {
                moneyReward = 10;
            }
        }

        return moneyReward;
    }

/// <summary>
/// Clears the round's saved state and refreshes unlock and menu UI. CloseEndScreenOrder calls it
/// first, before any objects are hidden.
/// </summary>
public void ReturnToMainmenuFromGame() {
        gameOnSecond = false;
        SoundManager.instance.StopToolSounds();

        // The five slot item and destroy keys, plus the trend key, are all reset to -1.
        PlayerPrefs.SetInt("Slot1item", -1);
        PlayerPrefs.SetInt("Slot2item", -1);
        PlayerPrefs.SetInt("Slot3item", -1);
        PlayerPrefs.SetInt("Slot4item", -1);
        PlayerPrefs.SetInt("Slot5item", -1);
        PlayerPrefs.SetInt("Slot1destroy", -1);
        PlayerPrefs.SetInt("Slot2destroy", -1);
        PlayerPrefs.SetInt("Slot3destroy", -1);
        PlayerPrefs.SetInt("Slot4destroy", -1);
        PlayerPrefs.SetInt("Slot5destroy", -1);
        PlayerPrefs.SetInt("SavedTrend", -1);

        // The theme unlock check runs before the new unlocks are shown.
        ThemeManager.instance.CheckForNewUnlocks();
        ShowNewUnlocksAfterGame();

        UpdateTopBarMethodLocks();
        UpdateAllNotificationTextsAndHolders();
    }


    /// <summary>
    /// Decides whether the large table is reactivated when returning to the menu.
    /// </summary>
    public static bool tutorialCompleted;
    /// <summary>
    /// Chooses the method-specific teardown: 3 reparents the dropping tool and resets the lever
    /// animators, 4 resets the shredding button, and 5 resets the pressure meter.
    /// </summary>
    public static int currentDestructionMethod;
}
