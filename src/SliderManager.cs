/*
 * Keeps vertical Slider controls in step with the ScrollRect views beside them for store, in-game
 * store, daily report and collection pages. UpdateSliders copies each slider's normalized value
 * into its scroll rect's vertical position, and UpdateSlidersByScrollingRects copies the other
 * way; both touch only the pages whose object is active in the hierarchy. The Enable methods show
 * the slider for the selected tab, while Awake and ResetCollectionSlider set slider values from
 * the current scroll positions. Every field must be assigned before Awake, since it reads each
 * pair.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class SliderManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; the last manager to wake replaces any earlier one.
	/// </summary>
	public static SliderManager instance;

	//store
	public ScrollRect storePage1scrollRect;
	public ScrollRect storePage2scrollRect;
	public ScrollRect storePage3scrollRect;
	public ScrollRect storePage4scrollRect;
	public ScrollRect storePage5scrollRect;
	public Slider storePage1slider;
	public Slider storePage2slider;
	public Slider storePage3slider;
	public Slider storePage4slider;
	public Slider storePage5slider;
	public GameObject storePage1object;
	public GameObject storePage2object;
	public GameObject storePage3object;
	public GameObject storePage4object;
	public GameObject storePage5object;

	//ingamestore
	public ScrollRect ingameStorePage1scrollRect;
	public ScrollRect ingameStorePage2scrollRect;
	public Slider ingameStorePage1slider;
	public Slider ingameStorePage2slider;
	public GameObject ingameStorePage1object;
	public GameObject ingameStorePage2object;

	//daily report
	public GameObject dailyReportPage3object;
	public Slider dailyReportPage3slider;
	public ScrollRect dailyReportPage3scrollRect;

	//collection
	public ScrollRect collectionItemsScrollRect;
	public ScrollRect collectionThemesScrollRect;
	public Slider collectionItemsSlider;
	public Slider collectionThemesSlider;
	public GameObject collectionItemsObject;
	public GameObject collectionThemesObject;

	private void Awake()
	{
		instance = this;

		// Every slider starts at its scroll rect's position whether or not its page is active;
		// both values run from 0 to 1, and a vertical position of 1 is the top.
		storePage1slider.normalizedValue = storePage1scrollRect.verticalNormalizedPosition;
		storePage2slider.normalizedValue = storePage2scrollRect.verticalNormalizedPosition;
		storePage3slider.normalizedValue = storePage3scrollRect.verticalNormalizedPosition;
		storePage4slider.normalizedValue = storePage4scrollRect.verticalNormalizedPosition;
		storePage5slider.normalizedValue = storePage5scrollRect.verticalNormalizedPosition;

		collectionItemsSlider.normalizedValue = collectionItemsScrollRect.verticalNormalizedPosition;
		collectionThemesSlider.normalizedValue = collectionThemesScrollRect.verticalNormalizedPosition;

		dailyReportPage3slider.normalizedValue = dailyReportPage3scrollRect.verticalNormalizedPosition;

		ingameStorePage1slider.normalizedValue = ingameStorePage1scrollRect.verticalNormalizedPosition;
		ingameStorePage2slider.normalizedValue = ingameStorePage2scrollRect.verticalNormalizedPosition;
	}

	/// <summary>
	/// Copies the item scroll position into its slider now and again once the frame has ended, so a
	/// position that changes later in the same frame is also picked up.
	/// </summary>
	public void ResetCollectionSlider()
	{
		collectionItemsSlider.normalizedValue = collectionItemsScrollRect.verticalNormalizedPosition;
		StartCoroutine(ResetCollectionSliderAfterFrame());
	}

	IEnumerator ResetCollectionSliderAfterFrame()
	{
		yield return new WaitForEndOfFrame();
		collectionItemsSlider.normalizedValue = collectionItemsScrollRect.verticalNormalizedPosition;
	}

	public void EnableCollectionSliders(int tab)
	{
		// Tabs 1 to 4 all use the item slider and tab 5 uses the themes slider; any other number
		// leaves both as they are.
		if(tab == 1)
		{
			collectionItemsSlider.gameObject.SetActive(true);
			collectionThemesSlider.gameObject.SetActive(false);
		}
		if(tab == 2)
		{
			collectionItemsSlider.gameObject.SetActive(true);
			collectionThemesSlider.gameObject.SetActive(false);
		}
		if(tab == 3)
		{
			collectionItemsSlider.gameObject.SetActive(true);
			collectionThemesSlider.gameObject.SetActive(false);
		}
		if(tab == 4)
		{
			collectionItemsSlider.gameObject.SetActive(true);
			collectionThemesSlider.gameObject.SetActive(false);
		}
		if(tab == 5)
		{
			collectionItemsSlider.gameObject.SetActive(false);
			collectionThemesSlider.gameObject.SetActive(true);
		}
	}

	public void EnableIngameStoreSliders(int tab)
	{
		// Tab 1 shows the first slider and tab 2 the second; other values change nothing.
		if(tab == 1)
		{
			ingameStorePage1slider.gameObject.SetActive(true);
			ingameStorePage2slider.gameObject.SetActive(false);
		}
		if(tab == 2)
		{
			ingameStorePage1slider.gameObject.SetActive(false);
			ingameStorePage2slider.gameObject.SetActive(true);
		}
	}

	public void EnableStoreSliders(int tab)
	{
		// Shows only the slider for the chosen page; a number outside 1 to 5 leaves visibility as
		// it was but still runs the sync below.
		if(tab == 1)
		{
			storePage1slider.gameObject.SetActive(true);
			storePage2slider.gameObject.SetActive(false);
			storePage3slider.gameObject.SetActive(false);
			storePage4slider.gameObject.SetActive(false);
			storePage5slider.gameObject.SetActive(false);
		}
		if(tab == 2)
		{
			storePage1slider.gameObject.SetActive(false);
			storePage2slider.gameObject.SetActive(true);
			storePage3slider.gameObject.SetActive(false);
			storePage4slider.gameObject.SetActive(false);
			storePage5slider.gameObject.SetActive(false);
		}
		if(tab == 3)
		{
			storePage1slider.gameObject.SetActive(false);
			storePage2slider.gameObject.SetActive(false);
			storePage3slider.gameObject.SetActive(true);
			storePage4slider.gameObject.SetActive(false);
			storePage5slider.gameObject.SetActive(false);
		}
		if(tab == 4)
		{
			storePage1slider.gameObject.SetActive(false);
			storePage2slider.gameObject.SetActive(false);
			storePage3slider.gameObject.SetActive(false);
			storePage4slider.gameObject.SetActive(true);
			storePage5slider.gameObject.SetActive(false);
		}
		if(tab == 5)
		{
			storePage1slider.gameObject.SetActive(false);
			storePage2slider.gameObject.SetActive(false);
			storePage3slider.gameObject.SetActive(false);
			storePage4slider.gameObject.SetActive(false);
			storePage5slider.gameObject.SetActive(true);
		}

		// Runs after the switch so the newly shown slider matches how far its page is already
		// scrolled.
		UpdateSlidersByScrollingRects();
	}

	public void UpdateSliders()
	{
		// Each page is checked on its own, so every page that is active is updated and inactive
		// pages keep their scroll position.
		if(storePage1object.activeInHierarchy == true)
		{
			storePage1scrollRect.verticalNormalizedPosition = storePage1slider.normalizedValue;
		}
		if(storePage2object.activeInHierarchy == true)
		{
			storePage2scrollRect.verticalNormalizedPosition = storePage2slider.normalizedValue;
		}
		if(storePage3object.activeInHierarchy == true)
		{
			storePage3scrollRect.verticalNormalizedPosition = storePage3slider.normalizedValue;
		}
		if(storePage4object.activeInHierarchy == true)
		{
			storePage4scrollRect.verticalNormalizedPosition = storePage4slider.normalizedValue;
		}
		if(storePage5object.activeInHierarchy == true)
		{
			storePage5scrollRect.verticalNormalizedPosition = storePage5slider.normalizedValue;
		}

		if(ingameStorePage1object.activeInHierarchy == true)
		{
			ingameStorePage1scrollRect.verticalNormalizedPosition = ingameStorePage1slider.normalizedValue;
		}
		if(ingameStorePage2object.activeInHierarchy == true)
		{
			ingameStorePage2scrollRect.verticalNormalizedPosition = ingameStorePage2slider.normalizedValue;
		}
		
		// The collection items and themes pages are checked separately, so only the one that is
		// active is moved.
		if(collectionItemsObject.activeInHierarchy == true)
		{
			collectionItemsScrollRect.verticalNormalizedPosition = collectionItemsSlider.normalizedValue;
		}
		if(collectionThemesObject.activeInHierarchy == true)
		{
			collectionThemesScrollRect.verticalNormalizedPosition = collectionThemesSlider.normalizedValue;
		}

		if(dailyReportPage3object.activeInHierarchy == true)
		{
			dailyReportPage3scrollRect.verticalNormalizedPosition = dailyReportPage3slider.normalizedValue;
		}
	}

	public void UpdateSlidersByScrollingRects()
	{
		// Scroll rect to slider, the reverse of UpdateSliders, with the same rule that only active
		// pages are read.
		if(storePage1object.activeInHierarchy == true)
		{
			storePage1slider.normalizedValue = storePage1scrollRect.verticalNormalizedPosition;
		}
		if(storePage2object.activeInHierarchy == true)
		{
			storePage2slider.normalizedValue = storePage2scrollRect.verticalNormalizedPosition;
		}
		if(storePage3object.activeInHierarchy == true)
		{
			storePage3slider.normalizedValue = storePage3scrollRect.verticalNormalizedPosition;
		}
		if(storePage4object.activeInHierarchy == true)
		{
			storePage4slider.normalizedValue = storePage4scrollRect.verticalNormalizedPosition;
		}
		if(storePage5object.activeInHierarchy == true)
		{
			storePage5slider.normalizedValue = storePage5scrollRect.verticalNormalizedPosition;
		}

		if(ingameStorePage1object.activeInHierarchy == true)
		{
			ingameStorePage1slider.normalizedValue = ingameStorePage1scrollRect.verticalNormalizedPosition;
		}
		if(ingameStorePage2object.activeInHierarchy == true)
		{
			ingameStorePage2slider.normalizedValue = ingameStorePage2scrollRect.verticalNormalizedPosition;
		}
		
		if(collectionItemsObject.activeInHierarchy == true)
		{
			collectionItemsSlider.normalizedValue = collectionItemsScrollRect.verticalNormalizedPosition;
		}
		if(collectionThemesObject.activeInHierarchy == true)
		{
			collectionThemesSlider.normalizedValue = collectionThemesScrollRect.verticalNormalizedPosition;
		}

		// The daily report has one page pair, handled like the others.
		if(dailyReportPage3object.activeInHierarchy == true)
		{
			dailyReportPage3slider.normalizedValue = dailyReportPage3scrollRect.verticalNormalizedPosition;
		}
	}
}
