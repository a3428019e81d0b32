using UnityEngine;

public class UI_PopupSpawner : MonoBehaviour
{
    /// <summary>
    /// Order must match popupPrefabs; each value's number is used as the array index.
    /// </summary>
    public enum E_PopupType
    {
        Confirm,
        Model_Included,
        Quest,
        Rate,
        Run,
        Setting,
        Result
    }

    /// <summary>
    /// Indexed directly, so an index past the array throws.
    /// </summary>
    [SerializeField] GameObject[] popupPrefabs;
    GameObject nowPopup;

    /// <summary>
    /// 팝업을 생성함. index를 통해 팝업을 정함.
    /// </summary>
    public void SpawnPopup(int _index)
    {
        GameObject instance = GameObject.Instantiate(popupPrefabs[_index], gameObject.transform);
        // Centres the popup in this object's local space.
        instance.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// 팝업을 생성함. enum을 통해 팝업을 정함.
    /// </summary>
    public void SpawnPopup(E_PopupType _e_PopupType)
    {
        GameObject instance = GameObject.Instantiate(popupPrefabs[(int)_e_PopupType], gameObject.transform);
        instance.transform.localPosition = Vector3.zero;
    }
    
}
