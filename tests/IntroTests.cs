/*
 * Runs the intro scene for a first launch and for a returning player. LoadHome is expected to stay
 * in the empty start scene for two seconds. It should then open TutorialMain_1 or Main, depending
 * on the saved HadTutorial flag, and start one analytics session and one Facebook activation.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class IntroTests
{
    public IntroTests() { Host.Reset(); }

    [Theory]
    [InlineData(false, "TutorialMain_1")]
    [InlineData(true, "Main")]
    public void IntroOpensTheNextSceneAndStartsTheSdks(bool _hadTutorial, string _scene)
    {
        if (_hadTutorial) ObscuredPrefs.SetBool("HadTutorial", true);
        // Takes a snapshot of the SDK counters so each test checks only its own increments.
        int sessions = GoogleAnalyticsV3.instance.SessionsStarted, activations = FB.ActivateAppCount;
        Host.Scene(() =>
        {
            LoadHome home = new GameObject("LoadHome").AddComponent<LoadHome>();
            Host.Set(home, "percentLogoAnimator", new GameObject().AddComponent<Animator>());
            GameObject[] dress = { new GameObject(), new GameObject(), new GameObject() };
            foreach (GameObject d in dress) d.SetActive(false);
            Host.Set(home, "lepieDress", dress);
            new GameObject().AddComponent<FaceBookManager>();
        });
        Host.Run(2f);
        // After two units of run time the scene must not have changed yet, so the move comes only
        // after a delay.
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name != "", 2f));
        Assert.Equal(_scene, SceneManager.GetActiveScene().name);
        Assert.Equal(sessions + 1, GoogleAnalyticsV3.instance.SessionsStarted);
        Assert.True(FB.IsInitialized);
        Assert.Equal(activations + 1, FB.ActivateAppCount);
    }
}
