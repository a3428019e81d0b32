/*
 * Runs the card pick after the solo tutorial. Cards are mixed on start, and the card clicked first
 * is set to cardsssss[1] with one star, then revealed. Dance 2 is recorded as owned when a card is
 * picked. Two flags, canChoice and isChosen, block further picks until Remix clears them; Remix is
 * reached only after a rewarded video. ToHome records the same dance and loads the tutorial main
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialSoloResult : MonoBehaviour
{
    [SerializeField]
    Card[] cards;

    [SerializeField]
    Animator soloClearAnimator;
    [SerializeField]
    Animator cardsAnimator;

    [SerializeField]
    GameObject endButton;

    [Header("Pear")]
    [SerializeField]
    Text pearText;

    /// <summary>
    /// Holds the last SetResult value until OpenCard overwrites it with the card index.
    /// </summary>
    int nowChoice;
    bool isChosen;
    int pearReward;
    /// <summary>
    /// Two slots filled in order by SetResult, where 0 marks an empty slot.
    /// </summary>
    int[] result = new int[2];

    bool canChoice = true;
    public int[] cardsssss = { 1, 2, 3 };

    private void Start()
    {
        Invoke("SuffleSound", 0.7f);
        cardsAnimator.SetTrigger("Mix");
    }

    public void OpenCardSetting(int _index)
    {
        if (!canChoice)
            return;

        // Maps each candidate's star rating through GetAppearPercentage; for example, a 2-star
        // dance gives 20.
        int[] starPercentage = new int[3];

        for (int i = 0; i < starPercentage.Length; i++)
        {
            starPercentage[i] = GetAppearPercentage(DanceDataContainer.SearchDance(cardsssss[i]).star);
        }
        int chance = 0;
        // chance starts at 0, so the body runs once and the clicked card always gets cardsssss[1],
        // which is 2, with one star.
        while (chance < 1)
        {
            DanceBoughtData.SetHadDance(2, true);
            Debug.Log("O++ IN CLEAR");
            cards[_index].SetCard(cardsssss[1]);
            cards[_index].Star.SetStarCount(1);
            SetResult(cardsssss[1]);
            chance++;
        }

        OpenCard(_index);
        Debug.Log("Click INdex: " + _index);
        canChoice = false;
    }

    /// <summary>
    /// Returns true if _value is in either slot. Because empty slots hold 0, passing 0 returns true
    /// while a slot is still empty.
    /// </summary>
    public bool CheckResultIsOver(int _value)
    {
        for (int i = 0; i < result.Length; i++)
        {
            if (result[i] == _value)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Writes into the first empty slot; once both slots are full the value is not stored, though
    /// nowChoice still changes.
    /// </summary>
    public void SetResult(int _value)
    {
        nowChoice = _value;
        for (int i = 0; i < result.Length; i++)
        {
            if (result[i] == 0)
            {
                result[i] = _value;
                break;
            }
        }
    }

    public void ToHome()
    {
        DanceBoughtData.SetHadDance(2, true);
        SceneMove.SceneChange_s("TutorialMain_2");
    }

    /// <summary>
    /// Maps star ratings 1 through 5 to 30, 20, 10, 5 and 1; any other value gives 0.
    /// </summary>
    public int GetAppearPercentage(int _star)
    {
        switch (_star)
        {
            case 1:
                return 30;
            case 2:
                return 20;
            case 3:
                return 10;
            case 4:
                return 5;
            case 5:
                return 1;
            default:
                return 0;
        }
    }

    public void OpenCard(int _index)
    {
        // Only the first card opened is shown until Remix clears this flag.
        if (isChosen)
            return;
        isChosen = true;

        cards[_index].OpenCard();
        soloClearAnimator.SetTrigger("OpenCard");
        // Moving the card to sibling index 3 draws it after the lower-indexed siblings under the
        // same parent.
        cards[_index].gameObject.transform.SetSiblingIndex(3);
        nowChoice = _index;
        StartCoroutine(BindCard());

        SoundControl.PlaySound(E_SoundType.Card_Open);
    }


    /// <summary>
    /// One second after the reveal the cards mix again, and one second after that the end button
    /// appears.
    /// </summary>
    public IEnumerator BindCard()
    {
        yield return new WaitForSeconds(1f);
        cardsAnimator.SetTrigger("Mix");
        yield return new WaitForSeconds(1f);
        endButton.SetActive(true);
    }

    public void ShowRV()
    {
        MoPubAdManager.Instance.ShowRewardedVideo(() =>
        {
            Remix();
        });
    }

    /// <summary>
    /// Clears both locks so OpenCardSetting can reveal a card again.
    /// </summary>
    public void Remix()
    {
        Invoke("SuffleSound", 0.7f);
        soloClearAnimator.SetTrigger("Mix");
        cardsAnimator.SetTrigger("Mix");
        canChoice = true;
        isChosen = false;
    }
    public void SuffleSound()
    {
        SoundControl.PlaySound(E_SoundType.Card_Suffle);
    }
}
