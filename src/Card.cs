/*
 * A single result card. SetCard(int) fills in the name, star count and icon for a dance number and
 * marks the card closed. SetCard(bool) drives the animator's fail state. OpenCard plays the open
 * animation and, a third of a second later, decides whether the new badge shows.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class Card : MonoBehaviour
{
    [SerializeField]
    Text danceName;
    [SerializeField]
    UI_Stars star;
    [SerializeField]
    Image danceIcon;
    [SerializeField]
    Image newIcon;
    [SerializeField]
    Animator cardAnimator;

    bool isFail;
    int cardNum;
    bool isOpen;
    public UI_Stars Star
    {
        get => star;
    }
    public int CardNum
    {
        get => cardNum;
    }
    public bool IsOpen
    {
        get => isOpen;
    }
    public void SetCard(int _num)
    {
        cardNum = _num;
        Debug.Log("Num: " + _num);
        if (LanguageContainer.NowLanguage == E_Language.Korea)
        {
            danceName.text = DanceDataContainer.SearchDance(cardNum).name_k;
        }
        else
        {
            danceName.text = DanceDataContainer.SearchDance(cardNum).name_e;
        }
        // The star count comes from the hundreds digit: 7 gives 1 star, 215 gives 3 and 412 gives
        // 5.
        star.SetStarCount(_num / 100 + 1);
        danceIcon.sprite = IconContainer.GetDanceIcon(_num);
        isOpen = false;
    }
    public void SetCard(bool _isFail)
    {
        isFail = _isFail;
        cardAnimator.SetBool("IsFail", _isFail);
    }
    public void OpenCard()
    {
        cardAnimator.SetTrigger("Open");
        isOpen = true;
        // Invoke finds the method by its name string, so renaming SetNewIcon would stop this call
        // without a compile error.
        Invoke("SetNewIcon", 0.33333334f);
    }
    public void SetNewIcon()
    {
        if (DanceBoughtData.GetHadDance(cardNum))
        {
            newIcon.gameObject.SetActive(false);
        }
        else
        {
            newIcon.gameObject.SetActive(true);
        }
        // A card that only received SetCard(bool) keeps cardNum 0, so this hides the badge on it
        // whatever the saved flags say.
        if(cardNum <= 0)
        {
            newIcon.gameObject.SetActive(false);
        }
        Debug.Log("OpenCard(IS NEW?): " + newIcon.gameObject.activeSelf);
    }
}
