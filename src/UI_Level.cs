/*
 * Shows LepieXP's current level each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;



public class UI_Level : MonoBehaviour {

    [SerializeField]
    Text level;

	public void OnEnable()
    {
        level.text = LepieXP.Instance.LepieLevel.ToString();
    }
}
