// Stand-in for the game engine's player loop: the host (a test or the example) runs frames, gives
// input and reads what the scripts drew. Scripts' errors are logged and the frame goes on, as the
// engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        internal static int frameCount;

        // What the host gives and reads.
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static readonly HashSet<int> MouseButtonsDown = new HashSet<int>();
        public static readonly List<Touch> Touches = new List<Touch>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static Vector3 Acceleration;
        public static readonly List<string> GuiLabels = new List<string>();
        public static readonly List<string> GuiTextures = new List<string>();
        public static readonly List<string> OpenedURLs = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static bool QuitCalled;

        /// <summary>Destroys every object (OnDestroy runs) and clears the engine's state.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) go.DestroyTree();
            objects.Clear();
            coroutines.Clear();
            KeysDown.Clear(); MouseButtonsDown.Clear(); Touches.Clear(); Axes.Clear();
            Acceleration = Vector3.zero;
            GuiLabels.Clear(); GuiTextures.Clear(); OpenedURLs.Clear(); Errors.Clear();
            QuitCalled = false;
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Application.Reset();
            QualitySettings.SetQualityLevel(5);
            Random.rng = new System.Random(1);
        }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float seconds = 0.02f)
        {
            frameCount++;
            Time.Advance(seconds);
            foreach (var mb in Live())
                if (!mb.started) { mb.started = true; Call(mb, "Start"); }
            // FixedUpdate runs exactly once per frame here, whatever the frame length. Unity runs
            // it on a fixed timestep, zero or more times per frame.
            Each("FixedUpdate");
            // Rigidbody motion here is only this step: position moves by velocity times deltaTime,
            // once per frame, after FixedUpdate.
            foreach (var go in objects.ToArray())
                if (go.activeInHierarchy && go.GetComponent<Rigidbody>() is Rigidbody rb)
                    go.transform.position += rb.velocity * Time.deltaTime;
            Each("Update");
            foreach (var co in coroutines.ToArray())
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (co.Ready()) co.Step();
                if (co.done) coroutines.Remove(co);
            }
            Each("LateUpdate");
            GuiLabels.Clear(); GuiTextures.Clear();
            // OnGUI is called once per frame here. Unity calls it at least twice per frame, for
            // layout and repaint, and again for each input event.
            Each("OnGUI");
            KeysDown.Clear(); MouseButtonsDown.Clear(); Touches.Clear();
        }

        public static void Frames(int count, float seconds = 0.02f)
        {
            for (int i = 0; i < count; i++) Frame(seconds);
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (var go in objects.ToArray())
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                    if (mb && mb.enabled && mb.awoken && go.activeInHierarchy) yield return mb;
        }

        static void Each(string method)
        {
            foreach (var mb in Live())
                if (mb.started) Call(mb, method);
        }

        /// <summary>Calls a script's method by name (any access, no parameter or one).</summary>
        internal static bool Call(Component target, string name, object value = null, bool message = false)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, name), out var found))
            {
                var list = new List<MethodInfo>();
                for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[(type, name)] = found = list.ToArray();
            }
            var method = (message ? found.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value))) : null)
                         ?? found.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (method == null) return false;
            try
            {
                var result = method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
                if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        int steppedAt = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready()
        {
            if (steppedAt == Host.frameCount) return false;
            switch (routine.Current)
            {
                case WaitForSeconds w: return Time.time >= w.until;
                case WWW www: return www.isDone;
                case AsyncOperation op: return op.isDone;
                // Any other yielded value resumes on the next frame, including a Coroutine. Unity
                // instead waits until a yielded Coroutine has finished.
                default: return true;
            }
        }

        internal void Step()
        {
            steppedAt = Host.frameCount;
            try
            {
                done = !routine.MoveNext();
                if (!done && routine.Current is WaitForSeconds w) w.until = Time.time + w.seconds;
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogError(e);
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
