/*
 * Drives the lesson-clear screen, where the player picks a card drawn from the three lesson
 * dances. Start sets a pear reward from the average star tier. Each pick runs a weighted draw that
 * reveals either a dance not drawn before or a fail card, opens the chosen card and later shows
 * the end button. A rewarded video re-enables picking and forces later draws onto the dance
 * branch. ToHome credits quests, pays the reward and picks the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class SoloResult_Clear : MonoBehaviour
{
    [SerializeField]
    DanceSoloControl danceSoloControl;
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
    [Header("IPAD")]
    [SerializeField]
    Animator ipadClearBackground;

    int nowChoice;
    /// <summary>
    /// The dance numbers dealt on this screen; DanceSoloControl.SetDance must assign them before
    /// Start reads them.
    /// </summary>
    public int[] cardsssss;
    int pearReward;
    bool canChoice = true;
    bool isRemix;
    /// <summary>
    /// Holds up to two pick results in order: 0 marks an empty slot and -1 a fail card.
    /// </summary>
    int[] result = new int[2];

    private void Start()
    {
        Invoke("SuffleSound", 0.7f);
        SetReward();
        cardsAnimator.SetTrigger("Mix");
        Debug.Log(cardsssss[0] + "/" + cardsssss[1] + "/" + cardsssss[2]);
    }
    public void SetReward()
    {
        int[] _soloDanceNum = (int[])danceSoloControl.SoloDanceNum.Clone();
        for (int i = 0; i < _soloDanceNum.Length; i++)
        {
            _soloDanceNum[i] = DanceDataContainer.SearchDance(_soloDanceNum[i]).star;
        }
        // This is the integer average of the three star values. Stars 1, 2 and 2 sum to 5, giving
        // 1 and a reward of 150 pears; an average outside 1–5 leaves the reward at 0.
        switch ((_soloDanceNum[0] + _soloDanceNum[1] + _soloDanceNum[2])/3)
        {
            case 1:
                pearReward = 150;
                break;
            case 2:
                pearReward = 310;
                break;
            case 3:
                pearReward = 650;
                break;
            case 4:
                pearReward = 1400;
                break;
            case 5:
                pearReward = 2950;
                break;
        }
        pearText.text = pearReward.ToString();
    }

    public void OpenCardSetting(int _index)
    {
        if(!canChoice)
        {
            return;
        }

        int[] _successRatioArray = new int[3];
        int _randomNum = 0;
        for (int i = 0; i < _successRatioArray.Length; i++)
        {
            // Weights by star are 30, 20, 10, 5 and 1 for tiers 1–5.
            _successRatioArray[i] = GetAppearPercentage(DanceDataContainer.SearchDance(cardsssss[i]).star);
        }

        for (int i = 0; i < 1;)
        {
            // The roll is uniform over 1–10. A 9 or 10 (20%) takes the fail branch and anything
            // lower draws a dance. Before HadTutorial_1 is set, or after a remix, the dance branch
            // is forced.
            _randomNum = UnityEngine.Random.Range(1, 11);
            if (!ObscuredPrefs.GetBool("HadTutorial_1"))
                _randomNum = 0;
            if(isRemix)
            {
                _randomNum = 0;
            }
            if(_randomNum < 9)
            {
                int _totalWeight = 0;
                int _threshold = 0;
                for (int j = 0; j < _successRatioArray.Length; j++)
                {
                    _totalWeight += _successRatioArray[j];
                }
                // This is a cumulative-weight pick. With weights 30, 20 and 10 the total is 60; a
                // roll of 35 passes the first threshold (30) and stops at the second (50),
                // choosing index 1.
                int _random = UnityEngine.Random.Range(0, _totalWeight);
                for (int j = 0; j < _successRatioArray.Length; j++)
                {
                    _threshold = 0;
                    for (int k = 0; k <= j; k++)
                    {
                        _threshold += _successRatioArray[k];
                    }
                    if (_random < _threshold)
                    {
                        // A dance already recorded in result is rejected and the whole draw
                        // repeats, so the loop ends only once an unrecorded dance or an unrecorded
                        // fail comes up.
                        if (!CheckResultIsOver(cardsssss[j]))
                        {
                            Debug.Log("O++ IN CLEAR");
                            cards[_index].SetCard(cardsssss[j]);
                            SetResult(cardsssss[j]);
                            i++;
                        }
                        // This break leaves only the j loop; the outer loop decides whether to
                        // draw again.
                        break;
                    }
                }

            }
            else
            {
                if (!CheckResultIsOver(-1))
                {
                    Debug.Log("O++ IN FAIL");
                    i++;
                    cards[_index].SetCard(true);
                    SetResult(-1);
                }
            }
        }

        OpenCard(_index);
        Debug.Log("Click INdex: " + _index);
        // canChoice blocks further picks until Remix sets it again.
        canChoice = false;
    }
    public bool CheckResultIsOver(int _value)
    {
        for (int i = 0; i < result.Length; i++)
        {
           if(result[i] == _value)
            {
                return true;
            }
        }
        return false;
    }
    public void SetResult(int _value)
    {
        nowChoice = _value;
        for (int i = 0; i < result.Length; i++)
        {
            // The value goes into the first empty slot; when both slots are used it isn't stored,
            // but nowChoice still changes.
            if (result[i] == 0)
            {
                result[i] = _value;
                break;
            }
        }
    }
    public void ToHome()
    {
        int _getLastDance = 0;

        // The scan runs from the last slot back and takes the first positive value, so a fail (-1)
        // is skipped and the most recent dance won is used; with no dance won, no dance quest is
        // credited.
        for (int j = result.Length - 1; j >= 0; j--)
        {
            if (result[j] > 0)
            {
                _getLastDance = result[j];
                break;
            }
        }

        if(_getLastDance != 0)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Get_Dance);

            Debug.Log(_getLastDance);
            Debug.Log(DanceDataContainer.SearchDance(_getLastDance).star);

            switch (DanceDataContainer.SearchDance(_getLastDance).star)
            {
                case 1:
                    QuestDataContainer.AddQuestCount(E_QuestType.Get_DanceBonus_1);
                    break;
                case 2:
                    QuestDataContainer.AddQuestCount(E_QuestType.Get_DanceBonus_2);
                    break;
                case 3:
                    QuestDataContainer.AddQuestCount(E_QuestType.Get_DanceBonus_3);
                    break;
                case 4:
                    QuestDataContainer.AddQuestCount(E_QuestType.Get_DanceBonus_4);
                    break;
                case 5:
                    QuestDataContainer.AddQuestCount(E_QuestType.Get_DanceBonus_5);
                    break;
            }
        }
        MoneyData.Addpear(pearReward);
        // nowChoice holds the index of the last opened card here, because OpenCard sets it after
        // SetResult; a fail card passes its CardNum of 0.
        HomeBeforeSceneControl.soloGetDance = cards[nowChoice].CardNum;
        if (!ObscuredPrefs.GetBool("HadTutorial_1"))
        {
            // Until tutorial 1 is done, the won dance is granted here. More than five one-star
            // dances, or any two-star dance, sends the player to the next tutorial scene.
            DanceBoughtData.SetHadDance(HomeBeforeSceneControl.soloGetDance, true);
            if(DanceBoughtData.GetHadDanceCount(1) > 5 || DanceBoughtData.GetHadDanceCount(2) > 0)
            {
                SceneMove.SceneChange_s("TutorialMain_3");
            }
            else
            {
                SceneMove.SceneChange_s("Main");
            }
        }
        else
        {
            SceneMove.SceneChange_s("Main");
        }
    }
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
        }
        return 0;
    }

    public void OpenCard(int _index)
    {
        cards[_index].OpenCard();
        soloClearAnimator.SetTrigger("OpenCard");
        // UI draws later siblings over earlier ones, so moving the opened card to index 3 lifts it
        // over the others.
        cards[_index].gameObject.transform.SetSiblingIndex(3);
        nowChoice = _index;
        StartCoroutine(BindCard());
        SoundControl.PlaySound(E_SoundType.Card_Open);
    }
    public IEnumerator BindCard()
    {
        yield return new WaitForSeconds(1f);
        cardsAnimator.SetTrigger("Mix");
        yield return new WaitForSeconds(1f);
        endButton.SetActive(true);
    }

    public void ShowRV()
    {
        // Remix runs only when the ad manager invokes this callback.
        MoPubAdManager.Instance.ShowRewardedVideo(() => Remix());
    }
    public void Remix()
    { 
        Invoke("SuffleSound",0.7f);
        soloClearAnimator.SetTrigger("Mix");
        cardsAnimator.SetTrigger("Mix");
        canChoice = true;
        // isRemix stays set for the rest of this screen, so every later pick skips the fail
        // branch.
        isRemix = true;
    }

    public void SuffleSound()
    {
        SoundControl.PlaySound(E_SoundType.Card_Suffle);
    }
}
