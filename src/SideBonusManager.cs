/*
 * Picks, shows and pays out a timed side bonus, a reward icon on a panel that appears at the left
 * or right edge of the screen. SpawnBonus draws a bonus type from weights that depend on the game
 * phase, places and tilts the chosen side's panel, shows only that type's icon and starts
 * SideBonusTimer. The panel is hidden either by that timer or by a ClaimBonus call, and
 * AbleToShowNewBonusAfterSecond then frees the slot one second later; AbortSideBonuses hides the
 * panel at once. Static flags carry the shown, claimed and side state between these calls and out
 * to other scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class SideBonusManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so other scripts reach whichever manager woke last; a second instance would
	/// replace the first.
	/// </summary>
	public static SideBonusManager instance;

	public Animator rightBonusAnimator;
	public Animator leftBonusAnimator;

	/// <summary>
	/// Bonus type chosen by the last SpawnBonus and read by ClaimBonus; it stays "None" when the
	/// phase string is not Start, Mid or End, and claiming then grants no reward.
	/// </summary>
	string selectedBonus = "None";

	public GameObject rightBonusMoney;
	public GameObject rightBonusDiamond;
	public GameObject rightBonusRepair;
	public GameObject rightBonusBooster;
	public GameObject rightBonusIntro;
	public GameObject rightBonusReaction;
	public GameObject rightBonusDemonetisation;
	public GameObject rightBonusBomb;
	public GameObject rightBonusBox;

	public GameObject leftBonusMoney;
	public GameObject leftBonusDiamond;
	public GameObject leftBonusRepair;
	public GameObject leftBonusBooster;
	public GameObject leftBonusIntro;
	public GameObject leftBonusReaction;
	public GameObject leftBonusDemonetisation;
	public GameObject leftBonusBomb;
	public GameObject leftBonusBox;

	/// <summary>
	/// True from a spawn until one second after the panel hides or is claimed; while it is true
	/// SpawnBonus does nothing.
	/// </summary>
	public static bool bonusCurrentlyShowing = false;
	/// <summary>
	/// Set on claim so a second ClaimBonus for the same bonus is ignored; each spawn resets it.
	/// </summary>
	public static bool glaimedCurrentBonus = false;
	/// <summary>
	/// Tells the timer, ClaimBonus and AbortSideBonuses which animator to send back to state 0.
	/// </summary>
	public static bool currentBonusIsRight = false;
	/// <summary>
	/// ClaimBonus requires this to be true; each spawn sets it and AbortSideBonuses clears it.
	/// </summary>
	public static bool ableToClaimBonus = false;

	private void Awake()
	{
		instance = this;
	}

	public void SpawnBonus(string phase)
	{
		if(bonusCurrentlyShowing == false)
		{
			if(GameManager.tutorialCompleted == true)
			{
				SoundManager.instance.SideBonusAppearFunction();
			}

			// All state is reset before the draw, so nothing from a previous bonus carries over.
			ableToClaimBonus = true;
			bonusCurrentlyShowing = true;
			glaimedCurrentBonus = false;
			selectedBonus = "None";

			if(phase == "Start")
			{
				// The integer Random.Range excludes its upper bound, giving 101 outcomes from 0 to
				// 100; each branch takes the values below its limit that no earlier branch took,
				// e.g. 92 fails the tests for 60 and 90 and lands in Diamond.
				int randomNumber = Random.Range(0, 101);

				// During the tutorial the draw is fixed at 1, which always lands in the first
				// branch, Intro.
				if(GameManager.tutorialCompleted == false)
				{
					randomNumber = 1;
				}

				if(randomNumber < 60)
				{
					//Intro 60%
					selectedBonus = "Intro";
				}
				else if(randomNumber < 90)
				{
					//Money 30%
					selectedBonus = "Money";
				}
				else if(randomNumber < 95)
				{
					//Diamond 5%
					selectedBonus = "Diamond";
				}
				else if(randomNumber < 98)
				{
					//Repair 3%
					selectedBonus = "Repair";
				}
				else if(randomNumber < 100)
				{
					//Booster 2%
					selectedBonus = "Booster";
				}
				else if(randomNumber < 101)
				{
					//Box 1%
					selectedBonus = "Box";
				}
			}
			if(phase == "Mid")
			{
				// The same 0 to 100 draw is used here, e.g. 75 passes the test for 60 and falls
				// below 89, giving Diamond.
				int randomNumber = Random.Range(0, 101);

				if(randomNumber < 60)
				{
					//Money 60%
					selectedBonus = "Money";
				}
				else if(randomNumber < 89)
				{
					//Diamond 29%
					selectedBonus = "Diamond";
				}
				else if(randomNumber < 96)
				{
					//Repair 7%
					selectedBonus = "Repair";
				}
				else if(randomNumber < 99)
				{
					//Booster 3%
					selectedBonus = "Booster";
				}
				else if(randomNumber < 101)
				{
					//Box 1%
					selectedBonus = "Box";
				}
			}
			if(phase == "End")
			{
				int randomNumber = Random.Range(0, 101);

				// The fixed tutorial value of 1 selects Reaction in this phase.
				if(GameManager.tutorialCompleted == false)
				{
					randomNumber = 1;
				}

				if(randomNumber < 30)
				{
					//Reaction 30%
					selectedBonus = "Reaction";
				}
				else if(randomNumber < 50)
				{
					//Money 20%
					selectedBonus = "Money";
				}
				else if(randomNumber < 70)
				{
					//Demonetisation 20%
					selectedBonus = "Demonetisation";
				}
				else if(randomNumber < 90)
				{
					//Bomb 20%
					selectedBonus = "Bomb";
				}
				else if(randomNumber < 95)
				{
					//Diamond 5%
					selectedBonus = "Diamond";
				}
				else if(randomNumber < 98)
				{
					//Repair 3%
					selectedBonus = "Repair";
				}
				else if(randomNumber < 100)
				{
					//Booster 2%
					selectedBonus = "Booster";
				}
				else if(randomNumber < 101)
				{
					//Box 1%
					selectedBonus = "Box";
				}
			}

			// 0 uses the right panel and 1 the left; the integer Range never returns 2.
			int randomside = Random.Range(0, 2);

			if(randomside == 0)
			{
				//Right
				rightBonusAnimator.GetComponent<RectTransform>().anchoredPosition = new Vector2(200 , Random.Range(300f, -400f));

				float side = rightBonusAnimator.GetComponent<RectTransform>().anchoredPosition.y;
				// Distance from y = 0 as a fraction of 400, so the tilt grows toward the top or
				// bottom; e.g. y = 200 gives 0.5 and a 10 degree turn, while y = -400 gives 1 and
				// -20 degrees.
				float totalY = Mathf.Abs(side) / 400;

				if(side >= 0)
				{
					rightBonusAnimator.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 20 * totalY);

				}
				else
				{
					rightBonusAnimator.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, -20 * totalY);
				}

				rightBonusAnimator.SetInteger("State", 1);

				currentBonusIsRight = true;

				// All nine right icons are hidden first, so only the one switched on below shows,
				// whatever the previous spawn left active.
				rightBonusMoney.SetActive(false);
				rightBonusDiamond.SetActive(false);
				rightBonusRepair.SetActive(false);
				rightBonusBooster.SetActive(false);
				rightBonusIntro.SetActive(false);
				rightBonusReaction.SetActive(false);
				rightBonusDemonetisation.SetActive(false);
				rightBonusBomb.SetActive(false);
				rightBonusBox.SetActive(false);
			}
			if(randomside == 1)
			{
				//Left
				leftBonusAnimator.SetInteger("State", 1);
				// The left panel's y only ranges from -400 to 75, so it is never placed as high as
				// the right one can be.
				leftBonusAnimator.GetComponent<RectTransform>().anchoredPosition = new Vector2(-200 , Random.Range(75f, -400f));

				float side = leftBonusAnimator.GetComponent<RectTransform>().anchoredPosition.y;
				float totalY = Mathf.Abs(side) / 400;

				// The signs are the reverse of the right panel's, so the two sides tilt as mirror
				// images.
				if(side >= 0)
				{
					leftBonusAnimator.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, -20 * totalY);

				}
				else
				{
					leftBonusAnimator.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 20 * totalY);
				}

				currentBonusIsRight = false;

				leftBonusMoney.SetActive(false);
				leftBonusDiamond.SetActive(false);
				leftBonusRepair.SetActive(false);
				leftBonusBooster.SetActive(false);
				leftBonusIntro.SetActive(false);
				leftBonusReaction.SetActive(false);
				leftBonusDemonetisation.SetActive(false);
				leftBonusBomb.SetActive(false);
				leftBonusBox.SetActive(false);
			}

			// Each type switches on its icon only on the side that was drawn.
			if(selectedBonus == "Money")
			{
				if(randomside == 0)
				{
					rightBonusMoney.SetActive(true);
				}
				else
				{
					leftBonusMoney.SetActive(true);
				}
			}
			if(selectedBonus == "Diamond")
			{
				if(randomside == 0)
				{
					rightBonusDiamond.SetActive(true);
				}
				else
				{
					leftBonusDiamond.SetActive(true);
				}
			}
			if(selectedBonus == "Repair")
			{
				if(randomside == 0)
				{
					rightBonusRepair.SetActive(true);
				}
				else
				{
					leftBonusRepair.SetActive(true);
				}
			}
			if(selectedBonus == "Booster")
			{
				if(randomside == 0)
				{
					rightBonusBooster.SetActive(true);
				}
				else
				{
					leftBonusBooster.SetActive(true);
				}
			}
			if(selectedBonus == "Intro")
			{
				// Intro and Reaction also record in GameManager that they were offered this game,
				// even if they are never claimed.
				GameManager.gotOfferedIntroThisGame = true;

				if(randomside == 0)
				{
					rightBonusIntro.SetActive(true);
				}
				else
				{
					leftBonusIntro.SetActive(true);
				}
			}
			if(selectedBonus == "Reaction")
			{
				GameManager.gotOfferedReactionThisGame = true;

				if(randomside == 0)
				{
					rightBonusReaction.SetActive(true);
				}
				else
				{
					leftBonusReaction.SetActive(true);
				}
			}
			if(selectedBonus == "Demonetisation")
			{
				if(randomside == 0)
				{
					rightBonusDemonetisation.SetActive(true);
				}
				else
				{
					leftBonusDemonetisation.SetActive(true);
				}
			}
			if(selectedBonus == "Bomb")
			{
				if(randomside == 0)
				{
					rightBonusBomb.SetActive(true);
				}
				else
				{
					leftBonusBomb.SetActive(true);
				}
			}
			if(selectedBonus == "Box")
			{
				if(randomside == 0)
				{
					rightBonusBox.SetActive(true);
				}
				else
				{
					leftBonusBox.SetActive(true);
				}
			}

			// Started by name so that StopCoroutine("SideBonusTimer") in ClaimBonus and
			// AbortSideBonuses can cancel it.
			StartCoroutine("SideBonusTimer");
		}
	}

	IEnumerator SideBonusTimer()
	{
		// An unclaimed bonus stays on screen for two seconds, then its animator goes back to state
		// 0.
		yield return new WaitForSeconds(2);

		if(currentBonusIsRight == true)
		{
			rightBonusAnimator.SetInteger("State", 0);
		}
		else
		{
			leftBonusAnimator.SetInteger("State", 0);
		}
		
		// Stopping before starting keeps a single cooldown running; the restarted one waits a full
		// second again.
		StopCoroutine("AbleToShowNewBonusAfterSecond");
		StartCoroutine("AbleToShowNewBonusAfterSecond");
	}

	public void ClaimBonus()
	{
		if(glaimedCurrentBonus == false && ableToClaimBonus == true)
		{
			SoundManager.instance.CollectSideBonusSound();

			// The two-second hide is cancelled because the claim hides the panel itself below, and
			// the one-second cooldown starts over.
			StopCoroutine("SideBonusTimer");
			StopCoroutine("AbleToShowNewBonusAfterSecond");
			StartCoroutine("AbleToShowNewBonusAfterSecond");

			glaimedCurrentBonus = true;

			if(selectedBonus == "Money")
			{
				// The amount comes from GameManager's requestMoneyReward and is added and shown
				// with the same value.
				int moneyAmount = GameManager.instance.requestMoneyReward("Bonus" , 0);
				GameManager.instance.ModifyCurrency(moneyAmount);
				GameManager.instance.ShowMidGameAdd(moneyAmount, "Money");
			}
			if(selectedBonus == "Diamond")
			{
				int diamondAmount = 1;
				GameManager.instance.ModifySpecialCurrency(diamondAmount);
				GameManager.pickedUpDiamondThisGame = true;
				GameManager.instance.ShowMidGameAdd(diamondAmount, "Diamond");
			}
			if(selectedBonus == "Repair")
			{
				GameManager.instance.ModifyFullRepairs(1);
				GameManager.pickedUpRepairThisGame = true;
				GameManager.instance.ShowMidGameAdd(1, "Repair");
			}
			if(selectedBonus == "Booster")
			{
				GameManager.instance.ModifyBooster(1);
				GameManager.pickedUpBoostThisGame = true;
				GameManager.instance.ShowMidGameAdd(1, "Booster");
			}
			if(selectedBonus == "Box")
			{
				GameManager.instance.ModifyLootBoxes(1);
				GameManager.pickedUpBoxThisGame = true;
				GameManager.instance.ShowMidGameAdd(1, "Box");
			}
			if(selectedBonus == "Reaction")
			{
				SoundManager.instance.PlayRandomReaction();
				GameManager.usedReactionThisGame = true;
				ChallengeManager.instance.HandleChallengeProgress("Reaction" , false);
			}
			if(selectedBonus == "Intro")
			{
				SoundManager.instance.PlayRandomIntro();
				GameManager.usedIntroThisGame = true;
				ChallengeManager.instance.HandleChallengeProgress("Intro" , false);
			}
			if(selectedBonus == "Bomb")
			{
				GameManager.usedBombThisGame = true;
				SoundManager.instance.CollectBombSoundFunction();
				GameManager.instance.cameraExplosionShakeAnimator.SetTrigger("Shake5");

				// For each of the five methods whose subscriber requirement is met, durability and
				// optimizer are set to 0; both kinds are saved once all five checks are done.
				if(GameManager.subscribers >= GameManager.instance.method1requiremenet)
				{
					GameManager.method1durability = 0;
					GameManager.method1optimizer = 0;
				}
				if(GameManager.subscribers >= GameManager.instance.method2requiremenet)
				{
					GameManager.method2durability = 0;
					GameManager.method2optimizer = 0;
				}
				if(GameManager.subscribers >= GameManager.instance.method3requiremenet)
				{
					GameManager.method3durability = 0;
					GameManager.method3optimizer = 0;
				}
				if(GameManager.subscribers >= GameManager.instance.method4requiremenet)
				{
					GameManager.method4durability = 0;
					GameManager.method4optimizer = 0;
				}
				if(GameManager.subscribers >= GameManager.instance.method5requiremenet)
				{
					GameManager.method5durability = 0;
					GameManager.method5optimizer = 0;
				}

				GameManager.instance.SaveDurabilities();
				GameManager.instance.SaveOptimizers();
			}
			if(selectedBonus == "Demonetisation")
			{
				GameManager.usedDemonetisationThisGame = true;
				SoundManager.instance.UsedDemonetisation();
			}

			// Whatever the type, a claim hides the panel on the side that was shown.
			if(currentBonusIsRight == true)
			{
				rightBonusAnimator.SetInteger("State", 0);
			}
			else
			{
				leftBonusAnimator.SetInteger("State", 0);
			}

			SoundManager.instance.SideBonusDisappearFunction();
		}
	}

	IEnumerator AbleToShowNewBonusAfterSecond()
	{
		// Frees the slot for SpawnBonus one second after the bonus was hidden or claimed.
		yield return new WaitForSeconds(1);

		bonusCurrentlyShowing = false;
	}

	public void AbortSideBonuses()
	{
		// Clears the flags at once and stops both coroutines, so the panel hides with no cooldown
		// and no claim is accepted until the next spawn.
		ableToClaimBonus = false;
		bonusCurrentlyShowing = false;

		StopCoroutine("SideBonusTimer");
		StopCoroutine("AbleToShowNewBonusAfterSecond");

		if(currentBonusIsRight == true)
		{
			//Right
			rightBonusAnimator.SetInteger("State", 0);
		}
		else
		{
			//Left
			leftBonusAnimator.SetInteger("State", 0);
		}

		SoundManager.instance.SideBonusDisappearFunction();
	}
}
