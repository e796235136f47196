/*
 * Copies prices from static GameManager float fields into Unity UI Text labels, showing "N/A"
 * whenever a price is 0.1 or less. Awake stores the component in the static instance field.
 * UpdateAllIapPriceTexts fills every purchase-page and in-game store label in one pass.
 * UpdateGetMoreSlotsPriceTexts fills one shared label chosen by a type key. Both methods only read
 * GameManager and write label text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchasePriceManager : MonoBehaviour
{
	/// <summary>
	/// Null until Awake runs; if several of these components exist, the last one awakened replaces
	/// the others.
	/// </summary>
	public static PurchasePriceManager instance;

	public Text iapPageItemSlot4priceText;
	public Text iapPageItemSlot5priceText;
	public Text iapPageDestroySlot3priceText;
	public Text iapPageDestroySlot4priceText;
	public Text iapPageDestroySlot5priceText;
	public Text iapPageDiamondPack1priceText;
	public Text iapPageDiamondPack2priceText;
	public Text iapPageDiamondPack3priceText;
	public Text iapPageLauriPriceText;

	/// <summary>
	/// One label serves every slot type, so its text reflects whichever key was passed last.
	/// </summary>
	public Text getMoreSlotsIapPriceText;

	/// <summary>
	/// These labels are written together with the matching purchase-page diamond labels, so both
	/// screens show the same values.
	/// </summary>
	public Text ingameStoreDiamondPack1priceText;
	public Text ingameStoreDiamondPack2priceText;
	public Text ingameStoreDiamondPack3priceText;

	void Awake()
	{
		instance = this;
	}

	public void UpdateGetMoreSlotsPriceTexts(string type)
	{
		// Keys match exactly and case-sensitively; an unknown key leaves the label unchanged. The
		// keys are distinct, so at most one branch runs.
		if(type == "Item4")
		{
			// The 0.1 threshold treats zero or unset prices as unavailable: 0.99 shows "0.99",
			// while 0.05 shows "N/A". Concatenating with "" uses float.ToString, so there is no
			// currency symbol and the decimal separator follows the current culture.
			if(GameManager.priceFloat4thItemSlot > 0.1f)
			{
				getMoreSlotsIapPriceText.text = "" + GameManager.priceFloat4thItemSlot;
			}
			else
			{
				getMoreSlotsIapPriceText.text = "N/A";
			}
		}
		if(type == "Item5")
		{
			if(GameManager.priceFloat5thItemSlot > 0.1f)
			{
				getMoreSlotsIapPriceText.text = "" + GameManager.priceFloat5thItemSlot;
			}
			else
			{
				getMoreSlotsIapPriceText.text = "N/A";
			}
		}
		if(type == "Method3")
		{
			if(GameManager.priceFloat3thMethodSlot > 0.1f)
			{
				getMoreSlotsIapPriceText.text = "" + GameManager.priceFloat3thMethodSlot;
			}
			else
			{
				getMoreSlotsIapPriceText.text = "N/A";
			}
		}
		if(type == "Method4")
		{
			if(GameManager.priceFloat4thMethodSlot > 0.1f)
			{
				getMoreSlotsIapPriceText.text = "" + GameManager.priceFloat4thMethodSlot;
			}
			else
			{
				getMoreSlotsIapPriceText.text = "N/A";
			}
		}
		if(type == "Method5")
		{
			if(GameManager.priceFloat5thMethodSlot > 0.1f)
			{
				getMoreSlotsIapPriceText.text = "" + GameManager.priceFloat5thMethodSlot;
			}
			else
			{
				getMoreSlotsIapPriceText.text = "N/A";
			}
		}
		// These two keys blank the label instead of showing a price.
		if(type == "HasItems")
		{
			getMoreSlotsIapPriceText.text = "";
		}
		if(type == "HasMethods")
		{
			getMoreSlotsIapPriceText.text = "";
		}
	}

	/// <summary>
	/// Every Text field must be assigned before this is called, because an unassigned one throws
	/// and leaves the later labels unchanged.
	/// </summary>
	public void UpdateAllIapPriceTexts()
	{
		if(GameManager.priceFloat4thItemSlot > 0.1f)
		{
			iapPageItemSlot4priceText.text = "" + GameManager.priceFloat4thItemSlot;
		}
		else
		{
			iapPageItemSlot4priceText.text = "N/A";
		}

		if(GameManager.priceFloat5thItemSlot > 0.1f)
		{
			iapPageItemSlot5priceText.text = "" + GameManager.priceFloat5thItemSlot;
		}
		else
		{
			iapPageItemSlot5priceText.text = "N/A";
		}

		if(GameManager.priceFloat3thMethodSlot > 0.1f)
		{
			iapPageDestroySlot3priceText.text = "" + GameManager.priceFloat3thMethodSlot;
		}
		else
		{
			iapPageDestroySlot3priceText.text = "N/A";
		}

		if(GameManager.priceFloat4thMethodSlot > 0.1f)
		{
			iapPageDestroySlot4priceText.text = "" + GameManager.priceFloat4thMethodSlot;
		}
		else
		{
			iapPageDestroySlot4priceText.text = "N/A";
		}

		if(GameManager.priceFloat5thMethodSlot > 0.1f)
		{
			iapPageDestroySlot5priceText.text = "" + GameManager.priceFloat5thMethodSlot;
		}
		else
		{
			iapPageDestroySlot5priceText.text = "N/A";
		}


		if(GameManager.priceFloatDiamondPack1 > 0.1f)
		{
			iapPageDiamondPack1priceText.text = "" + GameManager.priceFloatDiamondPack1;
			ingameStoreDiamondPack1priceText.text = "" + GameManager.priceFloatDiamondPack1;
		}
		else
		{
			iapPageDiamondPack1priceText.text = "N/A";
			ingameStoreDiamondPack1priceText.text = "N/A";
		}
		if(GameManager.priceFloatDiamondPack2 > 0.1f)
		{
			iapPageDiamondPack2priceText.text = "" + GameManager.priceFloatDiamondPack2;
			ingameStoreDiamondPack2priceText.text = "" + GameManager.priceFloatDiamondPack2;
		}
		else
		{
			iapPageDiamondPack2priceText.text = "N/A";
			ingameStoreDiamondPack2priceText.text = "N/A";
		}
		if(GameManager.priceFloatDiamondPack3 > 0.1f)
		{
			iapPageDiamondPack3priceText.text = "" + GameManager.priceFloatDiamondPack3;
			ingameStoreDiamondPack3priceText.text = "" + GameManager.priceFloatDiamondPack3;
		}
		else
		{
			iapPageDiamondPack3priceText.text = "N/A";
			ingameStoreDiamondPack3priceText.text = "N/A";
		}

		// Only the level 1 price feeds this single label.
		if(GameManager.priceFloatLauriLevel1 > 0.1f)
		{
			iapPageLauriPriceText.text = "" + GameManager.priceFloatLauriLevel1;
		}
		else
		{
			iapPageLauriPriceText.text = "N/A";
		}
	}
}
