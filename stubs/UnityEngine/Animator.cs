// Stand-in for the Unity engine (UnityEngine.Animator), a state per layer. Clips are blank
// placeholders of a fixed length (one second); what a clip does is listed in
// placeholder_clips.txt as "clip time function [parameter]" (time in seconds or "end"): an event
// sent to the animator's object, or, with the function "=>", the state that follows the clip.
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
        readonly Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
        public float speed = 1f;

        class Layer
        {
            public string state;
            public float t, fired;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            float t = normalizedTime * ClipLength;
            layers[layer < 0 ? 0 : layer] = new Layer { state = stateName, t = t, fired = t > 0 ? t : -1f };
        }

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Layer l;
            return layers.TryGetValue(layerIndex, out l) ? new AnimatorStateInfo { state = l.state, normalizedTime = l.t / ClipLength } : new AnimatorStateInfo();
        }

        internal void Advance(float dt)
        {
            if (clipEvents == null) clipEvents = PlayerLoop.DataLines("placeholder_clips.txt").ToList();
            foreach (KeyValuePair<int, Layer> pair in layers.ToList())
            {
                Layer l = pair.Value;
                l.t += dt * speed;
                foreach (string[] e in clipEvents.Where(e => e[0] == l.state).ToList())
                {
                    float at = e[1] == "end" ? ClipLength : float.Parse(e[1], CultureInfo.InvariantCulture);
                    if (!(l.fired < at && at <= l.t) || layers[pair.Key] != l) continue;
                    if (e[2] == "=>") Play(e[3], pair.Key);
                    else gameObject.SendMessage(e[2], e.Length > 3 ? e[3] : null, SendMessageOptions.DontRequireReceiver);
                }
                l.fired = l.t;
            }
        }
    }
}
