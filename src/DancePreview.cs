/*
 * Preview popup for a dance. Init shows the model in the four base costumes, starts the given
 * dance and sets the title in the current language. ClosePopup undoes those steps before the base
 * popup closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DancePreview : AnimationPopup
{
    [SerializeField] LepieCostumeSpawner[] costumeSpawner = default;
    [SerializeField] LepieDanceTest lepieDance = default;

    [Header("Dance Index")]
    [SerializeField] private Text tittleText = default;
    [SerializeField] private Text subText = default;
    [SerializeField] private Text starText = default;

    [Header("Button")]
    [SerializeField] private Button noTicketButton = default;
    [SerializeField] private SoloButton soloButton = default;


    public void Init(int _danceValue)
    {
        lepieDance.gameObject.SetActive(true);
        lepieDance.GetComponent<Animator>().enabled = false;
        lepieDance.transform.rotation = Quaternion.identity;
        // Each spawner gets its slot's base costume value (0, 250, 500, 750), the same values
        // DressChoiceButton.GetDressValueToType returns.
        costumeSpawner[0].CostumeSpawn(E_Dress.hat, 0);
        costumeSpawner[1].CostumeSpawn(E_Dress.cloth, 250);
        costumeSpawner[2].CostumeSpawn(E_Dress.shoes, 500);
        costumeSpawner[3].CostumeSpawn(E_Dress.acc, 750);
        lepieDance.Dance(_danceValue, 1000);

        DanceData danceData = DanceDataContainer.SearchDance(_danceValue);
        if (LanguageContainer.IsNowKorea())
        {
            tittleText.text = danceData.name_k;
        }
        else
        {
            tittleText.text = danceData.name_e;
        }
    }

    public void ToSolo()
    {
        soloButton.ToSolo(ClosePopup);
    }

    public override void ClosePopup()
    {
        // Stops the dance before the Animator is turned back on and the model hidden, reversing
        // Init.
        lepieDance.StopDance();
        lepieDance.GetComponent<Animator>().enabled = true;
        lepieDance.gameObject.SetActive(false);
        base.ClosePopup();
    }
}
