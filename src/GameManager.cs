/*
 * Runs the collection screen of GameManager: switching its five tabs, cloning the card elements
 * under collectionElementHolder, painting each card from per-item save strings, and putting the
 * cards in order. The cards are the shared state. SpawnCollection gives each card its position as
 * its name and universalIndex. BuildCollection and every sort use universalIndex to read allItems
 * and the PlayerPrefs strings, where a char of 'a' at an item's index means hidden, not destroyed,
 * or method not done. Sorting writes a float key into each card's name and then reads the names
 * back to move the cards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public partial class GameManager : MonoBehaviour
{
    //Opens the collection tab
    public void OpenCollectionTab(int tab)
    {
        //close the item info
        collectionItemInfoHolder.SetActive(false);

        //disable all X buttons
        collectionTabButton1x.SetActive(false);
        // Each call resets the buttons and the item info first, so the result does not depend on
        // which tab was open before.
        collectionTabButton2x.SetActive(false);
        collectionTabButton3x.SetActive(false);
        collectionTabButton4x.SetActive(false);

        //enable all symbol pictures
        collectionTabButton1symbol.SetActive(true);
        collectionTabButton2symbol.SetActive(true);
        collectionTabButton3symbol.SetActive(true);
        collectionTabButton4symbol.SetActive(true);

        //The themes tab keeps the item tabs' header texts, and the next item tab brings them back
        if (tab == 5 && headerTextsBeforeThemes == null)
        {
            // Saving only while the slot is empty means a second press of the themes tab does not
            // overwrite the saved texts with "THEMES" and the blank line that tab sets below.
            headerTextsBeforeThemes = new[] { collectionHeaderText.text, collectionSortedByText.text };
        }
        // Restoring clears the slot, so the next themes visit saves fresh texts. An item tab
        // opened without a themes visit before it keeps whatever texts are showing.
        if (tab >= 1 && tab <= 4 && headerTextsBeforeThemes != null)
        {
            collectionHeaderText.text = headerTextsBeforeThemes[0];
            collectionSortedByText.text = headerTextsBeforeThemes[1];
            headerTextsBeforeThemes = null;
        }

        //Axes
        if (tab == 1)
        {
            //Change the panels
            collectionItemsHolder.SetActive(true);
            collectionThemesHolder.SetActive(false);

            //Change tab buttons
            collectionTabButtonImage1.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage1.rectTransform.sizeDelta.x, 105);
            // The chosen tab's button is 105 tall and the others are 95, with each width kept.
            // Every branch sets all five buttons, which undoes the previous highlight.
            collectionTabButtonImage2.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage2.rectTransform.sizeDelta.x, 95);
            collectionTabButtonImage3.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage3.rectTransform.sizeDelta.x, 95);
            collectionTabButtonImage4.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage4.rectTransform.sizeDelta.x, 95);
            collectionTabButtonImage5.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage5.rectTransform.sizeDelta.x, 95);

            // Only the chosen tab gets selectedButton, and the other four get unselectedButton in
            // the same pass.
            collectionTabButtonImage1.color = selectedButton;
            collectionTabButtonImage2.color = unselectedButton;
            collectionTabButtonImage3.color = unselectedButton;
            collectionTabButtonImage4.color = unselectedButton;
            collectionTabButtonImage5.color = unselectedButton;

            // Tabs 1 to 4 share the items panel and differ only in the highlight and the number
            // passed here. Their header texts are the last sort's.
            SliderManager.instance.EnableCollectionSliders(1);

        }

        //Combat
        if (tab == 2)
        {
            //Change the panels
            collectionItemsHolder.SetActive(true);
            collectionThemesHolder.SetActive(false);

            //Change tab buttons
            collectionTabButtonImage1.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage1.rectTransform.sizeDelta.x, 95);
            // This is the same layout as the axes branch, with button 2 raised to 105.
            collectionTabButtonImage2.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage2.rectTransform.sizeDelta.x, 105);
            collectionTabButtonImage3.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage3.rectTransform.sizeDelta.x, 95);
            collectionTabButtonImage4.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage4.rectTransform.sizeDelta.x, 95);
            collectionTabButtonImage5.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage5.rectTransform.sizeDelta.x, 95);

            collectionTabButtonImage1.color = unselectedButton;
            collectionTabButtonImage2.color = selectedButton;
            collectionTabButtonImage3.color = unselectedButton;
            collectionTabButtonImage4.color = unselectedButton;
            collectionTabButtonImage5.color = unselectedButton;

            SliderManager.instance.EnableCollectionSliders(2);
        }

        //Field
        if (tab == 3)
        {
            //Change the panels
            collectionItemsHolder.SetActive(true);
            collectionThemesHolder.SetActive(false);

            //Change tab buttons
            collectionTabButtonImage1.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage1.rectTransform.sizeDelta.x, 95);
            collectionTabButtonImage2.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage2.rectTransform.sizeDelta.x, 95);
            collectionTabButtonImage3.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage3.rectTransform.sizeDelta.x, 105);
            collectionTabButtonImage4.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage4.rectTransform.sizeDelta.x, 95);
            collectionTabButtonImage5.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage5.rectTransform.sizeDelta.x, 95);

            collectionTabButtonImage1.color = unselectedButton;
            collectionTabButtonImage2.color = unselectedButton;
            collectionTabButtonImage3.color = selectedButton;
            collectionTabButtonImage4.color = unselectedButton;
            collectionTabButtonImage5.color = unselectedButton;

            SliderManager.instance.EnableCollectionSliders(3);
        }

        //Misc
        if (tab == 4)
        {
            //Change the panels
            collectionItemsHolder.SetActive(true);
            collectionThemesHolder.SetActive(false);

            //Change tab buttons
            collectionTabButtonImage1.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage1.rectTransform.sizeDelta.x, 95);
            collectionTabButtonImage2.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage2.rectTransform.sizeDelta.x, 95);
            collectionTabButtonImage3.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage3.rectTransform.sizeDelta.x, 95);
            collectionTabButtonImage4.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage4.rectTransform.sizeDelta.x, 105);
            collectionTabButtonImage5.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage5.rectTransform.sizeDelta.x, 95);

            collectionTabButtonImage1.color = unselectedButton;
            collectionTabButtonImage2.color = unselectedButton;
            collectionTabButtonImage3.color = unselectedButton;
            collectionTabButtonImage4.color = selectedButton;
            collectionTabButtonImage5.color = unselectedButton;

            SliderManager.instance.EnableCollectionSliders(4);
        }

        //Themes
        if (tab == 5)
        {
            //Change the panels
            collectionItemsHolder.SetActive(false);
            // Tab 5 swaps in the themes panel. A tab number outside 1 to 5 matches no branch, so
            // only the resets at the top run and neither panel changes.
            collectionThemesHolder.SetActive(true);

            //Change tab buttons
            collectionTabButtonImage1.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage1.rectTransform.sizeDelta.x, 95);
            collectionTabButtonImage2.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage2.rectTransform.sizeDelta.x, 95);
            collectionTabButtonImage3.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage3.rectTransform.sizeDelta.x, 95);
            collectionTabButtonImage4.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage4.rectTransform.sizeDelta.x, 95);
            collectionTabButtonImage5.rectTransform.sizeDelta = new Vector2(collectionTabButtonImage5.rectTransform.sizeDelta.x, 105);

            collectionTabButtonImage1.color = unselectedButton;
            collectionTabButtonImage2.color = unselectedButton;
            collectionTabButtonImage3.color = unselectedButton;
            collectionTabButtonImage4.color = unselectedButton;
            collectionTabButtonImage5.color = selectedButton;

            SliderManager.instance.EnableCollectionSliders(5);

            //Change Texts
            collectionHeaderText.text = "THEMES";
            // Themes has no sort, so the sorted-by line is blanked until an item tab opens.
            collectionSortedByText.text = String.Empty;

            //Fix the names of themes
            ThemeManager.instance.UpdateThemePage();

            //Reset notifications
            ResetNotifications("NewTheme");
        }
    }

    //Spawns the collection
    public void SpawnCollection()
    {
        // spawnedCopies counts Instantiate calls. amountOfItems is the child count taken before
        // any copy exists, so the cap scales with the starting cards only.
        int spawnedCopies = 0;
        int amountOfItems = collectionElementHolder.transform.childCount;

        // Each copy is parented under the same holder this loop walks.
        foreach (Transform child in collectionElementHolder.transform)
        {
            //Count for error protection
            spawnedCopies += 1;

            //Spawn a child
            Instantiate(child.gameObject, collectionElementHolder.transform);

            //Error protection
            if (spawnedCopies > amountOfItems * 98)
            {
                // If the walk reaches the cap, the break comes on copy number 98n+1 for n starting
                // cards. For example, 2 starting cards break on the 197th copy.
                break;
            }
        }
        // Renumbering after all copies exist makes each card's name and universalIndex equal its
        // position; the fourth card gets "3" and 3. BuildCollection and SortCollection index
        // allItems and the save strings with this number, so each position must be a valid index
        // into them.
        foreach (Transform child in collectionElementHolder.transform)
        {
            //Fix each of them
            child.gameObject.name = child.GetSiblingIndex().ToString();
            child.GetComponent<CollectionElementScript>().universalIndex = child.GetSiblingIndex();
        }
    }

    //Builds the collection
    public void BuildCollection(bool first)
    {
        // itemCount counts cards whose availability char is not 'a'. It counts one per card, not
        // one per distinct item.
        int itemCount = 0;

        // allMethodsDone adds one for each method save char other than 'a'. Those chars are read
        // only for shown cards whose DestroyedSave char is not 'a', and all five count even when
        // the subscriber layout hides some icons.
        int allMethodsDone = 0;

        foreach (Transform child in collectionElementHolder.transform)
        {
            //This variable can be modified during gameplay/shuffling
            int childsItem = child.GetComponent<CollectionElementScript>().universalIndex;
            // With first true, the sibling index is used instead. It matches universalIndex right
            // after SpawnCollection but no longer does once a sort has moved cards.
            if (first)
            {
                //This variable does not change once the game is first loaded
                childsItem = child.GetSiblingIndex();
            }

            //Get item rarity
            int itemRarity = allItems[childsItem].GetComponent<ItemScript>().itemRarity;

            //Get item category
            int itemCategory = allItems[childsItem].GetComponent<ItemScript>().itemCategory;

            // Child 4 is shown for category 7 and hidden otherwise, whether or not the card itself
            // is hidden.
            if (itemCategory == 7)//Misc
            {
                child.GetChild(4).gameObject.SetActive(true);//Misc bonus bypasses
            }
            else
            {
                child.GetChild(4).gameObject.SetActive(false);//Misc bonus bypasses
            }

            // Each save string holds one char per item index. Indexing throws if the string is
            // shorter than childsItem plus one, and GetString returns an empty string for a
            // missing key.
            if (PlayerPrefs.GetString("AvailabilitySave")[childsItem] == 'a')
            {
                //Hide the item
                child.GetChild(1).gameObject.SetActive(false);
                //Show hidden text
                child.GetChild(2).gameObject.SetActive(true);
                //Hide Rarity text
                child.GetChild(3).gameObject.SetActive(false);

                //Make the item colors be hideneverand shit
                child.GetComponent<Image>().color = collectionHiddenBorderColor;
                child.GetChild(0).GetComponent<Image>().color = collectionHiddenColor;


            }
            else
            {
                //Count non hidden items
                itemCount += 1;

                //Show the item
                child.GetChild(1).gameObject.SetActive(true);
                //Hide hidden text
                child.GetChild(2).gameObject.SetActive(false);

                //Show the image of the item
                child.GetChild(1).GetChild(0).GetComponent<Image>().sprite = allItems[childsItem].GetComponent<ItemScript>().itemImageSpriteUI;

                FixImageSize(child.GetChild(1).GetChild(0).GetComponent<Image>(), 200, 190);

                if (itemCategory == 7)//Misc
                {
                    // Category 7 hides the category marker. Other categories tint it from
                    // itemCategoryColorsList at the category index, so that list needs an entry
                    // for each category used.
                    child.GetChild(1).GetChild(6).gameObject.SetActive(false);//Misc bonus bypasses
                }
                else
                {
                    child.GetChild(1).GetChild(6).gameObject.SetActive(true);//Misc bonus bypasses
                    child.GetChild(1).GetChild(6).GetComponent<Image>().color = itemCategoryColorsList[itemCategory];
                }

                //Set the rarity text
                child.GetChild(3).gameObject.SetActive(true);
                // rarityColorsList is indexed by rarity, while the card colors below cover only
                // rarities 0 to 4. Any other rarity leaves the card with the colors it had before.
                child.GetChild(3).GetComponent<Image>().color = rarityColorsList[itemRarity];

                //Give each item a specific color thing
                if (itemRarity == 0)
                {
                    child.GetComponent<Image>().color = collectionCommonBorderColor;
                    child.GetChild(0).GetComponent<Image>().color = collectionCommonColor;
                }
                else if (itemRarity == 1)
                {
                    child.GetComponent<Image>().color = collectionUncommonBorderColor;
                    child.GetChild(0).GetComponent<Image>().color = collectionUncommonColor;
                }
                else if (itemRarity == 2)
                {
                    child.GetComponent<Image>().color = collectionRareBorderColor;
                    child.GetChild(0).GetComponent<Image>().color = collectionRareColor;
                }
                else if (itemRarity == 3)
                {
                    child.GetComponent<Image>().color = collectionEpicBorderColor;
                    child.GetChild(0).GetComponent<Image>().color = collectionEpicColor;
                }
                else if (itemRarity == 4)
                {
                    child.GetComponent<Image>().color = collectionLegendaryBorderColor;
                    child.GetChild(0).GetComponent<Image>().color = collectionLegendaryColor;
                }

                //Code for fixing destruction methods to fit in the collection altogther (this SUCKED lmaooo)

                //if all 5 methods are unlocked
                if (subscribers >= method5requiremenet)
                {
                    // Icons sit 20 apart at y -41.6, centered on x 0. Five icons span -40 to 40,
                    // four span -30 to 30, three span -20 to 20, and the fallback two sit at -10
                    // and 10.
                    child.GetChild(1).GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector2(-40, -41.6f);
                    child.GetChild(1).GetChild(2).GetComponent<RectTransform>().anchoredPosition = new Vector2(-20, -41.6f);
                    child.GetChild(1).GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -41.6f);
                    child.GetChild(1).GetChild(4).GetComponent<RectTransform>().anchoredPosition = new Vector2(20, -41.6f);
                    child.GetChild(1).GetChild(5).GetComponent<RectTransform>().anchoredPosition = new Vector2(40, -41.6f);

                    child.GetChild(1).GetChild(1).gameObject.SetActive(true);
                    child.GetChild(1).GetChild(2).gameObject.SetActive(true);
                    child.GetChild(1).GetChild(3).gameObject.SetActive(true);
                    child.GetChild(1).GetChild(4).gameObject.SetActive(true);
                    child.GetChild(1).GetChild(5).gameObject.SetActive(true);

                }
                //if only 4 methods are unlocked
                else if (subscribers >= method4requiremenet)
                {
                    // This branch runs when subscribers is below method5requiremenet but at least
                    // method4requiremenet. The fifth icon is hidden explicitly so a card painted
                    // earlier under the five-icon layout does not keep it.
                    child.GetChild(1).GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector2(-30, -41.6f);
                    child.GetChild(1).GetChild(2).GetComponent<RectTransform>().anchoredPosition = new Vector2(-10, -41.6f);
                    child.GetChild(1).GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(10, -41.6f);
                    child.GetChild(1).GetChild(4).GetComponent<RectTransform>().anchoredPosition = new Vector2(30, -41.6f);

                    child.GetChild(1).GetChild(1).gameObject.SetActive(true);
                    child.GetChild(1).GetChild(2).gameObject.SetActive(true);
                    child.GetChild(1).GetChild(3).gameObject.SetActive(true);
                    child.GetChild(1).GetChild(4).gameObject.SetActive(true);
                    child.GetChild(1).GetChild(5).gameObject.SetActive(false);
                }
                //if only 3 methods are unlocked
                else if (subscribers >= method3requiremenet)
                {
                    child.GetChild(1).GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector2(-20, -41.6f);
                    child.GetChild(1).GetChild(2).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -41.6f);
                    child.GetChild(1).GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(20, -41.6f);

                    child.GetChild(1).GetChild(1).gameObject.SetActive(true);
                    child.GetChild(1).GetChild(2).gameObject.SetActive(true);
                    child.GetChild(1).GetChild(3).gameObject.SetActive(true);
                    child.GetChild(1).GetChild(4).gameObject.SetActive(false);
                    child.GetChild(1).GetChild(5).gameObject.SetActive(false);
                }
                //if only 2 methods are unlocked
                else
                {
                    // Below method3requiremenet two icons always show, since no lower threshold is
                    // checked.
                    child.GetChild(1).GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector2(-10, -41.6f);
                    child.GetChild(1).GetChild(2).GetComponent<RectTransform>().anchoredPosition = new Vector2(10, -41.6f);

                    child.GetChild(1).GetChild(1).gameObject.SetActive(true);
                    child.GetChild(1).GetChild(2).gameObject.SetActive(true);
                    child.GetChild(1).GetChild(3).gameObject.SetActive(false);
                    child.GetChild(1).GetChild(4).gameObject.SetActive(false);
                    child.GetChild(1).GetChild(5).gameObject.SetActive(false);
                }
                //all the destroyed item checks super fun
                if (PlayerPrefs.GetString("DestroyedSave")[childsItem] == 'a')//is item destroyed
                {
                    //if not, make it not destroyed lmao
                    child.GetChild(1).GetChild(0).GetComponent<Image>().color = notDestroyedItem;
                    // A DestroyedSave char of 'a' paints all five icons the not-destroyed color,
                    // hidden ones too, and adds nothing to allMethodsDone.
                    child.GetChild(1).GetChild(1).GetComponent<Image>().color = notDestroyedMethodColor;
                    child.GetChild(1).GetChild(2).GetComponent<Image>().color = notDestroyedMethodColor;
                    child.GetChild(1).GetChild(3).GetComponent<Image>().color = notDestroyedMethodColor;
                    child.GetChild(1).GetChild(4).GetComponent<Image>().color = notDestroyedMethodColor;
                    child.GetChild(1).GetChild(5).GetComponent<Image>().color = notDestroyedMethodColor;
                }
                else
                {
                    //if yes, make it destroyed
                    child.GetChild(1).GetChild(0).GetComponent<Image>().color = destroyedItem;
                    // Otherwise each method is read from its own save string: 'a' leaves it
                    // undone, and any other char paints it done and counts it. For example, a card
                    // whose Method1save and Method3save chars are not 'a' adds 2.
                    if (PlayerPrefs.GetString("Method1save")[childsItem] == 'a')
                    {
                        //Method1 is not destroyed
                        child.GetChild(1).GetChild(1).GetComponent<Image>().color = notDestroyedMethodColor;
                    }
                    else
                    {
                        //Method1 is destroyed
                        child.GetChild(1).GetChild(1).GetComponent<Image>().color = destroyedMethodColor;
                        allMethodsDone += 1;
                    }

                    if (PlayerPrefs.GetString("Method2save")[childsItem] == 'a')
                    {
                        //Method2 is not destroyed
                        child.GetChild(1).GetChild(2).GetComponent<Image>().color = notDestroyedMethodColor;
                    }
                    else
                    {
                        //Method2 is destroyed
                        child.GetChild(1).GetChild(2).GetComponent<Image>().color = destroyedMethodColor;
                        allMethodsDone += 1;
                    }

                    if (PlayerPrefs.GetString("Method3save")[childsItem] == 'a')
                    {
                        //Method3 is not destroyed
                        child.GetChild(1).GetChild(3).GetComponent<Image>().color = notDestroyedMethodColor;
                    }
                    else
                    {
                        //Method3 is destroyed
                        child.GetChild(1).GetChild(3).GetComponent<Image>().color = destroyedMethodColor;
                        allMethodsDone += 1;
                    }

                    if (PlayerPrefs.GetString("Method4save")[childsItem] == 'a')
                    {
                        //Method4 is not destroyed
                        child.GetChild(1).GetChild(4).GetComponent<Image>().color = notDestroyedMethodColor;
                    }
                    else
                    {
                        //Method4 is destroyed
                        child.GetChild(1).GetChild(4).GetComponent<Image>().color = destroyedMethodColor;
                        allMethodsDone += 1;
                    }

                    if (PlayerPrefs.GetString("Method5save")[childsItem] == 'a')
                    {
                        //Method5 is not destroyed
                        child.GetChild(1).GetChild(5).GetComponent<Image>().color = notDestroyedMethodColor;
                    }
                    else
                    {
                        //Method5 is destroyed
                        child.GetChild(1).GetChild(5).GetComponent<Image>().color = destroyedMethodColor;
                        allMethodsDone += 1;
                    }
                }
            }
        }

        // Shows shown cards over the item count; 12 shown cards of 40 items reads "12/40".
        collectionItemAmountText.text = itemCount + "/" + allItems.Count;
        // Checkmarks count five per item, so 40 items with 73 done methods reads "73/200".
        collectionCheckmarksText.text = allMethodsDone + "/" + (allItems.Count * 5);

        // Stores the same done-method count in a field, so it stays available after this method
        // returns.
        universalCompletionAmount = allMethodsDone;
    }

    //Sorts the collection
    public void SortCollection(string type)
    {
        // "NewItem" notifications are cleared first on every call, even for a type no branch
        // matches.
        ResetNotifications("NewItem");

        // Each branch writes a float key into every card's name. The loop at the end reads the
        // keys back, flips them, and puts larger keys first.
        if (type == "Own")
        {
            string ownedChecker = PlayerPrefs.GetString("AvailabilitySave");

            foreach (Transform child in collectionElementHolder.transform)
            {
                float sortingNumber = 0;

                int childsItem = child.GetComponent<CollectionElementScript>().universalIndex;

                // Keys here are 1 for owned and 0 for not owned, less the index offset that keeps
                // lower indexes first within each group. This branch leaves the header texts as
                // they are.
                if (ownedChecker[childsItem].ToString() == "a")
                {
                    sortingNumber = 0;
                }
                else
                {
                    sortingNumber = 1;
                }
                // For item 4 owned this gives 1 - 0.0005 = 0.9995, which the final flip turns into
                // 0.0005, just ahead of item 5's 0.0006.
                sortingNumber -= ((childsItem + 1) / 10000f);

                // The key replaces the index name that SpawnCollection gave.
                child.gameObject.name = sortingNumber.ToString();
            }
        }
        if (type == "Date")
        {
            string ownedChecker = PlayerPrefs.GetString("AvailabilitySave");

            foreach (Transform child in collectionElementHolder.transform)
            {
                float sortingNumber = 0;

                //Get the element's file number
                int childsItem = child.GetComponent<CollectionElementScript>().universalIndex;

                // Date keys are the negated index, and category 7 subtracts 1000 more. After the
                // flip, item 0 gets 1, item 3 gets 4, and a category-7 item 3 gets 1004. Cards
                // therefore go in index order with category 7 after the rest, and ownership is not
                // read.
                sortingNumber = childsItem * -1;

                if (allItems[childsItem].GetComponent<ItemScript>().itemCategory == 7)
                {
                    sortingNumber -= 1000;
                }

                child.gameObject.name = sortingNumber.ToString();
            }

            collectionHeaderText.text = "COLLECTION";
            collectionSortedByText.text = "SORTED BY DATE ADDED";
        }
        if (type == "Rarity")
        {
            string ownedChecker = PlayerPrefs.GetString("AvailabilitySave");

            foreach (Transform child in collectionElementHolder.transform)
            {
                float sortingNumber = 0;
                bool owned = false;

                //Get the element's file number
                int childsItem = child.GetComponent<CollectionElementScript>().universalIndex;

                // Here 'a' keys 0 and any other char keys the rarity plus one, from 1 to 5. The
                // flag named owned is set in that second case.
                if (ownedChecker[childsItem].ToString() == "a")
                {
                    sortingNumber = 0;
                }
                else
                {
                    owned = true;
                    sortingNumber = allItems[childsItem].GetComponent<ItemScript>().itemRarity + 1;
                }

                // The index offset stays below the gap of 1 between rarity keys while index plus
                // one is under 10000. Rarity 4 item 9 gives 5 - 0.001 = 4.999, which flips to
                // -3.999, ahead of rarity 3 keys near -3.
                sortingNumber -= ((childsItem + 1) / 10000f);

                if (!owned)
                {
                    if (allItems[childsItem].GetComponent<ItemScript>().itemCategory == 7)
                    {
                        // An unowned Misc card drops by 100, below every other unowned card near
                        // 0, and keeps its index offset so these cards stay in index order.
                        sortingNumber -= 100;
                    }
                }


                child.gameObject.name = sortingNumber.ToString();
            }

            collectionHeaderText.text = "COLLECTION";
            collectionSortedByText.text = "SORTED BY RARITY";
        }
        if (type == "Category")
        {
            string ownedChecker = PlayerPrefs.GetString("AvailabilitySave");

            foreach (Transform child in collectionElementHolder.transform)
            {
                float sortingNumber = 0;
                bool owned = false;

                //Get the element's file number
                int childsItem = child.GetComponent<CollectionElementScript>().universalIndex;

                if (ownedChecker[childsItem].ToString() == "a")
                {
                    sortingNumber = 0;
                }
                else
                {
                    owned = true;
                    int itemCategory = allItems[childsItem].GetComponent<ItemScript>().itemCategory;
                    // Owned cards get a fixed key per category, 0.1 apart: Axes 1, All 0.9, Field
                    // 0.8, Mining 0.7, Material 0.6, Production 0.5, Combat 0.4 and Misc 0.3.
                    // After the flip, Axes comes first among owned cards. A category outside 0 to
                    // 7 keeps 0 and sorts among the unowned cards.
                    if (itemCategory == 0)//All
                    {
                        sortingNumber = 0.9f;
                    }
                    else if (itemCategory == 1)//Axes
                    {
                        sortingNumber = 1f;
                    }
                    else if (itemCategory == 2)//Combat
                    {
                        sortingNumber = 0.4f;
                    }
                    else if (itemCategory == 3)//Field
                    {
                        sortingNumber = 0.8f;
                    }
                    else if (itemCategory == 4)//Material
                    {
                        sortingNumber = 0.6f;
                    }
                    else if (itemCategory == 5)//Mining
                    {
                        sortingNumber = 0.7f;
                    }
                    else if (itemCategory == 6)//Production
                    {
                        sortingNumber = 0.5f;
                    }
                    else if (itemCategory == 7)//Misc
                    {
                        sortingNumber = 0.3f;
                    }
                }

                // With a gap of 0.1, the index offset keeps a card inside its category only while
                // index plus one is below 1000.
                sortingNumber -= ((childsItem + 1) / 10000f);

                if (!owned)
                {
                    if (allItems[childsItem].GetComponent<ItemScript>().itemCategory == 7)//Misc
                    {
                        // As in the rarity sort, unowned Misc cards go last in index order.
                        sortingNumber -= 100;
                    }
                }

                child.gameObject.name = sortingNumber.ToString();
            }
            collectionHeaderText.text = "COLLECTION";
            collectionSortedByText.text = "SORTED BY CATEGORY";
        }
        if (type == "Progress")
        {
            string ownedChecker = PlayerPrefs.GetString("AvailabilitySave");

            // Each method string is read once per sort rather than once per card.
            string methodCheck1 = PlayerPrefs.GetString("Method1save");
            string methodCheck2 = PlayerPrefs.GetString("Method2save");
            string methodCheck3 = PlayerPrefs.GetString("Method3save");
            string methodCheck4 = PlayerPrefs.GetString("Method4save");
            string methodCheck5 = PlayerPrefs.GetString("Method5save");

            foreach (Transform child in collectionElementHolder.transform)
            {
                float sortingNumber = 0;
                bool owned = false;

                //Get the element's file number
                int childsItem = child.GetComponent<CollectionElementScript>().universalIndex;

                if (ownedChecker[childsItem].ToString() == "a")
                {
                    sortingNumber = 0;
                }
                else
                {
                    owned = true;
                    // An owned card starts at 0.1, and each method char other than 'a' adds 0.2,
                    // giving 0.1 with none up to 1.1 with all five. Three done give 0.7, which
                    // flips to about 0.3, ahead of a two-done card near 0.5. DestroyedSave is not
                    // read here, unlike in BuildCollection.
                    sortingNumber += 0.1f;

                    if (methodCheck1[childsItem].ToString() == "a")
                    {

                    }
                    else
                    {
                        sortingNumber += 0.2f;
                    }
                    if (methodCheck2[childsItem].ToString() == "a")
                    {

                    }
                    else
                    {
                        sortingNumber += 0.2f;
                    }
                    if (methodCheck3[childsItem].ToString() == "a")
                    {

                    }
                    else
                    {
                        sortingNumber += 0.2f;
                    }
                    if (methodCheck4[childsItem].ToString() == "a")
                    {

                    }
                    else
                    {
                        sortingNumber += 0.2f;
                    }
                    if (methodCheck5[childsItem].ToString() == "a")
                    {

                    }
                    else
                    {
                        sortingNumber += 0.2f;
                    }
                }

                // The gaps here are 0.1 to the unowned key and 0.2 between method counts, so the
                // offset keeps the groups apart while index plus one stays below 1000.
                sortingNumber -= ((childsItem + 1) / 10000f);

                if (!owned)
                {
                    if (allItems[childsItem].GetComponent<ItemScript>().itemCategory == 7)
                    {
                        // As in the rarity sort, unowned Misc cards go last in index order.
                        sortingNumber -= 100;
                    }
                }

                child.gameObject.name = sortingNumber.ToString();
            }
            collectionHeaderText.text = "COLLECTION";
            collectionSortedByText.text = "SORTED BY COMPLETION";
        }

        //Actual sorting math

        List<float> AllSortingNumbers = new List<float>();

        foreach (Transform child in collectionElementHolder.transform)
        {
            //Curse you floats being less accurate
            float holdToInvert = 0;
            // A name that doesn't parse leaves 0, which flips to 1. A type no branch matches
            // leaves the earlier names in place. SpawnCollection's index names "0", "1" and "2"
            // flip to 1, 0 and -1, so those cards come out in reverse.
            float.TryParse(child.gameObject.name, out holdToInvert);
            // Flipping the key turns the largest key into the smallest, so the ascending Sort puts
            // it first. Own keys near 1 (owned) and near 0 (not owned) become near 0 and 1, and owned
            // cards lead.
            holdToInvert = 1 - holdToInvert;

            AllSortingNumbers.Add(holdToInvert);
            // The list holds only the keys of the cards walked so far, so each card moves to its
            // rank among them and the cards before it are already in order. Flipped keys 0.3, 0.1
            // and 0.2 on cards A, B and C give A, then B A, then B C A.
            AllSortingNumbers.Sort();

            // IndexOf returns the first equal key, so a card that ties an earlier one goes before
            // it. The target is never past the card's own position, since the list has one entry
            // per card walked, so already-ordered cards shift up by one.
            child.SetSiblingIndex(AllSortingNumbers.IndexOf(holdToInvert));
        }
    }
}
