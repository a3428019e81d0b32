/*
 * Switches the tutorial from the pick panel to the practice panel when the dance choice button
 * raises ChoiceEvent, which Start subscribes to once.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DanceBattle;
using Home;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial4 : MonoBehaviour
{
    [SerializeField] private GameObject pick;
    [SerializeField] private GameObject prac;
    [SerializeField] private DanceChoiceButton dressChoiceButton;


    public void Start()
    {
        dressChoiceButton.ChoiceEvent += ToPractice;
    }

    public void ToPractice()
    {
        pick.gameObject.SetActive(false);
        prac.gameObject.SetActive(true);
    }

}
