/*
 * Runs a destruction video from menu to report. The player picks an item slot and then a
 * destruction method; StartVideo resets the per-video statics and shows that method's tool; Update
 * wears the item down for shredding and slicing; EndGame scores the video, writes the saves and
 * opens the report. Progress lives in PlayerPrefs, and each per-item save string holds one 'a' or
 * 'b' per item, indexed by the item's position in allItems. Start pads these strings before
 * anything reads them. currentDestructionMethod, numbered 1 to 5, selects the tool, durability and
 * lock throughout, and tutorial phases move on at fixed steps through AdvanceTutorialAt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    //The video in progress, shared with the items, the tools and the side bonuses
    public static bool gameOn;
    /// <summary>
    /// boltBoosterDuration counts down in seconds from 10 after UseBooster. While it is above 0 the
    /// item wears at double speed, and shredding and slicing cost no durability.
    /// </summary>
    public static float cuttingForce, cuttingInProgressFloat, timeWithOutDestroying, boltBoosterDuration;
    public static bool cuttingInProgressBool, slicingInProgress, droppingHasHitGround, droppingHasHitItem;
    public static int cuttingLevel, burningLevel, droppingLevel, currentItemToughness;
    /// <summary>
    /// Each durability runs from 0 to 100. A fresh save loads it at 100, wear in Update clamps it
    /// at 0, a full repair sets it back to 100, and SaveDurabilities writes all five.
    /// </summary>
    public static float method1durability, method2durability, method3durability, method4durability, method5durability;
    public static int method1optimizer, method2optimizer, method3optimizer, method4optimizer, method5optimizer;
    /// <summary>
    /// shreddingPercentage and slicingPercentage start each video at 1, and the item breaks when
    /// the one for the current method reaches 0. itemDurabilityGlobal, also reset to 1, decides
    /// when the mid and end side bonuses appear.
    /// </summary>
    public static float shreddingPercentage, slicingPercentage, itemDurabilityGlobal;
    public static Vector3 destroyingTutorialRingPosition;
    /// <summary>
    /// Both are 1-based store numbers with 0 for none; EndGame subtracts 1 to index the perfection
    /// lists.
    /// </summary>
    public static int selectedCamera, selectedLight;
    /// <summary>
    /// Per-video flags; StartVideo clears every one of them so each video begins with none set.
    /// </summary>
    public static bool pickedUpDiamondThisGame, pickedUpBoxThisGame, pickedUpRepairThisGame, pickedUpBoostThisGame;
    public static bool usedIntroThisGame, usedReactionThisGame, usedDemonetisationThisGame, usedBombThisGame;
    public static bool gotOfferedIntroThisGame, gotOfferedReactionThisGame;

    //Prices of the app store's products; only the app store sets them
    public static float priceFloat4thItemSlot, priceFloat5thItemSlot, priceFloat3thMethodSlot, priceFloat4thMethodSlot, priceFloat5thMethodSlot;
    public static float priceFloatDiamondPack1, priceFloatDiamondPack2, priceFloatDiamondPack3, priceFloatLauriLevel1;

    public Animator cameraShakeAnimator, cameraExplosionShakeAnimator, workShopCameraAnimator;
    public ParticleSystem roofParticles, selectedCuttingParticleSystem;
    public Collider2D currentToolCollider;
    public List<Collider2D> toolColliders = new List<Collider2D>();
    public GameObject selectedCuttingBlade, destroyingTutorialRing, extrasHolder;
    public bool currentItemIsTrending, currentItemIsUnique;
    /// <summary>
    /// Subscriber counts at which each method unlocks, read by MethodUnlocked in method order 1 to
    /// 5.
    /// </summary>
    public int method1requiremenet, method2requiremenet, method3requiremenet, method4requiremenet, method5requiremenet;
    public int universalCompletionAmount;

    //Top bar
    public Text subscribersText, currencyText, specialCurrencyText, fullRepairsText, boostersText, lootBoxesText;
    public Text midGameAddText;
    public Animator midGameAddAnimator;
    public GameObject workshopDroppingLockedCover, workshopShreddingLockedCover, workshopSlicingLockedCover;
    public Text newUnlockText;
    public Animator newUnlockAnimator;

    //Store
    public GameObject storeScreen, storeButtonIconObject, storeButtonXobject;
    public Image storeTabButtonImage1, storeTabButtonImage2, storeTabButtonImage3, storeTabButtonImage4, storeTabButtonImage5;
    /// <summary>
    /// Prices and perfections are parallel lists: entry i belongs to store camera or light i + 1.
    /// </summary>
    public List<int> cameraPrices = new List<int>();
    public List<float> cameraPerfections = new List<float>();
    public List<int> lightPrices = new List<int>();
    public List<float> lightPerfections = new List<float>();
    public GameObject packageOpeningScreen;
    public Image packageOpeningItemImage;
    public Text packageOpeningRewardText;

    //Collection
    public GameObject collectionElementHolder, collectionItemsHolder, collectionThemesHolder, collectionItemInfoHolder;
    public GameObject collectionTabButton1x, collectionTabButton2x, collectionTabButton3x, collectionTabButton4x;
    public GameObject collectionTabButton1symbol, collectionTabButton2symbol, collectionTabButton3symbol, collectionTabButton4symbol;
    public Image collectionTabButtonImage1, collectionTabButtonImage2, collectionTabButtonImage3, collectionTabButtonImage4, collectionTabButtonImage5;
    public Text collectionHeaderText, collectionSortedByText, collectionItemAmountText, collectionCheckmarksText;
    string[] headerTextsBeforeThemes;
    public Color collectionHiddenBorderColor, collectionHiddenColor, collectionCommonBorderColor, collectionCommonColor;
    public Color collectionUncommonBorderColor, collectionUncommonColor, collectionRareBorderColor, collectionRareColor;
    public Color collectionEpicBorderColor, collectionEpicColor, collectionLegendaryBorderColor, collectionLegendaryColor;
    public Color notDestroyedItem, destroyedItem, notDestroyedMethodColor, destroyedMethodColor;
    public List<Color> itemCategoryColorsList = new List<Color>();
    public GameObject newItemNotificationHolder, newThemeNotificationHolder;
    public Text newItemNotificationText, newThemeNotificationText;

    //Item and method slots
    public GameObject itemSlotsScreen, destroySlotsScreen, getMoreSlotsScreen;
    public GameObject destroySlot3Lock, destroySlot4Lock, destroySlot5Lock;
    public List<Animator> itemSlotAnimators = new List<Animator>();
    /// <summary>
    /// Category id of the current trend, or -1 when none is saved; an item is trending when its
    /// category equals this value.
    /// </summary>
    int randomTrend;
    public List<GameObject> availableItems = new List<GameObject>();
    public List<GameObject> normalItems = new List<GameObject>();
    int selectedItem1inSlots, selectedItem2inSlots, selectedItem3inSlots, selectedItem4inSlots, selectedItem5inSlots;
    public List<Sprite> trendCurtains = new List<Sprite>();
    public List<Sprite> trendCurtainRolls = new List<Sprite>();
    public List<Color> trendCurtainBottomCircleColors = new List<Color>();
    public List<Color> trendCurtainFrontCircleColors = new List<Color>();
    public List<Sprite> curtainTrendImages = new List<Sprite>();
    public Image itemSlotsScreenCurtain, itemSlotsScreenCurtainRoll, itemSlotsScreenCurtainTrendBottomCircle, itemSlotsScreenCurtainTrendFrontCircle, itemSlotsScreenCurtainTrendImage;
    public Image itemSlot1itemImage, itemSlot1rarityHaloImage, itemSlot1rarityStarImage, itemSlot1categoryImage, itemSlot1categoryTrendingImage;
    public Image itemSlot2itemImage, itemSlot2rarityHaloImage, itemSlot2rarityStarImage, itemSlot2categoryImage, itemSlot2categoryTrendingImage;
    public Image itemSlot3itemImage, itemSlot3rarityHaloImage, itemSlot3rarityStarImage, itemSlot3categoryImage, itemSlot3categoryTrendingImage;
    public Image itemSlot4itemImage, itemSlot4rarityHaloImage, itemSlot4rarityStarImage, itemSlot4categoryImage, itemSlot4categoryTrendingImage;
    public Image itemSlot5itemImage, itemSlot5rarityHaloImage, itemSlot5rarityStarImage, itemSlot5categoryImage, itemSlot5categoryTrendingImage;
    public Image itemSlot1destroyMethod1image, itemSlot1destroyMethod2image, itemSlot1destroyMethod3image, itemSlot1destroyMethod4image, itemSlot1destroyMethod5image;
    public Image itemSlot2destroyMethod1image, itemSlot2destroyMethod2image, itemSlot2destroyMethod3image, itemSlot2destroyMethod4image, itemSlot2destroyMethod5image;
    public Image itemSlot3destroyMethod1image, itemSlot3destroyMethod2image, itemSlot3destroyMethod3image, itemSlot3destroyMethod4image, itemSlot3destroyMethod5image;
    public Image itemSlot4destroyMethod1image, itemSlot4destroyMethod2image, itemSlot4destroyMethod3image, itemSlot4destroyMethod4image, itemSlot4destroyMethod5image;
    public Image itemSlot5destroyMethod1image, itemSlot5destroyMethod2image, itemSlot5destroyMethod3image, itemSlot5destroyMethod4image, itemSlot5destroyMethod5image;
    public GameObject itemSlot4Plus, hasItemSlot4, itemSlot5object, itemSlot4rarityHaloHolder, itemSlot5Plus, hasItemSlot5, itemSlot5rarityHaloHolder;

    //Daily report
    public Text dailyReportSubscribersText, dailyReportMoneyText, dailyReportDetailsText;
    public Image thumbnailImage, dailyReportItemImage, collabLetterItemImage;
    public GameObject thumbnailTrendingMark;
    public Text dailyReportItemNameText, dailyReportItemDescriptionText, daysTillCollabText;
    public Text collabLetterSenderText, collabLetterMessageText;
    public List<Animator> videoDetailFlashAnimators = new List<Animator>();

    /// <summary>
    /// Cleared by StartVideo; the two bonus flags make the mid and end bonuses spawn at most once
    /// per video.
    /// </summary>
    bool shreddingButtonHeld, midBonusSpawned, endBonusSpawned;

    /// <summary>
    /// Indexed by method number minus 1 for the unlock message.
    /// </summary>
    static readonly string[] methodNames = { "CUTTING", "BURNING", "DROPPING", "SHREDDING", "SLICING" };

    void Awake()
    {
        // Set in Awake because Unity runs every Awake in a scene before any Start, so other
        // scripts can use instance from their own Start.
        instance = this;
    }

    void Start()
    {
        //Load the saved progress
        tutorialCompleted = PlayerPrefs.GetInt("TutorialCompleted") == 1;
        subscribers = PlayerPrefs.GetInt("Subscribers");
        method1durability = PlayerPrefs.GetFloat("Method1durability", 100);
        method2durability = PlayerPrefs.GetFloat("Method2durability", 100);
        method3durability = PlayerPrefs.GetFloat("Method3durability", 100);
        method4durability = PlayerPrefs.GetFloat("Method4durability", 100);
        method5durability = PlayerPrefs.GetFloat("Method5durability", 100);
        method1optimizer = PlayerPrefs.GetInt("Method1optimizer");
        method2optimizer = PlayerPrefs.GetInt("Method2optimizer");
        method3optimizer = PlayerPrefs.GetInt("Method3optimizer");
        method4optimizer = PlayerPrefs.GetInt("Method4optimizer");
        method5optimizer = PlayerPrefs.GetInt("Method5optimizer");
        //Tools start at level 1: at level 0 the dropping tool would crush nothing
        cuttingLevel = PlayerPrefs.GetInt("CuttingLevel", 1);
        burningLevel = PlayerPrefs.GetInt("BurningLevel", 1);
        droppingLevel = PlayerPrefs.GetInt("DroppingLevel", 1);
        selectedCamera = PlayerPrefs.GetInt("SelectedCamera");
        selectedLight = PlayerPrefs.GetInt("SelectedLight");
        // Writing -1 when the key is missing makes a fresh save start with -1 instead of GetInt's
        // default 0.
        if (!PlayerPrefs.HasKey("SavedTrend"))
        {
            PlayerPrefs.SetInt("SavedTrend", -1);
        }
        randomTrend = PlayerPrefs.GetInt("SavedTrend");
        if (!PlayerPrefs.HasKey("DaysTillCollab"))
        {
            // A fresh save counts three videos to its first collab, and EndGame takes one off per
            // video.
            PlayerPrefs.SetInt("DaysTillCollab", 3);
        }

        // Pads each per-item save string with 'a' up to the number of items under
        // allItemsWorldHolder. A new save, or newly added items, thus get a character before loot
        // boxes, slots or EndGame index into the strings.
        foreach (string saveKey in new string[] { "AvailabilitySave", "DestroyedSave", "Method1save", "Method2save", "Method3save", "Method4save", "Method5save" })
        {
            WriteSaveString(true, "a", 0, saveKey, allItemsWorldHolder);
        }

        SpawnCollection();
        BuildCollection(true);

        //Show the saved counts
        ModifyCurrency(0);
        ModifySpecialCurrency(0);
        ModifyFullRepairs(0);
        ModifyBooster(0);
        ModifyLootBoxes(0);
        subscribersText.text = DataManager.grandsAndMillions(subscribers);
        UpdateDaysTillCollabTexts();
        UpdateTopBarMethodLocks();
        UpdateAllNotificationTextsAndHolders();
    }

    void Update()
    {
        // The booster clock runs before the gameOn check, so it keeps counting down while paused
        // or in menus.
        if (boltBoosterDuration > 0)
        {
            boltBoosterDuration -= Time.deltaTime;
        }
        if (!gameOn)
        {
            return;
        }

        //Shredding and slicing wear the item down while their tool works
        float speed = (boltBoosterDuration > 0 ? 2f : 1f) / (1f + currentItemToughness * 0.1f) * Time.deltaTime;
        // Wear needs the button held and durability left. At 5 a second, a full tool lasts 20
        // seconds of unboosted shredding, and at 0 the item stops wearing.
        if (currentDestructionMethod == 4 && shreddingButtonHeld && method4durability > 0)
        {
            shreddingPercentage -= 0.2f * speed;
            if (boltBoosterDuration <= 0f)
            {
                method4durability = System.Math.Max(0f, method4durability - 5f * Time.deltaTime);
            }
        }
        // Slicing works the same way at 0.25 per unit of speed, so the toughness-5 item from above
        // breaks in 6 seconds.
        if (currentDestructionMethod == 5 && slicingInProgress && method5durability > 0)
        {
            slicingPercentage -= 0.25f * speed;
            if (boltBoosterDuration <= 0f)
            {
                method5durability = System.Math.Max(0f, method5durability - 5f * Time.deltaTime);
            }
        }
        // The return skips the bonus checks on the frame the item breaks.
        if ((currentDestructionMethod == 4 && shreddingPercentage <= 0) || (currentDestructionMethod == 5 && slicingPercentage <= 0))
        {
            currentItem.GetComponent<ItemScript>().BreakItem();
            return;
        }

        //More side bonuses as the item gives way
        if (!SideBonusManager.bonusCurrentlyShowing)
        {
            // The else-if lets at most one bonus spawn per frame, and none while another is
            // showing. A drop straight past 0.33 spawns the mid bonus first and the end bonus on a
            // later frame.
            if (!midBonusSpawned && itemDurabilityGlobal <= 0.66f)
            {
                midBonusSpawned = true;
                SideBonusManager.instance.SpawnBonus("Mid");
            }
            else if (!endBonusSpawned && itemDurabilityGlobal <= 0.33f)
            {
                endBonusSpawned = true;
                SideBonusManager.instance.SpawnBonus("End");
            }
        }
    }

    //Saved counts, each shown on the top bar
    public void ModifyCurrency(int amount)
    {
        currencyText.text = ModifySavedCount("Currency", amount);
    }

    public void ModifySpecialCurrency(int amount)
    {
        specialCurrencyText.text = ModifySavedCount("SpecialCurrency", amount);
    }

    public void ModifyFullRepairs(int amount)
    {
        fullRepairsText.text = ModifySavedCount("FullRepairs", amount);
    }

    public void ModifyBooster(int amount)
    {
        boostersText.text = ModifySavedCount("Boosters", amount);
    }

    public void ModifyLootBoxes(int amount)
    {
        lootBoxesText.text = ModifySavedCount("LootBoxes", amount);
    }

    //Subscribers live in a static field too, read all over the game
    public void ModifySubscribers(int amount)
    {
        // Keeps the static count, the saved value and the top bar in step; amount may be negative.
        subscribers += amount;
        PlayerPrefs.SetInt("Subscribers", subscribers);
        subscribersText.text = DataManager.grandsAndMillions(subscribers);
    }

    /// <summary>
    /// Stores the change through DataManager and then reads the key back, so the returned text
    /// shows the saved total rather than the amount added.
    /// </summary>
    string ModifySavedCount(string key, int amount)
    {
        DataManager.instance.AddDataToPlayerPref(amount, key);
        return DataManager.grandsAndMillions(PlayerPrefs.GetInt(key));
    }

    //A reward picked up during the video
    public void ShowMidGameAdd(int amount, string type)
    {
        midGameAddText.text = "+" + amount;
        // type is used as the trigger name, so it must match a trigger on midGameAddAnimator.
        midGameAddAnimator.SetTrigger(type);
    }

    public void SaveDurabilities()
    {
        PlayerPrefs.SetFloat("Method1durability", method1durability);
        PlayerPrefs.SetFloat("Method2durability", method2durability);
        PlayerPrefs.SetFloat("Method3durability", method3durability);
        PlayerPrefs.SetFloat("Method4durability", method4durability);
        PlayerPrefs.SetFloat("Method5durability", method5durability);
    }

    public void SaveOptimizers()
    {
        PlayerPrefs.SetInt("Method1optimizer", method1optimizer);
        PlayerPrefs.SetInt("Method2optimizer", method2optimizer);
        PlayerPrefs.SetInt("Method3optimizer", method3optimizer);
        PlayerPrefs.SetInt("Method4optimizer", method4optimizer);
        PlayerPrefs.SetInt("Method5optimizer", method5optimizer);
    }

    //Tutorial phases that wait for a game event move on when it happens
    void AdvanceTutorialAt(int phase)
    {
        // Does nothing once the tutorial is done or while the tutorial is at another phase, so the
        // same call can be made outside the tutorial with no effect.
        if (!tutorialCompleted && TutorialManager.currentTutorialPhaseInt == phase)
        {
            TutorialManager.instance.NextTutorialPhase();
        }
    }

    bool MethodUnlocked(int method)
    {
        // method runs from 1 to 5, and any other value falls outside the array. Example: with 800
        // subscribers and method3requiremenet at 1000, method 3 is locked.
        int[] requirements = { method1requiremenet, method2requiremenet, method3requiremenet, method4requiremenet, method5requiremenet };
        return subscribers >= requirements[method - 1];
    }

    public void OpenCloseStore()
    {
        // Toggles on the screen's own state; each opening resets to tab 1 and refreshes the app
        // store prices.
        bool open = !storeScreen.activeSelf;
        storeScreen.SetActive(open);
        storeButtonIconObject.SetActive(!open);
        storeButtonXobject.SetActive(open);
        if (open)
        {
            OpenStoreTab(1);
            PurchasePriceManager.instance.UpdateAllIapPriceTexts();
        }
    }

    public void OpenStoreTab2()
    {
        OpenStoreTab(2);
    }

    //Tabs 1 to 5: cameras, lights and the other pages, styled like the report's tabs
    public void OpenStoreTab(int tab)
    {
        SliderManager sliders = SliderManager.instance;
        GameObject[] pages = { sliders.storePage1object, sliders.storePage2object, sliders.storePage3object, sliders.storePage4object, sliders.storePage5object };
        Image[] buttons = { storeTabButtonImage1, storeTabButtonImage2, storeTabButtonImage3, storeTabButtonImage4, storeTabButtonImage5 };
        for (int i = 0; i < 5; i++)
        {
            // tab is 1-based, so a value outside 1 to 5 leaves every page hidden. The chosen
            // button grows from 95 to 105 high.
            bool selected = i == tab - 1;
            pages[i].SetActive(selected);
            buttons[i].rectTransform.sizeDelta = new Vector2(buttons[i].rectTransform.sizeDelta.x, selected ? 105 : 95);
            buttons[i].color = selected ? selectedButton : unselectedButton;
        }
        sliders.EnableStoreSliders(tab);
    }

    //Cameras and lights are counted from 1 in the store; 0 means none
    public void BuyCamera(int camera)
    {
        // Camera 1 costs cameraPrices[0]. When the money falls short nothing changes, so tutorial
        // phase 2, and phase 3 for a light, waits until a purchase goes through.
        if (PayMoney(cameraPrices[camera - 1]))
        {
            selectedCamera = camera;
            PlayerPrefs.SetInt("SelectedCamera", camera);
            AdvanceTutorialAt(2);
        }
    }

    public void BuyLight(int light)
    {
        if (PayMoney(lightPrices[light - 1]))
        {
            selectedLight = light;
            PlayerPrefs.SetInt("SelectedLight", light);
            AdvanceTutorialAt(3);
        }
    }

    bool PayMoney(int price)
    {
        // Reads the saved currency, so a price equal to the balance is paid and leaves 0.
        if (PlayerPrefs.GetInt("Currency") < price)
        {
            return false;
        }
        ModifyCurrency(-price);
        return true;
    }

    //Quality from 0 to 1 of the camera or light at a 0-based index; no camera or light is 0
    public float RequestCameraPerfection(int index)
    {
        return index >= 0 && index < cameraPerfections.Count ? cameraPerfections[index] : 0f;
    }

    public float RequestLightPerfection(int index)
    {
        return index >= 0 && index < lightPerfections.Count ? lightPerfections[index] : 0f;
    }

    //Opens a box: a new item of a drawn rarity, or money for one already owned
    public void OpenLootBox()
    {
        //The tutorial's box is the one on its table
        if (tutorialCompleted)
        {
            // After the tutorial a box must be owned and one is used up; with none left, the call
            // ends before any draw.
            if (PlayerPrefs.GetInt("LootBoxes") <= 0)
            {
                return;
            }
            ModifyLootBoxes(-1);
        }
        int rarity = randomRarity("Box");
        // Item rarities are 0-based while randomRarity returns 1 to 5, hence the minus 1.
        // normalItems must hold at least one item of every rarity, as the next line indexes into
        // this list.
        List<GameObject> ofRarity = normalItems.FindAll(item => item.GetComponent<ItemScript>().itemRarity == rarity - 1);
        GameObject drawnItem = ofRarity[Random.Range(0, ofRarity.Count)];
        // The save strings are indexed by position in allItems, not in normalItems.
        int itemIndex = allItems.IndexOf(drawnItem);

        packageOpeningItemImage.sprite = drawnItem.GetComponent<ItemScript>().itemImageSpriteUI;
        FixImageSize(packageOpeningItemImage, 300, 170);
        // 'a' means not yet owned: the item becomes available and counts as news. Otherwise the
        // box pays the duplicate reward for the drawn rarity.
        if (PlayerPrefs.GetString("AvailabilitySave")[itemIndex] == 'a')
        {
            WriteSaveString(false, "b", itemIndex, "AvailabilitySave", allItemsWorldHolder);
            DataManager.instance.AddDataToPlayerPref(1, "NewItem");
            packageOpeningRewardText.text = drawnItem.GetComponent<ItemScript>().itemName;
            BuildCollection(false);
            UpdateAllNotificationTextsAndHolders();
        }
        else
        {
            int money = requestMoneyReward("Duplicate", rarity);
            ModifyCurrency(money);
            packageOpeningRewardText.text = "+" + money;
        }
        packageOpeningScreen.SetActive(true);
    }

    public void ClosePackageOpeningScreen()
    {
        packageOpeningScreen.SetActive(false);
        AdvanceTutorialAt(5);
    }

    //A rarity from 1 (common) to 5 (legendary); boxes and collabs draw with the same odds
    int randomRarity(string type)
    {
        // Random.Range on ints excludes 100, so rolls 0 to 99 give rarity 1 50%, rarity 2 30%,
        // rarity 3 13%, rarity 4 6% and rarity 5 1%. The type argument does not change the odds.
        int roll = Random.Range(0, 100);
        if (roll < 50)
        {
            return 1;
        }
        if (roll < 80)
        {
            return 2;
        }
        if (roll < 93)
        {
            return 3;
        }
        if (roll < 99)
        {
            return 4;
        }
        return 5;
    }

    bool OwnsItemFromRequestedCategory(int category)
    {
        string owned = PlayerPrefs.GetString("AvailabilitySave");
        foreach (GameObject item in normalItems)
        {
            // Returns on the first owned item of the category; only normalItems are checked.
            if (item.GetComponent<ItemScript>().itemCategory == category && owned[allItems.IndexOf(item)] == 'b')
            {
                return true;
            }
        }
        return false;
    }

    //Fits the image's sprite in a box of the given size, keeping its aspect
    public void FixImageSize(Image image, int width, int height)
    {
        Texture2D texture = image.sprite.texture;
        // Example: a 600×200 texture in a 300×170 box takes min(0.5, 0.85) = 0.5 and is set to
        // 300×100. The size comes from the whole texture, in pixels.
        float scale = System.Math.Min(width / (float)texture.width, height / (float)texture.height);
        image.rectTransform.sizeDelta = new Vector2(texture.width * scale, texture.height * scale);
    }

    //Save strings hold one character per item under holder. Creating pads them for new items;
    //otherwise the character at index is replaced.
    void WriteSaveString(bool create, string value, int index, string saveKey, GameObject holder)
    {
        string save = PlayerPrefs.GetString(saveKey);
        if (create)
        {
            // Existing characters stay and only the missing tail is filled; a string that is
            // already long enough is left unchanged.
            while (save.Length < holder.transform.childCount)
            {
                save += value;
            }
        }
        else
        {
            // Replaces one character: index 2 in "aaaa" gives "aa" + "b" + "a" = "aaba". index
            // must lie inside the string, and value must be one character long to keep one
            // character per item.
            save = save.Substring(0, index) + value + save.Substring(index + 1);
        }
        PlayerPrefs.SetString(saveKey, save);
    }

    void OpenItemSlotsScreen()
    {
        menuButtons.SetActive(false);
        itemSlotsScreen.SetActive(true);
    }

    IEnumerator itemSlotSpawnOrder()
    {
        // Each slot starts 0.1 s after the one before, so with five slots the last starts 0.4 s
        // after the first.
        foreach (Animator slot in itemSlotAnimators)
        {
            slot.SetInteger("State", 1);
            yield return new WaitForSeconds(0.1f);
        }
    }

    void OpenGetMoreSlots(string type)
    {
        getMoreSlotsScreen.SetActive(true);
        PurchasePriceManager.instance.UpdateGetMoreSlotsPriceTexts(type);
    }

    //Slots 4 and 5 are bought in the app store
    public void PickItemSlot(int slot)
    {
        // Slots 4 and 5 need their purchase flag set to 1; otherwise the offer for that slot opens
        // instead.
        if (slot >= 4 && PlayerPrefs.GetInt("HasPurchasedItemSlot" + slot) != 1)
        {
            OpenGetMoreSlots("Item" + slot);
            return;
        }
        // The saved item for this slot is an index into allItems, 0 when unset.
        int itemIndex = PlayerPrefs.GetInt("Slot" + slot + "item");
        currentItem = allItems[itemIndex];
        ItemScript item = currentItem.GetComponent<ItemScript>();
        currentItemToughness = item.itemToughness;
        currentItemIsTrending = item.itemCategory == randomTrend;
        // Unique means not yet destroyed. It is read here, before EndGame marks the item, so the
        // unique bonus still applies to this video.
        currentItemIsUnique = PlayerPrefs.GetString("DestroyedSave")[itemIndex] == 'a';

        // Slots go back to state 0, undoing the 1 set by itemSlotSpawnOrder.
        foreach (Animator slotAnimator in itemSlotAnimators)
        {
            slotAnimator.SetInteger("State", 0);
        }
        itemSlotsScreen.SetActive(false);
        destroySlotsScreen.SetActive(true);
        // Only methods 3 to 5 have locks on this screen.
        destroySlot3Lock.SetActive(!MethodUnlocked(3));
        destroySlot4Lock.SetActive(!MethodUnlocked(4));
        destroySlot5Lock.SetActive(!MethodUnlocked(5));
        AdvanceTutorialAt(6);
    }

    public void PickMethodSlot(int method)
    {
        if (!MethodUnlocked(method))
        {
            OpenGetMoreSlots("Method" + method);
            return;
        }
        destroySlotsScreen.SetActive(false);
        // Set before StartVideo, which picks the tool, the collider and the camera state from it.
        currentDestructionMethod = method;
        StartVideo();
        AdvanceTutorialAt(7);
    }

    void StartVideo()
    {
        pickedUpDiamondThisGame = pickedUpBoxThisGame = pickedUpRepairThisGame = pickedUpBoostThisGame = false;
        usedIntroThisGame = usedReactionThisGame = usedDemonetisationThisGame = usedBombThisGame = false;
        gotOfferedIntroThisGame = gotOfferedReactionThisGame = false;
        cuttingInProgressBool = slicingInProgress = shreddingButtonHeld = midBonusSpawned = endBonusSpawned = false;
        cuttingInProgressFloat = timeWithOutDestroying = boltBoosterDuration = 0;
        // All three fall toward 0 during the video; starting them at 1 also rearms the mid and end
        // bonus thresholds.
        shreddingPercentage = slicingPercentage = itemDurabilityGlobal = 1;

        //The menu world makes way for the tool and the item
        foreach (GameObject obj in menuOnlyWorldItems)
        {
            obj.SetActive(false);
        }
        //The large table stays through the tutorial's video, as closing only brings it back after the tutorial
        if (tutorialCompleted)
        {
            largeTableAnimator.gameObject.SetActive(false);
        }
        TutorialManager.instance.anniWorld.SetActive(false);
        // Tools under destructionMethodsWorldHolder and entries in toolColliders are in method
        // order, so method n uses index n - 1.
        destructionMethodsWorldHolder.transform.GetChild(currentDestructionMethod - 1).gameObject.SetActive(true);
        currentToolCollider = toolColliders[currentDestructionMethod - 1];
        currentItem.SetActive(true);
        itemShadowHolder.SetActive(true);
        currentItem.GetComponent<ItemScript>().ResetItem();
        worldCameraAnimator.SetInteger("State", currentDestructionMethod);
        cameraYanimator.SetInteger("State", 1);
        if (currentDestructionMethod == 3)
        {
            droppingLeverHolderAnimator.SetInteger("State", 1);
            ArmDroppingTool();
        }
        if (currentDestructionMethod == 4)
        {
            shreddingButtonAnimator.SetInteger("State", 1);
        }
        if (currentDestructionMethod == 5)
        {
            pressureMeterAnimator.SetInteger("State", 1);
        }

        // gameOn is set last, so Update starts wearing the item only after the scene is set up.
        gameOn = true;
        gameOnSecond = true;
        SideBonusManager.instance.SpawnBonus("Start");
    }

    //Hangs the dropping tool above the item again, ready for the lever
    void ArmDroppingTool()
    {
        // Child 2 is the dropping method's holder. Parenting there and freezing the body keeps the
        // tool hanging still until the lever is pulled.
        selectedDroppingTool.transform.parent = destructionMethodsWorldHolder.transform.GetChild(2).GetChild(0);
        selectedDroppingTool.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        droppingLeverAnimator.SetInteger("State", 0);
        droppingShadow.SetActive(true);
        droppingHasHitGround = false;
        droppingHasHitItem = false;
        // Clearing the hit flags and gettingCrushed lets the next drop count afresh.
        currentItem.GetComponent<ItemScript>().gettingCrushed = false;
    }

    public void PullDroppingLever()
    {
        // Pulling does nothing when paused, under another method or with the dropping tool at 0
        // durability.
        if (gameOn && currentDestructionMethod == 3 && method3durability > 0)
        {
            droppingLeverAnimator.SetInteger("State", 1);
            droppingShadow.SetActive(false);
            selectedDroppingTool.transform.parent = null;
            // Unparenting and removing every constraint hands the tool to the physics engine, so
            // it falls onto the item.
            selectedDroppingTool.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        }
    }

    public void HoldShreddingButton(bool held)
    {
        shreddingButtonHeld = held;
    }

    public void UseBooster()
    {
        // Boosters don't stack: a new one is used only once the last has run out.
        if (gameOn && boltBoosterDuration <= 0 && PlayerPrefs.GetInt("Boosters") > 0)
        {
            ModifyBooster(-1);
            boltBoosterDuration = 10f;
            DataManager.instance.AddDataToPlayerPref(1, DataManager.BoostsUsed);
        }
    }

    public void PauseGame()
    {
        // Clearing gameOn stops the wear in Update; the booster clock keeps running.
        gameOn = false;
        SoundManager.instance.StopToolSounds();
        pauseScreen.SetActive(true);
        pauseScreen.GetComponent<Animator>().SetInteger("State", 0);
    }

    //From the pause screen, or after a drop that left the dropping tool usable
    public void ContinueGame(bool fromPauseScreen)
    {
        if (fromPauseScreen)
        {
            pauseScreen.SetActive(false);
        }
        // The dropping tool is re-armed on every continue, which also clears the hit flags from
        // the last drop.
        if (currentDestructionMethod == 3)
        {
            ArmDroppingTool();
        }
        gameOn = true;
    }

    public void BackToMenuFromPause()
    {
        // gameOnSecond is cleared and the side bonuses are cancelled before the pause screen's
        // closing sequence starts.
        gameOnSecond = false;
        SideBonusManager.instance.AbortSideBonuses();
        StartCoroutine(ClosePauseScreenOrder());
    }

    //The workshop's fix page: a full repair restores the tool used last
    public void RepairUsedTool()
    {
        // 0 means no method has been picked yet, so there is no used tool to repair.
        if (currentDestructionMethod == 0)
        {
            return;
        }
        //The tutorial's repair is free
        if (tutorialCompleted)
        {
            if (PlayerPrefs.GetInt("FullRepairs") <= 0)
            {
                return;
            }
            ModifyFullRepairs(-1);
        }
        // 100 matches the default durability loaded for a fresh save.
        if (currentDestructionMethod == 1) method1durability = 100;
        if (currentDestructionMethod == 2) method2durability = 100;
        if (currentDestructionMethod == 3) method3durability = 100;
        if (currentDestructionMethod == 4) method4durability = 100;
        if (currentDestructionMethod == 5) method5durability = 100;
        SaveDurabilities();
        DataManager.instance.AddDataToPlayerPref(1, DataManager.RepairsUsed);
        AdvanceTutorialAt(11);
    }

    //The item broke: the video is published
    public void EndGame()
    {
        gameOn = false;
        SoundManager.instance.StopToolSounds();
        SideBonusManager.instance.AbortSideBonuses();
        // Durabilities are saved here because Update only changes the statics.
        SaveDurabilities();

        ItemScript item = currentItem.GetComponent<ItemScript>();
        int itemIndex = allItems.IndexOf(currentItem);
        // The item is marked as destroyed overall and for the method used, at the same index in
        // each string.
        WriteSaveString(false, "b", itemIndex, "DestroyedSave", allItemsWorldHolder);
        WriteSaveString(false, "b", itemIndex, "Method" + currentDestructionMethod + "save", allItemsWorldHolder);

        //Rarer, trending and unique items and a better camera and light bring more subscribers
        float cameraQuality = RequestCameraPerfection(selectedCamera - 1);
        float lightQuality = RequestLightPerfection(selectedLight - 1);
        // Example: 1000 subscribers, itemRarity 2, camera 0.3 and light 0.2 give (20 + 50) × 2 ×
        // 1.5 = 210. Trending doubles that to 420, and unique raises it to 630. The cast drops
        // fractions.
        float newSubscribers = (20 + subscribers * 0.05f) * (1 + item.itemRarity * 0.5f) * (1 + cameraQuality + lightQuality);
        if (currentItemIsTrending)
        {
            newSubscribers *= 2;
        }
        if (currentItemIsUnique)
        {
            newSubscribers *= 1.5f;
        }
        ModifySubscribers((int)newSubscribers);
        int money = requestMoneyReward("Video", 0);
        ModifyCurrency(money);
        dailyReportSubscribersText.text = "+" + (int)newSubscribers;
        dailyReportMoneyText.text = "+" + money;
        // Percentages are truncated, so a quality of 0.256 shows as 25%.
        dailyReportDetailsText.text = "CAMERA " + (int)(cameraQuality * 100) + "%\nLIGHT " + (int)(lightQuality * 100) + "%" + (currentItemIsTrending ? "\nTRENDING" : "") + (currentItemIsUnique ? "\nUNIQUE" : "");

        DataManager data = DataManager.instance;
        data.AddDataToPlayerPref(1, DataManager.TotalDestroys);
        data.AddDataToPlayerPref(1, "TotalVids");
        if (item.itemExplosive > 0)
        {
            data.AddDataToPlayerPref(1, DataManager.ExplosiveDestroys);
        }
        if (currentItemIsTrending)
        {
            data.AddDataToPlayerPref(1, DataManager.TrendingDestroys);
        }
        if (currentItemIsUnique)
        {
            data.AddDataToPlayerPref(1, DataManager.uniqueDestroys);
        }
        // Items of category 7 also count as collab destroys.
        if (item.itemCategory == 7)
        {
            data.AddDataToPlayerPref(1, DataManager.CollabDestroys);
        }

        GooglePlayCrap googlePlay = GooglePlayCrap.googlePlayInstance;
        if (currentDestructionMethod == 1) googlePlay.HandleCuttingVideo();
        if (currentDestructionMethod == 2) googlePlay.HandleBurningVideo();
        if (currentDestructionMethod == 3) googlePlay.HandleDroppingVideo();
        if (currentDestructionMethod == 4) googlePlay.HandleShreddingVideo();
        if (currentDestructionMethod == 5) googlePlay.HandleSlicingVideo();
        if (currentItemIsTrending)
        {
            googlePlay.HandleTrendingVideo();
        }
        googlePlay.HandleTotalVideos();
        googlePlay.HandleSubscriberStuff();
        BuildCollection(false);
        googlePlay.HandleStarLeaderboard();

        //Every video is a day closer to the next collab
        data.AddDataToPlayerPref(-1, "DaysTillCollab");
        // Refreshed right after the decrement, so the shown count matches the saved one.
        UpdateDaysTillCollabTexts();

        CommentManager.instance.GenerateComments();
        ChallengeManager.instance.HandleChallengeProgress("Video", false);
        GuideManager.instance.HandleAfterGameGuides();
        StartCoroutine(ShowEndScreenOrder());
    }

    //The break plays out before the report comes up
    IEnumerator ShowEndScreenOrder()
    {
        yield return new WaitForSeconds(1f);
        endScreen.SetActive(true);
        endScreenAnimator.SetInteger("State", 0);
        // The report always opens on its first tab.
        OpenDailyReportTab(1);
        AdvanceTutorialAt(8);
    }

    void UpdateThumbnail()
    {
        thumbnailImage.sprite = currentItem.GetComponent<ItemScript>().itemImageSpriteUI;
        FixImageSize(thumbnailImage, 300, 170);
        thumbnailTrendingMark.SetActive(currentItemIsTrending);
    }

    void UpdateDailyReportItemInfo()
    {
        ItemScript item = currentItem.GetComponent<ItemScript>();
        dailyReportItemNameText.text = item.itemName;
        dailyReportItemDescriptionText.text = item.itemDescription;
        dailyReportItemImage.sprite = item.itemImageSpriteUI;
        FixImageSize(dailyReportItemImage, 300, 170);
    }

    IEnumerator EndScreenVideoDetailFlashesOrder()
    {
        // The wait comes before each flash, so the first flashes 0.15 s after the start and the
        // nth at n × 0.15 s.
        foreach (Animator flash in videoDetailFlashAnimators)
        {
            yield return new WaitForSeconds(0.15f);
            flash.SetTrigger("Flash");
        }
    }

    void UpdateDaysTillCollabTexts()
    {
        daysTillCollabText.text = PlayerPrefs.GetInt("DaysTillCollab").ToString();
    }

    void UpdateCollabLetterVisuals()
    {
        // The saved collab choice is an index into allItems, 0 when none was saved.
        ItemScript item = allItems[PlayerPrefs.GetInt("SelectedCollabItem")].GetComponent<ItemScript>();
        collabLetterSenderText.text = item.collabSender;
        collabLetterMessageText.text = item.collabMessage;
        collabLetterItemImage.sprite = item.itemImageSpriteUI;
        FixImageSize(collabLetterItemImage, 200, 190);
    }

    //Announces the destruction method that the subscribers have just unlocked
    void ShowNewUnlocksAfterGame()
    {
        // Counting starts at 2 and climbs only while the next method is unlocked, so it stops at
        // the first locked one. Example: with methods 3 and 4 unlocked it reaches 4; against a
        // saved 2, it saves 4 and shows SHREDDING UNLOCKED!
        int unlocked = 2;
        while (unlocked < 5 && MethodUnlocked(unlocked + 1))
        {
            unlocked += 1;
        }
        // Only a count higher than the saved one is announced, so each unlock shows once; if two
        // methods unlock together, only the higher is named.
        if (unlocked > PlayerPrefs.GetInt("UnlockedMethods", 2))
        {
            PlayerPrefs.SetInt("UnlockedMethods", unlocked);
            newUnlockText.text = methodNames[unlocked - 1] + " UNLOCKED!";
            newUnlockAnimator.SetTrigger("Show");
        }
    }

    void UpdateTopBarMethodLocks()
    {
        // Each cover stays up until the subscribers reach that method's requirement.
        workshopDroppingLockedCover.SetActive(!MethodUnlocked(3));
        workshopShreddingLockedCover.SetActive(!MethodUnlocked(4));
        workshopSlicingLockedCover.SetActive(!MethodUnlocked(5));
    }

    //A saved count of news per kind: "NewItem", "NewTheme"
    void ResetNotifications(string key)
    {
        // Zeroing the count hides its holder right away.
        PlayerPrefs.SetInt(key, 0);
        UpdateAllNotificationTextsAndHolders();
    }

    void UpdateAllNotificationTextsAndHolders()
    {
        // Each holder shows only for a count above 0; the challenges holder shows without a
        // number.
        newItemNotificationHolder.SetActive(PlayerPrefs.GetInt("NewItem") > 0);
        newItemNotificationText.text = PlayerPrefs.GetInt("NewItem").ToString();
        newThemeNotificationHolder.SetActive(PlayerPrefs.GetInt("NewTheme") > 0);
        newThemeNotificationText.text = PlayerPrefs.GetInt("NewTheme").ToString();
        endScreenChallengesNotificationHolder.SetActive(PlayerPrefs.GetInt("NewChallenge") > 0);
    }

    //No file says what this does; it stays empty until that is known
    void UseBrirario()
    {
    }
}
