/*
 * Breaks a piggy bank the first time it hits an object tagged Table: it swaps in the shattered
 * version, freezes the body, plays sound, awards 20 currency, and shakes the camera and roof
 * particles. It then mutes both tutorial rope audio sources and advances the tutorial after one
 * second.
 */
using UnityEngine;
using System.Collections;

public class PiggyBankScript : MonoBehaviour {
	private bool hasBroken;

	public SpriteRenderer piggyBankSr;

	public GameObject piggyBankShattered;

	public Rigidbody2D piggyBankRb;

	void OnCollisionEnter2D(Collision2D col)
	{
		if(col.gameObject.tag == "Table" && hasBroken == false)
		{
			// This is set first so later Table contacts do not pay out or advance the tutorial
			// again.
			hasBroken = true;
			piggyBankSr.enabled = false;
			piggyBankShattered.SetActive(true);
			piggyBankRb.constraints = RigidbodyConstraints2D.FreezeAll;
			SoundManager.instance.PiggyBankBreakSoundFunction();
			GameManager.instance.ModifyCurrency(20);
			GameManager.instance.cameraShakeAnimator.SetTrigger("Shake");
			GameManager.instance.roofParticles.Play();

			TutorialManager.instance.ropeAudio1.enabled = false;
			TutorialManager.instance.ropeAudio2.enabled = false;
			StartCoroutine(NextTutorialStep());
		}
	}

	IEnumerator NextTutorialStep()
	{
		yield return new WaitForSeconds(1f);
		TutorialManager.instance.NextTutorialPhase();
	}
}
