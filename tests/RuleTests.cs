/*
 * Exercises the game's reward, sorting, offer, end-of-video, comment, challenge, guide, tutorial,
 * tool, slot, repair, loot-box and sign-in rules through a scripted play session. Each test first
 * calls Play.Launch with saved-preference lines such as "int Subscribers = 500", then drives the
 * game with textual commands passed to Play.Taps. It then checks PlayerPrefs, static GameManager
 * fields or the state Play.Shown reports. Two helpers build save strings, and a nested fake social
 * platform lets a test answer a sign-in request after the login screen has closed. Because the
 * tests share static game state, each one relaunches before it asserts anything.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the game rests on, with their branches and edge cases.
public class RuleTests
{
    /// <summary>
    /// Builds a preference line of the form "string key = value", the same shape as the literal int
    /// and float lines the tests pass to Play.Launch.
    /// </summary>
    static string Prefs(string key, string value)
    {
        return "string " + key + " = " + value;
    }

    /// <summary>
    /// Returns a copy of the save string with the character at each given index set to 'b', the
    /// mark the assertions treat as set; the input string itself is unchanged. An index past the
    /// end of the string throws.
    /// </summary>
    static string With(string save, params int[] owned)
    {
        char[] chars = save.ToCharArray();
        foreach (int index in owned)
        {
            chars[index] = 'b';
        }
        return new string(chars);
    }

    /// <summary>
    /// Each row gives subscriber count, reward type and multiplier, and the exact reward expected.
    /// The pairs 500/600 and 50000/50001 sit on either side of tier edges, and Duplicate with
    /// multiplier 0 must pay nothing.
    /// </summary>
    [Theory]
    [InlineData(120000, "Collab", 0, 170)]
    [InlineData(120000, "Duplicate", 2, 135)]
    [InlineData(120000, "Duplicate", 0, 0)]
    [InlineData(500, "Bonus", 0, 5)]
    [InlineData(600, "Bonus", 0, 10)]
    [InlineData(50000, "Video", 0, 85)]
    [InlineData(50001, "Video", 0, 75)]
    [InlineData(10000001, "Video", 0, 3335)]
    public void MoneyRewardsScaleWithSubscriberTiers(int subscribers, string type, int multiplier, int expected)
    {
        // Subscribers are set after the launch, so the launched save's own count cannot affect the
        // reward.
        Play.Launch(Play.Veteran);
        GameManager.subscribers = subscribers;
        Assert.Equal(expected, GameManager.instance.requestMoneyReward(type, multiplier));
    }

    [Fact]
    public void SortsPutCardsInTheirOrder()
    {
        // Item 3 is marked destroyed and done by method 1, so the Progress sort below has one
        // partly finished card to put first.
        Play.Launch(Play.Veteran.Append(Prefs("DestroyedSave", With(Play.Nothing, 3))).Append(Prefs("Method1save", With(Play.Nothing, 3))).ToArray());
        Play.Taps("call GameManager SortCollection Rarity");
        int[] cards = Play.Cards();
        // Cards 9 and 24 lead the Rarity order, and Skip(94) leaves the last six of the 100
        // positions.
        Assert.Equal(new[] { 9, 24 }, cards.Take(2));
        Assert.Equal(new[] { 91, 92, 94, 95, 97, 98 }, cards.Skip(94));

        Play.Taps("call GameManager SortCollection Date");
        // The Date sort must restore plain index order 0 to 99, which also fixes the collection at
        // 100 cards.
        Assert.Equal(Enumerable.Range(0, 100), Play.Cards());
        Play.Taps("call GameManager SortCollection Category");
        Assert.Equal(6, Play.Cards()[0]);
        Play.Taps("call GameManager SortCollection Progress");
        Assert.Equal(3, Play.Cards()[0]);
        Play.Taps("call GameManager SortCollection Own");
        // After the Own sort, each of the first 34 cards must be owned according to Play.Owned.
        Assert.All(Play.Cards().Take(34), card => Assert.Equal('b', Play.Owned[card]));
    }

    [Fact]
    public void SuperOffersOnlyItemsWithAMethodLeftAndTheTrendIsAnOwnedCategory()
    {
        // Items 3 and 6 are owned, and item 6 is destroyed and finished by methods 1 and 2, so
        // item 3 is the only owned item with a method left.
        string[] prefs = { "int TutorialCompleted = 1", "int Subscribers = 500", Prefs("AvailabilitySave", With(Play.Nothing, 3, 6)),
            Prefs("DestroyedSave", With(Play.Nothing, 6)), Prefs("Method1save", With(Play.Nothing, 6)), Prefs("Method2save", With(Play.Nothing, 6)) };
        Play.Launch(prefs);
        Play.Taps("call GameManager OfferItems Super");
        // Every one of the five slots must hold item 3, the only item that qualifies.
        Assert.All(Enumerable.Range(1, 5), slot => Assert.Equal(3, PlayerPrefs.GetInt("Slot" + slot + "item")));
        // The assertion accepts either trend 0 or trend 1.
        Assert.Contains(PlayerPrefs.GetInt("SavedTrend"), new[] { 0, 1 });

        //With every method done, Super falls back to any owned item
        Play.Launch(prefs.Append(Prefs("Method1save", With(Play.Nothing, 3, 6))).Append(Prefs("Method2save", With(Play.Nothing, 3, 6))).ToArray());
        Play.Taps("call GameManager OfferItems Super");
        Assert.All(Enumerable.Range(1, 5), slot => Assert.Contains(PlayerPrefs.GetInt("Slot" + slot + "item"), new[] { 3, 6 }));
    }

    [Fact]
    public void NewCollabItemIsNeverTheLastOneAndItsRewardFollowsRarity()
    {
        Play.Launch(Play.Veteran.Append("int Subscribers = 120000").ToArray());
        // Starting from 0, which is outside the 90 to 99 range, means the first pick cannot fail
        // the NotEqual check.
        int last = 0;
        for (int i = 0; i < 20; i++)
        {
            Play.Taps("call GameManager SetNewCollabItem");
            int item = PlayerPrefs.GetInt("SelectedCollabItem");
            Assert.NotEqual(last, item);
            Assert.InRange(item, 90, 99);
            Assert.Equal('b', PlayerPrefs.GetString("AvailabilitySave")[item]);
            // With 120000 subscribers the plain Collab reward is 170, so an item of rarity 1 must
            // store 170 * 3 = 510.
            Assert.Equal(170 * (GameManager.instance.allItems[item].GetComponent<ItemScript>().itemRarity + 2), PlayerPrefs.GetInt("CollabReward"));
            last = item;
        }
    }

    [Fact]
    public void EndGameRecordsTheVideoAndPaysForIt()
    {
        Play.Launch(Play.Veteran.Concat(new[] { "int Slot1item = 3", "int SavedTrend = 0", "int SelectedCamera = 2", "int SelectedLight = 3", "int DaysTillCollab = 4" }).ToArray());
        Play.CutVideo();
        //Item 3: rarity 3, trending, never destroyed, camera 0.6 and light 0.9
        Assert.Equal(60000 + 3020 * 2.5 * 2.5 * 2 * 1.5, GameManager.subscribers);
        Assert.Equal(GameManager.subscribers, PlayerPrefs.GetInt("Subscribers"));
        // The expected currency is 500 plus the Video reward at the new subscriber count, read
        // back through the same method the game uses.
        Assert.Equal(500 + GameManager.instance.requestMoneyReward("Video", 0), PlayerPrefs.GetInt("Currency"));
        Assert.Equal('b', PlayerPrefs.GetString("DestroyedSave")[3]);
        Assert.Equal('b', PlayerPrefs.GetString("Method1save")[3]);
        // The video used method 1, so only Method1save marks item 3, and Method2save keeps 'a'.
        Assert.Equal('a', PlayerPrefs.GetString("Method2save")[3]);
        // Maps each key to its stored int. DaysTillCollab must drop from 4 to 3 after one video.
        Assert.Equal(new[] { 1, 1, 1, 3 }, new[] { "TotalVids", DataManager.TrendingDestroys, DataManager.uniqueDestroys, "DaysTillCollab" }.Select(key => PlayerPrefs.GetInt(key)));
        Assert.Equal("1/500", Play.Shown("show GameManager collectionCheckmarksText"));
    }

    [Fact]
    public void RightRatingsRaiseTheStreakAndWrongOnesEndIt()
    {
        Play.Launch(Play.Veteran.Append("int CommentStreak = 2").ToArray());
        Play.CutVideo();
        // The test treats a comment as positive when its text starts with "BEST" or "MORE", and
        // rates it the matching way.
        bool positive = CommentManager.instance.comment1Text.text.StartsWith("BEST") || CommentManager.instance.comment1Text.text.StartsWith("MORE");
        int subscribers = GameManager.subscribers;
        Play.Taps("call CommentManager RateComment" + (positive ? "Positive" : "Negative") + " 1");
        Assert.Equal(3, PlayerPrefs.GetInt("CommentStreak"));
        // A correct rating adds exactly 3 subscribers on top of the count right after the video.
        Assert.Equal(subscribers + 3, GameManager.subscribers);
        Assert.Equal(3, PlayerPrefs.GetInt(DataManager.HighestCommentStreak));

        positive = CommentManager.instance.comment2Text.text.StartsWith("BEST") || CommentManager.instance.comment2Text.text.StartsWith("MORE");
        // The first tap rates comment 2 the wrong way. The two later taps on the same comment must
        // change nothing, which is why CommentsRated stays at 2.
        Play.Taps("call CommentManager RateComment" + (positive ? "Negative" : "Positive") + " 2", "call CommentManager RateCommentPositive 2",
            "call CommentManager RateCommentNegative 2");
        Assert.Equal(0, PlayerPrefs.GetInt("CommentStreak"));
        Assert.Equal(2, PlayerPrefs.GetInt(DataManager.CommentsRated));
        // Comment 3 was never tapped, so only comment 2 is marked rated.
        Assert.True(CommentManager.instance.ratedComment2 && !CommentManager.instance.ratedComment3);

        //With no streak left, closing needs no warning
        Play.Taps("call GameManager CloseEndScreen false");
        Assert.Equal("inactive", Play.Shown("show CommentManager commentStreakWarningScreen"));
    }

    [Fact]
    public void ChallengesPayOnceAndThemesNotifyOnce()
    {
        Play.Launch(Play.Veteran.Append("int Subscribers = 1000").ToArray());
        // Four Video events are sent, one more than the goal, to check that progress is capped at
        // 3/3.
        for (int i = 0; i < 4; i++)
        {
            ChallengeManager.instance.HandleChallengeProgress("Video", false);
        }
        ChallengeManager.instance.HandleChallengeProgress("Intro", false);
        // Of the two Intro events only one may count, since the shown progress must read 1/1.
        ChallengeManager.instance.HandleChallengeProgress("Intro", true);
        Play.Taps("call GameManager OpenDailyReportTab 5");
        Assert.Equal("active", Play.Shown("show GameManager endScreenChallengesNotificationHolder"));
        // Opening the challenges tab twice must pay only once. The expected 650 currency covers
        // both challenges.
        Play.Taps("call GameManager OpenDailyReportTab 6", "call GameManager OpenDailyReportTab 6");
        Assert.Equal(650, PlayerPrefs.GetInt("Currency"));
        Assert.Equal("VIDEO 3/3", Play.Shown("show Challenge1 text"));
        Assert.Equal("INTRO 1/1", Play.Shown("show Challenge2 text"));
        Assert.Equal("inactive", Play.Shown("show GameManager endScreenChallengesNotificationHolder"));

        // Returning to the main menu twice must not raise the new-theme count above 2.
        Play.Taps("call GameManager ReturnToMainmenuFromGame", "call GameManager ReturnToMainmenuFromGame");
        Assert.Equal("2", Play.Shown("show GameManager newThemeNotificationText"));
        Assert.Equal("DROPPING UNLOCKED!", Play.Shown("show GameManager newUnlockText"));
        Assert.Equal("inactive", Play.Shown("show GameManager workshopDroppingLockedCover"));
        // Opening collection tab 5 must clear the theme notification.
        Play.Taps("call GameManager OpenCollectionTab 5");
        Assert.Equal("inactive", Play.Shown("show GameManager newThemeNotificationHolder"));
        Assert.Equal("NEON", Play.Shown("show Theme2 text"));
        Assert.Equal("LOCKED: 100K SUBS", Play.Shown("show Theme3 text"));
    }

    [Fact]
    public void GuidesShowTheHighestOneOnceAndOnlyAfterTheTutorial()
    {
        // Camera 3 and light 3 with a unique item leave no guide to show.
        Play.Launch(Play.Veteran.Concat(new[] { "int SelectedCamera = 3", "int SelectedLight = 3" }).ToArray());
        GameManager.instance.currentItemIsUnique = true;
        Play.Taps("call GuideManager HandleAfterGameGuides");
        Assert.Equal("inactive", Play.Shown("show GuideManager endGameGuideHolder"));

        // Bomb, diamond and a low camera now all qualify. Each call must show only the first one
        // still unseen, bomb before camera and camera before diamond.
        GameManager.usedBombThisGame = GameManager.pickedUpDiamondThisGame = true;
        GameManager.selectedCamera = 1;
        Play.Taps("call GuideManager HandleAfterGameGuides");
        Assert.Equal("active", Play.Shown("show GuideManager endGameBombGuideHolder"));
        Assert.Equal("inactive", Play.Shown("show GuideManager endGameCameraGuideHolder"));
        // The bomb guide comes with repairs, leaving 2 FullRepairs.
        Assert.Equal(2, PlayerPrefs.GetInt("FullRepairs"));
        Play.Taps("call GuideManager HandleAfterGameGuides");
        Assert.Equal("active", Play.Shown("show GuideManager endGameCameraGuideHolder"));
        Assert.Equal("inactive", Play.Shown("show GuideManager endGameDiamondGuideHolder"));

        GameManager.tutorialCompleted = false;
        // Closing the guide and waiting 0.6 seconds lets it finish closing. With the tutorial
        // marked incomplete, no further guide may appear.
        Play.Taps("call GuideManager CloseEndGameGuide", "wait 0.6", "call GuideManager HandleAfterGameGuides");
        Assert.Equal("inactive", Play.Shown("show GuideManager endGameGuideHolder"));
    }

    [Fact]
    public void TutorialWaitsForTheEventOfItsPhase()
    {
        Play.Launch();
        // Two button presses advance the tutorial only one phase, to phase 1.
        Play.Taps("call TutorialManager NextTutorialPhaseWithButton", "call TutorialManager NextTutorialPhaseWithButton");
        Assert.Equal(1, TutorialManager.currentTutorialPhaseInt);
        // The piggy bank hits the table twice and the test waits 1.1 seconds. It must still
        // advance only one phase and pay 20 currency.
        Play.Taps("call TutorialManager DropPiggyBankFromButton", "collide PiggyBank Table", "collide PiggyBank Table", "wait 1.1");
        Assert.Equal(2, TutorialManager.currentTutorialPhaseInt);
        Assert.Equal(20, PlayerPrefs.GetInt("Currency"));
        // Buying a light in the camera phase must not advance the tutorial.
        Play.Taps("call GameManager BuyLight 1");
        Assert.Equal(2, TutorialManager.currentTutorialPhaseInt);
        Play.Taps("call GameManager BuyCamera 1");
        Assert.Equal(3, TutorialManager.currentTutorialPhaseInt);
        // A second camera purchase must not skip past phase 3.
        Play.Taps("call GameManager BuyCamera 1");
        Assert.Equal(3, TutorialManager.currentTutorialPhaseInt);
    }

    [Fact]
    public void DroppingCrushesUntilTheBreakAndAGroundHitBreaksTheToolUnlessBoosted()
    {
        Play.Launch(Play.Veteran.Append("int Slot1item = 2").ToArray());
        Play.StartVideo(3);
        // Holding the tool for 0.2 seconds and then waiting 1.2 seconds lets the drop and the
        // lever reset finish.
        Play.Taps("call GameManager PullDroppingLever", "touch Items DroppingTool", "wait 0.2", "untouch Items DroppingTool", "wait 1.2");
        //Item 2 has toughness 3: one hit is not enough
        Assert.True(GameManager.gameOn);
        Assert.Equal("State=0", Play.Shown("show GameManager droppingLeverAnimator"));
        // One hit costs 42.75 durability, compared to 3 decimal places.
        Assert.Equal(100 - 42.75f, GameManager.method3durability, 3);
        // Holding for 0.5 seconds gives the stronger hit that breaks the item and ends the game.
        Play.Taps("call GameManager PullDroppingLever", "touch Items DroppingTool", "wait 0.5", "untouch Items DroppingTool");
        Assert.False(GameManager.gameOn);

        Play.Taps("call GameManager CloseEndScreen true", "wait 1");
        Play.StartVideo(3);
        // The booster is used before the pull. A ground hit must then pause the game without using
        // up the tool.
        Play.Taps("call GameManager UseBooster", "call GameManager PullDroppingLever", "collide DroppingTool Ground");
        Assert.Equal("active", Play.Shown("show GameManager pauseScreen"));
        Assert.True(GameManager.method3durability > 0);
        Assert.Equal(1, PlayerPrefs.GetInt(DataManager.BoostsUsed));
        // Waiting 10 seconds before the next pull means the booster no longer applies, so this
        // ground hit must bring durability to 0.
        Play.Taps("call GameManager ContinueGame true", "wait 10", "call GameManager PullDroppingLever", "collide DroppingTool Ground");
        Assert.Equal(0, GameManager.method3durability);
        // With durability at 0 the lever must stay in State=0 and not start another drop.
        Play.Taps("call GameManager ContinueGame true", "call GameManager PullDroppingLever");
        Assert.Equal("State=0", Play.Shown("show GameManager droppingLeverAnimator"));
    }

    [Fact]
    public void LockedSlotsAndMethodsAskToBuyThem()
    {
        // At 5000 subscribers the fifth item slot and the fourth method slot are still locked.
        Play.Launch(Play.Veteran.Append("int Subscribers = 5000").ToArray());
        // Picking locked slot 5 must open the purchase screen on top of the item slot screen and
        // leave that screen open.
        Play.Taps("call GameManager OfferItems Normal", "call GameManager PickItemSlot 5");
        Assert.Equal("active", Play.Shown("show GameManager getMoreSlotsScreen"));
        Assert.Equal("active", Play.Shown("show GameManager itemSlotsScreen"));
        Play.Taps("call GameManager PickItemSlot 1");
        Assert.Equal("inactive", Play.Shown("show GameManager destroySlot3Lock"));
        Assert.Equal("active", Play.Shown("show GameManager destroySlot4Lock"));
        // The price is set before the pick so the purchase screen can show it as "1.99".
        GameManager.priceFloat4thMethodSlot = 1.99f;
        Play.Taps("call GameManager PickMethodSlot 4");
        Assert.Equal("1.99", Play.Shown("show PurchasePriceManager getMoreSlotsIapPriceText"));
        Assert.False(GameManager.gameOn);
        Play.Taps("call GameManager PickMethodSlot 3");
        Assert.True(GameManager.gameOn);
    }

    [Fact]
    public void RepairsUseAFullRepairAfterTheTutorial()
    {
        // The launch leaves method 1 at durability 20, so the repair has something to fix.
        Play.Launch(Play.Veteran.Append("float Method1durability = 20").ToArray());
        Play.CutVideo();
        Play.Taps("call GameManager RepairUsedTool");
        Assert.Equal(100, PlayerPrefs.GetFloat("Method1durability"));
        // The repair must use up the last full repair, leaving 0.
        Assert.Equal(0, PlayerPrefs.GetInt("FullRepairs"));
        Assert.Equal(1, PlayerPrefs.GetInt(DataManager.RepairsUsed));
        GameManager.method1durability = 50;
        // With no full repairs left, the second repair must leave durability at 50.
        Play.Taps("call GameManager RepairUsedTool");
        Assert.Equal(50, GameManager.method1durability);
    }

    [Fact]
    public void BoxesGiveNewItemsOrMoneyForDuplicates()
    {
        // The availability save holds 100 characters: 45 owned and 55 not.
        Play.Launch("int TutorialCompleted = 1", "int LootBoxes = 2", Prefs("AvailabilitySave", new string('b', 45) + new string('a', 55)));
        //Save strings written for fewer items are padded for the new ones
        Assert.Equal(100, PlayerPrefs.GetString("Method5save").Length);
        Play.Taps("call GameManager OpenLootBox");
        int owned = PlayerPrefs.GetString("AvailabilitySave").Count(c => c == 'b');
        // A box either gives a new item, which makes 46 owned and sets NewItem, or pays currency
        // for a duplicate.
        Assert.True(owned == 46 ? PlayerPrefs.GetInt("NewItem") == 1 : PlayerPrefs.GetInt("Currency") > 0);

        // Once every item is owned, any box must give a duplicate, shown as a "+" reward worth at
        // least 5 currency.
        PlayerPrefs.SetString("AvailabilitySave", new string('b', 100));
        Play.Taps("call GameManager OpenLootBox");
        Assert.StartsWith("+", Play.Shown("show GameManager packageOpeningRewardText"));
        Assert.True(PlayerPrefs.GetInt("Currency") >= 5);
    }

    [Fact]
    public void RefusedSignInLeavesAutoLoginOffAndShowsTheLoginScreen()
    {
        Play.Launch(Play.Veteran);
        // Every sign-in attempt is refused. The 0.6 second wait lets the login attempt finish
        // before the checks.
        GooglePlayGames.PlayGamesPlatform.RefuseSignIn = true;
        Play.Taps("call GooglePlayCrap LogIn", "wait 0.6");
        Assert.False(Social.localUser.authenticated);
        Assert.Equal(0, PlayerPrefs.GetInt("AutoLogin"));
        // Play.Taps returns text, and it must not mention "[Play Games]" when the player is not
        // signed in.
        Assert.DoesNotContain("[Play Games]", Play.Taps("call GooglePlayCrap ToLeaderboard"));
        Assert.Equal("active", Play.Shown("show GooglePlayCrap loginScreen"));

        //A sign-in that answers after the login screen has closed still turns auto-login on
        Play.Launch(Play.Veteran);
        // The fake platform holds the sign-in callback so the test can answer it at a time it
        // chooses.
        LateSignIn late = new LateSignIn();
        Social.Active = late;
        // The login screen is first opened by asking for achievements, and it must close before
        // the sign-in answer arrives.
        Play.Taps("call GooglePlayCrap ToAchievement", "call GooglePlayCrap LogIn", "wait 0.6");
        Assert.Equal("inactive", Play.Shown("show GooglePlayCrap loginScreen"));
        late.answer(true);
        Assert.Equal(1, PlayerPrefs.GetInt("AutoLogin"));
    }

    // Sign-in that answers later, as a device's does.
    sealed class LateSignIn : UnityEngine.SocialPlatforms.ISocialPlatform, UnityEngine.SocialPlatforms.ILocalUser
    {
        /// <summary>
        /// Holds the callback from the last Authenticate call. It stays null until Authenticate
        /// runs, and invoking it fakes the device's answer.
        /// </summary>
        public System.Action<bool> answer;
        public bool authenticated { get; set; }
        /// <summary>
        /// The platform is its own local user, so authenticated is read from this object.
        /// </summary>
        public UnityEngine.SocialPlatforms.ILocalUser localUser => this;
        /// <summary>
        /// Only stores the callback and never calls it. The answer is fired later through answer.
        /// </summary>
        public void Authenticate(System.Action<bool> callback) => answer = callback;
        /// <summary>
        /// Score, achievement and UI calls do nothing, and their callbacks are never invoked.
        /// </summary>
        public void ReportScore(long score, string board, System.Action<bool> callback) { }
        public void ReportProgress(string achievementID, double progress, System.Action<bool> callback) { }
        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
    }
}
