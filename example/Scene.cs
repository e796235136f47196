// The start's scene: what the game's Unity scene holds, built in code. Art and sound are absent, so
// sprites are blank placeholders of a size and clips are empty.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code every object the game's managers reference, then starts them through EngineHost.
/// </summary>
public static class Scene
{
    /// <summary>
    /// A snapshot of every writable static field in the game's assembly, taken at the first launch;
    /// it stays null until then.
    /// </summary>
    static Dictionary<FieldInfo, object> launchStatics;

    // A launch is a fresh start of the game: a new scene, Awake and Start, with the saved progress.
    public static void Launch()
    {
        // The statics must be restored before Boot runs Awake, or the restored values, such as
        // each manager's old instance, would overwrite what Awake assigns.
        EngineHost.Reset();
        RestoreStatics();
        Build();
        EngineHost.Boot();
    }

    // A new process starts with the game's static fields as they were at the first launch.
    static void RestoreStatics()
    {
        // Open generic types are skipped because their static fields cannot be read, and const and
        // readonly fields are skipped because they cannot be set; the query runs lazily, only when
        // the snapshot is taken.
        IEnumerable<FieldInfo> fields = typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral && !f.IsInitOnly);
        // Only the first launch records the values, and every launch, the first included, writes
        // them back, so a second Launch in the same process starts like the first.
        if (launchStatics == null)
        {
            launchStatics = fields.ToDictionary(f => f, f => f.GetValue(null));
        }
        foreach (var pair in launchStatics)
        {
            pair.Key.SetValue(null, pair.Value);
        }
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject obj = new GameObject(name);
        // A null parent leaves the object at the scene root.
        obj.transform.parent = parent?.transform;
        obj.SetActive(active);
        return obj;
    }

    /// <summary>
    /// Creates a new object holding a single added component of type T and returns that component.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// A blank texture of the given size, used where only a sprite's size matters.
    /// </summary>
    static Sprite Art(int width, int height)
    {
        return new Sprite(new Texture2D(width, height));
    }

    /// <summary>
    /// ToList builds the list at once, so make runs exactly once per index: Many(3, f) calls f(0),
    /// f(1) and f(2).
    /// </summary>
    static List<T> Many<T>(int count, Func<int, T> make)
    {
        return Enumerable.Range(0, count).Select(make).ToList();
    }

    static void Build()
    {
        // Each manager sits on its own root object named after its type, so a command can reach it
        // by either name.
        GameManager game = Add<GameManager>("GameManager");
        TutorialManager tutorial = Add<TutorialManager>("TutorialManager");
        SoundManager sound = Add<SoundManager>("SoundManager");
        ThemeManager themes = Add<ThemeManager>("ThemeManager");
        CommentManager comments = Add<CommentManager>("CommentManager");
        ChallengeManager challenges = Add<ChallengeManager>("ChallengeManager");
        BrokenToolsManager brokenTools = Add<BrokenToolsManager>("BrokenToolsManager");
        GooglePlayCrap googlePlay = Add<GooglePlayCrap>("GooglePlayCrap");
        GuideManager guides = Add<GuideManager>("GuideManager");
        SideBonusManager sideBonuses = Add<SideBonusManager>("SideBonusManager");
        SliderManager sliders = Add<SliderManager>("SliderManager");
        PurchasePriceManager prices = Add<PurchasePriceManager>("PurchasePriceManager");
        Add<DataManager>("DataManager");

        //Items: 0-89 normal, 90-99 the collab ones (category 7), all under one holder in allItems order
        game.allItemsWorldHolder = Obj("Items");
        // Items 0 to 89 go to normalItems; 90 to 99 are sorted by rarity (index % 5), so 90 is
        // common, 94 legendary and 95 common again, two per rarity.
        for (int i = 0; i < 100; i++)
        {
            GameObject item = BuildItem(i, game.allItemsWorldHolder);
            game.allItems.Add(item);
            int rarity = item.GetComponent<ItemScript>().itemRarity;
            if (i < 90)
            {
                game.normalItems.Add(item);
            }
            else
            {
                // The array is indexed by rarity, which BuildItem always sets between 0 and 4.
                new[] { game.commonCollabItems, game.uncommonCollabItems, game.rareCollabItems, game.epicCollabItems, game.legendaryCollabItems }[rarity].Add(item);
            }
        }
        game.currentItem = game.allItems[0];
        // Five colours, one per rarity 0 to 4, indexed by itemRarity.
        game.rarityColorsList = new List<Color> { new Color(0.6f, 0.6f, 0.6f), new Color(0.2f, 0.8f, 0.2f), new Color(0.2f, 0.4f, 1f), new Color(0.7f, 0.2f, 0.9f), new Color(1f, 0.6f, 0f) };
        // Eight category colours for categories 0 to 7, where 7 is the collab category; c = 0
        // gives (0, 1, 0.5).
        game.itemCategoryColorsList = Many(8, c => new Color(c / 8f, 1 - c / 8f, 0.5f));
        // Seven entries in each trend list, one per normal category 0 to 6.
        game.trendCurtains = Many(7, t => Art(1000, 400));
        game.trendCurtainRolls = Many(7, t => Art(1000, 100));
        game.curtainTrendImages = Many(7, t => Art(400, 300));
        game.trendCurtainBottomCircleColors = Many(7, t => new Color(t / 7f, 0.3f, 0.3f));
        game.trendCurtainFrontCircleColors = Many(7, t => new Color(0.3f, t / 7f, 0.3f));
        game.method3requiremenet = 1000;
        game.method4requiremenet = 10000;
        game.method5requiremenet = 50000;
        game.selectedButton = Color.white;
        game.unselectedButton = new Color(0.5f, 0.5f, 0.5f);
        // Prices and perfections are paired by index: the second camera costs 200 and gives 0.6.
        game.cameraPrices = new List<int> { 10, 200, 1000 };
        game.cameraPerfections = new List<float> { 0.3f, 0.6f, 0.9f };
        game.lightPrices = new List<int> { 10, 150, 800 };
        game.lightPerfections = new List<float> { 0.3f, 0.6f, 0.9f };
        game.menuOnlyWorldItems = new List<GameObject> { Obj("Sofa"), Obj("Computer") };
        game.largeTableAnimator = Add<Animator>("LargeTable", Obj("LargeTableHolder"));
        game.endScreen = Obj("EndScreen", null, false);
        game.endScreenAnimator = game.endScreen.AddComponent<Animator>();
        game.pauseScreen = Obj("PauseScreen", null, false);
        game.pauseScreen.AddComponent<Animator>();
        game.dailyReportContent5 = Obj("DailyReportContent5");
        game.dailyReportContent5.AddComponent<Animator>();
        // Five animators named ItemSlot1 to ItemSlot5.
        game.itemSlotAnimators = Many(5, s => Add<Animator>("ItemSlot" + (s + 1)));
        game.videoDetailFlashAnimators = Many(3, d => Add<Animator>("VideoDetail" + (d + 1)));

        //The collection: one card template, copied into a card per item by SpawnCollection
        game.collectionElementHolder = Obj("CollectionCards");
        GameObject card = Obj("Card", game.collectionElementHolder);
        card.AddComponent<Image>();
        card.AddComponent<CollectionElementScript>();
        Add<Image>("Background", card);
        GameObject panel = Obj("ItemPanel", card);
        Add<Image>("ItemImage", panel);
        // Method1 to Method5 give one image per destruction method.
        for (int m = 1; m <= 5; m++)
        {
            Add<Image>("Method" + m, panel);
        }
        Add<Image>("Category", panel);
        Obj("Hidden", card);
        Add<Image>("Rarity", card);
        Obj("MiscBonus", card);

        //The five tools, hidden until a video uses one
        game.destructionMethodsWorldHolder = Obj("Tools");
        // Each tool root starts inactive under the tools holder, its collider on a named child,
        // and the collider is returned.
        Collider2D Tool(string name, string part)
        {
            return Add<BoxCollider2D>(part, Obj(name, game.destructionMethodsWorldHolder, false));
        }
        Collider2D blade = Tool("CuttingTool", "Blade");
        Collider2D flame = Tool("BurningTool", "Flame");
        // The dropping tool sits two levels down, under its holder and hanger, unlike the other
        // tools.
        GameObject droppingHanger = Obj("DroppingToolHanger", Obj("DroppingToolHolder", game.destructionMethodsWorldHolder, false));
        Collider2D droppingTool = Add<BoxCollider2D>("DroppingTool", droppingHanger);
        Collider2D shredder = Tool("ShreddingTool", "Shredder");
        Collider2D slicerHead = Tool("SlicingTool", "SlicerHead");
        slicerHead.gameObject.AddComponent<SlicerHeadScript>();
        // The order cutting, burning, dropping, shredding, slicing matches the five method lists
        // in BuildItem, and CommentManager indexes its comment lists in the same order with
        // currentDestructionMethod - 1.
        game.toolColliders = new List<Collider2D> { blade, flame, droppingTool, shredder, slicerHead };
        game.currentToolCollider = blade;
        game.selectedCuttingBlade = blade.gameObject;
        blade.transform.localPosition = new Vector3(1, 0);
        game.selectedCuttingParticleSystem = blade.gameObject.AddComponent<ParticleSystem>();
        game.selectedDroppingTool = droppingTool.gameObject;
        // FreezeAll keeps the dropping tool from falling under physics.
        droppingTool.gameObject.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        droppingTool.gameObject.AddComponent<DroppingToolGroundCheck>();
        brokenTools.droppingToolRenderer = droppingTool.gameObject.AddComponent<SpriteRenderer>();
        // Four wear sprites for BrokenToolsManager: at durability 50, wear is 0.5, 0.5 × 3 + 0.5 =
        // 2, so sprite 2 is shown.
        brokenTools.droppingToolWearSprites = Many(4, w => Art(100, 100));
        Obj("Table").tag = "Table";
        Obj("Ground").tag = "Ground";

        //The store's pages; the first one's list entries scroll past the middle of the screen
        game.storeScreen = Obj("StoreScreen", null, false);
        // Five pages, StorePage1 to StorePage5, handed to the slider manager in order by the tuple
        // assignment.
        GameObject[] pages = Many(5, p => Obj("StorePage" + (p + 1), game.storeScreen)).ToArray();
        (sliders.storePage1object, sliders.storePage2object, sliders.storePage3object, sliders.storePage4object, sliders.storePage5object) = (pages[0], pages[1], pages[2], pages[3], pages[4]);
        sliders.storePage1scrollRect = pages[0].AddComponent<ScrollRect>();
        sliders.storePage1scrollRect.content = (RectTransform)Obj("StorePage1Content", pages[0]).transform;
        // The first page's content is 2000 units tall, giving the entries room to scroll.
        sliders.storePage1scrollRect.content.sizeDelta = new Vector2(0, 2000);
        for (int e = 0; e < 5; e++)
        {
            ListObjectScript entry = Add<ListObjectScript>("ListEntry" + e, sliders.storePage1scrollRect.content.gameObject);
            entry.gameObject.AddComponent<Animator>();
            // Entries sit 400 apart at y = 960, 560, 160, -240 and -640.
            entry.transform.localPosition = new Vector3(0, 960 - 400 * e);
            entry.thisElementHasWeapon = true;
        }

        //The tutorial: its messages, the piggy bank on its rope, the workshop's tools
        tutorial.tutorialMessages = new List<string> { "WELCOME TO YOUR CHANNEL!", "CUT THE ROPE!", "BUY A CAMERA!", "BUY A LIGHT!", "OPEN THE BOXES!",
            "HERE IS YOUR FIRST ITEM!", "TOYS ARE TRENDING! PICK AN ITEM!", "PICK A METHOD!", "Destroy", "YOUR VIDEO IS OUT!",
            "RATE THE COMMENTS!", "FIX YOUR TOOL!", "NEW METHODS UNLOCK AS YOU GROW!", "THAT'S IT!", "GOOD LUCK!" };
        // One mini image per message, fifteen in all.
        tutorial.tutorialMiniImages = Many(15, m => Art(64, 64));
        tutorial.anniWorld = Obj("World");
        // The tutorial shares the game's own end-screen animator, not a copy.
        tutorial.endScreenAnimator = game.endScreenAnimator;
        GameObject workshop = Obj("Workshop");
        tutorial.cuttingToolWorkshopHolder = Obj("CuttingToolWorkshop", workshop);
        tutorial.burningToolWorkshopHolder = Obj("BurningToolWorkshop", workshop);
        tutorial.droppingToolWorkshopHolder = Obj("DroppingToolWorkshop", workshop);
        tutorial.shreddingToolWorkshopHolder = Obj("ShreddingToolWorkshop", workshop);
        tutorial.slicingToolWorkshopHolder = Obj("SlicingToolWorkshop", workshop);
        tutorial.tutorialDroppingPiggyBankHolder = Obj("PiggyBankHolder", null, false);
        GameObject rope = Obj("Rope", tutorial.tutorialDroppingPiggyBankHolder);
        tutorial.ropeSwingingLeft = Obj("RopeSwingingLeft", rope);
        // The right swing and the cut rope start inactive, while the left swing and the knot show.
        tutorial.ropeSwingingRight = Obj("RopeSwingingRight", rope, false);
        tutorial.ropeKnot = Obj("RopeKnot", rope);
        tutorial.ropeCut = Obj("RopeCut", rope, false);
        PiggyBankScript piggyBank = Add<PiggyBankScript>("PiggyBank", rope);
        // The piggy bank hangs at (-1, 5) from the rope, and FreezeAll holds it in place.
        piggyBank.transform.localPosition = new Vector3(-1, 5);
        piggyBank.piggyBankSr = piggyBank.gameObject.AddComponent<SpriteRenderer>();
        piggyBank.piggyBankRb = piggyBank.gameObject.AddComponent<Rigidbody2D>();
        piggyBank.piggyBankRb.constraints = RigidbodyConstraints2D.FreezeAll;
        piggyBank.piggyBankShattered = Obj("PiggyBankShattered", piggyBank.gameObject, false);
        // The tutorial and the piggy bank hold the same Rigidbody2D.
        tutorial.piggyBankRb = piggyBank.piggyBankRb;
        tutorial.ropeAudio1 = rope.AddComponent<AudioSource>();
        tutorial.ropeAudio2 = rope.AddComponent<AudioSource>();

        // The clips are empty but named, so "show" on a playing source prints a name such as
        // "playing Crush0".
        sound.crushClips = Many(2, c => new AudioClip { name = "Crush" + c });
        sound.introClips = Many(2, c => new AudioClip { name = "Intro" + c });
        sound.reactionClips = Many(2, c => new AudioClip { name = "Reaction" + c });
        themes.themeNames = new List<string> { "BASIC", "NEON", "GOLD" };
        // Requirements pair with names by index: NEON needs 1000 and GOLD 100000.
        themes.themeRequirements = new List<int> { 0, 1000, 100000 };
        themes.themeTexts = Many(3, t => Add<Text>("Theme" + (t + 1)));
        // Three challenges: 3 videos pay 100, and one intro and one reaction pay 50 each.
        challenges.challengeTypes = new List<string> { "Video", "Intro", "Reaction" };
        challenges.challengeGoals = new List<int> { 3, 1, 1 };
        challenges.challengeRewards = new List<int> { 100, 50, 50 };
        challenges.challengeTexts = Many(3, c => Add<Text>("Challenge" + (c + 1)));
        guides.endGameGuideHolder = Obj("EndGameGuide", null, false);
        guides.endGameGuideHolder.AddComponent<Animator>();

        // FillBlanks runs after the explicit assignments, so only fields still null get blanks;
        // ThemeManager, ChallengeManager, BrokenToolsManager and DataManager are not in this list.
        Component[] managers = { game, tutorial, sound, comments, googlePlay, guides, sideBonuses, sliders, prices };
        foreach (Component manager in managers)
        {
            FillBlanks(manager);
        }
        // Hide runs after FillBlanks because most of these fields are blank objects created there;
        // each name must be a public GameObject field, or the lookup or cast throws.
        Hide(game, "itemSlotsScreen", "destroySlotsScreen", "getMoreSlotsScreen", "packageOpeningScreen", "collaborationScreen", "collectionItemInfoHolder",
            "storeButtonXobject", "itemShadowHolder", "droppingShadow", "extrasHolder", "collectionThemesHolder");
        Hide(tutorial, "tutorialMasterHolder", "tutorialDroppingPiggyBankButtonHolder", "tutorialCameraHolder", "tutorialLightHolder", "tutorialPackagesHolder",
            "tutorialUnlocksHolder", "tutorialUnlocks2Holder", "piggyBankDroppingBackgroundShadow", "fixHandGuide", "tutorialOpenBoxesHiddenButton",
            "commentRatingComment1guide", "commentRatingComment2guide", "packageOpeningGuideHand1", "packageOpeningGuideHand2", "packageOpeningGuideHand3",
            "packageOpeningGuideHand4", "toyTrendColorFlash", "playButtonAdditionalGuide");
        Hide(googlePlay, "loginScreen", "extrasLoggedInHolder");
        Hide(comments, "commentStreakWarningScreen");
    }

    static GameObject BuildItem(int index, GameObject holder)
    {
        // Every item starts inactive under the holder.
        GameObject root = Obj("Item" + index, holder, false);
        ItemScript item = root.AddComponent<ItemScript>();
        // With references off, only the lists are created, so reference fields stay null unless
        // set below.
        FillBlanks(item, false);
        // Rarity cycles 0 to 4; category is index / 5 % 7 for normal items, so index 49 gives 9 %
        // 7 = 2, and items 90 and above get 7; toughness cycles 1 to 3, and every index ending in
        // 9 is explosive.
        item.itemRarity = index % 5;
        item.itemCategory = index < 90 ? index / 5 % 7 : 7;
        item.itemToughness = 1 + index % 3;
        item.itemFlamable = 2;
        item.itemExplosive = index % 10 == 9 ? 1 : 0;
        item.itemWidener = 2;
        item.itemName = index == 6 ? "TEDDY BEAR" : index == 20 ? "ORANGE" : index == 24 ? "SPONGE" : index == 49 ? "HAMBURGER" : "ITEM " + index;
        item.itemDescription = "THE " + item.itemName + " OF THE SHOW.";
        item.collabSender = "CHANNEL " + index;
        item.collabMessage = "LET'S DESTROY THIS TOGETHER!";
        item.itemSprite = Art(200, 300);
        item.itemImageSpriteUI = Art(200, 200);
        // One breaking point per destruction method, five in all.
        item.itemBreakingPoints = new List<float> { 0.5f, 0.5f, 0.5f, 0f, 0f };
        string[] methods = { "cutting", "burning", "dropping", "shredding", "slicing" };
        foreach (string method in methods)
        {
            // The fields are found by name, so each method needs public fields named like
            // cuttingPositiveComments, or GetField returns null and SetValue throws.
            typeof(ItemScript).GetField(method + "PositiveComments").SetValue(item, new List<string> { "BEST " + method.ToUpper() + " EVER!", "MORE " + method.ToUpper() + " PLEASE" });
            typeof(ItemScript).GetField(method + "NegativeComments").SetValue(item, new List<string> { "BORING " + method.ToUpper(), "I WANT MY TIME BACK" });
        }

        GameObject visual = Obj("Visual", root);
        item.mainSprite = Add<SpriteRenderer>("MainSprite", visual);
        item.mainSprite.gameObject.AddComponent<Animator>();
        item.splitSprite = Add<SpriteRenderer>("SplitSprite", visual);
        item.colliderMasterHolder = Obj("ColliderMaster", root);
        item.colliderHolder = Obj("ColliderHolder", item.colliderMasterHolder);
        item.colliderAny = item.colliderHolder.AddComponent<BoxCollider2D>();
        item.colliderTestingObject = Obj("ColliderTest", item.colliderHolder);
        item.burnSpotsHolder = Obj("BurnSpots", root);
        // Three burn spots, all inactive.
        for (int s = 0; s < 3; s++)
        {
            Obj("BurnSpot" + s, item.burnSpotsHolder, false);
        }
        item.burntAshesParticles = Obj("Ashes", root, false);
        item.slicedRemains = Obj("SlicedRemains", root, false);
        item.slicedPart1Object = Obj("SlicedPart1", item.slicedRemains);
        item.slicedPart2Object = Obj("SlicedPart2", item.slicedRemains);
        item.slicedPart3Object = Obj("SlicedPart3", item.slicedRemains);
        item.slicedPart4Object = Obj("SlicedPart4", item.slicedRemains);
        return root;
    }

    // Every reference the scene would assign and the build left empty gets a blank object of its
    // own, under a parent of its own; lists start empty.
    static void FillBlanks(Component owner, bool references = true)
    {
        // Only public instance fields are considered, so private fields are left as they are.
        foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            string name = owner.GetType().Name + "." + field.Name;
            // Fields already set are kept, including lists created where they are declared.
            if (field.GetValue(owner) != null)
            {
                continue;
            }
            // Any List<T> gets a new empty list of its own type.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                field.SetValue(owner, Activator.CreateInstance(type));
            }
            else if (references && type == typeof(GameObject))
            {
                // A blank GameObject is named after its field, such as
                // "CommentManager.commentStreakWarningScreen", under a parent with ".holder"
                // added, so commands can find it by that name.
                field.SetValue(owner, Obj(name, Obj(name + ".holder")));
            }
            else if (references && typeof(Component).IsAssignableFrom(type))
            {
                // A component field gets that component added to a new object named the same way.
                field.SetValue(owner, Obj(name, Obj(name + ".holder")).AddComponent(type));
            }
            else if (references && type == typeof(Sprite))
            {
                // A missing sprite gets a blank 100 × 100 one; fields of any other type, such as
                // numbers, strings and colours, are left as they are.
                field.SetValue(owner, Art(100, 100));
            }
        }
    }

    /// <summary>
    /// Deactivates the GameObjects held in the named public fields.
    /// </summary>
    static void Hide(Component owner, params string[] fields)
    {
        foreach (string field in fields)
        {
            ((GameObject)owner.GetType().GetField(field).GetValue(owner)).SetActive(false);
        }
    }
}
