/*
 * Represents one saved deck: shows its number and its dances' Korean names. On click it raises a
 * static event with a copy of the deck, which DanceChoiceContainer loads.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DeckButton : MonoBehaviour
{
    [SerializeField]
    private Text deckCountName;

    [SerializeField]
    private Text deckIndex;
    int[] deck = new int[10];
    
    public static event Action<int[]> ClickDeckButtonEvent;

    public void Init(int _deckCount, int[] _deck)
    {
        // Numbers below 10 get a leading zero, so deck 3 shows as 03.
        if (_deckCount < 10)
        {
            deckCountName.text = "춤 조합 0" + _deckCount;
            Debug.Log(deckCountName.text);
        }
        else
        {
            deckCountName.text = "춤 조합 " + _deckCount;
        }
        deck = _deck;
        SetIndexText(deck);
    }
    public void SetIndexText(int[] _deck)
    {
        System.Text.StringBuilder _names = new System.Text.StringBuilder();
        // Names stop at the first -1; [4, 9, -1, ...] yields the two names joined by a comma and a
        // space.
        for(int i = 0; i < _deck.Length && _deck[i] != -1; i ++)
        {
            _names.Append(DanceDataContainer.SearchDance(_deck[i]).name_k);
            if (i + 1 >= _deck.Length || _deck[i + 1] == -1)
                break;
            _names.Append(", ");
        }
        deckIndex.text = _names.ToString();
    }

    public void ComitSavedDeck()
    {
        if (ClickDeckButtonEvent != null)
            ClickDeckButtonEvent((int[])deck.Clone());
    }

}
