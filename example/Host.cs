/*
 * Drives the app from text commands. Start builds the scene and runs one frame. Each Run parses a
 * line, acts on it, then advances the engine in fixed 1/60 s frames. click calls a parameterless
 * public method found by name on an active object, and starts the result as a coroutine if it is
 * an enumerator. down, move and up send pointer and drag events to the D-pad panel, sharing the
 * last finger position in a static field. Exceptions from a command are logged, and the frames
 * still run.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: starts the scene, runs frames and passes typed commands to the scripts.
/// </summary>
public static class Host
{
    /// <summary>
    /// One frame at 60 frames a second; wait turns its seconds into a count of frames of this
    /// length.
    /// </summary>
    const float frame = 1f / 60f;
    /// <summary>
    /// Last touch position, shared by the pointer commands: up reuses it, and Touch updates it
    /// after it has worked out the delta.
    /// </summary>
    static Vector2 finger;

    public static void Start()
    {
        AppScene.Build();
        // A first frame so that active behaviours get Start before any command.
        Engine.Frame(frame);
    }

    /// <summary>
    /// Runs one command and at least one frame after it; false once the app has quit.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = frame;
        try
        {
            // A blank line gives null here, which falls to the default case.
            switch (words.FirstOrDefault())
            {
                case "click":
                    // A missing argument throws IndexOutOfRangeException, which the catch below
                    // logs.
                    Click(words[1], words[2]);
                    break;
                case "down":
                    // finger is set before Touch runs, so the down and begin-drag events carry a
                    // zero delta.
                    finger = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                    Touch<IPointerDownHandler>(h => h.OnPointerDown, finger);
                    Touch<IBeginDragHandler>(h => h.OnBeginDrag, finger);
                    break;
                case "move":
                    Touch<IDragHandler>(h => h.OnDrag, new Vector2(float.Parse(words[1]), float.Parse(words[2])));
                    break;
                case "up":
                    Touch<IEndDragHandler>(h => h.OnEndDrag, finger);
                    Touch<IPointerUpHandler>(h => h.OnPointerUp, finger);
                    break;
                case "key":
                    // Scripts see the key during the frames below; the engine clears it at the end
                    // of the first one.
                    Engine.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "wait":
                    // wait 0.5 runs 30 frames; a wait under half a frame rounds to 0 but still
                    // runs one.
                    seconds = float.Parse(words[1]);
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e)
        {
            // Methods called through reflection wrap a script's exception in
            // TargetInvocationException; logging the inner one shows the script's own error.
            Engine.Log(e is TargetInvocationException ? e.InnerException : e);
        }
        // Stops early once a script quits during a long wait.
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / frame)) && !Engine.quitting; i++)
        {
            Engine.Frame(frame);
        }
        if (Engine.quitting)
        {
            Engine.Shutdown();
        }
        return !Engine.quitting;
    }

    // A button's OnClick: the public method on a component of the active object.
    static void Click(string name, string method)
    {
        GameObject target = GameObject.Find(name);
        // Takes the first component, in the order they were added, whose class has a public
        // parameterless method of that name.
        Component component = target?.components.FirstOrDefault(c => c.GetType().GetMethod(method, Type.EmptyTypes) != null);
        if (component == null)
        {
            Console.WriteLine(target == null ? "no active object " + name : "no method " + method + " on " + name);
            return;
        }
        // A method returning IEnumerator is a coroutine, so it is started, which runs it to its
        // first yield now.
        if (component.GetType().GetMethod(method, Type.EmptyTypes).Invoke(component, null) is IEnumerator routine)
        {
            ((MonoBehaviour)component).StartCoroutine(routine);
        }
    }

    // A finger on the joystick panel; delta is the move since the last position.
    static void Touch<T>(Func<T, Action<PointerEventData>> handler, Vector2 position)
    {
        // After down at (90, 180), move 100 200 gives a delta of (10, 20).
        PointerEventData data = new PointerEventData { position = position, delta = new Vector2(position.x - finger.x, position.y - finger.y) };
        finger = position;
        // Only components on Panel_D_Pad itself get the event, not those on its children.
        foreach (T h in GameObject.Find("Panel_D_Pad").components.OfType<T>())
        {
            handler(h)(data);
        }
    }

    static void Show()
    {
        // One line per active object: world position, heading about y, and any text, image state
        // and animator bools that are true.
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            Vector3 p = o.transform.position;
            string line = $"{o.name} at ({p.x:F2}, {p.y:F2}, {p.z:F2}) heading {o.transform.rotation.eulerAngles.y:F0}";
            foreach (Component c in o.components)
            {
                if (c is Text t)
                {
                    line += $" text \"{t.text}\"";
                }
                if (c is Image image)
                {
                    line += image.enabled ? " image shown" : " image hidden";
                }
                if (c is Animator a)
                {
                    line += " animator [" + string.Join(", ", a.bools.Where(b => b.Value).Select(b => b.Key)) + "]";
                }
            }
            Console.WriteLine(line);
        }
        Console.WriteLine("timeScale " + Time.timeScale);
    }
}
