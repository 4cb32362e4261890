// Stand-in for the Unity engine's UnityEngine.UI, UnityEngine.Events and
// UnityEngine.SceneManagement, with only the members the game's scripts call. Nothing is drawn:
// the host reads the texts and sprites.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Sprite overrideSprite;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition;
    }

    public static class LayoutRebuilder
    {
        public static void MarkLayoutForRebuild(RectTransform rect)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private List<Action> _calls = new List<Action>();

        public void AddListener(Action call)
        {
            _calls.Add(call);
        }

        public void Invoke()
        {
            foreach (Action call in _calls.ToArray()) call();
        }

        // For a clone: a call bound to a part of the original is bound to the clone's part.
        internal UnityEvent copy(Dictionary<Object, Object> map)
        {
            UnityEvent e = new UnityEvent();
            foreach (Action call in _calls)
                e._calls.Add(call.Target is Object o && map.ContainsKey(o) ? (Action)Delegate.CreateDelegate(typeof(Action), map[o], call.Method) : call);
            return e;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    /// <summary>
    /// The scene is loaded at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.loadSceneAtEndOfFrame(sceneName);
        }

        public static void LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            Engine.loadSceneAtEndOfFrame(sceneName);
        }
    }
}
