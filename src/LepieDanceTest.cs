/*
 * Plays dance numbers on several Animation components, one found under each animationParents
 * entry. It picks every clip whose name starts with the zero-padded number plus an underscore and
 * blends them at full weight. Dance and ChangeDance start the PlayAnimation coroutine, which waits
 * for animations[0] to stop before each clip and repeats the set _playTime times; ChangeDance
 * first stops repeats, coroutines and all animations. While isRepeat is set, Update replays
 * repeatDance, or a reserved dance first, whenever animations[0] is idle. LepieCostumeSpawner
 * clears an entry of animations when it swaps a part's model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class LepieDanceTest : MonoBehaviour
{
    [SerializeField] private Transform[] animationParents;
    /// <summary>
    /// AddAnimator and RemoveAnimator index these slots by (int)E_LepieParts. Slot 0 is read
    /// without a null check by every wait, by Update and by IsAnimating.
    /// </summary>
    [SerializeField] private Animation[] animations = new Animation[5];
    [SerializeField] private AnimationClip[] clips;
    [SerializeField] private SkinnedMeshRenderer bodyMeshRenderer;

    /// <summary>
    /// Static, so every instance reports the last dance set through HomeDance.
    /// </summary>
    private static int homeDanceValue;
    private static int homeDance = 0;

    [SerializeField] private bool isHome = false;
    /// <summary>
    /// Only one reserved dance number is kept, and reservationCount says how many times it plays
    /// before Update returns to repeatDance. For example, reserving 5 and then 7 plays 7 twice.
    /// </summary>
    private int reservationDance = -1;
    private bool isPlayClips = false;
    private Coroutine repeatDanceCoroutine = null;
    private bool isRepeat = false;
    private int repeatDance;
    private int reservationCount = 0;

    public AnimationClip[] Clips { get => clips; set => clips = value; }
    public static int GetHomeDanceValue => homeDanceValue;
    public bool IsPlayClips => isPlayClips;
    public bool IsAnimating => animations[0].isPlaying;
    public Coroutine RepeatDanceCoroutine => repeatDanceCoroutine;

    void Start()
    {
        // Only instances flagged isHome restore the saved dance, 0.2 seconds after Start.
        if(isHome)
            Invoke("LoadHomeDance", 0.2f);
    }

    public void Smile()
    {
        bodyMeshRenderer.SetBlendShapeWeight(0, 100);
    }

    public void SetRepeatReservation_One(int _dance)
    {
        reservationDance = _dance;
        reservationCount++;
    }

    public void SetEmotion(int _danceValue)
    {
        if (null == bodyMeshRenderer)
            return;
        // Dance numbers 3001, 3002 and 3003 set blend shape 0, 3 or 2 to 100 and the other three
        // of shapes 0 to 3 to 0. Any other number clears all four.
        switch (_danceValue)
        {
            case 3001:
                for (int i = 0; i < 4; i++)
                {
                    bodyMeshRenderer.SetBlendShapeWeight(i, i == 0 ? 100 : 0);
                }
                break;
            case 3002:
                for (int i = 0; i < 4; i++)
                {
                    bodyMeshRenderer.SetBlendShapeWeight(i, i == 3 ? 100 : 0);
                }
                break;
            case 3003:
                for (int i = 0; i < 4; i++)
                {
                    bodyMeshRenderer.SetBlendShapeWeight(i, i == 2 ? 100 : 0);
                }
                break;
            default:
                for (int i = 0; i < 4; i++)
                {
                    bodyMeshRenderer.SetBlendShapeWeight(i, 0);
                }
                break;
        }
    }

    public void LoadHomeDance()
    {
        // The key Dance reads as 0 when nothing was saved.
        homeDance = PlayerPrefs.GetInt("Dance", 0);
        HomeDance(homeDance);
    }

    public void HomeDance(int _value)
    {
        // A play count of 1000 loops the home dance a thousand times, and the number is saved
        // without calling PlayerPrefs.Save.
        ChangeDance(_value, 1000);
        homeDanceValue = _value;
        PlayerPrefs.SetInt("Dance", homeDanceValue);
    }

    public void Dance(int _value, int _playTime = 3)
    {
        SetEmotion(_value);
        // Only the default count of 3 is overridden: numbers 416 to 423 and 1001 to 1015 play
        // once, and all others play three times. Unlike ChangeDance, Dance leaves running
        // coroutines alone, so the new one starts its clips once animations[0] is idle.
        if (_playTime == 3)
        {
            if (_value >= 416 && _value <= 423)
            {
                StartCoroutine(PlayAnimation(_value, 1));
            }
            else if (_value >= 1001 && _value <= 1015)
            {
                StartCoroutine(PlayAnimation(_value, 1));
            }
            else
            {
                StartCoroutine(PlayAnimation(_value, _playTime));
            }
        }
        else
        {
            StartCoroutine(PlayAnimation(_value, _playTime));
        }
    }

    public void ChangeDance(int _value, int _playTime = 3)
    {
        SetEmotion(_value);
        // Stopping repeat mode, coroutines and every Animation lets PlayAnimation's first wait
        // pass at once, so the new dance does not queue behind the old one.
        StopRepeat();
        StopAllCoroutines();
        for (int i = 0; i < animations.Length; i++)
        {
            if (animations[i] != null)
            {
                animations[i].Stop();
            }
        }
        if (_playTime == 3)
        {
            if (_value >= 416 && _value <= 423)
            {
                StartCoroutine(PlayAnimation(_value, 1));
            }
            else if (_value >= 1001 && _value <= 1015)
            {
                StartCoroutine(PlayAnimation(_value, 1));
            }
            else
            {
                StartCoroutine(PlayAnimation(_value, _playTime));
            }
        }
        else
        {
            StartCoroutine(PlayAnimation(_value, _playTime));
        }
    }

    public void Update()
    {
        // On each frame that slot 0 is idle, the next repeat starts. A pending reservation takes
        // priority and is used up one play at a time.
        if (isRepeat && !animations[0].isPlaying)
        {
            if (reservationCount >= 1)
            {
                PlayAnimation(reservationDance);
                SetEmotion(reservationDance);
                reservationCount--;
            }
            else
            {
                PlayAnimation(repeatDance);
                SetEmotion(repeatDance);
            }
        }
    }

    /// <summary>
    /// This non-waiting overload, used by Update, blends every matched clip at once and leaves
    /// isPlayClips true.
    /// </summary>
    public void PlayAnimation(int _danceValue)
    {
        List<AnimationClip> animationClipList = GetAnimationClips(_danceValue);

        isPlayClips = true;

        AnimationClip animationClip;

        // Re-fetching every slot replaces any slot that RemoveAnimator cleared with whatever
        // Animation now sits under that parent.
        for (int i = 0; i < animationParents.Length; i++)
        {
            animations[i] = animationParents[i].GetComponentInChildren<Animation>();
        }

        for (int i = 0; i < animationClipList.Count; i++)
        {
            animationClip = animationClipList[i];
            for (int j = 0; j < animations.Length; j++)
            {
                if (animations[j] != null)
                {
                    // Blend looks the clip up by name in each Animation's own clip list.
                    animations[j].Blend(animationClip.name, 1);
                }
            }
        }
    }

    public void SetRepeat(int _value)
    {
        SetEmotion(_value);
        repeatDance = _value;
        isRepeat = true;
    }

    public void StopRepeat()
    {
        isRepeat = false;
    }

    /// <summary>
    /// int.Parse throws FormatException on non-numeric text. The count is used as given, with no
    /// 416 to 423 or 1001 to 1015 override and no SetEmotion.
    /// </summary>
    public void Dance(string _value, int _playTime)
    {
        StopRepeat();
        StopAllCoroutines();
        Debug.Log("DACNEDACNE");
        StartCoroutine(PlayAnimation(int.Parse(_value), _playTime));
    }

    /// <summary>
    /// Unlike ChangeDance, this leaves isRepeat set, so Update starts the repeat dance again on the
    /// next frame.
    /// </summary>
    public void StopDance()
    {
        StopAllCoroutines();
        isPlayClips = false;
        for (int i = 0; i < animations.Length; i++)
        {
            if (animations[i] != null)
            {
                animations[i].Stop();
            }
        }
    }

    public void AddAnimator(E_LepieParts e_lepieParts)
    {
        // Both arrays are indexed by the enum's integer value itself, while costumeValue uses the
        // value minus one.
        animations[(int)e_lepieParts] = animationParents[(int)e_lepieParts].GetComponentInChildren<Animation>();
    }

    public void RemoveAnimator(E_LepieParts e_lepieParts)
    {
        animations[(int)e_lepieParts] = null;
    }

    public IEnumerator PlayAnimation(int _value, int _playTime)
    {
        // Waits out whatever slot 0 is playing, so calls that don't stop the animations queue
        // behind it.
        yield return new WaitWhile(() => animations[0].isPlaying);

        List<AnimationClip> animationClipList = GetAnimationClips(_value);

        isPlayClips = true;

        AnimationClip animationClip;

        // Each pass refreshes the slots, then plays the matched clips one after another and waits
        // for slot 0 to finish each. Two matching clips with _playTime 3 give six clip plays.
        for (int playTimeIndex = 0; playTimeIndex < _playTime; playTimeIndex++)
        {
            for (int i = 0; i < animationParents.Length; i++)
            {
                animations[i] = animationParents[i].GetComponentInChildren<Animation>();
            }

            for (int j = 0; j < animationClipList.Count; j++)
            {
                animationClip = animationClipList[j];
                for (int i = 0; i < animations.Length; i++)
                {
                    if (animations[i] != null)
                    {
                        animations[i].Blend(animationClip.name, 1);
                    }
                }

                // WaitWhile checks once per frame, so the next clip begins the frame after slot 0
                // stops.
                yield return new WaitWhile(() => animations[0].isPlaying);
            }
        }
        // Only reached when every pass completes. Stopping the coroutines skips this line, which
        // is why StopDance clears the flag itself.
        isPlayClips = false;
    }

    public List<AnimationClip> GetAnimationClips(int _value)
    {
        List<AnimationClip> animationClipList = new List<AnimationClip>();
        // Pads to three digits and appends an underscore: 7 gives "007_", 42 gives "042_" and 1003
        // gives "1003_".
        StringBuilder num = new StringBuilder(_value.ToString() + "_");
        if (_value < 10)
        {
            num.Insert(0, "00");
        }
        else if (_value < 100)
        {
            num.Insert(0, "0");
        }

        // Below 1000, the four-character key must equal a clip name's first four characters, as in
        // "042_" for a clip named "042_a". From 1000 the first five characters are compared,
        // scanning backward, so matches are listed in reverse array order.
        if (_value < 1000)
        {
            for (int i = 0; i < clips.Length; i++)
            {
                if (clips[i].name.Substring(0, 4).Contains(num.ToString()))
                {
                    animationClipList.Add(clips[i]);
                }
            }
        }
        else
        {
            for (int i = clips.Length - 1; i >= 0; i--)
            {
                if (clips[i].name.Substring(0, 5).Contains(num.ToString()))
                {
                    animationClipList.Add(clips[i]);
                }
            }
        }

        return animationClipList;
    }
}
