// Stand-in for the Unity engine: the host's own loop, which is no engine API. It runs frames in the
// engine's order (Start, Update, coroutines, LateUpdate) with a fixed time step, and taps objects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameStep = 0.02f;
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        /// <summary>Runs one frame; game time moves on by FrameStep.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = FrameStep;
            Input.NextFrame();
            behaviours.RemoveAll(b => b.destroyed);
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.isActiveAndEnabled && !b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            Each("Update");
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.gameObject.activeInHierarchy) b.RunCoroutines();
            }
            Each("LateUpdate");
        }

        private static void Each(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.started && b.isActiveAndEnabled) b.Send(message);
            }
        }

        /// <summary>Runs frames until that much game time has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameStep - 0.001);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>
        /// A finger on the object: its pointer-down handlers and its Button's onClick fire (the
        /// nearest up the hierarchy, as the event system sends them), then Input reports the mouse
        /// pressed over it for one frame and released for the next.
        /// </summary>
        public static void Tap(GameObject target)
        {
            Vector3 screen = Camera.main != null ? Camera.main.WorldToScreenPoint(target.transform.position) : Vector3.zero;
            Press(target, screen);
            Input.Press(screen);
            Frame();
            Input.Release(screen);
            Frame();
        }

        private static void Press(GameObject target, Vector3 screen)
        {
            PointerEventData data = new PointerEventData(EventSystem.current) { position = screen, pointerPress = target };
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                IPointerDownHandler[] handlers = t.gameObject.GetComponents<IPointerDownHandler>()
                    .Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToArray();
                if (handlers.Length == 0) continue;
                foreach (IPointerDownHandler h in handlers) h.OnPointerDown(data);
                break;
            }
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                Button button = t.GetComponent<Button>();
                if (button == null || !button.isActiveAndEnabled) continue;
                if (button.interactable) button.onClick.Invoke();
                break;
            }
        }

        /// <summary>The application closes: every behaviour gets OnApplicationQuit.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed) b.Send("OnApplicationQuit");
            }
        }

        /// <summary>Leaves an empty scene: every object destroyed, time and input back at zero.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray()) go.DestroyNow();
            behaviours.Clear();
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Input.Release(Vector3.zero);
            Input.NextFrame();
            Application.opened.Clear();
            GUIUtility.copied.Clear();
        }
    }
}
