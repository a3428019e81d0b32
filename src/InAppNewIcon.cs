/*
 * Shows the icon until the saved BuyInapp flag is set, rechecking at start and whenever the shop
 * raises its bought event.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class InAppNewIcon : MonoBehaviour
{
	[SerializeField]
	private GameObject icon;

	public void Start()
	{
		this.Check();
		InAppShop.BoughtEvent += this.Check;
	}

	public void OnDestroy()
	{
		InAppShop.BoughtEvent -= this.Check;
	}

	public void Check()
	{
		if (ObscuredPrefs.GetBool("BuyInapp", false))
		{
			this.icon.SetActive(false);
			return;
		}
		this.icon.SetActive(true);
	}
}
