/*
 * Stores numbered dance decks in ObscuredPrefs under keys Deck{n}_{slot} and lists them as
 * buttons. Deck numbers start at 1, and a deck counts as saved only when slot 0 is not -1, so
 * scans stop at the first gap. Saving a new deck takes the first free number. Through the static
 * spawn delegate, it then adds that deck's button to every live container that has run Start.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class DeckContainer : MonoBehaviour
{
    [SerializeField]
    private DeckButton deckButtonOrigin;
    [SerializeField]
    private Transform content;

    public static readonly int[] Clear = new int[10] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
    
    static Action<int, int[]> spawn;

    private List<DeckButton> deckButtons = new List<DeckButton>();

    private void Start()
    {
        SpawnDeckButton(); 
        // Subscribed after the initial scan; the delegate type selects the two-argument
        // SpawnDeckButton overload.
        spawn += SpawnDeckButton;
    }

    private void OnDestroy()
    {
        spawn -= SpawnDeckButton;
    }

    public void SpawnDeckButton()
    {
        int[] _deckArray = new int[10];
        for(int i = 1; ; i++)
        {
            if (!LoadDecks(i, out _deckArray))
                break;

            var _deckButton = Instantiate(deckButtonOrigin, content);
            _deckButton.Init(i, _deckArray);
            deckButtons.Add(_deckButton);
        }
    }

    public void SpawnDeckButton(int _deckNum, int[] _deckArray)
    {
        var _deckButton = Instantiate(deckButtonOrigin, content);
        _deckButton.Init(_deckNum, _deckArray);
        deckButtons.Add(_deckButton);
    }

    /// <summary>
    /// Overwrites each consecutive saved deck with all -1 slots, which makes IsSavedDeck false for
    /// it.
    /// </summary>
    public static void ClearSavedDecks_s()
    {
        for (int i = 1; IsSavedDeck(i); i++)
        {
            SaveDecks(i, Clear);
        }
    }

    public void ClearSavedDecks()
    {
        for (int i = 1; IsSavedDeck(i); i++)
        {
            SaveDecks(i, Clear);
        }

        for (int i = 0; i < deckButtons.Count; i++)
        {
            DestroyObject(deckButtons[i].gameObject);
        }
        deckButtons.Clear();
    }

    public static void SaveDecks(int _decknum, int[] _deckArray)
    {
        for (int i = 0; i < _deckArray.Length; i++)
            ObscuredPrefs.SetInt("Deck" + _decknum + "_" + i, _deckArray[i]);
        ObscuredPrefs.Save();
    }

    /// <summary>
    /// Example: with decks 1 and 2 saved, the new deck becomes 3. Listeners get a clone, so later
    /// edits to the caller's array don't reach the button.
    /// </summary>
    public static void SaveDecks(int[] _deckArray)
    {
        int _decknum = 0;
        for (int i = 1; ; i++)
        {
            if (!IsSavedDeck(i))
            {
                _decknum = i;
                break;
            }
        }

        for (int i = 0; i < _deckArray.Length; i++)
            ObscuredPrefs.SetInt("Deck" + _decknum + "_" + i, _deckArray[i]);
        ObscuredPrefs.Save();

        if(spawn != null)
            spawn(_decknum, (int[])_deckArray.Clone());
    }

    /// <summary>
    /// The out array is filled either way; false means slot 0 was -1.
    /// </summary>
    public static bool LoadDecks(int _decknum, out int[] _deckArray)
    {
        int[] _deck = new int[10];
        for (int i = 0; i < _deck.Length; i++)
        {
            _deck[i] = ObscuredPrefs.GetInt("Deck" + _decknum + "_" + i, -1);
        }
        _deckArray = _deck;
        if (_deck[0] == -1)
            return false;
        else
            return true;
    }

    public static bool IsSavedDeck(int _decknum)
    {
        if (ObscuredPrefs.GetInt("Deck" + _decknum + "_" + 0, -1) == -1)
            return false;
        else return true;
    }
}
