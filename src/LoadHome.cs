/*
 * Runs a timed intro that swaps three dress objects, plays the logo sound and animation, then
 * loads the main scene or the tutorial based on a saved flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class LoadHome : MonoBehaviour {
	[SerializeField]
	private Animator 	   	  		percentLogoAnimator;
	/// <summary>
	/// Needs at least three entries, since the intro uses indexes 0 to 2.
	/// </summary>
	[SerializeField]
	private GameObject[]   	  		lepieDress;
	// Use this for initialization
	void Start () {
		StartCoroutine(IntroRoutine());
		GoogleAnalyticsV3.instance.StartSession ();
	}
	
	public IEnumerator IntroRoutine()
	{
		yield return new WaitForSeconds(0.6f);
		lepieDress[0].SetActive(true);
		yield return new WaitForSeconds(0.6f);
		lepieDress[0].SetActive(false);
		lepieDress[1].SetActive(true);
		yield return new WaitForSeconds(0.6f);
		lepieDress[1].SetActive(false);
		lepieDress [2].SetActive (true);
		yield return new WaitForSeconds(0.5f);
		SoundControl.StopSound(E_SoundType.Walk);
		SoundControl.PlaySound(E_SoundType.Intro_Logo);
		percentLogoAnimator.SetTrigger("Appear");
		yield return new WaitForSeconds(1);

		// With no saved value the flag reads false, so a first run goes to the tutorial.
		if(ObscuredPrefs.GetBool("HadTutorial", false) == true){
			SceneManager.LoadScene("Main");
		}else{
			SceneManager.LoadScene("TutorialMain_1");
		}
	}
}
