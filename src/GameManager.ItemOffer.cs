using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;
#if UNITY_IOS
using UnityEngine.iOS;
#endif

public partial class GameManager : MonoBehaviour {
	
	#region Methods

	public void OfferItems(string type){
		OpenItemSlotsScreen ();
		if (PlayerPrefs.GetInt ("SavedTrend") == -1) {
			for(int k=0; k<100; k++){
				randomTrend = UnityEngine.Random.Range(0, 7);
				if(OwnsItemFromRequestedCategory(randomTrend)){
					k = 1000;
				}
			}
			PlayerPrefs.SetInt("SavedTrend", randomTrend);
		}if (tutorialCompleted == false) {

			randomTrend = 1;
			PlayerPrefs.SetInt("SavedTrend", randomTrend);

		}

		itemSlotsScreenCurtain.sprite = trendCurtains [randomTrend];
		itemSlotsScreenCurtainRoll.sprite = trendCurtainRolls [randomTrend];
		itemSlotsScreenCurtainTrendBottomCircle.color = trendCurtainBottomCircleColors [randomTrend];
		itemSlotsScreenCurtainTrendFrontCircle.color = trendCurtainFrontCircleColors [randomTrend];
		itemSlotsScreenCurtainTrendImage.sprite = curtainTrendImages [randomTrend];
		FixImageSize (itemSlotsScreenCurtainTrendImage, 1000, 1000);
		availableItems.Clear ();

		string saveAvailabilityString = PlayerPrefs.GetString ("AvailabilitySave");
		string saveMethod1String = PlayerPrefs.GetString ("Method1save");
		string saveMethod2String = PlayerPrefs.GetString ("Method2save");
		string saveMethod3String = PlayerPrefs.GetString ("Method3save");
		string saveMethod4String = PlayerPrefs.GetString ("Method4save");
		string saveMethod5String = PlayerPrefs.GetString ("Method5save");

		foreach (GameObject item in normalItems) {
			if (saveAvailabilityString[allItems.IndexOf(item)].ToString () == "b") {
				if (type == "Normal") {
					availableItems.Add (item);

				}

				if (type == "Super") {
				
					bool canSell = false;
					if (saveMethod1String [allItems.IndexOf (item)] == 'a') {
						canSell = true;
					}
					if (saveMethod2String [allItems.IndexOf (item)] == 'a') {
						canSell = true;
					}
					if (subscribers >= method3requiremenet && saveMethod3String [allItems.IndexOf (item)] == 'a') {
						canSell = true;
					}
					if (subscribers >= method4requiremenet && saveMethod4String [allItems.IndexOf (item)] == 'a') {
						canSell = true;
					}
					if (subscribers >= method5requiremenet && saveMethod5String [allItems.IndexOf (item)] == 'a') {
						canSell = true;
					}
					if (canSell) {
						availableItems.Add (item);

					}
				}
			}
		}

		if (availableItems.Count == 0) {
			foreach (GameObject item in normalItems) {
				if (saveAvailabilityString [allItems.IndexOf (item)].ToString () == "b") {
					availableItems.Add (item);
				}



			}
		}

		int itemSlot1Picker = UnityEngine.Random.Range (0, availableItems.Count);
		int itemSlot2Picker = UnityEngine.Random.Range (0, availableItems.Count);
		int itemSlot3Picker = UnityEngine.Random.Range (0, availableItems.Count);
		int itemSlot4Picker = UnityEngine.Random.Range (0, availableItems.Count);
		int itemSlot5Picker = UnityEngine.Random.Range (0, availableItems.Count);
		itemSlot1Picker = allItems.IndexOf (availableItems [itemSlot1Picker]);
		itemSlot2Picker = allItems.IndexOf (availableItems [itemSlot2Picker]);
		itemSlot3Picker = allItems.IndexOf (availableItems [itemSlot3Picker]);
		itemSlot4Picker = allItems.IndexOf (availableItems [itemSlot4Picker]);
		itemSlot5Picker = allItems.IndexOf (availableItems [itemSlot5Picker]);


		if (tutorialCompleted == false) {

			itemSlot1Picker = 24;
			itemSlot2Picker = 20;
			itemSlot3Picker = 6;
			itemSlot4Picker = 49;
			itemSlot5Picker = 24;
		}



		if(PlayerPrefs.GetInt("Slot1item") >= 0 && PlayerPrefs.HasKey("Slot1item")){
			itemSlot1Picker = PlayerPrefs.GetInt("Slot1item");

		}else{
			PlayerPrefs.SetInt("Slot1item", itemSlot1Picker);
		}

		if(PlayerPrefs.GetInt("Slot2item") >= 0 && PlayerPrefs.HasKey("Slot2item")){
			itemSlot2Picker = PlayerPrefs.GetInt("Slot2item");

		}else{
			PlayerPrefs.SetInt("Slot2item", itemSlot2Picker);
		}

		if(PlayerPrefs.GetInt("Slot3item") >= 0 && PlayerPrefs.HasKey("Slot3item")){
			itemSlot3Picker = PlayerPrefs.GetInt("Slot3item");

		}else{
			PlayerPrefs.SetInt("Slot3item", itemSlot3Picker);
		}

		if(PlayerPrefs.GetInt("Slot4item") >= 0 && PlayerPrefs.HasKey("Slot4item")){
			itemSlot4Picker = PlayerPrefs.GetInt("Slot4item");

		}else{
			PlayerPrefs.SetInt("Slot4item", itemSlot4Picker);
		}

		if(PlayerPrefs.GetInt("Slot5item") >= 0 && PlayerPrefs.HasKey("Slot5item")){
			itemSlot5Picker = PlayerPrefs.GetInt("Slot5item");

		}else{
			PlayerPrefs.SetInt("Slot5item", itemSlot5Picker);
		}



		selectedItem1inSlots = itemSlot1Picker;
		selectedItem2inSlots = itemSlot2Picker;
		selectedItem3inSlots = itemSlot3Picker;
		selectedItem4inSlots = itemSlot4Picker;
		selectedItem5inSlots = itemSlot5Picker;


		GameObject Slot1item = allItems [itemSlot1Picker];
		GameObject Slot2item = allItems [itemSlot2Picker];
		GameObject Slot3item = allItems [itemSlot3Picker];
		GameObject Slot4item = allItems [itemSlot4Picker];
		GameObject Slot5item = allItems [itemSlot5Picker];

		int slot1itemCategory = Slot1item.GetComponent<ItemScript> ().itemCategory;
		int slot2itemCategory = Slot2item.GetComponent<ItemScript> ().itemCategory;
		int slot3itemCategory = Slot3item.GetComponent<ItemScript> ().itemCategory;
		int slot4itemCategory = Slot4item.GetComponent<ItemScript> ().itemCategory;
		int slot5itemCategory = Slot5item.GetComponent<ItemScript> ().itemCategory;

		int slot1itemRarity = Slot1item.GetComponent<ItemScript> ().itemRarity;
		int slot2itemRarity = Slot2item.GetComponent<ItemScript> ().itemRarity;
		int slot3itemRarity = Slot3item.GetComponent<ItemScript> ().itemRarity;
		int slot4itemRarity = Slot4item.GetComponent<ItemScript> ().itemRarity;
		int slot5itemRarity = Slot5item.GetComponent<ItemScript> ().itemRarity;

		itemSlot1itemImage.sprite = Slot1item.GetComponent<ItemScript> ().itemImageSpriteUI;
		FixImageSize (itemSlot1itemImage, 300, 170);
		if (PlayerPrefs.GetString ("DestroyedSave") [itemSlot1Picker] == 'a') {
			itemSlot1itemImage.color = notDestroyedItem;
		} else {
			itemSlot1itemImage.color = destroyedItem;
		}
		itemSlot1rarityHaloImage.color = rarityColorsList [slot1itemRarity];
		itemSlot1rarityStarImage.color = rarityColorsList [slot1itemRarity];
		itemSlot1categoryImage.color = itemCategoryColorsList [slot1itemCategory];
		itemSlot1categoryTrendingImage.color = itemCategoryColorsList [slot1itemCategory];
		if (randomTrend == slot1itemCategory) {
			itemSlot1categoryImage.gameObject.SetActive (false);
			itemSlot1categoryTrendingImage.gameObject.SetActive (true);
		} else {
			itemSlot1categoryImage.gameObject.SetActive (true);
			itemSlot1categoryTrendingImage.gameObject.SetActive (false);
		}
		if (saveMethod1String [itemSlot1Picker] == 'a') {
			itemSlot1destroyMethod1image.color = notDestroyedMethodColor;
		} else {
			itemSlot1destroyMethod1image.color = destroyedMethodColor;
		}
		if (saveMethod2String [itemSlot1Picker] == 'a') {
			itemSlot1destroyMethod2image.color = notDestroyedMethodColor;
		} else {
			itemSlot1destroyMethod2image.color = destroyedMethodColor;
		}
		if (saveMethod3String [itemSlot1Picker] == 'a') {
			itemSlot1destroyMethod3image.color = notDestroyedMethodColor;
		} else {
			itemSlot1destroyMethod3image.color = destroyedMethodColor;
		}
		if (saveMethod4String [itemSlot1Picker] == 'a') {
			itemSlot1destroyMethod4image.color = notDestroyedMethodColor;
		} else {
			itemSlot1destroyMethod4image.color = destroyedMethodColor;
		}
		if (saveMethod5String [itemSlot1Picker] == 'a') {
			itemSlot1destroyMethod5image.color = notDestroyedMethodColor;
		} else {
			itemSlot1destroyMethod5image.color = destroyedMethodColor;
		}

		itemSlot2itemImage.sprite = allItems [itemSlot2Picker].GetComponent<ItemScript> ().itemImageSpriteUI;
		FixImageSize (itemSlot2itemImage, 300, 170);
		if (PlayerPrefs.GetString ("DestroyedSave") [itemSlot2Picker] == 'a') {
			itemSlot2itemImage.color = notDestroyedItem;
		} else {
			itemSlot2itemImage.color = destroyedItem;
		}
		itemSlot2rarityHaloImage.color = rarityColorsList [slot2itemRarity];
		itemSlot2rarityStarImage.color = rarityColorsList [slot2itemRarity];
		itemSlot2categoryImage.color = itemCategoryColorsList [slot2itemCategory];
		itemSlot2categoryTrendingImage.color = itemCategoryColorsList [slot2itemCategory];
		if (randomTrend == slot2itemCategory) {
			itemSlot2categoryImage.gameObject.SetActive (false);
			itemSlot2categoryTrendingImage.gameObject.SetActive (true);
		} else {
			itemSlot2categoryImage.gameObject.SetActive (true);
			itemSlot2categoryTrendingImage.gameObject.SetActive (false);
		}
		if (saveMethod1String [itemSlot2Picker] == 'a') {
			itemSlot2destroyMethod1image.color = notDestroyedMethodColor;
		} else {
			itemSlot2destroyMethod1image.color = destroyedMethodColor;
		}
		if (saveMethod2String [itemSlot2Picker] == 'a') {
			itemSlot2destroyMethod2image.color = notDestroyedMethodColor;
		} else {
			itemSlot2destroyMethod2image.color = destroyedMethodColor;
		}
		if (saveMethod3String [itemSlot2Picker] == 'a') {
			itemSlot2destroyMethod3image.color = notDestroyedMethodColor;
		} else {
			itemSlot2destroyMethod3image.color = destroyedMethodColor;
		}
		if (saveMethod4String [itemSlot2Picker] == 'a') {
			itemSlot2destroyMethod4image.color = notDestroyedMethodColor;
		} else {
			itemSlot2destroyMethod4image.color = destroyedMethodColor;
		}
		if (saveMethod5String [itemSlot2Picker] == 'a') {
			itemSlot2destroyMethod5image.color = notDestroyedMethodColor;
		} else {
			itemSlot2destroyMethod5image.color = destroyedMethodColor;
		}


		itemSlot3itemImage.sprite = allItems [itemSlot3Picker].GetComponent<ItemScript> ().itemImageSpriteUI;
		FixImageSize (itemSlot3itemImage, 300, 170);
		if (PlayerPrefs.GetString ("DestroyedSave") [itemSlot3Picker] == 'a') {
			itemSlot3itemImage.color = notDestroyedItem;
		} else {
			itemSlot3itemImage.color = destroyedItem;
		}
		itemSlot3rarityHaloImage.color = rarityColorsList [slot3itemRarity];
		itemSlot3rarityStarImage.color = rarityColorsList [slot3itemRarity];
		itemSlot3categoryImage.color = itemCategoryColorsList [slot3itemCategory];
		itemSlot3categoryTrendingImage.color = itemCategoryColorsList [slot3itemCategory];
		if (randomTrend == slot3itemCategory) {
			itemSlot3categoryImage.gameObject.SetActive (false);
			itemSlot3categoryTrendingImage.gameObject.SetActive (true);
		} else {
			itemSlot3categoryImage.gameObject.SetActive (true);
			itemSlot3categoryTrendingImage.gameObject.SetActive (false);
		}
		if (saveMethod1String [itemSlot3Picker] == 'a') {
			itemSlot3destroyMethod1image.color = notDestroyedMethodColor;
		} else {
			itemSlot3destroyMethod1image.color = destroyedMethodColor;
		}
		if (saveMethod2String [itemSlot3Picker] == 'a') {
			itemSlot3destroyMethod2image.color = notDestroyedMethodColor;
		} else {
			itemSlot3destroyMethod2image.color = destroyedMethodColor;
		}
		if (saveMethod3String [itemSlot3Picker] == 'a') {
			itemSlot3destroyMethod3image.color = notDestroyedMethodColor;
		} else {
			itemSlot3destroyMethod3image.color = destroyedMethodColor;
		}
		if (saveMethod4String [itemSlot3Picker] == 'a') {
			itemSlot3destroyMethod4image.color = notDestroyedMethodColor;
		} else {
			itemSlot3destroyMethod4image.color = destroyedMethodColor;
		}
		if (saveMethod5String [itemSlot3Picker] == 'a') {
			itemSlot3destroyMethod5image.color = notDestroyedMethodColor;
		} else {
			itemSlot3destroyMethod5image.color = destroyedMethodColor;
		}


		if (PlayerPrefs.GetInt ("HasPurchasedItemSlot4") == 1) {
			itemSlot4Plus.SetActive (false);
			hasItemSlot4.SetActive (true);
		} else {
			itemSlot4Plus.SetActive (true);
			hasItemSlot4.SetActive (false);
		}

		if (PlayerPrefs.GetString ("DestroyedSave") [itemSlot4Picker] == 'a') {
			itemSlot4itemImage.color = notDestroyedItem;
		} else {
			itemSlot4itemImage.color = destroyedItem;
		}
		itemSlot4rarityHaloImage.color = rarityColorsList [slot4itemRarity];
		itemSlot4rarityStarImage.color = rarityColorsList [slot4itemRarity];
		itemSlot4categoryImage.color = itemCategoryColorsList [slot4itemCategory];
		itemSlot4categoryTrendingImage.color = itemCategoryColorsList [slot4itemCategory];
		if (randomTrend == slot4itemCategory) {
			itemSlot4categoryImage.gameObject.SetActive (false);
			itemSlot4categoryTrendingImage.gameObject.SetActive (true);
		} else {
			itemSlot4categoryImage.gameObject.SetActive (true);
			itemSlot4categoryTrendingImage.gameObject.SetActive (false);
		}
		itemSlot4itemImage.sprite = allItems [itemSlot4Picker].GetComponent<ItemScript> ().itemImageSpriteUI;
		FixImageSize (itemSlot4itemImage, 300, 170);
		if (saveMethod1String [itemSlot4Picker] == 'a') {
			itemSlot4destroyMethod1image.color = notDestroyedMethodColor;
		} else {
			itemSlot4destroyMethod1image.color = destroyedMethodColor;
		}
		if (saveMethod2String [itemSlot4Picker] == 'a') {
			itemSlot4destroyMethod2image.color = notDestroyedMethodColor;
		} else {
			itemSlot4destroyMethod2image.color = destroyedMethodColor;
		}
		if (saveMethod3String [itemSlot4Picker] == 'a') {
			itemSlot4destroyMethod3image.color = notDestroyedMethodColor;
		} else {
			itemSlot4destroyMethod3image.color = destroyedMethodColor;
		}
		if (saveMethod4String [itemSlot4Picker] == 'a') {
			itemSlot4destroyMethod4image.color = notDestroyedMethodColor;
		} else {
			itemSlot4destroyMethod4image.color = destroyedMethodColor;
		}
		if (saveMethod5String [itemSlot4Picker] == 'a') {
			itemSlot4destroyMethod5image.color = notDestroyedMethodColor;
		} else {
			itemSlot4destroyMethod5image.color = destroyedMethodColor;
		}



		itemSlot5itemImage.sprite = allItems [itemSlot5Picker].GetComponent<ItemScript> ().itemImageSpriteUI;
		FixImageSize (itemSlot5itemImage, 300, 170);
		if(PlayerPrefs.GetInt ("HasPurchasedItemSlot4") == 1){
			itemSlot5object.SetActive(true);
			itemSlot4rarityHaloHolder.SetActive(true);
		}else{
			itemSlot5object.SetActive(false);
			itemSlot4rarityHaloHolder.SetActive(false);
		}

		if (PlayerPrefs.GetInt ("HasPurchasedItemSlot5") == 1) {
			itemSlot5Plus.SetActive (false);
			hasItemSlot5.SetActive (true);
			itemSlot5rarityHaloHolder.SetActive (true);
		} else {
			itemSlot5Plus.SetActive (true);
			hasItemSlot5.SetActive (false);
			itemSlot5rarityHaloHolder.SetActive (false);
		}

		if (PlayerPrefs.GetString ("DestroyedSave") [itemSlot5Picker] == 'a') {
			itemSlot5itemImage.color = notDestroyedItem;
		} else {
			itemSlot5itemImage.color = destroyedItem;
		}
		itemSlot5rarityHaloImage.color = rarityColorsList [slot5itemRarity];
		itemSlot5rarityStarImage.color = rarityColorsList [slot5itemRarity];
		itemSlot5categoryImage.color = itemCategoryColorsList [slot5itemCategory];
		itemSlot5categoryTrendingImage.color = itemCategoryColorsList [slot5itemCategory];
		if (randomTrend == slot5itemCategory) {
			itemSlot5categoryImage.gameObject.SetActive (false);
			itemSlot5categoryTrendingImage.gameObject.SetActive (true);
		} else {
			itemSlot5categoryImage.gameObject.SetActive (true);
			itemSlot5categoryTrendingImage.gameObject.SetActive (false);
		}
		if (saveMethod1String [itemSlot5Picker] == 'a') {
			itemSlot5destroyMethod1image.color = notDestroyedMethodColor;
		} else {
			itemSlot5destroyMethod1image.color = destroyedMethodColor;
		}
		if (saveMethod2String [itemSlot5Picker] == 'a') {
			itemSlot5destroyMethod2image.color = notDestroyedMethodColor;
		} else {
			itemSlot5destroyMethod2image.color = destroyedMethodColor;
		}
		if (saveMethod3String [itemSlot5Picker] == 'a') {
			itemSlot5destroyMethod3image.color = notDestroyedMethodColor;
		} else {
			itemSlot5destroyMethod3image.color = destroyedMethodColor;
		}
		if (saveMethod4String [itemSlot5Picker] == 'a') {
			itemSlot5destroyMethod4image.color = notDestroyedMethodColor;
		} else {
			itemSlot5destroyMethod4image.color = destroyedMethodColor;
		}
		if (saveMethod5String [itemSlot5Picker] == 'a') {
			itemSlot5destroyMethod5image.color = notDestroyedMethodColor;
		} else {
			itemSlot5destroyMethod5image.color = destroyedMethodColor;
		}


		if (subscribers >= method5requiremenet) {
			itemSlot1destroyMethod1image.gameObject.SetActive (true);
			itemSlot1destroyMethod2image.gameObject.SetActive (true);
			itemSlot1destroyMethod3image.gameObject.SetActive (true);
			itemSlot1destroyMethod4image.gameObject.SetActive (true);
			itemSlot1destroyMethod5image.gameObject.SetActive (true);
			itemSlot2destroyMethod1image.gameObject.SetActive (true);
			itemSlot2destroyMethod2image.gameObject.SetActive (true);
			itemSlot2destroyMethod3image.gameObject.SetActive (true);
			itemSlot2destroyMethod4image.gameObject.SetActive (true);
			itemSlot2destroyMethod5image.gameObject.SetActive (true);
			itemSlot3destroyMethod1image.gameObject.SetActive (true);
			itemSlot3destroyMethod2image.gameObject.SetActive (true);
			itemSlot3destroyMethod3image.gameObject.SetActive (true);
			itemSlot3destroyMethod4image.gameObject.SetActive (true);
			itemSlot3destroyMethod5image.gameObject.SetActive (true);
			itemSlot4destroyMethod1image.gameObject.SetActive (true);
			itemSlot4destroyMethod2image.gameObject.SetActive (true);
			itemSlot4destroyMethod3image.gameObject.SetActive (true);
			itemSlot4destroyMethod4image.gameObject.SetActive (true);
			itemSlot4destroyMethod5image.gameObject.SetActive (true);
			itemSlot5destroyMethod1image.gameObject.SetActive (true);
			itemSlot5destroyMethod2image.gameObject.SetActive (true);
			itemSlot5destroyMethod3image.gameObject.SetActive (true);
			itemSlot5destroyMethod4image.gameObject.SetActive (true);
			itemSlot5destroyMethod5image.gameObject.SetActive (true);

			itemSlot1destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-70f, 25.2f);
			itemSlot1destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (-35f, 25.2f);
			itemSlot1destroyMethod3image.rectTransform.anchoredPosition = new Vector2 (0f, 25.2f);
			itemSlot1destroyMethod4image.rectTransform.anchoredPosition = new Vector2 (35f, 25.2f);
			itemSlot1destroyMethod5image.rectTransform.anchoredPosition = new Vector2 (70f, 25.2f);

			itemSlot2destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-70f, 25.2f);
			itemSlot2destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (-35f, 25.2f);
			itemSlot2destroyMethod3image.rectTransform.anchoredPosition = new Vector2 (0f, 25.2f);
			itemSlot2destroyMethod4image.rectTransform.anchoredPosition = new Vector2 (35f, 25.2f);
			itemSlot2destroyMethod5image.rectTransform.anchoredPosition = new Vector2 (70f, 25.2f);

			itemSlot3destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-70f, 25.2f);
			itemSlot3destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (-35f, 25.2f);
			itemSlot3destroyMethod3image.rectTransform.anchoredPosition = new Vector2 (0f, 25.2f);
			itemSlot3destroyMethod4image.rectTransform.anchoredPosition = new Vector2 (35f, 25.2f);
			itemSlot3destroyMethod5image.rectTransform.anchoredPosition = new Vector2 (70f, 25.2f);

			itemSlot4destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-70f, -19.8f);
			itemSlot4destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (-35f, -19.8f);
			itemSlot4destroyMethod3image.rectTransform.anchoredPosition = new Vector2 (0f, -19.8f);
			itemSlot4destroyMethod4image.rectTransform.anchoredPosition = new Vector2 (35f, -19.8f);
			itemSlot4destroyMethod5image.rectTransform.anchoredPosition = new Vector2 (70f, -19.8f);

			itemSlot5destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-70f, -19.8f);
			itemSlot5destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (-35f, -19.8f);
			itemSlot5destroyMethod3image.rectTransform.anchoredPosition = new Vector2 (0f, -19.8f);
			itemSlot5destroyMethod4image.rectTransform.anchoredPosition = new Vector2 (35f, -19.8f);
			itemSlot5destroyMethod5image.rectTransform.anchoredPosition = new Vector2 (70f, -19.8f);

		} else {
			if (subscribers >= method4requiremenet) {
				itemSlot1destroyMethod1image.gameObject.SetActive (true);
				itemSlot1destroyMethod2image.gameObject.SetActive (true);
				itemSlot1destroyMethod3image.gameObject.SetActive (true);
				itemSlot1destroyMethod4image.gameObject.SetActive (true);
				itemSlot1destroyMethod5image.gameObject.SetActive (false);
				itemSlot2destroyMethod1image.gameObject.SetActive (true);
				itemSlot2destroyMethod2image.gameObject.SetActive (true);
				itemSlot2destroyMethod3image.gameObject.SetActive (true);
				itemSlot2destroyMethod4image.gameObject.SetActive (true);
				itemSlot2destroyMethod5image.gameObject.SetActive (false);
				itemSlot3destroyMethod1image.gameObject.SetActive (true);
				itemSlot3destroyMethod2image.gameObject.SetActive (true);
				itemSlot3destroyMethod3image.gameObject.SetActive (true);
				itemSlot3destroyMethod4image.gameObject.SetActive (true);
				itemSlot3destroyMethod5image.gameObject.SetActive (false);
				itemSlot4destroyMethod1image.gameObject.SetActive (true);
				itemSlot4destroyMethod2image.gameObject.SetActive (true);
				itemSlot4destroyMethod3image.gameObject.SetActive (true);
				itemSlot4destroyMethod4image.gameObject.SetActive (true);
				itemSlot4destroyMethod5image.gameObject.SetActive (false);
				itemSlot5destroyMethod1image.gameObject.SetActive (true);
				itemSlot5destroyMethod2image.gameObject.SetActive (true);
				itemSlot5destroyMethod3image.gameObject.SetActive (true);
				itemSlot5destroyMethod4image.gameObject.SetActive (true);
				itemSlot5destroyMethod5image.gameObject.SetActive (false);

				itemSlot1destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-52.5f, 25.2f);
				itemSlot1destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (-17.5f, 25.2f);
				itemSlot1destroyMethod3image.rectTransform.anchoredPosition = new Vector2 (17.5f, 25.2f);
				itemSlot1destroyMethod4image.rectTransform.anchoredPosition = new Vector2 (52.5f, 25.2f);


				itemSlot2destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-52.5f, 25.2f);
				itemSlot2destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (-17.5f, 25.2f);
				itemSlot2destroyMethod3image.rectTransform.anchoredPosition = new Vector2 (17.5f, 25.2f);
				itemSlot2destroyMethod4image.rectTransform.anchoredPosition = new Vector2 (52.5f, 25.2f);

				itemSlot3destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-52.5f, 25.2f);
				itemSlot3destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (-17.5f, 25.2f);
				itemSlot3destroyMethod3image.rectTransform.anchoredPosition = new Vector2 (17.5f, 25.2f);
				itemSlot3destroyMethod4image.rectTransform.anchoredPosition = new Vector2 (52.5f, 25.2f);

				itemSlot4destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-52.5f, -19.8f);
				itemSlot4destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (-17.5f, -19.8f);
				itemSlot4destroyMethod3image.rectTransform.anchoredPosition = new Vector2 (17.5f, -19.8f);
				itemSlot4destroyMethod4image.rectTransform.anchoredPosition = new Vector2 (52.5f, -19.8f);

				itemSlot5destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-52.5f, -19.8f);
				itemSlot5destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (-17.5f, -19.8f);
				itemSlot5destroyMethod3image.rectTransform.anchoredPosition = new Vector2 (17.5f, -19.8f);
				itemSlot5destroyMethod4image.rectTransform.anchoredPosition = new Vector2 (52.5f, -19.8f);

			} else {
				if (subscribers >= method3requiremenet) {
					itemSlot1destroyMethod1image.gameObject.SetActive (true);
					itemSlot1destroyMethod2image.gameObject.SetActive (true);
					itemSlot1destroyMethod3image.gameObject.SetActive (true);
					itemSlot1destroyMethod4image.gameObject.SetActive (false);
					itemSlot1destroyMethod5image.gameObject.SetActive (false);
					itemSlot2destroyMethod1image.gameObject.SetActive (true);
					itemSlot2destroyMethod2image.gameObject.SetActive (true);
					itemSlot2destroyMethod3image.gameObject.SetActive (true);
					itemSlot2destroyMethod4image.gameObject.SetActive (false);
					itemSlot2destroyMethod5image.gameObject.SetActive (false);
					itemSlot3destroyMethod1image.gameObject.SetActive (true);
					itemSlot3destroyMethod2image.gameObject.SetActive (true);
					itemSlot3destroyMethod3image.gameObject.SetActive (true);
					itemSlot3destroyMethod4image.gameObject.SetActive (false);
					itemSlot3destroyMethod5image.gameObject.SetActive (false);
					itemSlot4destroyMethod1image.gameObject.SetActive (true);
					itemSlot4destroyMethod2image.gameObject.SetActive (true);
					itemSlot4destroyMethod3image.gameObject.SetActive (true);
					itemSlot4destroyMethod4image.gameObject.SetActive (false);
					itemSlot4destroyMethod5image.gameObject.SetActive (false);
					itemSlot5destroyMethod1image.gameObject.SetActive (true);
					itemSlot5destroyMethod2image.gameObject.SetActive (true);
					itemSlot5destroyMethod3image.gameObject.SetActive (true);
					itemSlot5destroyMethod4image.gameObject.SetActive (false);
					itemSlot5destroyMethod5image.gameObject.SetActive (false);

					itemSlot1destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-35f, 25.2f);
					itemSlot1destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (0f, 25.2f);
					itemSlot1destroyMethod3image.rectTransform.anchoredPosition = new Vector2 (35f, 25.2f);

					itemSlot2destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-35f, 25.2f);
					itemSlot2destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (0f, 25.2f);
					itemSlot2destroyMethod3image.rectTransform.anchoredPosition = new Vector2 (35f, 25.2f);

					itemSlot3destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-35f, 25.2f);
					itemSlot3destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (0f, 25.2f);
					itemSlot3destroyMethod3image.rectTransform.anchoredPosition = new Vector2 (35f, 25.2f);

					itemSlot4destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-35f, -19.8f);
					itemSlot4destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (0f, -19.8f);
					itemSlot4destroyMethod3image.rectTransform.anchoredPosition = new Vector2 (35f, -19.8f);

					itemSlot5destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-35f, -19.8f);
					itemSlot5destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (0f, -19.8f);
					itemSlot5destroyMethod3image.rectTransform.anchoredPosition = new Vector2 (35f, -19.8f);


				} else {
					itemSlot1destroyMethod1image.gameObject.SetActive (true);
					itemSlot1destroyMethod2image.gameObject.SetActive (true);
					itemSlot1destroyMethod3image.gameObject.SetActive (false);
					itemSlot1destroyMethod4image.gameObject.SetActive (false);
					itemSlot1destroyMethod5image.gameObject.SetActive (false);
					itemSlot2destroyMethod1image.gameObject.SetActive (true);
					itemSlot2destroyMethod2image.gameObject.SetActive (true);
					itemSlot2destroyMethod3image.gameObject.SetActive (false);
					itemSlot2destroyMethod4image.gameObject.SetActive (false);
					itemSlot2destroyMethod5image.gameObject.SetActive (false);
					itemSlot3destroyMethod1image.gameObject.SetActive (true);
					itemSlot3destroyMethod2image.gameObject.SetActive (true);
					itemSlot3destroyMethod3image.gameObject.SetActive (false);
					itemSlot3destroyMethod4image.gameObject.SetActive (false);
					itemSlot3destroyMethod5image.gameObject.SetActive (false);
					itemSlot4destroyMethod1image.gameObject.SetActive (true);
					itemSlot4destroyMethod2image.gameObject.SetActive (true);
					itemSlot4destroyMethod3image.gameObject.SetActive (false);
					itemSlot4destroyMethod4image.gameObject.SetActive (false);
					itemSlot4destroyMethod5image.gameObject.SetActive (false);
					itemSlot5destroyMethod1image.gameObject.SetActive (true);
					itemSlot5destroyMethod2image.gameObject.SetActive (true);
					itemSlot5destroyMethod3image.gameObject.SetActive (false);
					itemSlot5destroyMethod4image.gameObject.SetActive (false);
					itemSlot5destroyMethod5image.gameObject.SetActive (false);

					itemSlot1destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-17.5f, 25.2f);
					itemSlot1destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (17.5f, 25.2f);

					itemSlot2destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-17.5f, 25.2f);
					itemSlot2destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (17.5f, 25.2f);

					itemSlot3destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-17.5f, 25.2f);
					itemSlot3destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (17.5f, 25.2f);

					itemSlot4destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-17.5f, -19.8f);
					itemSlot4destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (17.5f, -19.8f);

					itemSlot5destroyMethod1image.rectTransform.anchoredPosition = new Vector2 (-17.5f, -19.8f);
					itemSlot5destroyMethod2image.rectTransform.anchoredPosition = new Vector2 (17.5f, -19.8f);
				}
			}
		}

		StartCoroutine ("itemSlotSpawnOrder");
	}
	#endregion
}
