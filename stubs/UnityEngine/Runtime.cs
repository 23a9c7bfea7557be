// Stand-in for Unity: time, input, logging and the built-in components that the scripts use (no renderer, no sound).
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>
        /// A fixed 0.02 seconds per frame scaled by timeScale, where Unity gives the measured time
        /// of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public enum KeyCode
    {
        Return, Space, E, G, P, R, LeftArrow, RightArrow, Mouse0
    }

    // The keys held this frame and last frame, as the host sets them; the one axis and button that the scripts read.
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        internal static void Hold(IEnumerable<KeyCode> keys)
        {
            last = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);

        /// <summary>
        /// The axis name is ignored and the value jumps straight between -1, 0 and 1 from the arrow
        /// keys, with none of Unity's smoothing.
        /// </summary>
        public static float GetAxis(string axisName) => (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);

        public static bool GetButton(string buttonName) => GetKey(KeyCode.Space);

        public static bool GetButtonDown(string buttonName) => GetKeyDown(KeyCode.Space);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0);

        public static bool GetMouseButtonUp(int button) => !held.Contains(KeyCode.Mouse0) && last.Contains(KeyCode.Mouse0);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    // Parameters are kept as values; there is no state machine.
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public bool GetBool(string name) => values.TryGetValue(name, out object value) && (bool)value;

        public void SetBool(string name, bool value) => values[name] = value;

        public void SetFloat(string name, float value) => values[name] = value;

        public void SetTrigger(string name) => values[name] = true;
    }

    // No sound device: it only counts the times it played.
    public class AudioSource : Behaviour
    {
        public int timesPlayed;

        public void Play() => timesPlayed++;
    }

    // An orthographic camera over a fixed screen whose centre is the camera's position.
    public class Camera : Behaviour
    {
        const float width = 640, height = 480;
        public float orthographicSize = 5;

        /// <summary>
        /// Any Camera found is returned, where Unity looks for an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float unit = 2 * orthographicSize / height;
            Vector3 eye = transform.position;
            return new Ray(new Vector3(eye.x + (pos.x - width / 2) * unit, eye.y + (pos.y - height / 2) * unit, eye.z), new Vector3(0, 0, 1));
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float viewHeight = 2 * orthographicSize;
            return new Vector3((position.x - eye.x) / (viewHeight * width / height) + 0.5f, (position.y - eye.y) / viewHeight + 0.5f, position.z - eye.z);
        }
    }
}
