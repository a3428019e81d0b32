/*
 * Shared helpers that build test scenes: they create GameObjects with one component, set private
 * fields by name through Host.Set, and read private state back through Host.Get or reflection. The
 * composite builders, such as lepie, notes, cards, stars and quest elements, wire the fields each
 * component under test expects, so the tests stay short.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Scene-building helpers shared by the tests.
static class SceneHelpers
{
    public static T Add<T>(string _name = null, Component _parent = null, bool _active = true) where T : Component
    {
        // The object takes the component's type name when no name is given.
        GameObject g = new GameObject(_name ?? typeof(T).Name);
        // worldPositionStays false keeps local values relative to the new parent.
        if (_parent != null) g.transform.SetParent(_parent.transform, false);
        g.SetActive(_active);
        // GetComponent comes first, so Add<Transform> returns the object's own transform instead
        // of adding a second one.
        return g.GetComponent<T>() ?? g.AddComponent<T>();
    }
    /// <summary>
    /// _kv is read as name/value pairs, so an odd length throws on the last name.
    /// </summary>
    public static T Set<T>(T _o, params object[] _kv) { for (int i = 0; i < _kv.Length; i += 2) Host.Set(_o, (string)_kv[i], _kv[i + 1]); return _o; }
    public static int Count(E_QuestType _t) => QuestDataContainer.QuestCount[(int)_t];
    public static string ActiveScene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Adds the difference from the current pears, so the balance ends at exactly _v.
    /// </summary>
    public static void SetPear(int _v) { MoneyData.Addpear(_v - MoneyData.Pear); }
    public static UI_ScrollTagList Tags(int _n) => Set(Add<UI_ScrollTagList>(), "uI_Tag", Set(Add<UI_Tag>(), "tagElements", N(_n, _ => new GameObject())));
    public static QuestElement QuestEl()
    {
        return Set(Add<QuestElement>(), "questNameText", Add<Text>(), "questProgressText", Add<Text>(), "rewardText", Add<Text>(), "thisButton", Add<Button>(),
            "rewardGetButton", Add<Button>(), "getRewardText", Add<Text>(), "clearQuestNameText", Add<Text>(), "clearObj", new GameObject());
    }
    /// <summary>
    /// Calls _f with each index from 0 to _n-1, in order.
    /// </summary>
    public static T[] N<T>(int _n, Func<int, T> _f) { return Enumerable.Range(0, _n).Select(_f).ToArray(); }
    public static Animator A() { return Add<Animator>(); }
    public static Text Tx() { return Add<Text>(); }
    public static Image Im(float _fill = 1) { var i = Add<Image>(); i.fillAmount = _fill; return i; }
    public static GameObject Off(string _n) { return Add<Transform>(_n, null, false).gameObject; }
    public static PointerEventData P(float _x = 0) { return new PointerEventData(null) { position = new Vector2(_x, 0) }; }
    /// <summary>
    /// Reads the private static scene name that LoadingScene will load next.
    /// </summary>
    public static string Next => (string)typeof(LoadingScene).GetField("willGoScene", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
    /// <summary>
    /// The lepie's private repeat dance value, which the tests use to tell walking from dancing.
    /// </summary>
    public static int Repeat(LepieDanceTest _l) { return Host.Get<int>(_l, "repeatDance"); }
    public static UI_Stars Stars() { return Set(Add<UI_Stars>(), "starts", N(5, _ => Im())); }
    public static UI_Notice Notice() { return Set(Add<UI_Notice>(), "noticeText", Tx()); }
    public static UI_Fade Fade() { return Set(Add<UI_Fade>(), "fadeImage", Im()); }
    /// <summary>
    /// The note starts inactive, with fresh images for its outline and ring.
    /// </summary>
    public static NewNote Note(string _n, Component _p = null, float _time = 1) { return Set(Add<NewNote>(_n, _p, false), "outlineImage", Im(), "judgementImage", Im(), "judgementTime", _time); }
    // A result panel two levels below an inactive root, as the lesson controls open it; returns the panel.
    public static Transform Panel() { return Add<Transform>("Panel", Add<Transform>("Result", null, false)); }
    public static Card[] Cards(Transform _panel) { return N(3, i => Set(Add<Card>("Card" + i, _panel), "danceName", Tx(), "star", Stars(), "danceIcon", Im(), "newIcon", Im(), "cardAnimator", A())); }
    public static LepieDanceTest Lepie()
    {
        var l = Add<LepieDanceTest>("Lepie");
        var body = Add<Animation>("Body", l);
        var parts = N(5, i => i == 0 ? body.transform : Add<Transform>("Part" + i, l));
        // Five animation parents: the first is the Body animation's transform, and the other four
        // are empty Parts with no animation.
        return Set(l, "animationParents", parts, "animations", new[] { body, null, null, null, null }, "clips", new AnimationClip[0]);
    }
}
