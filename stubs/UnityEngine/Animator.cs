// Stand-in for the Unity engine (UnityEngine.Animator). Clips are blank placeholders of a fixed
// length (one second); the events a clip sends are listed in placeholder_clips.txt
// ("clip time function [parameter]", time in seconds or "end"), sent to the animator's object.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public float length { get { return Animator.ClipLength; } }
        public bool IsName(string name) { return state == name || (state != null && state.EndsWith("." + name)); }
    }

    public class Animator : Behaviour
    {
        public const float ClipLength = 1f;
        static List<string[]> clipEvents;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;
        string state;
        float t, fired;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            state = stateName;
            t = normalizedTime * ClipLength;
            fired = t > 0 ? t : -1f;
        }

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = state, normalizedTime = t / ClipLength };
        }

        internal void Advance(float dt)
        {
            if (state == null) return;
            t += dt * speed;
            if (clipEvents == null) clipEvents = PlayerLoop.DataLines("placeholder_clips.txt").ToList();
            foreach (string[] e in clipEvents.Where(e => e[0] == state).ToList())
            {
                float at = e[1] == "end" ? ClipLength : float.Parse(e[1], CultureInfo.InvariantCulture);
                if (fired < at && at <= t && state == e[0])
                    gameObject.SendMessage(e[2], e.Length > 3 ? e[3] : null, SendMessageOptions.DontRequireReceiver);
            }
            fired = t;
        }
    }
}
