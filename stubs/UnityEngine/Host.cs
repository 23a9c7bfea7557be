// Stand-in for Unity's player, the host side: it loads the registered scenes, runs frames, feeds keys,
// sends the messages and runs the coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        // In build order: a name and the method that makes the scene's objects.
        public static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string sceneName;
        public static double time;
        public static bool quit;
        internal static bool loading;
        internal static int pending = -1;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static int frame;
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int frame;
        }

        // Sets fields by name, the private serialized ones too, as a scene's deserializer would.
        public static T Set<T>(this T component, params object[] namesAndValues) where T : Component
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                component.GetType().GetField((string)namesAndValues[i], Members).SetValue(component, namesAndValues[i + 1]);
            }
            return component;
        }

        // The old scene's objects are destroyed first: each component gets OnDestroy.
        public static void Load(int index)
        {
            foreach (Component component in objects.SelectMany(g => g.components).ToList())
            {
                Send(component, "OnDestroy");
            }
            objects.Clear();
            routines.Clear();
            started.Clear();
            sceneName = scenes[index].name;
            time = 0;
            loading = true;
            scenes[index].build();
            loading = false;
            foreach (Component component in objects.SelectMany(g => g.components))
            {
                foreach (FieldInfo field in component.GetType().GetFields(Members).Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    if (field.GetValue(component) == null && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    {
                        field.SetValue(component, Activator.CreateInstance(field.FieldType));
                    }
                }
            }
            // Awake goes only to the components of objects active at load. An object inactive then
            // never gets Awake, even after SetActive(true), whereas Unity calls Awake on its first
            // activation.
            foreach (Component component in Live())
            {
                Send(component, "Awake");
            }
        }

        // One frame of 0.02 s with these keys held; a requested scene loads at its end.
        public static void Frame(IEnumerable<KeyCode> keys)
        {
            Input.Hold(keys);
            frame++;
            time += Time.deltaTime;
            foreach (Component component in Live())
            {
                if (component is Behaviour behaviour && behaviour.enabled && started.Add(component))
                {
                    Send(component, "Start");
                }
            }
            // FixedUpdate and the physics step run exactly once per frame. Unity runs them as many
            // times as fixed steps fit in the elapsed time, which can be zero or several.
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Physics2D.Step();
            }
            Broadcast("Update");
            foreach (Routine routine in routines.ToList())
            {
                if (!Alive(routine.owner) || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (routine.frame < frame && time >= routine.resumeAt - 1e-6 && !Step(routine))
                {
                    routines.Remove(routine);
                }
            }
            if (pending >= 0)
            {
                int index = pending;
                pending = -1;
                Load(index);
            }
        }

        // The components of the active objects, in creation order.
        internal static List<Component> Live() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();

        static bool Alive(Component component) => objects.Contains(component.gameObject) && component.gameObject.components.Contains(component);

        static void Broadcast(string message)
        {
            foreach (Component component in Live())
            {
                Send(component, message);
            }
        }

        internal static void Send(GameObject gameObject, string message, object argument)
        {
            foreach (Component component in gameObject.components.ToList())
            {
                Send(component, message, argument);
            }
        }

        // Awake and OnDestroy go to any component; other messages only to enabled behaviours on active objects.
        internal static void Send(Component component, string message, params object[] arguments)
        {
            MethodInfo method = component.GetType().GetMethod(message, Members);
            if (method == null || !Alive(component) || message != "Awake" && message != "OnDestroy" && (!component.gameObject.activeInHierarchy || component is Behaviour { enabled: false }))
            {
                return;
            }
            try
            {
                method.Invoke(component, arguments);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
            }
        }

        static void Log(Exception e) => Console.WriteLine($"{e.GetType().Name}: {e.Message}\n{e.StackTrace}");

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Step(routine))
            {
                routines.Add(routine);
            }
        }

        // Runs the routine up to its next yield; false once it has ended.
        static bool Step(Routine routine)
        {
            routine.frame = frame;
            try
            {
                if (!routine.body.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Log(e);
                return false;
            }
            routine.resumeAt = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }
    }
}
