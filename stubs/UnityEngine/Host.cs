// Plays the Unity engine's part for the tests and the example: builds scenes, sets serialized fields, runs frames, feeds input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<string> urls = new List<string>();
        internal static bool quit;

        public static List<string> OpenedURLs => urls;
        public static bool QuitCalled => quit;

        public static void Reset()
        {
            Engine.Clear();
            Time.timeScale = 1f; Time.deltaTime = 0;
            Input.Clear();
            PlayerPrefs.DeleteAll();
            SceneManager.active = ""; SceneManager.loading.Clear();
            urls.Clear(); quit = false;
            Application.systemLanguage = SystemLanguage.English;
        }

        public static void Scene(Action _build)
        {
            bool was = Engine.building;
            Engine.building = true;
            try { _build(); }
            finally { Engine.building = was; }
            if (!was) Engine.WakeAll();
        }

        private static FieldInfo Field(object _target, string _field)
        {
            for (Type t = _target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(_field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            throw new MissingFieldException(_target.GetType().Name, _field);
        }

        public static void Set(object _target, string _field, object _value)
        {
            var f = Field(_target, _field);
            Type ft = f.FieldType;
            if (_value is Array a && !ft.IsInstanceOfType(_value))
            {
                Type et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
                var arr = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) arr.SetValue(a.GetValue(i), i);
                _value = ft.IsArray ? arr : Activator.CreateInstance(ft, arr);
            }
            f.SetValue(_target, _value);
        }

        public static T Get<T>(object _target, string _field) { return (T)Field(_target, _field).GetValue(_target); }

        public static void Frame(float _dt = 1f / 60f)
        {
            Engine.Frame++;
            Time.deltaTime = _dt * Time.timeScale;
            Engine.RealTime += _dt;
            Engine.Time += Time.deltaTime;
            Input.BeginFrame();
            Engine.StartPending();
            // Physics steps come every fixedDeltaTime of game time, so a frame may have none, one or several.
            for (; Engine.FixedTime + Time.fixedDeltaTime <= Engine.Time + 1e-6; Engine.FixedTime += Time.fixedDeltaTime) Engine.Message("FixedUpdate");
            Engine.Message("Update");
            Engine.RunCoroutines();
            Engine.Message("LateUpdate");
            Engine.RunInvokes();
            Engine.RunDestroys();
            SceneManager.Complete();
            Input.EndFrame();
        }

        public static void Run(float _seconds, float _dt = 1f / 60f)
        {
            double t0 = Engine.Time, r0 = Engine.RealTime;
            // While time is stopped (timeScale 0), real time bounds the run.
            while (Engine.Time - t0 < _seconds - 1e-5 && !(Time.timeScale == 0 && Engine.RealTime - r0 >= _seconds - 1e-5)) Frame(_dt);
        }

        public static bool RunUntil(Func<bool> _cond, float _maxSeconds = 60f, float _dt = 1f / 60f)
        {
            double r0 = Engine.RealTime;
            while (!_cond())
            {
                if (Engine.RealTime - r0 >= _maxSeconds - 1e-5) return false;
                Frame(_dt);
            }
            return true;
        }

        public static void MouseDown(Vector3 _pos, int _button = 0) { Input.mousePosition = _pos; Input.pendDown[_button] = true; }
        public static void MouseMove(Vector3 _pos) { Input.mousePosition = _pos; }
        public static void MouseUp(Vector3 _pos, int _button = 0) { Input.mousePosition = _pos; Input.pendUp[_button] = true; }
        public static void KeyDown(KeyCode _key) { Input.pendKeys.Add(_key); }
    }
}
