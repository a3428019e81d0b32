/*
 * Purchase preview for a dance pack. Init shows the character in default costume, builds the
 * pack's three dance numbers, writes the localized title and prompt, and starts a coroutine that
 * plays the dances in turn. ClosePopup undoes that setup, and Buy sends the pack's store request
 * before closing. The shop buttons also use GetDancePackName for their labels.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DanceInAppPopup : AnimationPopup
{
	[SerializeField]
	private LepieDanceTest lepie;

	[SerializeField]
	private LepieCostumeSpawner[] costume;

	[SerializeField]
	private Text subText;

	[SerializeField]
	private Text tittleText;

	private E_InAppDance e_InAppDance;

	private int[] lepieDance;

	private int nowDance;

	private float timer;

	public void Init(E_InAppDance _e_InAppDance, float _cost)
	{
		this.lepie.gameObject.SetActive(true);
		// The Animator stays off while the popup drives the dances, and ClosePopup switches it
		// back on.
		this.lepie.GetComponent<Animator>().enabled = false;
		this.lepie.transform.rotation = Quaternion.identity;
		// Resets all four slots to the default numbers 0, 250, 500 and 750, the same set
		// DressInAppPopup restores on close.
		this.costume[0].CostumeSpawn(E_Dress.hat, 0);
		this.costume[1].CostumeSpawn(E_Dress.cloth, 250);
		this.costume[2].CostumeSpawn(E_Dress.shoes, 500);
		this.costume[3].CostumeSpawn(E_Dress.acc, 750);
		this.e_InAppDance = _e_InAppDance;
		// Each pack has three consecutive numbers; for enum value 2 they are 1007, 1008 and 1009.
		this.lepieDance = new int[]
		{
			1001 + 3 * (int)_e_InAppDance,
			1002 + 3 * (int)_e_InAppDance,
			1003 + 3 * (int)_e_InAppDance
		};
		this.tittleText.text = DanceInAppPopup.GetDancePackName(_e_InAppDance);
		if (LanguageContainer.IsNowKorea())
		{
			this.subText.text = string.Format("{0}$로 {1}을(를) 구매하시겠습니까?\n({2} / {3} / {4})",
				_cost,
				DanceInAppPopup.GetDancePackName(_e_InAppDance),
				DanceDataContainer.SearchDance(this.lepieDance[0]).name_k,
				DanceDataContainer.SearchDance(this.lepieDance[1]).name_k,
				DanceDataContainer.SearchDance(this.lepieDance[2]).name_k);
		}
		else
		{
			this.subText.text = string.Format("Buy {1} for {0}$?\n({2} / {3} / {4})",
				_cost,
				DanceInAppPopup.GetDancePackName(_e_InAppDance),
				DanceDataContainer.SearchDance(this.lepieDance[0]).name_e,
				DanceDataContainer.SearchDance(this.lepieDance[1]).name_e,
				DanceDataContainer.SearchDance(this.lepieDance[2]).name_e);
		}
		base.StartCoroutine(this.DanceRoutine());
	}

	/// <summary>
	/// Returns Korean or English text depending on the current language; an enum value with no case
	/// gives an empty string.
	/// </summary>
	public static string GetDancePackName(E_InAppDance _e_InAppDance)
	{
		switch (_e_InAppDance)
		{
		case E_InAppDance.Running:
		{
			if (LanguageContainer.IsNowKorea())
			{
				return "달리기팩";
			}
			else
			{
				return "Newbie Package";
			}
		}
		case E_InAppDance.W_W:
		{
			if (LanguageContainer.IsNowKorea())
			{
				return "W_W";
			}
			else
			{
				return "W_W dance Package";
			}
		}
		case E_InAppDance.Arm:
		{
			if (LanguageContainer.IsNowKorea())
			{
				return "팔춤의고수";
			}
			else
			{
				return "Arm dance Package";
			}
		}
		case E_InAppDance.Thrower:
		{
			if (LanguageContainer.IsNowKorea())
			{
				return "던짐의고수";
			}
			else
			{
				return "Throw dance Package";
			}
		}
		case E_InAppDance.Master:
		{
			if (LanguageContainer.IsNowKorea())
			{
				return "밀당의고수";
			}
			else
			{
				return "Master Package";
			}
		}
		default:
			return string.Empty;
		}
	}

	private void Update()
	{
	}

	public IEnumerator DanceRoutine()
	{
		for (;;)
		{
			// nowDance only ever increases, so reopening the popup carries on the cycle from where
			// it stopped instead of starting at the first dance.
			this.lepie.Dance(this.lepieDance[this.nowDance % this.lepieDance.Length], 1);
			this.nowDance++;
			Debug.Log("EOSTMEOSTMEOS IBIZADP SHFFKRKS EMTDL!");
			// Waits until the character stops animating before the next dance; the loop ends only
			// when ClosePopup stops all coroutines.
			yield return new WaitWhile(() => this.lepie.IsAnimating);
		}
	}

	public override void ClosePopup()
	{
		base.StopAllCoroutines();
		this.lepie.StopDance();
		base.ClosePopup();
		this.lepie.GetComponent<Animator>().enabled = true;
		this.lepie.gameObject.SetActive(false);
	}

	public void Buy()
	{
		// danceID is indexed by the pack's enum value, and the popup closes right after the
		// request without waiting for its result.
		IapManager.Instance.BuyProductID(IapManager.Instance.danceID[(int)this.e_InAppDance]);
		this.ClosePopup();
	}
}
