/*
 * Purchase preview for a costume pack. Init dresses the character in the pack's four items and
 * writes the localized title and prompt. ClosePopup puts the default costumes back and hides the
 * character, and Buy requests the pack's store product and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DressInAppPopup : AnimationPopup
{
	[SerializeField]
	private LepieDanceTest lepieObj;

	[SerializeField]
	private LepieCostumeSpawner[] lepie;

	[SerializeField]
	private Text subText;

	[SerializeField]
	private Text tittleText;

	private E_InAppDress e_InAppDress;

	private int[] lepieDance;

	private int nowDance;

	public void Init(E_InAppDress _e_InAppDress, float _cost)
	{
		this.lepieObj.gameObject.SetActive(true);
		// Paired with StopRepeat in ClosePopup, which runs before the character is hidden.
		this.lepieObj.SetRepeat(0);
		this.e_InAppDress = _e_InAppDress;
		// Each slot has its own block of 250 numbers; pack value 2 dresses hat 1003, cloth 1253,
		// shoes 1503 and accessory 1753.
		this.lepie[0].CostumeSpawn(E_Dress.hat, 1001 + (int)this.e_InAppDress);
		this.lepie[1].CostumeSpawn(E_Dress.cloth, 1251 + (int)this.e_InAppDress);
		this.lepie[2].CostumeSpawn(E_Dress.shoes, 1501 + (int)this.e_InAppDress);
		this.lepie[3].CostumeSpawn(E_Dress.acc, 1751 + (int)this.e_InAppDress);
		this.tittleText.text = DressInAppPopup.GetDressPackName(this.e_InAppDress);
		if (LanguageContainer.IsNowKorea())
		{
			this.subText.text = string.Format("{0}$로 {1}을(를) 구매하시겠습니까?", _cost, DressInAppPopup.GetDressPackName(this.e_InAppDress));
		}
		else
		{
			this.subText.text = string.Format("Buy {1} for {0}$?", _cost, DressInAppPopup.GetDressPackName(this.e_InAppDress));
		}
	}

	/// <summary>
	/// Gives the Korean or English pack name for the current language; an unmatched enum value
	/// yields an empty string.
	/// </summary>
	public static string GetDressPackName(E_InAppDress _e_InAppDress)
	{
		switch (_e_InAppDress)
		{
		case E_InAppDress.Box:
			if (LanguageContainer.IsNowKorea())
			{
				return "박스는따뜻해";
			}
			else
			{
				return "box custom pack";
			}
		case E_InAppDress.Summer:
			if (LanguageContainer.IsNowKorea())
			{
				return "여름아부탁해";
			}
			else
			{
				return "summer custom pack";
			}
		case E_InAppDress.School:
			if (LanguageContainer.IsNowKorea())
			{
				return "공부하기싫어";
			}
			else
			{
				return "school custom pack";
			}
		case E_InAppDress.Sauna:
			if (LanguageContainer.IsNowKorea())
			{
				return "목욕하기싫어";
			}
			else
			{
				return "sauna custom pack";
			}
		case E_InAppDress.SnowMan:
			if (LanguageContainer.IsNowKorea())
			{
				return "눈사람내사랑";
			}
			else
			{
				return "snowman custom pack";
			}
		default:
			return string.Empty;
		}
	}

	public override void ClosePopup()
	{
		// Restores the default numbers 0, 250, 500 and 750 before the character is hidden.
		this.lepie[0].CostumeSpawn(E_Dress.hat, 0);
		this.lepie[1].CostumeSpawn(E_Dress.cloth, 250);
		this.lepie[2].CostumeSpawn(E_Dress.shoes, 500);
		this.lepie[3].CostumeSpawn(E_Dress.acc, 750);
		this.lepieObj.StopRepeat();
		base.ClosePopup();
		this.lepieObj.gameObject.SetActive(false);
	}

	public void Buy()
	{
		// costumeID is indexed by the pack's enum value, and the popup closes without waiting for
		// the purchase result.
		IapManager.Instance.BuyProductID(IapManager.Instance.costumeID[(int)this.e_InAppDress]);
		this.ClosePopup();
	}
}
