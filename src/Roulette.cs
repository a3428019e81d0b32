/*
 * Runs one spin of a prize wheel, paid for with pears or with one rewarded video per day. The
 * prize is drawn from a weighted table for this wheel's type before any motion starts. A coroutine
 * then slows the scrolling strip in steps until the element under the pointer carries that prize,
 * and hands the result to the reward popup. ToRoulette and ToButton swap between the spin buttons
 * and the wheel, showing a fade object meanwhile.
 */
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class Roulette : MonoBehaviour
{
	[SerializeField]
	private RouletteScroll rouletteScroll;

	[SerializeField]
	private InAppRewardPopup rewardPopup;

	private RouletteElement stoppedElement;

	private E_RouletteReward e_RouletteReward;

	[SerializeField]
	private E_RouletteType e_RouletteType;

	[SerializeField]
	private Animator[] rouletteButtonAnimator;

	[SerializeField]
	private Animator rouletteAnimator;

	[SerializeField]
	private GameObject fade;

	[SerializeField]
	private SoundControl rouletteSound;

	[SerializeField]
	private Home.ToInApp toInApp;

	[SerializeField]
	private int pearCost;

	public E_RouletteType RouletteType
	{
		get
		{
			return this.e_RouletteType;
		}
	}

	public void MinusPear()
	{
		// With too few pears the player is sent to the pear shop instead, and nothing is deducted.
		if (MoneyData.Pear < this.pearCost)
		{
			this.toInApp.ToPear();
			return;
		}
		MoneyData.Addpear(-this.pearCost);
		this.ToRoulette();
	}

	public void ShowRV()
	{
		// Allows one video spin per calendar day; only the month and day are compared and stored.
		if (ObscuredPrefs.GetInt("AdsRoulette_Month", 0) == DateTime.Now.Month && ObscuredPrefs.GetInt("AdsRoulette_Day", 0) == DateTime.Now.Day)
		{
			return;
		}
		// The stamp is saved before the video is shown, so any second call that day returns early
		// whatever the video's outcome.
		ObscuredPrefs.SetInt("AdsRoulette_Month", DateTime.Now.Month);
		ObscuredPrefs.SetInt("AdsRoulette_Day", DateTime.Now.Day);
		ObscuredPrefs.Save();
		MoPubAdManager.Instance.ShowRewardedVideo(delegate
		{
			this.ToRoulette();
		});
	}

	public void ToRoulette()
	{
		// The fade is turned off only by ToButton's delayed FadeActiveFalse.
		this.fade.SetActive(true);
		for (int i = 0; i < this.rouletteButtonAnimator.Length; i++)
		{
			this.rouletteButtonAnimator[i].SetBool("isActive", false);
		}
		this.rouletteAnimator.SetBool("isActive", true);
		base.StartCoroutine(this.RouletteRoutine());
	}

	public void ToButton()
	{
		for (int i = 0; i < this.rouletteButtonAnimator.Length; i++)
		{
			this.rouletteButtonAnimator[i].SetBool("isActive", true);
		}
		this.rouletteAnimator.SetBool("isActive", false);
		// Invoke finds the method by name, so renaming FadeActiveFalse would quietly stop the fade
		// being hidden three seconds later.
		base.Invoke("FadeActiveFalse", 3f);
	}

	public void FadeActiveFalse()
	{
		this.fade.SetActive(false);
	}

	public IEnumerator RouletteRoutine()
	{
		// The pitch is reset because the previous spin lowered it to 0.8 near its end.
		SoundControl.SetPitch(E_SoundType.Roulette, 1f);
		if (this.stoppedElement != null)
		{
			this.stoppedElement.DeSelect();
		}
		// The prize is fixed here, before the strip moves; the animation only decides where it
		// visibly stops.
		this.SetReward();
		yield return new WaitForSeconds(3f);
		// Speed steps through 1.5, 1.2, 1.0, 0.8, 0.6, 0.4 and 0.2 while the sound argument grows
		// from 0.1 to 0.4. Counting the 3 s lead-in, the final crawl begins 9.2 to 11.4 s after
		// the start.
		this.rouletteScroll.Speed = 1.5f;
		this.rouletteSound.StartLoop(0.1f);
		yield return new WaitForSeconds(UnityEngine.Random.Range(1.7f, 2.2f));
		this.rouletteScroll.Speed = 1.2f;
		this.rouletteSound.StartLoop(0.15f);
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.7f, 1f));
		this.rouletteScroll.Speed = 1f;
		this.rouletteSound.StartLoop(0.15f);
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.7f, 1f));
		this.rouletteScroll.Speed = 0.8f;
		this.rouletteSound.StartLoop(0.15f);
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.7f, 1f));
		this.rouletteScroll.Speed = 0.6f;
		this.rouletteSound.StartLoop(0.2f);
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.7f, 1f));
		SoundControl.SetPitch(E_SoundType.Roulette, 0.8f);
		this.rouletteScroll.Speed = 0.4f;
		this.rouletteSound.StartLoop(0.35f);
		yield return new WaitForSeconds(UnityEngine.Random.Range(1.7f, 2.2f));
		this.rouletteScroll.Speed = 0.2f;
		this.rouletteSound.StartLoop(0.4f);
		// At speed 0.2 this polls every frame until the element under the pointer has the drawn
		// prize. GetNowElement returns null between slots, so the strip must hold an element for
		// every prize the table can pick, or the loop never ends.
		for (;;)
		{
			this.stoppedElement = this.rouletteScroll.GetNowElement();
			if (this.stoppedElement != null && this.stoppedElement.E_RouletteReward == this.e_RouletteReward)
			{
				break;
			}
			yield return null;
		}
		this.rouletteScroll.Speed = 0f;
		this.stoppedElement.Select();
		this.rouletteSound.StopLoop();
		yield return new WaitForSeconds(1f);
		// Only the video wheel passes true to the reward popup.
		if (this.e_RouletteType == E_RouletteType.Roulette_Ads)
		{
			this.rewardPopup.GetRouletteReward(this, this.stoppedElement, true);
		}
		else
		{
			this.rewardPopup.GetRouletteReward(this, this.stoppedElement, false);
		}
		yield break;
	}

	/// <summary>
	/// Any type other than these three leaves the previous prize unchanged.
	/// </summary>
	public void SetReward()
	{
		switch (this.e_RouletteType)
		{
		case E_RouletteType.Roulette_Ads:
			this.SetReward_Ads();
			return;
		case E_RouletteType.Roulette_500:
			this.SetReward_500();
			return;
		case E_RouletteType.Roulette_1500:
			this.SetReward_1500();
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Compares a draw from 0 to 999 against running totals. The four dress items take 20 each,
	/// ending at 80. Pears 100 to 3000 end at 200, 350, 500, 610, 640 and 655. Pear_5000 has width
	/// 0 and is never picked. Tickets 1, 2, 3 and 5 end at 825, 975, 995 and 1000. For example, a
	/// draw of 600 gives Pear_1000.
	/// </summary>
	public void SetReward_Ads()
	{
		int draw = UnityEngine.Random.Range(0, 1000);
		int threshold;
		if (draw < (threshold = 20))
		{
			this.e_RouletteReward = E_RouletteReward.Shoes;
			return;
		}
		if (draw < (threshold += 20))
		{
			this.e_RouletteReward = E_RouletteReward.Cloth;
			return;
		}
		if (draw < (threshold += 20))
		{
			this.e_RouletteReward = E_RouletteReward.Acc;
			return;
		}
		if (draw < (threshold += 20))
		{
			this.e_RouletteReward = E_RouletteReward.Hat;
			return;
		}
		if (draw < (threshold += 120))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_100;
			return;
		}
		if (draw < (threshold += 150))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_300;
			return;
		}
		if (draw < (threshold += 150))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_500;
			return;
		}
		if (draw < (threshold += 110))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_1000;
			return;
		}
		if (draw < (threshold += 30))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_1500;
			return;
		}
		if (draw < (threshold += 15))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_3000;
			return;
		}
		if (draw < (threshold += 0))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_5000;
			return;
		}
		if (draw < (threshold += 170))
		{
			this.e_RouletteReward = E_RouletteReward.Ticket_1;
			return;
		}
		if (draw < (threshold += 150))
		{
			this.e_RouletteReward = E_RouletteReward.Ticket_2;
			return;
		}
		if (draw < (threshold += 20))
		{
			this.e_RouletteReward = E_RouletteReward.Ticket_3;
			return;
		}
		if (draw < (threshold += 5))
		{
			this.e_RouletteReward = E_RouletteReward.Ticket_5;
			return;
		}
		this.e_RouletteReward = E_RouletteReward.Ticket_5;
	}

	/// <summary>
	/// Same walk with wider dress slices of 30 each, ending at 120. Pears end at 220, 340, 500,
	/// 610, 640 and 655, Pear_5000 has width 0, and tickets end at 825, 975, 995 and 1000. For
	/// example, a draw of 100 gives Hat.
	/// </summary>
	public void SetReward_500()
	{
		int draw = UnityEngine.Random.Range(0, 1000);
		int threshold;
		if (draw < (threshold = 30))
		{
			this.e_RouletteReward = E_RouletteReward.Shoes;
			return;
		}
		if (draw < (threshold += 30))
		{
			this.e_RouletteReward = E_RouletteReward.Cloth;
			return;
		}
		if (draw < (threshold += 30))
		{
			this.e_RouletteReward = E_RouletteReward.Acc;
			return;
		}
		if (draw < (threshold += 30))
		{
			this.e_RouletteReward = E_RouletteReward.Hat;
			return;
		}
		if (draw < (threshold += 100))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_100;
			return;
		}
		if (draw < (threshold += 120))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_300;
			return;
		}
		if (draw < (threshold += 160))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_500;
			return;
		}
		if (draw < (threshold += 110))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_1000;
			return;
		}
		if (draw < (threshold += 30))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_1500;
			return;
		}
		if (draw < (threshold += 15))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_3000;
			return;
		}
		if (draw < (threshold += 0))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_5000;
			return;
		}
		if (draw < (threshold += 170))
		{
			this.e_RouletteReward = E_RouletteReward.Ticket_1;
			return;
		}
		if (draw < (threshold += 150))
		{
			this.e_RouletteReward = E_RouletteReward.Ticket_2;
			return;
		}
		if (draw < (threshold += 20))
		{
			this.e_RouletteReward = E_RouletteReward.Ticket_3;
			return;
		}
		if (draw < (threshold += 5))
		{
			this.e_RouletteReward = E_RouletteReward.Ticket_5;
			return;
		}
		this.e_RouletteReward = E_RouletteReward.Ticket_5;
	}

	/// <summary>
	/// Dress slices of 60 each end at 240. Pear_100 has width 0, so it never comes up. Pears 300 to
	/// 5000 end at 290, 365, 515, 665, 700 and 720, and tickets end at 780, 890, 990 and 1000. For
	/// example, a draw of 250 gives Pear_300.
	/// </summary>
	public void SetReward_1500()
	{
		int draw = UnityEngine.Random.Range(0, 1000);
		int threshold;
		if (draw < (threshold = 60))
		{
			this.e_RouletteReward = E_RouletteReward.Shoes;
			return;
		}
		if (draw < (threshold += 60))
		{
			this.e_RouletteReward = E_RouletteReward.Cloth;
			return;
		}
		if (draw < (threshold += 60))
		{
			this.e_RouletteReward = E_RouletteReward.Acc;
			return;
		}
		if (draw < (threshold += 60))
		{
			this.e_RouletteReward = E_RouletteReward.Hat;
			return;
		}
		if (draw < (threshold += 0))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_100;
			return;
		}
		if (draw < (threshold += 50))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_300;
			return;
		}
		if (draw < (threshold += 75))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_500;
			return;
		}
		if (draw < (threshold += 150))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_1000;
			return;
		}
		if (draw < (threshold += 150))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_1500;
			return;
		}
		if (draw < (threshold += 35))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_3000;
			return;
		}
		if (draw < (threshold += 20))
		{
			this.e_RouletteReward = E_RouletteReward.Pear_5000;
			return;
		}
		if (draw < (threshold += 60))
		{
			this.e_RouletteReward = E_RouletteReward.Ticket_1;
			return;
		}
		if (draw < (threshold += 110))
		{
			this.e_RouletteReward = E_RouletteReward.Ticket_2;
			return;
		}
		if (draw < (threshold += 100))
		{
			this.e_RouletteReward = E_RouletteReward.Ticket_3;
			return;
		}
		if (draw < (threshold += 10))
		{
			this.e_RouletteReward = E_RouletteReward.Ticket_5;
			return;
		}
		this.e_RouletteReward = E_RouletteReward.Ticket_5;
	}
}
