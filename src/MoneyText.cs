/*
 * Shows the Pear balance in a text field: Start writes the current value, and AddPearEvent keeps
 * the text updated until the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyText : MonoBehaviour
{
    [SerializeField]
    private Text moneyText;

    private void Awake()
    {
        MoneyData.AddPearEvent += SetText;
    }

    private void OnDestroy()
    {
        MoneyData.AddPearEvent -= SetText;
    }

    private void Start()
    {
        moneyText.text = MoneyData.Pear.ToString();
    }

    public void SetText(int _count)
    {
        moneyText.text = _count.ToString();
    }
}
