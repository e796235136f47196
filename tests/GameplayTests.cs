/*
 * Drives the whole game through the Play helper. Each test launches on a fresh prefs file, usually
 * the Veteran lines with a few lines added, then plays text commands with Play.Taps. It then
 * checks the second printed line through Play.Shown, the PlayerPrefs values and the game's static
 * fields. Every Taps call also asserts that nothing printed "error:" and that Debug.LogError was
 * not called, so each step checks its own commands. Random is seeded with 7 on every launch, so
 * random draws such as the tutorial comments or side bonus rewards come out the same on each run,
 * provided the calls happen in the same order.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// One test for each thing the game offers, played from the start as a player would.
public class GameplayTests
{
    /// <summary>
    /// Launching with no prefs lines gives an empty file, so TutorialCompleted reads as the default
    /// 0 and the game opens on the tutorial's welcome text.
    /// </summary>
    [Fact]
    public void FirstLaunchPlaysTheWholeTutorialThenShowsTheLogin()
    {
        Play.Launch();
        Assert.Equal("WELCOME TO YOUR CHANNEL!", Play.Shown("show TutorialManager tutorialMessageText"));
        // The taps follow the tutorial's phases in order, and each wait lets a timed transition
        // finish before the next tap.
        Play.Taps("call TutorialManager NextTutorialPhaseWithButton", "call TutorialManager DropPiggyBankFromButton",
            "collide PiggyBank Table", "wait 1.5", "call GameManager BuyCamera 1", "wait 0.5", "call GameManager BuyLight 1", "wait 0.5",
            "call TutorialManager NextTutorialPhase", "call GameManager ClosePackageOpeningScreen", "wait 0.5",
            "call GameManager PickItemSlot 1", "call GameManager PickMethodSlot 1", "wait 0.5");
        Assert.Equal("GO THROUGH THE SPONGE WITH THE BLADE!", Play.Shown("show TutorialManager tutorialMessageText"));
        Play.Taps("touch Items CuttingTool", "wait 5", "untouch Items CuttingTool", "wait 1.5",
            "call TutorialManager NextTutorialPhaseWithButton", "wait 0.5");
        // The test rates a comment negative when its text starts with BORING or I WANT and
        // positive otherwise; three matching ratings are what bring CommentStreak to 3, checked
        // below.
        foreach (int comment in new[] { 1, 2, 3 })
        {
            bool positive = !CommentManagerTexts()[comment - 1].StartsWith("BORING") && !CommentManagerTexts()[comment - 1].StartsWith("I WANT");
            Play.Taps("call CommentManager RateComment" + (positive ? "Positive " : "Negative ") + comment);
        }
        Play.Taps("wait 0.6", "call GameManager RepairUsedTool", "wait 0.3", "call TutorialManager NextTutorialPhaseWithButton", "wait 0.3",
            "call TutorialManager NextTutorialPhaseWithButton", "wait 0.5");

        // After the last button press the tutorial must be on its final phase, and the later
        // checks show it is closed and the menu and login screen are open.
        Assert.Equal(14, TutorialManager.currentTutorialPhaseInt);
        Assert.Equal("1", Play.Shown("show prefs TutorialCompleted"));
        Assert.Equal("3", Play.Shown("show prefs CommentStreak"));
        // Method saves hold one character per item, 'a' for untouched and 'b' for destroyed, so
        // index 24 turning 'b' shows the tutorial's cut was recorded against that item.
        Assert.Equal('b', PlayerPrefs.GetString("Method1save")[24]);
        Assert.Equal("inactive", Play.Shown("show TutorialManager tutorialMasterHolder"));
        Assert.Equal("active", Play.Shown("show GameManager menuButtons"));
        Assert.Equal("active", Play.Shown("show GooglePlayCrap loginScreen"));
    }

    /// <summary>
    /// Reads the three comment labels in order, so index comment - 1 belongs to comment number
    /// comment.
    /// </summary>
    static string[] CommentManagerTexts()
    {
        CommentManager comments = CommentManager.instance;
        return new[] { comments.comment1Text.text, comments.comment2Text.text, comments.comment3Text.text };
    }

    [Fact]
    public void LaterLaunchLoadsTheProgressWithoutTutorialAndSignsInAutomatically()
    {
        // AutoLogin makes the game sign in by itself on the later launch; this only succeeds while
        // PLAYGAMES_REFUSE_SIGNIN is not 1 in the environment.
        Play.Launch(Play.Veteran.Append("int AutoLogin = 1").ToArray());
        Play.Taps("call GameManager ModifyCurrency 5");
        // Save writes the in-memory prefs to the file that Relaunch reads again, so the second
        // launch sees 500 + 5 = 505 currency beside the Veteran's 60000 subscribers.
        PlayerPrefs.Save();
        Play.Relaunch();

        Assert.True(GameManager.tutorialCompleted);
        Assert.Equal("inactive", Play.Shown("show TutorialManager tutorialMasterHolder"));
        Assert.Equal("60000", Play.Shown("show GameManager subscribersText"));
        Assert.Equal("505", Play.Shown("show GameManager currencyText"));
        Assert.True(Social.localUser.authenticated);
    }

    [Fact]
    public void OfferScreenShowsOwnedItemsAndTheBoughtSlots()
    {
        Play.Launch(Play.Veteran);
        Play.Taps("call GameManager OfferItems Normal", "wait 1");
        Assert.Equal("active", Play.Shown("show GameManager itemSlotsScreen"));
        // Owned marks every index divisible by 3 as 'b', so each offered slot holding a multiple
        // of 3 shows that only owned items are offered.
        Assert.All(Enumerable.Range(1, 5), slot => Assert.Equal(0, PlayerPrefs.GetInt("Slot" + slot + "item") % 3));
        Assert.Equal("State=1", Play.Shown("show ItemSlot5 Animator"));
        Assert.Equal("active", Play.Shown("show GameManager itemSlot4Plus"));

        // Buying slot 4 takes effect on the next offer: its plus button hides and the slot itself
        // appears.
        PlayerPrefs.SetInt("HasPurchasedItemSlot4", 1);
        Play.Taps("call GameManager OfferItems Normal");
        Assert.Equal("inactive", Play.Shown("show GameManager itemSlot4Plus"));
        Assert.Equal("active", Play.Shown("show GameManager hasItemSlot4"));
        Assert.Equal("active", Play.Shown("show GameManager itemSlot5object"));
    }

    /// <summary>
    /// Each row gives a method number and the taps that destroy the item with that method's tool.
    /// Method 3 pulls its lever twice with a touch after each pull. The waits are long enough for
    /// the break to finish before the checks.
    /// </summary>
    [Theory]
    [InlineData(1, "touch Items CuttingTool", "wait 6")]
    [InlineData(2, "touch Items BurningTool", "wait 12")]
    [InlineData(3, "call GameManager PullDroppingLever", "touch Items DroppingTool", "wait 0.2", "untouch Items DroppingTool", "wait 1.2",
        "call GameManager PullDroppingLever", "touch Items DroppingTool", "wait 1.2")]
    [InlineData(4, "call GameManager HoldShreddingButton true", "wait 8")]
    [InlineData(5, "touch Items SlicingTool", "wait 7")]
    public void VideoWithEachMethodBreaksTheItem(int method, params string[] taps)
    {
        Play.Launch(Play.Veteran);
        Play.StartVideo(method);
        Assert.True(GameManager.gameOn);
        Play.Taps(taps);

        // Slot1item is the item that PickItemSlot 1 put on the table, so its character in that
        // method's save is the one that turns 'b'.
        int item = PlayerPrefs.GetInt("Slot1item");
        Assert.False(GameManager.gameOn);
        Assert.Equal('b', PlayerPrefs.GetString("Method" + method + "save")[item]);
        Assert.True(GameManager.subscribers > 60000);

        //An item with only a circle collider starts its video too
        ItemScript circled = GameManager.instance.allItems[(item + 3) % 99].GetComponent<ItemScript>();
        // (item + 3) % 99 picks another item and stays a multiple of 3, so it is owned in Owned;
        // for example 96 gives 99 % 99 = 0. The new circle collider replaces colliderAny on it.
        circled.colliderAny = circled.colliderTestingObject.AddComponent<CircleCollider2D>();
        // Closing the end screen and waiting returns to the menu, so the second StartVideo runs
        // from the same state as the first.
        Play.Taps("call GameManager CloseEndScreen true", "wait 1");
        PlayerPrefs.SetInt("Slot1item", (item + 3) % 99);
        Play.StartVideo(method);
        Assert.True(GameManager.gameOn);
        Assert.True(circled.colliderCircle.enabled);
    }

    [Fact]
    public void SideBonusesGiveEveryRewardTimeOutAndAbort()
    {
        Play.Launch(Play.Veteran);
        // 300 rounds cycle the Start, Mid and End spawns, each claimed and then aborted, so the
        // seeded draws hand out every reward kind several times.
        for (int i = 0; i < 300; i++)
        {
            Play.Taps("call SideBonusManager SpawnBonus " + new[] { "Start", "Mid", "End" }[i % 3], "call SideBonusManager ClaimBonus",
                "call SideBonusManager AbortSideBonuses");
        }
        Assert.True(PlayerPrefs.GetInt("Currency") > 500 && PlayerPrefs.GetInt("SpecialCurrency") > 0);
        // The Veteran starts with one of each of these, so a count above 1 means at least one was
        // won.
        Assert.True(PlayerPrefs.GetInt("FullRepairs") > 1 && PlayerPrefs.GetInt("Boosters") > 1 && PlayerPrefs.GetInt("LootBoxes") > 1);
        Assert.True(GameManager.usedIntroThisGame && GameManager.usedReactionThisGame && GameManager.usedBombThisGame && GameManager.usedDemonetisationThisGame);
        Assert.Equal(0f, GameManager.method5durability);

        // A Mid bonus is still showing 2.1 s after it spawns, with both animators back at State 0,
        // and gone one second later.
        Play.Taps("call SideBonusManager SpawnBonus Mid", "wait 2.1");
        Assert.Equal(0, SideBonusManager.instance.rightBonusAnimator.GetInteger("State") + SideBonusManager.instance.leftBonusAnimator.GetInteger("State"));
        Assert.True(SideBonusManager.bonusCurrentlyShowing);
        Play.Taps("wait 1");
        Assert.False(SideBonusManager.bonusCurrentlyShowing);

        // Claiming after an abort must give nothing, so currency and diamonds stay as read just
        // before the claim.
        Play.Taps("call SideBonusManager SpawnBonus Mid", "call SideBonusManager AbortSideBonuses");
        int money = PlayerPrefs.GetInt("Currency"), diamonds = PlayerPrefs.GetInt("SpecialCurrency");
        Play.Taps("call SideBonusManager ClaimBonus");
        Assert.False(SideBonusManager.bonusCurrentlyShowing);
        Assert.Equal((money, diamonds), (PlayerPrefs.GetInt("Currency"), PlayerPrefs.GetInt("SpecialCurrency")));
    }

    [Fact]
    public void PauseContinueAndBackToTheMenu()
    {
        Play.Launch(Play.Veteran);
        Play.StartVideo(2);
        Play.Taps("call GameManager PauseGame");
        Assert.False(GameManager.gameOn);
        Assert.Equal("active", Play.Shown("show GameManager pauseScreen"));
        // ContinueGame resumes play, which sets gameOn again and hides the pause screen.
        Play.Taps("call GameManager ContinueGame true");
        Assert.True(GameManager.gameOn);
        Assert.Equal("inactive", Play.Shown("show GameManager pauseScreen"));

        // Leaving from the pause screen must clear the round: the tool's object is switched off
        // while the world stays on.
        Play.Taps("call GameManager PauseGame", "call GameManager BackToMenuFromPause", "wait 0.6");
        Assert.Equal("active", Play.Shown("show GameManager menuButtons"));
        Assert.Equal("inactive", Play.Shown("show GameManager pauseScreen"));
        Assert.Equal("False", Play.Shown("show BurningTool activeSelf"));
        Assert.Equal("True", Play.Shown("show World activeSelf"));
        Assert.True(PlayerPrefs.GetInt("Slot1item") >= 0);
    }

    [Fact]
    public void EndScreenTabsCommentsGuideAndClosingWithACollab()
    {
        // DaysTillCollab = 1 makes this video's end screen lead to a collaboration, and
        // CommentStreak = 4 gives a streak that closing the screen can lose.
        Play.Launch(Play.Veteran.Append("int DaysTillCollab = 1").Append("int CommentStreak = 4").ToArray());
        Play.CutVideo();
        Assert.Equal("OVERVIEW", Play.Shown("show GameManager dailyReportHeaderText"));
        Assert.Equal("active", Play.Shown("show GuideManager endGameGuideHolder"));
        string[] headers = { "COMMENTS", "DETAILS", "ITEM", "COLLAB", "CHALLENGES" };
        // Tab 1 is the overview shown first, and tab n shows headers[n - 2], so tab 2 is COMMENTS
        // and tab 6 is CHALLENGES.
        for (int tab = 2; tab <= 6; tab++)
        {
            Play.Taps("call GameManager OpenDailyReportTab " + tab);
            Assert.Equal(headers[tab - 2], Play.Shown("show GameManager dailyReportHeaderText"));
        }

        // Closing with false only raises the streak warning and leaves the end screen open;
        // closing with true accepts the loss, so CommentStreak drops to 0.
        Play.Taps("call GameManager CloseEndScreen false");
        Assert.Equal("active", Play.Shown("show CommentManager commentStreakWarningScreen"));
        Assert.Equal("active", Play.Shown("show GameManager endScreen"));
        Play.Taps("call GameManager CloseEndScreen true", "wait 1");
        Assert.Equal("0", Play.Shown("show prefs CommentStreak"));
        Assert.Equal("inactive", Play.Shown("show GameManager endScreen"));
        Assert.Equal("active", Play.Shown("show GameManager collaborationScreen"));
        int reward = PlayerPrefs.GetInt("CollabReward"), money = PlayerPrefs.GetInt("Currency");
        Assert.True(reward > 0);
        // After a collaboration the countdown restarts somewhere between 3 and 5 days.
        Assert.InRange(PlayerPrefs.GetInt("DaysTillCollab"), 3, 5);

        Play.CutVideo();
        Play.Taps("call GameManager CloseEndScreen true");
        // The collaboration reward is paid when the next video's end screen closes, on top of that
        // video's own money, and CollabReward is then cleared.
        Assert.Equal(money + reward + GameManager.instance.requestMoneyReward("Video", 0), PlayerPrefs.GetInt("Currency"));
        Assert.Equal(0, PlayerPrefs.GetInt("CollabReward"));
    }

    [Fact]
    public void CollectionTabsBuildAndSort()
    {
        Play.Launch(Play.Veteran);
        // All 100 items get a card; Owned marks 0, 3, …, 99, which is 34 items, hence 34/100.
        Assert.Equal("100", Play.Shown("show CollectionCards childCount"));
        Assert.Equal("34/100", Play.Shown("show GameManager collectionItemAmountText"));
        Play.Taps("call GameManager OpenCollectionTab 5");
        Assert.Equal("THEMES", Play.Shown("show GameManager collectionHeaderText"));
        Assert.Equal("active", Play.Shown("show GameManager collectionThemesHolder"));
        Play.Taps("call GameManager OpenCollectionTab 2");
        Assert.Equal("active", Play.Shown("show GameManager collectionItemsHolder"));

        // Every sort, whatever its key, must leave an owned card first; the last sort, Progress,
        // is labelled SORTED BY COMPLETION.
        foreach (string sort in new[] { "Own", "Date", "Rarity", "Category", "Progress" })
        {
            Play.Taps("call GameManager SortCollection " + sort);
            Assert.Equal('b', Play.Owned[Play.Cards()[0]]);
        }
        Assert.Equal("SORTED BY COMPLETION", Play.Shown("show GameManager collectionSortedByText"));
    }

    [Fact]
    public void GooglePlaySignsInReportsAndRestoresStagedDiamonds()
    {
        // The Veteran has no SpecialCurrency, so the 150 read after sign-in comes from signing in
        // with UnsavedIapDiamonds set.
        Play.Launch(Play.Veteran.Append("int UnsavedIapDiamonds = 3").ToArray());
        Play.Taps("call GooglePlayCrap ToAchievement");
        Assert.Equal("active", Play.Shown("show GooglePlayCrap loginScreen"));
        Play.Taps("call GooglePlayCrap LogIn", "wait 0.6");
        Assert.True(GooglePlayCrap.googlePlayInstance.IsConnectedToGoogleServices);
        Assert.Equal("inactive", Play.Shown("show GooglePlayCrap loginScreen"));
        Assert.Equal(150, PlayerPrefs.GetInt("SpecialCurrency"));

        Play.CutVideo();
        Assert.Contains("CgkI-vywt8AQEAIQCw steps 0 progress 100", Play.Taps("call GooglePlayCrap ToAchievement"));
        // The leaderboard keeps the best score reported, which here equals the current subscriber
        // count.
        Assert.Equal(GameManager.subscribers, PlayGamesPlatform.Instance.Leaderboards["CgkI-vywt8AQEAIQAQ"]);
        Assert.Contains("leaderboards:", Play.Taps("call GooglePlayCrap ToLeaderboard"));
    }

    [Fact]
    public void StoreBoxesAndPriceLabels()
    {
        Play.Launch(Play.Veteran);
        Play.Taps("call GameManager OpenCloseStore");
        Assert.Equal("active", Play.Shown("show GameManager storeScreen"));
        Assert.Equal("N/A", Play.Shown("show PurchasePriceManager iapPageDiamondPack1priceText"));
        // BuyLight 2 takes its price from the Veteran's 500 currency, leaving 350, and selects
        // light 2.
        Play.Taps("call GameManager OpenStoreTab2", "call GameManager BuyLight 2");
        Assert.Equal("True", Play.Shown("show StorePage2 activeSelf"));
        Assert.Equal(2, GameManager.selectedLight);
        Assert.Equal(350, PlayerPrefs.GetInt("Currency"));

        // Opening a box spends the one LootBoxes the Veteran has; a second try with none left does
        // not open the package screen.
        Play.Taps("call GameManager OpenLootBox");
        Assert.Equal("active", Play.Shown("show GameManager packageOpeningScreen"));
        Assert.Equal(0, PlayerPrefs.GetInt("LootBoxes"));
        Play.Taps("call GameManager ClosePackageOpeningScreen", "call GameManager OpenLootBox");
        Assert.Equal("inactive", Play.Shown("show GameManager packageOpeningScreen"));

        // The price text reads N/A until a price is known; after a price is set and the texts are
        // updated, it shows 2.99.
        GameManager.priceFloatDiamondPack1 = 2.99f;
        Play.Taps("call PurchasePriceManager UpdateAllIapPriceTexts");
        Assert.Equal("2.99", Play.Shown("show PurchasePriceManager ingameStoreDiamondPack1priceText"));
    }

    [Fact]
    public void SlidersAndScrollViewsMoveTogetherAndListEntriesAnimateAtMidScreen()
    {
        Play.Launch(Play.Veteran);
        Play.Taps("call GameManager OpenCloseStore");
        Assert.Equal("State=1", Play.Shown("show ListEntry0 Animator"));
        Assert.Equal("State=0", Play.Shown("show ListEntry1 Animator"));
        // Setting the slider to 0.8 and syncing moves the scroll rect to 0.8, which raises its
        // content by 0.2 of its height, so entry 1 instead of entry 0 sits mid-screen and
        // animates.
        Play.Taps("call SliderManager.storePage1slider normalizedValue 0.8", "call SliderManager UpdateSliders");
        Assert.Equal("0.8", Play.Shown("show SliderManager storePage1scrollRect"));
        Assert.Equal("State=1", Play.Shown("show ListEntry1 Animator"));
        Assert.Equal("State=0", Play.Shown("show ListEntry0 Animator"));

        // The sync also runs the other way: a scroll position set directly is copied to the slider
        // when the tab opens.
        SliderManager.instance.storePage1scrollRect.verticalNormalizedPosition = 0.3f;
        Play.Taps("call GameManager OpenStoreTab 1");
        Assert.Equal("0.3", Play.Shown("show SliderManager storePage1slider"));
    }

    [Fact]
    public void LifetimeStatsAndNumberFormatting()
    {
        Play.Launch(Play.Veteran);
        Play.CutVideo();
        // After one cut video, the lifetime stat named baaaa reads 1.
        Assert.Equal("1", Play.Taps("call DataManager RequestIntFromSaves baaaa").Split('\n')[1].Trim());
        // Numbers from 100000 up are shortened: 254300 gives 254.3K, 2500000 gives 2.50M and
        // exactly 1000000 gives 1M, while 99999 stays as it is.
        Assert.Equal("254.3K", Play.Taps("call DataManager grandsAndMillions 254300").Split('\n')[1].Trim());
        Assert.Equal("2.50M", DataManager.grandsAndMillions(2500000));
        Assert.Equal("1M", DataManager.grandsAndMillions(1000000));
        Assert.Equal("99999", DataManager.grandsAndMillions(99999));
        // These two checks fit letters counted from a = 0, with 26 wrapping back to a.
        Assert.Equal(12, DataManager.instance.IntFromAlphabet("m"));
        Assert.Equal("a", DataManager.instance.AlphabetFromNumbre(26));
    }
}
