// The start: does what Unity's player does for the game. It loads the scenes, runs frames with the keys typed line
// by line, clicks the UI buttons as the scenes wire them, and prints what a player could see after each step.
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.Load(args.Length > 0 ? Host.scenes.FindIndex(s => s.name == args[0]) : 0);
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            Step(line);
            Print();
        }
    }

    // "[N] [KEY ...] [mouse X Y]" runs N frames with those keys held and the mouse at that screen pixel;
    // "click NAME" clicks an active button and runs one frame.
    public static void Step(string line)
    {
        List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        if (words.Count == 2 && words[0] == "click")
        {
            Click(words[1]);
            words.Clear();
        }
        int mouse = words.IndexOf("mouse");
        if (mouse >= 0)
        {
            Input.mousePosition = new Vector3(int.Parse(words[mouse + 1]), int.Parse(words[mouse + 2]), 0);
            words.RemoveRange(mouse, 3);
        }
        int frames = words.Count > 0 && int.TryParse(words[0], out int count) ? count : 1;
        List<KeyCode> keys = words.Where(w => !int.TryParse(w, out _)).Select(Enum.Parse<KeyCode>).ToList();
        for (int i = 0; i < frames && !Host.quit; i++)
        {
            Host.Frame(keys);
        }
    }

    static void Click(string name)
    {
        SceneControll scene = UnityEngine.Object.FindObjectOfType<SceneControll>();
        if (!Host.objects.Any(g => g.name == name && g.activeInHierarchy))
        {
            Console.WriteLine($"No active button {name}");
        }
        else if (name == "Jugar")
        {
            scene.StartScene("Level");
        }
        else if (name == "Salir")
        {
            scene.Exit();
        }
    }

    static void Print()
    {
        Console.WriteLine($"== {Host.sceneName}, time {Host.time:F2}, era {(TimeCH.presente ? "present" : "past")}, timeScale {Time.timeScale}");
        foreach (GameObject gameObject in Host.objects.Where(g => g.activeInHierarchy))
        {
            Transform transform = gameObject.transform;
            string parent = transform.parent ? " child of " + transform.parent.name : "";
            IEnumerable<string> seen = transform.GetComponents<Component>().Select(Describe).Where(s => s != null);
            Console.WriteLine($"  {gameObject.name} at {transform.position}{parent}: {string.Join("; ", seen)}");
        }
    }

    static string Describe(Component component) => component switch
    {
        Transform t => t.rotation.w < 1 ? "turned " + t.rotation : null,
        SpriteRenderer s => s.enabled ? "sprite " + s.color : "sprite hidden",
        BoxCollider2D b => (b.isTrigger ? "trigger " : "box ") + (b.enabled ? "on" : "off"),
        Rigidbody2D r => $"{r.bodyType} body, velocity {r.velocity}",
        Animator a => "animator " + string.Join(", ", a.values.Select(v => $"{v.Key} {(v.Value is float f ? f.ToString("F2") : v.Value)}")),
        AudioSource a => a.timesPlayed > 0 ? $"sound played {a.timesPlayed} times" : null,
        Image i => "image " + i.color,
        Text t => $"text \"{t.text}\"",
        Tilemap t => "tiles " + string.Join(", ", t.cells.Select(c => $"{c.Key} {c.Value.name}")),
        RippleEffect r => "ripple at " + r.lastPosition,
        _ => null
    };
}
