// Stand-in for the Unity engine (assets, Animator, Animation, AudioSource, physics and renderer components): state only, no output.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Material : Object { }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        // A trigger stays set until the (absent) state machine would consume it; readable with GetBool.
        public void SetTrigger(string name) { parameters[name] = true; }
    }

    // Legacy Animation: playing a clip lasts its length (scaled time), then isPlaying turns false.
    public class Animation : Behaviour
    {
        internal readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        internal double endsAt = -1;

        public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
        public bool isPlaying => Engine.Time < endsAt;
        public bool Play(string animation)
        {
            if (!clips.TryGetValue(animation, out var c)) return false;
            endsAt = Engine.Time + c.length;
            return true;
        }
        public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f) { Play(animation); }
        public void Stop() { endsAt = -1; }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public float volume = 1f, pitch = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component { }

    public class Collision
    {
        public Collider collider;
    }

    public class SkinnedMeshRenderer : Component
    {
        // Nothing is rendered, so a blend shape weight has no effect.
        public void SetBlendShapeWeight(int index, float value) { }
    }
}

namespace UnityEngine.U2D
{
    // The art is missing: every asked-for sprite is a blank placeholder with that name.
    public class SpriteAtlas : Object
    {
        public Sprite GetSprite(string name) { return new Sprite { name = name }; }
    }
}
