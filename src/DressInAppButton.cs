/*
 * Shop entry for one costume pack. It shows the price, icon and name on enable, refreshes the
 * bought overlay every frame, and on tap opens the shared dress popup with its pack and price.
 */
using UnityEngine;
using UnityEngine.UI;

public class DressInAppButton : MonoBehaviour
{
	[SerializeField]
	private DressInAppPopup dressInAppPopup;

	[SerializeField]
	private E_InAppDress e_InAppDress;

	[SerializeField]
	private GameObject boughtFade;

	[SerializeField]
	private Text nameText;

	[SerializeField]
	private Image iconImage;

	[SerializeField]
	private float cost;

	[SerializeField]
	private Text costText;

	[SerializeField]
	private Sprite[] icon;

	public void OnEnable()
	{
		this.costText.text = string.Format("$ {0}", this.cost);
		this.iconImage.sprite = this.icon[(int)this.e_InAppDress];
		this.nameText.text = DressInAppPopup.GetDressPackName(this.e_InAppDress);
	}

	public void Update()
	{
		this.Init();
	}

	public void Init()
	{
		// Only the pack's hat number, 1001 plus the enum value, is checked; value 3 checks 1004.
		if (DressBoughtData.GetBoughtDress(1001 + (int)this.e_InAppDress))
		{
			this.boughtFade.SetActive(true);
			return;
		}
		this.boughtFade.SetActive(false);
	}

	public void Ask()
	{
		this.dressInAppPopup.OpenPopup();
		this.dressInAppPopup.Init(this.e_InAppDress, this.cost);
	}
}
