/*
 * Each test builds a small scene through Host and SceneHelpers, steps frames and time with
 * Host.Frame, Host.Run and Host.RunUntil, and then checks the state of the plaza characters. The
 * first two tests cover the plaza AI and its costumes: a lepie wanders, stops to dance, then walks
 * again, and each of four costume slots spawns one random piece from its own band. The other three
 * drive input: mouse drags steer the lepie while a camera trails it, a speech bubble rate-limits
 * its lines, and pointer drags on a model turn it. The repeat dance value read through Repeat is
 * the main signal for whether a lepie is walking or dancing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneHelpers;

public class PlazaTests
{
    /// <summary>
    /// Runs before every test, so each one starts from a reset host; the bubble and costume tests
    /// need the tables that DataLoader.Load fills.
    /// </summary>
    public PlazaTests() { Host.Reset(); DataLoader.Load(); }

    /// <summary>
    /// Unity's Vector3 == compares approximately, so the exact-looking facing checks below tolerate
    /// small float error.
    /// </summary>
    static Vector3 Facing(Transform _t) { return _t.rotation * Vector3.forward; }

    [Fact]
    public void PlazaLepieWandersThenDancesThenWandersAgain()
    {
        LepieDanceTest l = null; Rigidbody rb = null;
        Host.Scene(() =>
        {
            l = Lepie();
            Set(l.gameObject.AddComponent<LepiePlazaAI>(), "airi", rb = l.gameObject.AddComponent<Rigidbody>(), "pied", l);
        });
        Host.Frame();
        // Right after the first frame, the wandering state shows repeat value 3004, with a walking
        // speed between 2 and 9.
        Assert.Equal(3004, Repeat(l));
        Assert.InRange(rb.velocity.magnitude, 2f, 9f);
        Assert.True(Facing(l.transform) == new Vector3(rb.velocity.x, 0, rb.velocity.z).normalized);
        // The lepie is still moving after 5.9 s and stops within 3.2 s more, so a wander lasts
        // roughly 5.9 to 9.1 s.
        Host.Run(5.9f);
        Assert.True(rb.velocity != Vector3.zero);
        Assert.True(Host.RunUntil(() => rb.velocity == Vector3.zero, 3.2f));
        Assert.InRange(Repeat(l), 201, 234);
        // The lepie stays still for at least 1.9 s and moves again within 1.2 s more, so the dance
        // pause falls between 1.9 and 3.1 s.
        Host.Run(1.9f);
        Assert.True(rb.velocity == Vector3.zero);
        Assert.True(Host.RunUntil(() => rb.velocity != Vector3.zero, 1.2f));
        Assert.Equal(3004, Repeat(l));
    }

    [Fact]
    public void PlazaLepieWearsARandomCostumePerSlotAndStartsItsDance()
    {
        LepieDanceTest l = null; LepieCostumeSpawner[] sp = null;
        Host.Scene(() =>
        {
            l = Lepie();
            // Slot a gets prefabs numbered a*250+1 to a*250+30; for example, slot 2 holds
            // Costume_501 to Costume_530.
            sp = N(4, a => Set(Add<LepieCostumeSpawner>("Slot" + a, l), "e_lepieParts", (E_LepieParts)(a + 1), "lepieDance", l, "isMe", false,
                "prefabs", N(30, i => new GameObject($"Costume_{a * 250 + i + 1:000}"))));
            Set(Add<PlazaLepie>(), "lepieDance", l, "lepieCostumeSpawners", sp, "danceValue", 205);
        });
        Host.Frame();
        for (int a = 0; a < 4; a++)
        {
            Assert.Equal(1, sp[a].transform.childCount);
            // Substring(8, 3) skips the 8 characters of "Costume_" and reads the three-digit
            // number, which must fall in that slot's band.
            Assert.InRange(int.Parse(sp[a].transform.GetChild(0).name.Substring(8, 3)), a * 250 + 1, a * 250 + 30);
        }
        Host.Run(1.6f);
        // After 1.6 s, the dance value 205 handed to PlazaLepie has become the lepie's repeat
        // value.
        Assert.Equal(205, Repeat(l));
    }

    [Fact]
    public void DragWalksAwayFromTheFingerAndTheCameraFollows()
    {
        LepieDanceTest l = null; Rigidbody rb = null; Transform cam = null;
        Host.Scene(() =>
        {
            l = Lepie();
            Set(Add<LepieMove>(), "lepie", l, "lepieRigidbody", rb = l.gameObject.AddComponent<Rigidbody>());
            cam = Set(Add<CameraTraker>(), "target", l.transform).transform;
        });
        l.HomeDance(7);
        Host.Frame();
        Assert.Equal(7, Repeat(l));
        Host.MouseDown(new Vector3(100, 100, 0));
        Host.Frame();
        // Pressing alone switches the lepie to the walking value 3004 before any movement.
        Assert.Equal(3004, Repeat(l));
        Host.MouseMove(new Vector3(40, 100, 0));
        Host.Frame();
        // The finger moved 60 px left and the lepie walks right at speed 15, so it moves away from
        // the finger.
        Assert.True(rb.velocity == new Vector3(15, 0, 0));
        Assert.True(Facing(l.transform) == Vector3.right);
        Host.MouseUp(new Vector3(40, 100, 0));
        Host.Frame();
        Assert.Equal(7, Repeat(l));
        Assert.True(rb.velocity == Vector3.zero);
        // Physics steps come 50 times a second, so at 60 frames one frame in six has none; presses and releases there count too.
        for (int i = 0; i < 3; i++)
        {
            Host.MouseDown(new Vector3(100, 100, 0));
            Host.Run(2 / 60f);
            Assert.Equal(3004, Repeat(l));
            Host.MouseUp(new Vector3(100, 100, 0));
            Host.Run(2 / 60f);
            Assert.Equal(7, Repeat(l));
        }
        l.transform.localPosition = new Vector3(5, 0, -2);
        Host.Run(1);
        // With the lepie at (5, 0, -2), the camera settles at (5, 13, 28), which is an offset of
        // (0, 13, 30) after one second.
        Assert.True(cam.localPosition == new Vector3(5, 13, 28));
    }

    [Fact]
    public void BubbleShowsARandomLineAtMostOnceInTwoSeconds()
    {
        Text t = null; Home.LepieScriptBubble b = null; UI_BBoing pulse = null;
        Host.Scene(() => b = Set(Add<Home.LepieScriptBubble>(), "uI_BBoing", pulse = Add<UI_BBoing>(), "scriptText", t = Tx()));
        Host.Frame();
        var lines = LepieScriptDataContainer.scriptData.Items;
        // The first call shows a line from the English script column; the second call comes inside
        // the two-second cooldown and leaves the cleared text empty.
        b.ShowScript();
        Assert.Contains(t.text, lines.Select(x => x.script_e));
        t.text = "";
        b.ShowScript();
        Assert.Equal("", t.text);
        // Hidden mid-pulse, the bubble gets its size back and pulses again on the next line.
        Host.Frame();
        pulse.gameObject.SetActive(false);
        pulse.gameObject.SetActive(true);
        Assert.True(pulse.transform.localScale == Vector3.one);
        LanguageContainer.SetLanguage(E_Language.Korea);
        // Once 2.1 s have passed, the next line comes from the Korean column because the language
        // was switched.
        Host.Run(2.1f);
        b.ShowScript();
        Assert.Contains(t.text, lines.Select(x => x.script_k));
        Host.Run(0.25f);
        // A quarter second into the new line, the bubble has grown past 1.2 in scale, so the pulse
        // restarted.
        Assert.True(pulse.transform.localScale.x > 1.2f);
    }

    [Fact]
    public void DragTurnsTheModelAndATapClosesTheView()
    {
        Transform model = null; LepieRotate r = null; int closed = 0;
        Host.Scene(() =>
        {
            var btn = Add<Button>();
            btn.onClick.AddListener(() => closed++);
            r = Set(Add<LepieRotate>(), "lepie", model = Add<Transform>("Model"), "closeButton", btn);
        });
        // Touch presses, starts a drag and drags to x = _to, then releases the mouse and steps a
        // frame so the release is handled.
        void Touch(float _to) { r.OnPointerDown(P()); r.OnBeginDrag(P()); r.OnDrag(P(_to)); Host.MouseUp(Vector3.zero); Host.Frame(); }
        Touch(100);
        Assert.Equal(0, closed);
        // A 100 px drag turns the model by -0.5 rad about the y axis, so its forward becomes (sin
        // -0.5, 0, cos -0.5).
        Assert.True(Facing(model) == new Vector3((float)System.Math.Sin(-0.5), 0, (float)System.Math.Cos(-0.5)));
        // A 1 px drag is treated as a tap and fires the close button once.
        Touch(1);
        Assert.Equal(1, closed);
        r.OnPointerDown(P()); r.OnBeginDrag(P());
        // Fifty small 2 px steps that end at 100 px still count as a drag, so the button does not
        // close.
        for (int x = 2; x <= 100; x += 2) r.OnDrag(P(x));
        Host.MouseUp(Vector3.zero); Host.Frame();
        Assert.Equal(1, closed);
        r.gameObject.SetActive(false);
        // Disabling the view returns the model to its forward-facing rotation.
        Assert.True(Facing(model) == Vector3.forward);
    }
}
