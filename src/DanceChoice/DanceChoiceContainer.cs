/*
 * Manages the player's dance selection for battle: up to ten dance numbers in a static array whose
 * empty slots hold -1 and are kept packed at the front. Selecting or deselecting updates the
 * matching buttons in the per-star scroll lists (index star - 1) and refreshes the slot icons. It
 * then re-checks whether the first six slots are filled, which enables the start button and copies
 * the selection into DanceChoiceControl.DanceList. The current selection persists in PlayerPrefs,
 * while named decks go through DeckContainer and return via DeckButton's click event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DanceChoice
{
    public class DanceChoiceContainer : MonoBehaviour
    {
        /// <summary>
        /// Number of leading slots that must be filled before the start button is enabled.
        /// </summary>
        static readonly int minChoiceCount = 6;

        /// <summary>
        /// Static, so the selection outlives this component; Clear swaps in a fresh array rather
        /// than emptying this one.
        /// </summary>
        static int[] choiceDances = new int[10] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
        public static int[] ChoiceDances { get { return choiceDances; } }

        [SerializeField]
        DanceChoicedList danceChoicedList;
        [SerializeField]
        UI_FadeScroll[] uI_FadeScroll;
        [SerializeField]
        Button startButton;
        [SerializeField]
        Button homeButton;
        [SerializeField]
        Text startButtonText;

        LanguageTransText startTransText;

        DanceChoiceButton[] danceChoicedButtons = new DanceChoiceButton[10];

        [SerializeField]
        AnimationClip[] danceAnimationClips;

        private void Start()
        {
            DeckButton.ClickDeckButtonEvent += LoadDeckContainer;
            // Invoke looks LoadDeck up by name, so renaming that method silently stops the
            // deferred load.
            Invoke("LoadDeck", 0.01f);
        }
        private void OnDestroy()
        {
            DeckButton.ClickDeckButtonEvent -= LoadDeckContainer;

        }
        /// <summary>
        /// Each selected dance's buttons are found in the scroll list for its star rating and
        /// deselected before the array is reset.
        /// </summary>
        public void Clear()
        {
            foreach(var _i in choiceDances)
            {
                if (_i == -1)
                    continue;

                DanceData _d = DanceDataContainer.SearchDance(_i);
                for (int i = 0; i < uI_FadeScroll[_d.star - 1].ScrollElement.Count; i++)
                {
                    var _button = uI_FadeScroll[_d.star - 1].GetScrollElement<DanceChoiceButton>(i);
                    if (_button.DanceNum == _i)
                    {
                        _button.DeSelect();
                    }
                }
            }

            choiceDances = new int[10] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
            danceChoicedList.SetImage(choiceDances);
            CheckButtonInteractice();
        }

        /// <summary>
        /// Adds the element currently picked in the star's scroll list. If that dance is already
        /// chosen, the method returns at once without refreshing anything. Otherwise it fills the
        /// first empty slot; with all ten slots full the dance is not added.
        /// </summary>
        public void SetDanceChoice(int _star)
        {
            var _button = uI_FadeScroll[_star - 1].GetScrollElement<DanceChoiceButton>();
            int _dancechoice = _button.DanceNum;

            for (int i = 0; i < choiceDances.Length; i++)
            {
                if (choiceDances[i] == _dancechoice)
                    return;
                else if (choiceDances[i] == -1)
                {
                    choiceDances[i] = _dancechoice;
                    _button.Select();
                    break;
                }
            }

            for (int i = 0; i < danceChoicedButtons.Length; i++)
            {
                if (danceChoicedButtons[i] == null)
                {
                    danceChoicedButtons[i] = _button;
                    break;
                }
            }

            for(int i = 0; i < choiceDances.Length; i++)
            {
                if (choiceDances[i] == -1) break;
                Debug.Log(choiceDances[i]);
            }
            Debug.Log("--------------");

            danceChoicedList.SetImage(choiceDances);
            CheckButtonInteractice();
        }

        /// <summary>
        /// Clearing a middle slot leaves a gap, so SortChoiceDances runs before the icons are
        /// redrawn.
        /// </summary>
        public void DeseclectDanceChoice(int _index)
        {
            DeselectDanceChoiceButtons(choiceDances[_index]);

            choiceDances[_index] = -1;
            SortChoiceDances();

            CheckButtonInteractice();
            danceChoicedList.SetImage(choiceDances);
        }

        /// <summary>
        /// Same as DeseclectDanceChoice but locates the slot by dance number; only the first
        /// matching slot is cleared.
        /// </summary>
        public void DeselectDanceChoiceToButtonValue(int _buttonValue)
        {
            DeselectDanceChoiceButtons(_buttonValue);

            for (int i = 0; i < choiceDances.Length; i++)
            {
                if (choiceDances[i] == _buttonValue)
                {
                    choiceDances[i] = -1;
                    break;
                }
            }

            SortChoiceDances();

            CheckButtonInteractice();
            danceChoicedList.SetImage(choiceDances);
        }

        /// <summary>
        /// Looks the dance up by number to find its star's scroll list, then deselects each button
        /// there showing it.
        /// </summary>
        public void DeselectDanceChoiceButtons(int _buttonValue)
        {
            foreach(var _i in choiceDances)
            {
                DanceData _d = DanceDataContainer.SearchDance(_buttonValue);
                for (int i = 0; i < uI_FadeScroll[_d.star - 1].ScrollElement.Count; i++)
                {
                    var _button = uI_FadeScroll[_d.star - 1].GetScrollElement<DanceChoiceButton>(i);
                    if (_button.DanceNum == _buttonValue)
                    {
                        _button.DeSelect();
                    }
                }
            }
        }
        /// <summary>
        /// Moves each filled slot left past any empty slots while keeping the chosen order.
        /// Example: [5,-1,7,-1,9] becomes [5,7,-1,-1,9] at i = 2, then [5,7,9,-1,-1] at i = 4.
        /// </summary>
        public void SortChoiceDances()
        {
            for(int i = 1; i < choiceDances.Length; i++)
            {
                if (choiceDances[i - 1] == -1 && choiceDances[i] != -1)
                {
                    int _temp = 0;
                    for(int j = i; j > 0 && choiceDances[j-1] == -1; j--)
                    {
                        _temp = choiceDances[j - 1];
                        choiceDances[j - 1] = choiceDances[j];
                        choiceDances[j] = _temp;
                    }
                }
            }
        }

        /// <summary>
        /// Relies on the packed order: only slots 0-5 are checked, so a full prefix of six means at
        /// least six dances. DanceList is only updated while the selection is valid.
        /// </summary>
        public void CheckButtonInteractice()
        {
            bool _isInteractable = true;
            for(int i = 0; i < minChoiceCount; i ++)
            {
                if (choiceDances[i] == -1)
                {
                    _isInteractable = false;
                    break;
                }
            }
            if (_isInteractable)
                startTransText = new LanguageTransText(startButtonText, "확인", "Okay");
            else
                startTransText = new LanguageTransText(startButtonText, "춤을 6개 이상 장착해야\n춤배틀에 참가하실 수 있습니다!", "You must have at least six dances \nin place to participate in the dance battle!");

            startButton.interactable = _isInteractable;
            
            if (_isInteractable)
            {
                for (int i = 0; i < choiceDances.Length; i++)
                    DanceBattle.DanceChoiceControl.DanceList[i] = choiceDances[i];
            }
        }

        public void SaveDeckContainer()
        {
            DeckContainer.SaveDecks(choiceDances);
        }

        /// <summary>
        /// Clear first deselects the old selection, then the incoming array is adopted as is. The
        /// caller should therefore hand over a copy, as DeckButton does with Clone.
        /// </summary>
        public void LoadDeckContainer(int[] _deck)
        {
            Debug.Log("COMIT");
            Clear();
            choiceDances = _deck;
            foreach (var _i in choiceDances)
            {
                if (_i == -1)
                    continue;

                DanceData _d = DanceDataContainer.SearchDance(_i);
                for (int i = 0; i < uI_FadeScroll[_d.star - 1].ScrollElement.Count; i++)
                {
                    var _button = uI_FadeScroll[_d.star - 1].GetScrollElement<DanceChoiceButton>(i);
                    if (_button.DanceNum == _i)
                    {
                        _button.Select();
                    }
                }
            }
            Debug.Log("SETIMAGE");
            danceChoicedList.SetImage(choiceDances);
            CheckButtonInteractice();
        }

        public void SaveDeck()
        {
            for (int i = 0; i < choiceDances.Length; i++)
                PlayerPrefs.SetInt("DanceDeck_" + i.ToString(), choiceDances[i]);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Reads the slot keys written by SaveDeck, defaulting to -1, and selects each saved
        /// dance's button in its star's list.
        /// </summary>
        public void LoadDeck()
        {
            for (int _n = 0; _n < choiceDances.Length; _n++)
            {
                choiceDances[_n] = PlayerPrefs.GetInt("DanceDeck_" + _n.ToString(), -1);
                if (choiceDances[_n] == -1)
                    continue;

                DanceData _d = DanceDataContainer.SearchDance(choiceDances[_n]);
                for (int i = 0; i < uI_FadeScroll[_d.star - 1].ScrollElement.Count; i++)
                {
                    var _button = uI_FadeScroll[_d.star - 1].GetScrollElement<DanceChoiceButton>(i);
                    if (_button.DanceNum == choiceDances[_n])
                    {
                        _button.Select();
                    }
                }
            }
            danceChoicedList.SetImage(choiceDances);
            CheckButtonInteractice();
        }

        /// <summary>
        /// Builds a name prefix from the number zero-padded to three digits plus an underscore: 7
        /// gives 007_, 42 gives 042_, 1234 gives 1234_. Numbers below 1000 match the first four
        /// characters of each clip name and larger ones the first five. The larger ones are scanned
        /// from the end, so those clips come back in reverse array order. Clip names shorter than
        /// the compared length make Substring throw.
        /// </summary>
        public List<AnimationClip> GetAnimationClip(int _value)
        {
            List<AnimationClip> _clips = new List<AnimationClip>();
            StringBuilder _sb = new StringBuilder(_value.ToString() + "_");
            if (_value < 10) _sb.Insert(0, "00");
            else if (_value < 100) _sb.Insert(0, "0"); 

            if (_value < 1000)
            {
                for (int i = 0; i < danceAnimationClips.Length; i++)
                {
                    if (danceAnimationClips[i].name.Substring(0, 4).Contains(_sb.ToString()))
                        _clips.Add(danceAnimationClips[i]);
                }
            }
            else
            {
                for (int i = danceAnimationClips.Length - 1; i >= 0; i--)
                {
                    if (danceAnimationClips[i].name.Substring(0, 5).Contains(_sb.ToString()))
                        _clips.Add(danceAnimationClips[i]);
                }
            }
            return _clips;
        }
        /// <summary>
        /// Persists the selection and shows an interstitial ad. It then goes to the tutorial scene
        /// while the HadTutorial_1 flag is unset, setting it, and to Main afterwards.
        /// </summary>
        public void FinishChoiceDeck()
        {
            SaveDeck();

            MoPubAdManager.Instance.ShowInterstitialAd();

            if (!ObscuredPrefs.GetBool("HadTutorial_1", false))
            {
                ObscuredPrefs.SetBool("HadTutorial_1", true);
                ObscuredPrefs.Save();
                SceneMove.SceneChange_s("TutorialMain_4");
            }
            else
                SceneMove.SceneChange_s("Main");
        }
    }
}
