using Billing;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The game's in-app purchases through the store's billing. Instance is created on first use when
/// no manager has woken in the scene. A pack is granted only when the store answers paid.
/// </summary>
public class IapManager : MonoBehaviour
{
    private static IapManager instance;

    /// <summary>
    /// One product id per pack, indexed by E_InAppDance and E_InAppDress.
    /// </summary>
    public string[] danceID = { "dancepack_running", "dancepack_w_w", "dancepack_arm", "dancepack_thrower", "dancepack_master" };
    public string[] costumeID = { "costumepack_box", "costumepack_summer", "costumepack_school", "costumepack_sauna", "costumepack_snowman" };

    public static IapManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("IapManager").AddComponent<IapManager>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    public void BuyProductID(string _productId)
    {
        BillingStore.Purchase(_productId, OnPurchaseResult);
    }

    public void RestorePurchases()
    {
        BillingStore.Restore(OnPurchaseResult);
    }

    /// <summary>
    /// A dance pack holds dances 1001 + 3 × pack and the two after it; a costume pack holds
    /// 1001, 1251, 1501 and 1751, + pack.
    /// </summary>
    private void OnPurchaseResult(string _productId, bool _paid)
    {
        if (!_paid)
        {
            return;
        }
        int _pack = System.Array.IndexOf(danceID, _productId);
        if (_pack >= 0)
        {
            for (int i = 0; i < 3; i++)
            {
                DanceBoughtData.SetHadDance(1001 + 3 * _pack + i, true);
            }
        }
        _pack = System.Array.IndexOf(costumeID, _productId);
        if (_pack >= 0)
        {
            for (int i = 0; i < 4; i++)
            {
                DressBoughtData.SetBoughtDress(1001 + 250 * i + _pack, true);
            }
        }
        ObscuredPrefs.Save();
    }
}
