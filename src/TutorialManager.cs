/*
 * Runs a first-play tutorial as a numbered sequence of phases over shared UI, camera and world
 * objects, most of them reached through GameManager.instance. Start begins it only when the
 * "TutorialCompleted" PlayerPrefs key is absent, and StartTutorial sets phase 0 and hides or
 * shifts the normal menu layout. Each NextTutorialPhase call adds one to the static phase counter
 * and calls UpdateTutorialStuff, which applies that phase's setup and then changes the message
 * text, either at once or after a 0.25 second delay timed with the message box animation. Phase 13
 * records completion and phase 14 restores the menu layout and shuts the tutorial down. Dropping
 * the piggy bank is a separate physics step that phase 1 exposes through a button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Publishes itself through the static instance field so other scripts can advance phases or change
/// the message.
/// </summary>
public class TutorialManager : MonoBehaviour {

public GameObject tutorialMasterHolder;
public GameObject nextButtonGreenArrow;

/// <summary>
/// Gates the per-frame work in Update. It becomes true in StartTutorial and false only at the very
/// end of RevealMenuStuffAfterDelay, so Update keeps running through phases 13 and 14.
/// </summary>
bool tutorialOn;

/// <summary>
/// Assigned in Awake, so it is available before any Start method runs.
/// </summary>
public static TutorialManager instance;
/// <summary>
/// Static phase counter that is also read as an index into tutorialMessages and tutorialMiniImages.
/// Reaching phase 14 therefore needs at least 15 entries in each list.
/// </summary>
public static int currentTutorialPhaseInt;
public List<string> tutorialPhaseIdentifiers;
public List<string> tutorialMessages;
public Text tutorialMessageText;
public Animator tutorialMessageBoxAnimator;

public GameObject tutorialDroppingPiggyBankButtonHolder;
public GameObject tutorialDroppingPiggyBankHolder;

public GameObject tutorialCameraHolder;
public GameObject tutorialLightHolder;
public GameObject tutorialPackagesHolder;
public GameObject tutorialUnlocksHolder;
public GameObject tutorialUnlocks2Holder;
public GameObject piggyBankDroppingBackgroundShadow;

public Rigidbody2D piggyBankRb;
public GameObject ropeSwingingLeft;
public GameObject ropeSwingingRight;
public GameObject ropeKnot;
public GameObject ropeCut;
public GameObject piggyBankShadow;
public AudioSource ropeAudio1;
public AudioSource ropeAudio2;

public GameObject lauriAndComputer;
public GameObject anniWorld;
public GameObject cuttingToolWorkshopHolder;
public GameObject burningToolWorkshopHolder;
public GameObject droppingToolWorkshopHolder;
public GameObject slicingToolWorkshopHolder;
public GameObject shreddingToolWorkshopHolder;

public Text tutorialPhaseDebug;

public GameObject fixHandGuide;
public GameObject storeCameraPageTutorialHandHolder1;
public GameObject storeCameraPageTutorialHandHolder2;
public CanvasGroup storeCameraPageTutorialHand1CanvasGroup;
public CanvasGroup storeCameraPageTutorialHand2CanvasGroup;
public ScrollRect storeCameraPageScrollRect;
public GameObject storeLightPageTutorialHandHolder1;
public GameObject storeLightPageTutorialHandHolder2;
public CanvasGroup storeLightPageTutorialHand1CanvasGroup;
public CanvasGroup storeLightPageTutorialHand2CanvasGroup;
public ScrollRect storeLightPageScrollRect;
public Animator storeAnimator;
public Animator endScreenAnimator;
public Animator tutorialBoxes;
public GameObject tutorialOpenBoxesHiddenButton;
public RectTransform itemSlotsMasterRect;
public RectTransform destroySlotsMasterRect;
public RectTransform packageOpeningRect;
public RectTransform confirmPurchaseRect;
public GameObject commentRatingComment1guide;
public GameObject commentRatingComment2guide;

/// <summary>
/// Indexed by phase in the same way as tutorialMessages.
/// </summary>
public List <Sprite> tutorialMiniImages;
public Image tutorialMiniImage;

public GameObject packageOpeningGuideHand1;
public GameObject packageOpeningGuideHand2;
public GameObject packageOpeningGuideHand3;
public GameObject packageOpeningGuideHand4;

public GameObject storeDiamondOfferHolder;

public GameObject toyTrendColorFlash;
public GameObject playButtonAdditionalGuide;

void Awake()
{

instance = this;

}

void Start(){

// Only the presence of the key is checked, so any stored value counts as completed.
if(PlayerPrefs.HasKey("TutorialCompleted") == false){
GameManager.tutorialCompleted = false;
StartTutorial();
}

}

/// <summary>
/// Sets message 0 directly with no animation. Phase 0 only advances through
/// NextTutorialPhaseWithButton.
/// </summary>
public void StartTutorial(){

storeDiamondOfferHolder.SetActive(false);

tutorialOn = true;
tutorialMasterHolder.SetActive(true);

currentTutorialPhaseInt = 0;

	tutorialMessageText.text = tutorialMessages[0];

	GameManager.instance.menuButtons.SetActive(false);
	GameManager.instance.rightBoostersHolderAnimator.SetInteger("State",1);
	GameManager.instance.leftBoostersHolderAnimator.SetInteger("State",1);
	// Moves these panels up by 35, 35, 40 and 15 units while the tutorial bar is shown.
	// RevealMenuStuffAfterDelay sets all four back to zero.
	itemSlotsMasterRect.offsetMax = new Vector2(0,35);
	destroySlotsMasterRect.offsetMax = new Vector2(0,35);
	packageOpeningRect.anchoredPosition = new Vector2(0,40);
	confirmPurchaseRect.offsetMax = new Vector2(0,15);
	anniWorld.SetActive(false);
	cuttingToolWorkshopHolder.SetActive(false);
	burningToolWorkshopHolder.SetActive(false);
	droppingToolWorkshopHolder.SetActive(false);
	slicingToolWorkshopHolder.SetActive(false);
	shreddingToolWorkshopHolder.SetActive(false);

	piggyBankDroppingBackgroundShadow.SetActive(true);

	// Hiding the covers waits until the end of the current frame, so it takes effect after any
	// script that activates them earlier in that same frame.
	StartCoroutine(HideWorkshopLockedCoversAfterFrame());

}

IEnumerator HideWorkshopLockedCoversAfterFrame(){

	yield return new WaitForEndOfFrame();

	GameManager.instance.workshopDroppingLockedCover.SetActive(false);
	GameManager.instance.workshopShreddingLockedCover.SetActive(false);
	GameManager.instance.workshopSlicingLockedCover.SetActive(false);

}

void Update(){

if(tutorialOn == true){

// Keeps the shadow under the falling piggy bank horizontally while leaving its own height
// unchanged.
piggyBankShadow.transform.position = new Vector2(piggyBankRb.transform.position.x,piggyBankShadow.transform.position.y);

tutorialPhaseDebug.text = currentTutorialPhaseInt + " " + GameManager.gameOn + " " + GameManager.gameOnSecond;

	// Cross-fades the two guide hands over the top tenth of the scroll range, where 1 is the top.
	// At 1.0, hand 1 is at 1 and hand 2 is at 0; at 0.95, both are at 0.5; at 0.9, hand 1 is at 0
	// and hand 2 is at 1. The light page uses the same formula.
	storeCameraPageTutorialHand1CanvasGroup.alpha = 1f-(1f-storeCameraPageScrollRect.verticalNormalizedPosition)/0.1f;
	storeCameraPageTutorialHand2CanvasGroup.alpha = (1f-storeCameraPageScrollRect.verticalNormalizedPosition)/0.1f;
	storeLightPageTutorialHand1CanvasGroup.alpha = 1f-(1f-storeLightPageScrollRect.verticalNormalizedPosition)/0.1f;
	storeLightPageTutorialHand2CanvasGroup.alpha = (1f-storeLightPageScrollRect.verticalNormalizedPosition)/0.1f;
	
}

}

public void NextTutorialPhaseWithButton(){

	// The button advances only these four phases. Every other phase moves on only through direct
	// calls to NextTutorialPhase or NextTutorialPhaseWithDelay.
	if(currentTutorialPhaseInt == 0 || currentTutorialPhaseInt == 9 || currentTutorialPhaseInt == 12 || currentTutorialPhaseInt == 13){
		NextTutorialPhase();
	}

}

public void NextTutorialPhaseWithDelay(){

	StartCoroutine(NextTutorialPhaseWithDelayOrder());

}

IEnumerator NextTutorialPhaseWithDelayOrder(){

	// Holds the advance for half a second of scaled game time.
	yield return new WaitForSeconds(0.5f);

	NextTutorialPhase();


}


/// <summary>
/// Adds exactly one phase per call, with no upper bound, and then applies that phase's setup.
/// </summary>
public void NextTutorialPhase(){

	currentTutorialPhaseInt += 1;

	UpdateTutorialStuff();

}

public void UpdateTutorialStuff (){

	// Phase 5 sets no animation type, so it keeps this default and, like phase 7, shows its text
	// and image at once.
	string messageAnimationType = "Normal";

	//the swipe
	if(currentTutorialPhaseInt == 1){
		nextButtonGreenArrow.SetActive(false);
		// The workshop camera animator is driven through states 101 to 105, then 0, 101 to 104
		// again, and finally 200 as the phases go by.
		GameManager.instance.workShopCameraAnimator.SetInteger("State", 101);


		messageAnimationType = "Swipe";
		tutorialDroppingPiggyBankHolder.SetActive(true);
		tutorialDroppingPiggyBankButtonHolder.SetActive(true);

	}

	//after dropping, opening the store and showing the list of items, camera highlighted
	if(currentTutorialPhaseInt == 2){
		tutorialCameraHolder.SetActive(true);
		GameManager.instance.OpenCloseStore();
		// Hides the parents of all five store tab buttons so only the tutorial's page can be used.
		// RevealMenuStuffAfterDelay shows them again.
		GameManager.instance.storeTabButtonImage1.transform.parent.gameObject.SetActive(false);
		GameManager.instance.storeTabButtonImage2.transform.parent.gameObject.SetActive(false);
		GameManager.instance.storeTabButtonImage3.transform.parent.gameObject.SetActive(false);
		GameManager.instance.storeTabButtonImage4.transform.parent.gameObject.SetActive(false);
		GameManager.instance.storeTabButtonImage5.transform.parent.gameObject.SetActive(false);
		GameManager.instance.workShopCameraAnimator.SetInteger("State", 102);

		messageAnimationType = "Swipe";

	}

	//after buying the camera, switching the store to the light page
	if(currentTutorialPhaseInt == 3){
		tutorialLightHolder.SetActive(true);

		messageAnimationType = "Swipe";

		storeAnimator.SetTrigger("Swipe");

		// The tab switch comes 0.25 seconds after the store's Swipe trigger, so it happens while
		// that animation is playing.
		StartCoroutine(ChangeStoreToLightsAfterDelay());

		GameManager.instance.workShopCameraAnimator.SetInteger("State", 103);

	}

	//after the light page, showing the boxes
	if(currentTutorialPhaseInt == 4){
		tutorialPackagesHolder.SetActive(true);
		SoundManager.instance.TableBoxSounds();

		tutorialDroppingPiggyBankHolder.SetActive(false);
		// Switches off the piggy bank's physics object, which also ends the shadow tracking that
		// matters in Update.
		piggyBankRb.gameObject.SetActive(false);

		// This hidden button is enabled only for phase 4 and is switched off again at phase 5.
		tutorialOpenBoxesHiddenButton.SetActive(true);

		GameManager.instance.workShopCameraAnimator.SetInteger("State", 104);

		messageAnimationType = "Swipe";


		storeAnimator.SetTrigger("Disappear");

		tutorialBoxes.SetInteger("State", 1);

	}

	//opening the box
	if(currentTutorialPhaseInt == 5){
		packageOpeningGuideHand1.SetActive(true);
		tutorialOpenBoxesHiddenButton.SetActive(false);

		GameManager.instance.OpenLootBox();

	}

	//showing item offer page
	if(currentTutorialPhaseInt == 6){
		
		GameManager.instance.workShopCameraAnimator.SetInteger("State", 105);

		messageAnimationType = "Swipe";

		// At phase 6, ChangeTextAfterDelay switches toyTrendColorFlash on after the text delay,
		// and phase 7 switches it off.
		GameManager.instance.OfferItems("Normal");

	}

	if(currentTutorialPhaseInt == 7){
		messageAnimationType = "Normal";

		toyTrendColorFlash.SetActive(false);
	}

	if(currentTutorialPhaseInt == 8){
		messageAnimationType = "Swipe";

		GameManager.instance.workShopCameraAnimator.SetInteger("State", 0);
	}

	//show the large table
	if(currentTutorialPhaseInt == 9){
		nextButtonGreenArrow.SetActive(true);

		GameManager.instance.largeTableAnimator.transform.parent.gameObject.SetActive(true);
		GameManager.instance.largeTableAnimator.SetInteger("State", 0);
		messageAnimationType = "Swipe";

		GameManager.instance.workShopCameraAnimator.SetInteger("State", 101);

		GameManager.instance.dailyReportTabButtonImage1.transform.parent.gameObject.SetActive(false);
		GameManager.instance.dailyReportTabButtonImage2.transform.parent.gameObject.SetActive(false);
		GameManager.instance.dailyReportTabButtonImage3.transform.parent.gameObject.SetActive(false);
		GameManager.instance.dailyReportTabButtonImage4.transform.parent.gameObject.SetActive(false);
		GameManager.instance.dailyReportTabButtonImage5.transform.parent.gameObject.SetActive(false);
		GameManager.instance.dailyReportTabButtonImage6.transform.parent.gameObject.SetActive(false);
		// Cleared here; the debug text shown each frame includes this flag.
		GameManager.gameOnSecond = false;

	}

	//show the daily report, rates
	if(currentTutorialPhaseInt == 10){
		nextButtonGreenArrow.SetActive(false);

		endScreenAnimator.SetTrigger("Swipe");
		commentRatingComment1guide.SetActive(true);
		GameManager.instance.workShopCameraAnimator.SetInteger("State", 102);

		messageAnimationType = "Swipe";

		// Opens report tab 2 with the same 0.25 second lag as the message text change.
		StartCoroutine(ChangeReportToCommentsAfterDelay());

	}

	//swiping result stuff to a "fix it" page
	if(currentTutorialPhaseInt == 11){
		fixHandGuide.SetActive(true);
		messageAnimationType = "Swipe";

		endScreenAnimator.SetInteger("State",1);

		// Gives the end screen's State 1 animation half a second before its object is deactivated.
		StartCoroutine(DeactivateEndscreenAfterDelay());

		GameManager.instance.workShopCameraAnimator.SetInteger("State", 103);

		// Only destruction methods 1 and 2 bring a tool out. It is placed at x 36, y 3.556 (35.56
		// × 0.1); any other method value shows no tool.
		if(GameManager.currentDestructionMethod == 1){
			cuttingToolWorkshopHolder.transform.parent.gameObject.SetActive(true);
			cuttingToolWorkshopHolder.SetActive(true);
			cuttingToolWorkshopHolder.transform.position = new Vector2(36f,35.56f*0.1f);

		}
		if(GameManager.currentDestructionMethod == 2){
			burningToolWorkshopHolder.transform.parent.gameObject.SetActive(true);
			burningToolWorkshopHolder.SetActive(true);
			burningToolWorkshopHolder.transform.position = new Vector2(36f,35.56f*0.1f);
		}

		tutorialLightHolder.SetActive(false);

		// Swaps which top bar group is visible; phase 12 swaps them back.
		GameManager.instance.topBarToolsAlphaAnimator.SetInteger("State",0);
		GameManager.instance.topBarCurrenciesAlphaAnimator.SetInteger("State",1);

	}

	//show the unlocks
	if(currentTutorialPhaseInt == 12){
		fixHandGuide.SetActive(false);
		nextButtonGreenArrow.SetActive(true);

		tutorialUnlocksHolder.SetActive(true);

		tutorialPackagesHolder.SetActive(false);

		messageAnimationType = "Swipe";

		GameManager.instance.workShopCameraAnimator.SetInteger("State", 104);

		GameManager.instance.topBarToolsAlphaAnimator.SetInteger("State",1);
		GameManager.instance.topBarCurrenciesAlphaAnimator.SetInteger("State",0);

	}

	//the second unlocks view, ending the tutorial
	if(currentTutorialPhaseInt == 13){
		tutorialUnlocks2Holder.SetActive(true);

		messageAnimationType = "Swipe";

		GameManager.instance.workShopCameraAnimator.SetInteger("State", 200);

		// Completion is saved here at phase 13, but the tutorial UI and Update stay active until
		// phase 14 runs RevealMenuStuffAfterDelay.
		EndTutorial();

	}

	//fades everything to menu state
	if(currentTutorialPhaseInt == 14){
		messageAnimationType = "Fade";

		StartCoroutine(RevealMenuStuffAfterDelay());

		// GooglePlayCrap is called here when the tutorial fades out at phase 14.
		GooglePlayCrap.googlePlayInstance.ShowLoginScreen(false,false);
	}

// Swipe and Fade both change the text after the delay, while the box animates. Only Swipe plays
// the switch sound.
if(messageAnimationType == "Swipe"){
	SoundManager.instance.TutorialSwitchSoundFunction();
	tutorialMessageBoxAnimator.SetTrigger("Next1");
	StartCoroutine(ChangeTextAfterDelay());
}
if(messageAnimationType == "Fade"){
	tutorialMessageBoxAnimator.SetTrigger("Fade");
	StartCoroutine(ChangeTextAfterDelay());
}
// Normal changes the text and image in the same frame, with no delay.
if(messageAnimationType == "Normal"){
	tutorialMessageText.text = tutorialMessages[currentTutorialPhaseInt];

	tutorialMessageBoxAnimator.SetTrigger("Normal");
	tutorialMiniImage.sprite = tutorialMiniImages[currentTutorialPhaseInt];
	GameManager.instance.FixImageSize(tutorialMiniImage,50,50);
}

}

/// <summary>
/// Switches the world from tutorial objects to menu items and writes the completion key. It leaves
/// the tutorial holder and tutorialOn as they are.
/// </summary>
public void EndTutorial(){

	playButtonAdditionalGuide.SetActive(true);
	storeDiamondOfferHolder.SetActive(true);

	GameManager.instance.storeScreen.SetActive(false);
	GameManager.instance.storeButtonIconObject.SetActive(true);
	GameManager.instance.storeButtonXobject.SetActive(false);
	anniWorld.SetActive(true);
	// Every child under the destruction methods holder is deactivated, including whichever tool
	// was active.
	foreach(Transform child in GameManager.instance.destructionMethodsWorldHolder.transform) {
		child.gameObject.SetActive(false);
	}
	foreach(GameObject g in GameManager.instance.menuOnlyWorldItems){
		g.SetActive(true);
	}
	GameManager.instance.itemShadowHolder.SetActive(false);
	GameManager.instance.droppingShadow.SetActive(false);
	GameManager.instance.currentItem.SetActive(false);

	GameManager.tutorialCompleted = true;
	// Start only checks that this key exists, so the value 1 itself is never read.
	PlayerPrefs.SetInt("TutorialCompleted",1);
	packageOpeningGuideHand1.SetActive(false);
	packageOpeningGuideHand2.SetActive(false);
	packageOpeningGuideHand3.SetActive(false);
	packageOpeningGuideHand4.SetActive(false);
}

IEnumerator DeactivateEndscreenAfterDelay(){

	yield return new WaitForSeconds(0.5f);

	endScreenAnimator.gameObject.SetActive(false);

}

/// <summary>
/// Reverses what StartTutorial and the phases changed: menu buttons, boosters, tab buttons, panel
/// offsets and tool visibility. It clears tutorialOn last, which stops the work in Update.
/// </summary>
IEnumerator RevealMenuStuffAfterDelay(){

	yield return new WaitForSeconds(0.25f);

	SoundManager.instance.CompleteTutorialFunction();

	GameManager.instance.menuButtons.SetActive(true);
	GameManager.instance.leftBoostersHolderAnimator.SetInteger("State",0);
	GameManager.instance.rightBoostersHolderAnimator.SetInteger("State",0);

	piggyBankDroppingBackgroundShadow.SetActive(false);

	// Sends the two tools moved at phase 11 back to x 5.4 and 10.8, at the same y of 3.556.
	cuttingToolWorkshopHolder.transform.position = new Vector2(5.4f,35.56f*0.1f);
	burningToolWorkshopHolder.transform.position = new Vector2(10.8f,35.56f*0.1f);
	cuttingToolWorkshopHolder.SetActive(true);
	burningToolWorkshopHolder.SetActive(true);
	droppingToolWorkshopHolder.SetActive(true);
	shreddingToolWorkshopHolder.SetActive(true);
	slicingToolWorkshopHolder.SetActive(true);

	tutorialPackagesHolder.SetActive(false);
	tutorialLightHolder.SetActive(false);
	tutorialCameraHolder.SetActive(false);
	tutorialUnlocksHolder.SetActive(false);
	tutorialUnlocks2Holder.SetActive(false);

	GameManager.instance.dailyReportTabButtonImage1.transform.parent.gameObject.SetActive(true);
	GameManager.instance.dailyReportTabButtonImage2.transform.parent.gameObject.SetActive(true);
	GameManager.instance.dailyReportTabButtonImage3.transform.parent.gameObject.SetActive(true);
	GameManager.instance.dailyReportTabButtonImage4.transform.parent.gameObject.SetActive(true);
	GameManager.instance.dailyReportTabButtonImage5.transform.parent.gameObject.SetActive(true);
	GameManager.instance.dailyReportTabButtonImage6.transform.parent.gameObject.SetActive(true);
	GameManager.instance.storeTabButtonImage1.transform.parent.gameObject.SetActive(true);
	GameManager.instance.storeTabButtonImage2.transform.parent.gameObject.SetActive(true);
	GameManager.instance.storeTabButtonImage3.transform.parent.gameObject.SetActive(true);
	GameManager.instance.storeTabButtonImage4.transform.parent.gameObject.SetActive(true);
	GameManager.instance.storeTabButtonImage5.transform.parent.gameObject.SetActive(true);

	itemSlotsMasterRect.offsetMax = new Vector2(0,0);
	destroySlotsMasterRect.offsetMax = new Vector2(0,0);
	packageOpeningRect.anchoredPosition = new Vector2(0,0);
	confirmPurchaseRect.offsetMax = new Vector2(0,0);

	tutorialMasterHolder.SetActive(false);
	tutorialOn = false;

}

IEnumerator ChangeStoreToLightsAfterDelay(){

	yield return new WaitForSeconds(0.25f);

	GameManager.instance.OpenStoreTab2();

}

IEnumerator ChangeReportToCommentsAfterDelay(){

	yield return new WaitForSeconds(0.25f);

	GameManager.instance.OpenDailyReportTab(2);

}

/// <summary>
/// The phase is read when the coroutine resumes, not when it starts. If another advance happens
/// within 0.25 seconds, the newer phase's text and image are shown.
/// </summary>
IEnumerator ChangeTextAfterDelay(){

	yield return new WaitForSeconds(0.25f);

	tutorialMessageText.text = tutorialMessages[currentTutorialPhaseInt];
	// A message of exactly "Destroy" is a placeholder that is replaced by a sentence built from
	// the current item and destruction method.
	if(tutorialMessageText.text == "Destroy"){
		string thingToDestroy = string.Empty;
		// IndexOf gives -1 if the item is not in allItems. Any index other than 20, 6, 24 or 49
		// leaves the item name empty.
		int indexOfItemInDatabase = GameManager.instance.allItems.IndexOf(GameManager.instance.currentItem);
		if(indexOfItemInDatabase == 20){
			thingToDestroy = "ORANGE";
		}
		if(indexOfItemInDatabase == 6){
			thingToDestroy = "TEDDY BEAR";
		}
		if(indexOfItemInDatabase == 24){
			thingToDestroy = "SPONGE";
		}
		if(indexOfItemInDatabase == 49){
			thingToDestroy = "HAMBURGER";
		}

		string textToShow = string.Empty;

		// When the method is neither 1 nor 2, the text stays "Destroy".
		if(GameManager.currentDestructionMethod == 1){
			textToShow += "GO THROUGH THE ";
			textToShow += thingToDestroy;
			textToShow += " WITH THE BLADE!";
			tutorialMessageText.text = textToShow;
		}
		if(GameManager.currentDestructionMethod == 2){
			textToShow += "KEEP THE FLAME ON TOP OF THE ";
			textToShow += thingToDestroy;
			textToShow += "!";
			tutorialMessageText.text = textToShow;
		}

	}
	// The mini image is set for every delayed change, including the "Destroy" case.
	tutorialMiniImage.sprite = tutorialMiniImages[currentTutorialPhaseInt];
	GameManager.instance.FixImageSize(tutorialMiniImage,50,50);

	if(currentTutorialPhaseInt == 6){
		toyTrendColorFlash.SetActive(true);
	}

}

/// <summary>
/// This and the three methods below show a fixed hint with the Normal animation without changing
/// the phase. The next phase change overwrites the hint.
/// </summary>
public void ChangeToCorrectRates(){
	tutorialMessageBoxAnimator.SetTrigger("Normal");
	tutorialMessageText.text = "EARN ADDITIONAL SUBS BY RATING CORRECTLY!";

}

public void ChangeToRateTheLastComment(){
	tutorialMessageBoxAnimator.SetTrigger("Normal");
	tutorialMessageText.text = "RATE THE LAST COMMENT BY SWIPING IT!";

}

public void ChangeToPurchaseCamera(){
	tutorialMessageBoxAnimator.SetTrigger("Normal");
	tutorialMessageText.text = "PURCHASE THE CAMERA!";

}

public void ChangeToPurchaseLight(){
	tutorialMessageBoxAnimator.SetTrigger("Normal");
	tutorialMessageText.text = "PURCHASE THE LIGHT!";

}



/// <summary>
/// Hides the button before dropping, so the drop can be triggered from it only once.
/// </summary>
public void DropPiggyBankFromButton(){
	tutorialDroppingPiggyBankButtonHolder.SetActive(false);
	DropPiggyBank();
}

public void DropPiggyBank(){
	// Detaching from the parent and lifting every constraint lets the body fall and rotate freely
	// in world space.
	piggyBankRb.transform.parent = null;
	piggyBankRb.constraints = RigidbodyConstraints2D.None;
	ropeKnot.SetActive(false);
	ropeCut.SetActive(true);
	SoundManager.instance.RopeSnapSoundFunction();
			// The impulse follows the rope that is active: left pushes left, measured from x 2,
			// and right pushes right, measured from x -2. With neither rope active, the bank only
			// falls.
			if(ropeSwingingLeft.activeInHierarchy){

			Vector2 vector1 = new Vector2(piggyBankRb.transform.position.x,5f);
			Vector2 vector2 = new Vector2(2f,5f);
			// Both points sit at y 5, so the distance is just the horizontal gap. For example, x =
			// -1 gives a distance of 3, which after the clamp to 5 yields an impulse of 1.5; the
			// largest possible impulse is 2.5.
			float distance = Vector2.Distance(vector1, vector2);

			if(distance<0f){
				distance = 0f;
			}
			if(distance>5f){
				distance = 5f;
			}

			float force = 0.5f*distance;


			piggyBankRb.AddForce(Vector2.left * force,ForceMode2D.Impulse);
			}
			else if(ropeSwingingRight.activeInHierarchy){

			Vector2 vector1 = new Vector2(piggyBankRb.transform.position.x,5f);
			Vector2 vector2 = new Vector2(-2f,5f);
			// This mirrors the left case: x = 1 gives a distance of 3 and an impulse of 1.5 to the
			// right.
			float distance = Vector2.Distance(vector1, vector2);

			if(distance<0f){
					distance = 0f;
			}
			if(distance>5f){
					distance = 5f;
			}

			float force = 0.5f*distance;

				piggyBankRb.AddForce(Vector2.right * force,ForceMode2D.Impulse);
			}

}

}
