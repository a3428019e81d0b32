/*
 * One cell of the prize strip. It holds its prize type, sets its icon from that type at start, and
 * toggles a highlight when the wheel stops on it. For dress prizes it can also pick a random dress
 * number.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RouletteElement : MonoBehaviour
{
	[SerializeField]
	private E_RouletteReward e_RouletteReward;

	[SerializeField]
	private int count;

	[SerializeField]
	private GameObject selectedObject;

	[SerializeField]
	private Image selectIcon;

	[SerializeField]
	private Sprite ticket;

	[SerializeField]
	private Sprite pear;

	[SerializeField]
	private Sprite hat;

	[SerializeField]
	private Sprite cloth;

	[SerializeField]
	private Sprite shoes;

	[SerializeField]
	private Sprite acc;

	public E_RouletteReward E_RouletteReward
	{
		get
		{
			return this.e_RouletteReward;
		}
	}

	public void Start()
	{
		// All pear amounts share one sprite and all ticket counts share another; SetNativeSize
		// then resizes the image to fit the chosen sprite.
		switch (this.e_RouletteReward)
		{
		case E_RouletteReward.Hat:
			this.selectIcon.sprite = this.hat;
			break;
		case E_RouletteReward.Cloth:
			this.selectIcon.sprite = this.cloth;
			break;
		case E_RouletteReward.Shoes:
			this.selectIcon.sprite = this.shoes;
			break;
		case E_RouletteReward.Acc:
			this.selectIcon.sprite = this.acc;
			break;
		case E_RouletteReward.Pear_100:
		case E_RouletteReward.Pear_300:
		case E_RouletteReward.Pear_500:
		case E_RouletteReward.Pear_1000:
		case E_RouletteReward.Pear_1500:
		case E_RouletteReward.Pear_3000:
		case E_RouletteReward.Pear_5000:
			this.selectIcon.sprite = this.pear;
			break;
		case E_RouletteReward.Ticket_1:
		case E_RouletteReward.Ticket_2:
		case E_RouletteReward.Ticket_3:
		case E_RouletteReward.Ticket_5:
			this.selectIcon.sprite = this.ticket;
			break;
		}
		this.selectIcon.SetNativeSize();
	}

	public int GetRandomDress(E_RouletteType _e_rouletteType)
	{
		DressData[] dresses = new DressData[0];
		switch (this.e_RouletteReward)
		{
		case E_RouletteReward.Hat:
			dresses = DressDataContainer.hatData.Items;
			break;
		case E_RouletteReward.Cloth:
			dresses = DressDataContainer.clothData.Items;
			break;
		case E_RouletteReward.Shoes:
			dresses = DressDataContainer.shoesData.Items;
			break;
		case E_RouletteReward.Acc:
			dresses = DressDataContainer.accData.Items;
			break;
		// Prizes that are not dress items fall back to the hat list.
		default:
			dresses = DressDataContainer.hatData.Items;
			break;
		}
		// Rerolls until an item passes the filters: its number is neither 0 nor above 1000, and
		// its cost is at most 6000 on the video and 500 wheels or at most 10000 on the 1500 wheel,
		// with other types uncapped. The first owned item drawn is skipped once; after that, an
		// owned item may be returned. If no item is eligible, the loop never ends.
		bool skippedOwned = false;
		for (;;)
		{
			DressData dressData = dresses[UnityEngine.Random.Range(0, dresses.Length)];
			int dressNum = dressData.num;
			if (dressNum != 0 && dressNum <= 1000)
			{
				if (_e_rouletteType != E_RouletteType.Roulette_Ads && _e_rouletteType != E_RouletteType.Roulette_500)
				{
					if (_e_rouletteType == E_RouletteType.Roulette_1500 && dressData.cost > 10000)
					{
						continue;
					}
				}
				else if (dressData.cost > 6000)
				{
					continue;
				}
				if (!DressBoughtData.GetBoughtDress(dressNum) || skippedOwned)
				{
					return dressNum;
				}
				skippedOwned = true;
			}
		}
	}

	public void Select()
	{
		this.selectedObject.gameObject.SetActive(true);
	}

	public void DeSelect()
	{
		this.selectedObject.gameObject.SetActive(false);
	}
}
