/*
 * Shop entry for one dance pack. On enable it fills in the price, icon and pack name. Each frame
 * it shows the bought overlay if the pack's first dance is owned. A tap opens the shared dance
 * popup with this pack and its price.
 */
using UnityEngine;
using UnityEngine.UI;

public class DanceInAppButton : MonoBehaviour
{
	[SerializeField]
	private DanceInAppPopup danceInAppPopup;

	[SerializeField]
	private E_InAppDance e_InAppDance;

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
		this.iconImage.sprite = this.icon[(int)this.e_InAppDance];
		this.nameText.text = DanceInAppPopup.GetDancePackName(this.e_InAppDance);
	}

	public void Update()
	{
		this.Init();
	}

	public void Init()
	{
		// Pack n's dances are numbered from 1001+3n, and only the first one is checked; for enum
		// value 2 that is 1007.
		if (DanceBoughtData.GetHadDance(1001 + 3 * (int)this.e_InAppDance))
		{
			this.boughtFade.SetActive(true);
			return;
		}
		this.boughtFade.SetActive(false);
	}

	public void Ask()
	{
		this.danceInAppPopup.OpenPopup();
		this.danceInAppPopup.Init(this.e_InAppDance, this.cost);
	}
}
