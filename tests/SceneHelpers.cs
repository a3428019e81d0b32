using UnityEngine;
using UnityEngine.SceneManagement;

// Scene-building helpers shared by EconomyTests and HomeTests.
static class SceneHelpers
{
    public static T Add<T>(string _name = null, Component _parent = null) where T : Component
    {
        GameObject g = new GameObject(_name ?? typeof(T).Name);
        if (_parent != null) g.transform.SetParent(_parent.transform);
        return g.AddComponent<T>();
    }
    public static T Set<T>(T _o, params object[] _kv) { for (int i = 0; i < _kv.Length; i += 2) Host.Set(_o, (string)_kv[i], _kv[i + 1]); return _o; }
    public static int Count(E_QuestType _t) => QuestDataContainer.QuestCount[(int)_t];
    public static string ActiveScene => SceneManager.GetActiveScene().name;
    public static void SetPear(int _v) { MoneyData.Addpear(_v - MoneyData.Pear); }
}
