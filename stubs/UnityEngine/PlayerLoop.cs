// Stand-in for the Unity engine's player loop. It runs frames (Start, Update, coroutines,
// animators, the frame hooks, destroys) on its own clock, and is the screen and the touch: Screen()
// prints what the active objects show, Tap/Press/Release send NGUI's OnClick/OnPress to a named
// object, and Run reads those as typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float FrameTime = 1f / 30f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        /// <summary>Where the screen and OpenURL print.</summary>
        public static TextWriter output = Console.Out;
        /// <summary>Called each frame with its time step, after the coroutines (tweens hook here).</summary>
        public static event Action<float> frameHooks;

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Frame(float dt = FrameTime)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            foreach (MonoBehaviour b in startQueue.ToList())
                if (b.destroyed || (b.isActiveAndEnabled && !b.started))
                {
                    startQueue.Remove(b);
                    if (b.destroyed) continue;
                    b.started = true;
                    Call(b, "Start", null, false);
                }
            foreach (GameObject root in roots.ToList())
                foreach (Component c in root.GetComponentsInChildren<Component>())
                {
                    var b = c as MonoBehaviour;
                    if (b != null && b.started && b.isActiveAndEnabled) Call(b, "Update", null, false);
                }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); c.done = true; }
                else if (c.Ready && !c.Step()) coroutines.Remove(c);
            }
            foreach (GameObject root in roots.ToList())
                foreach (Animator a in root.GetComponentsInChildren<Animator>())
                    if (a.enabled) a.Advance(dt);
            if (frameHooks != null) frameHooks(dt);
            foreach (Object o in destroyQueue.ToList()) o.DestroyNow();
            destroyQueue.Clear();
        }

        /// <summary>Runs frames until the given seconds have passed on the clock.</summary>
        public static void Advance(float seconds)
        {
            for (float end = Time.time + seconds - FrameTime / 2; Time.time < end;) Frame();
        }

        /// <summary>Destroys the whole scene (tests start each one anew).</summary>
        public static void Clear()
        {
            foreach (GameObject root in roots.ToList()) root.DestroyNow();
            roots.Clear(); startQueue.Clear(); coroutines.Clear(); destroyQueue.Clear();
        }

        /// <summary>
        /// The active object of that name on the most recently shown root that has one, or null;
        /// "NAME#N" is the Nth of those the screen shows there, in its order.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] at = name.Split('#');
            int nth = at.Length > 1 ? int.Parse(at[1]) : 1;
            for (int i = roots.Count - 1; i >= 0; i--)
                if (roots[i].activeInHierarchy)
                {
                    List<GameObject> named = roots[i].GetComponentsInChildren<Transform>().Select(t => t.gameObject).Where(g => g.name == at[0]).ToList();
                    List<GameObject> shown = named.Where(g => g.components.Any(c => c.Shown() != null)).ToList();
                    if (shown.Count > 0) named = shown;
                    if (named.Count > 0) return nth <= named.Count ? named[nth - 1] : null;
                }
            return null;
        }

        /// <summary>A tap on a named button or toggle: NGUI's OnClick, then a frame.</summary>
        public static bool Tap(string name) { return Touch(name, "OnClick", null); }
        public static bool Press(string name) { return Touch(name, "OnPress", true); }
        public static bool Release(string name) { return Touch(name, "OnPress", false); }

        static bool Touch(string name, string message, object arg)
        {
            GameObject go = Find(name);
            if (go == null) return false;
            BoxCollider collider = go.GetComponent<BoxCollider>();
            if (collider == null || collider.enabled)
                go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            Frame();
            return true;
        }

        /// <summary>What the active roots show: each root with its active widgets.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (GameObject root in roots.Where(r => r.activeInHierarchy))
            {
                List<string> shown = root.GetComponentsInChildren<Component>().Select(c => c.Shown()).Where(s => s != null).ToList();
                if (shown.Count == 0) continue;
                sb.Append('[').Append(root.name).AppendLine("]");
                foreach (string s in shown) sb.Append("  ").AppendLine(s);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The typed loop: tap NAME, press NAME, release NAME, wait SECONDS, show, quit; any other
        /// line goes to command, which says whether it knew it. The screen prints after each.
        /// </summary>
        public static void Run(TextReader input, Func<string[], bool> command)
        {
            output.Write(Screen());
            string line;
            while ((line = input.ReadLine()) != null)
            {
                string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0) continue;
                if (w[0] == "quit" || w[0] == "exit") break;
                try
                {
                    bool known = true;
                    string arg = w.Length > 1 ? w[1] : "";
                    switch (w[0])
                    {
                        case "tap": known = Tap(arg); break;
                        case "press": known = Press(arg); break;
                        case "release": known = Release(arg); break;
                        case "wait": RealTime(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                        case "show": break;
                        default: known = command != null && command(w); break;
                    }
                    if (!known) output.WriteLine("nothing called that: " + line);
                    RealTime(0.2f);
                }
                catch (Exception e) { output.WriteLine("error: " + e); }
                output.WriteLine("----");
                output.Write(Screen());
            }
        }

        /// <summary>Frames at their pace for the given seconds of wall time.</summary>
        static void RealTime(float seconds)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            do { Frame(); System.Threading.Thread.Sleep((int)(FrameTime * 1000)); } while (DateTime.UtcNow < end);
        }

        internal static bool IsWidget(Type t)
        {
            string asm = t.Assembly.GetName().Name;
            return !t.IsAbstract && typeof(Component).IsAssignableFrom(t) && t != typeof(Transform) && (asm == "UnityEngine" || asm == "NGUI");
        }

        internal static Type TypeNamed(string name)
        {
            Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null)
                ?? AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetReferencedAssemblies()).Select(n => Assembly.Load(n).GetType(name)).FirstOrDefault(x => x != null);
            if (t == null) throw new TypeLoadException("No script class " + name);
            return t;
        }

        /// <summary>
        /// The lines of a data file in the Resources folder: the first column ends at a tab or two
        /// spaces (so a name may hold a space), the others are split on blanks; # starts a comment.
        /// </summary>
        internal static IEnumerable<string[]> DataLines(string file)
        {
            string path = Path.Combine(Resources.root, file);
            if (!File.Exists(path)) return Enumerable.Empty<string[]>();
            return File.ReadAllLines(path).Select(l => System.Text.RegularExpressions.Regex.Split(l.Split('#')[0].Trim(), @"\t|  +", System.Text.RegularExpressions.RegexOptions.None))
                .Select(c => new[] { c[0] }.Concat(string.Join(" ", c.Skip(1)).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)).ToArray())
                .Where(p => p.Length > 1).ToList();
        }

        /// <summary>Calls a script's method by name, as Unity's messages do; false when it has none.</summary>
        internal static bool Call(MonoBehaviour b, string name, object value, bool hasArg)
        {
            MethodInfo m = Find(b.GetType(), name, value, hasArg);
            if (m == null) return false;
            object r;
            try { r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { Arg(value, m) }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            var routine = r as IEnumerator;
            if (routine != null && b.gameObject.activeInHierarchy) b.StartCoroutine(routine);
            return true;
        }

        /// <summary>The method of that name whose one parameter fits the value, else the one with none.</summary>
        internal static MethodInfo Find(Type type, string name, object value, bool hasArg)
        {
            var all = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                all.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
            Func<MethodInfo, Type> p1 = m => m.GetParameters().Length == 1 ? m.GetParameters()[0].ParameterType : null;
            if (hasArg && value != null)
            {
                MethodInfo fit = all.FirstOrDefault(m => p1(m) != null && p1(m).IsInstanceOfType(value))
                    ?? all.FirstOrDefault(m => p1(m) != null && value is string && (p1(m).IsPrimitive || p1(m).IsEnum));
                if (fit != null) return fit;
            }
            return all.FirstOrDefault(m => m.GetParameters().Length == 0)
                ?? (hasArg && value == null ? all.FirstOrDefault(m => p1(m) != null && !p1(m).IsValueType) : null);
        }

        internal static object Arg(object value, MethodInfo m)
        {
            Type p = m.GetParameters()[0].ParameterType;
            if (value == null || p.IsInstanceOfType(value)) return value;
            if (p.IsEnum) return Enum.Parse(p, value.ToString());
            return Convert.ChangeType(value, p, CultureInfo.InvariantCulture);
        }
    }
}
