// The start: makes the assets, registers the scenes, loads Menu, then runs the frame loop and
// turns typed commands into the input events a player's taps make.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// One frame at 60 per second, about 0.0167 s; every step uses it.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    /// <summary>
    /// The press, drag and release commands share this state: the object last pressed, its pointer
    /// data and whether a drag has begun.
    /// </summary>
    private static GameObject _pressed;
    private static PointerEventData _press;
    private static bool _dragging;

    public static void Main()
    {
        Start();
        string line;
        // Commands are read until input ends, and each one prints its own output.
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    public static void Start()
    {
        Assets.Create();
        // The assets exist before the scenes are registered and Menu is loaded; one step then runs
        // Menu's first frame.
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Host.Step(FrameTime);
    }

    /// <summary>
    /// Runs one command, then one frame; gives what the command prints.
    /// </summary>
    public static string Run(string line)
    {
        // Trim and RemoveEmptyEntries make "click  PauseButton" split into two words.
        string output = Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
        Host.Step(FrameTime);
        return output;
    }

    private static string Command(string[] words)
    {
        if (words.Length == 0)
        {
            return string.Empty;
        }
        if (words[0] == "wait")
        {
            // Seconds are rounded to whole frames, so wait 1 gives 60 steps and wait 0.5 gives 30,
            // plus the frame Run adds afterwards.
            for (int i = (int)Math.Round(Number(words[1]) / FrameTime); i > 0; i--)
            {
                Host.Step(FrameTime);
            }
            return string.Empty;
        }
        if (words[0] == "show")
        {
            return Show();
        }
        if (words[0] == "key")
        {
            // Key names are parsed as KeyCode names, case-sensitive; an unknown name throws.
            Input.PressKey(Enum.Parse<KeyCode>(words[1]));
            return string.Empty;
        }
        // GameObject.Find returns only active objects, so hidden panels are reported as missing.
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        if (target == null)
        {
            return string.Format("no active object {0}\n", words.Length > 1 ? words[1] : "");
        }
        switch (words[0])
        {
            case "click":
                // One event data object is used for down, up and click, in that order.
                PointerEventData click = Pointer(target, words, 2);
                Send<IPointerDownHandler>(target, h => h.OnPointerDown(click));
                Send<IPointerUpHandler>(target, h => h.OnPointerUp(click));
                Send<IPointerClickHandler>(target, h => h.OnPointerClick(click));
                return string.Empty;
            case "press":
                PointerEventData press = Pointer(target, words, 2);
                // The press is stored so a later drag can begin where it was pressed, and release
                // can tell whether a drag ran.
                _pressed = target;
                _press = press;
                _dragging = false;
                Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(press));
                Send<IPointerDownHandler>(target, h => h.OnPointerDown(press));
                return string.Empty;
            case "drag":
                PointerEventData drag = Pointer(target, words, 2);
                // A new drag begins the first time or when the dragged object changes; later drags
                // on the same object only send OnDrag.
                if (!_dragging || _pressed != target)
                {
                    // The drag begins where the pointer was pressed on this object, else at its place.
                    PointerEventData begin = _pressed == target ? _press : Pointer(target, words, 9);
                    _pressed = target;
                    _dragging = true;
                    Send<IBeginDragHandler>(target, h => h.OnBeginDrag(begin));
                }
                Send<IDragHandler>(target, h => h.OnDrag(drag));
                return string.Empty;
            case "release":
                PointerEventData release = Pointer(target, words, 2);
                Send<IPointerUpHandler>(target, h => h.OnPointerUp(release));
                Send<IPointerExitHandler>(target, h => h.OnPointerExit(release));
                // EndDrag is sent only if a drag began; afterwards the state is cleared for the
                // next press.
                if (_dragging)
                {
                    Send<IEndDragHandler>(target, h => h.OnEndDrag(release));
                }
                _pressed = null;
                _dragging = false;
                return string.Empty;
            case "slide":
                target.GetComponent<Slider>().value = Number(words[2]);
                return string.Empty;
            case "send":
                // The optional fourth word names the other object; without it, other stays null.
                GameObject other = words.Length > 3 ? GameObject.Find(words[3]) : null;
                if (words.Length > 3 && other == null)
                {
                    return string.Format("no active object {0}\n", words[3]);
                }
                SendPhysics(target, words[2], other);
                return string.Empty;
        }
        return string.Format("unknown command {0}\n", words[0]);
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A pointer at the screen point X Y of the command, or at the object's own place on the canvas.
    /// </summary>
    private static PointerEventData Pointer(GameObject target, string[] words, int at)
    {
        Vector3 p = target.transform.position;
        // "click PauseButton 100 200" gives (100, 200); without the two numbers, the object's
        // world x and y are used.
        Vector2 position = words.Length > at + 1 ? new Vector2(Number(words[at]), Number(words[at + 1])) : new Vector2(p.x, p.y);
        GameObject ui = GameObject.Find("UICamera");
        return new PointerEventData(null)
        {
            position = position,
            pressPosition = position,
            pressEventCamera = ui != null ? ui.GetComponent<Camera>() : null
        };
    }

    /// <summary>
    /// Sends an event to the handlers on the object, or on the nearest parent that has one.
    /// </summary>
    private static void Send<T>(GameObject target, Action<T> call)
    {
        // The walk stops at the first object that has any handler, so objects higher up never
        // receive the event.
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            T[] handlers = t.gameObject.GetComponents<T>();
            if (handlers.Length == 0)
            {
                continue;
            }
            foreach (T h in handlers)
            {
                call(h);
            }
            return;
        }
    }

    /// <summary>
    /// The physics engine's part. A particle or a body that reaches OTHER meets the shell around it
    /// first: an active child with a sphere collider, such as a raised shield.
    /// </summary>
    private static void SendPhysics(GameObject target, string message, GameObject other)
    {
        switch (message)
        {
            case "OnParticleCollision":
                // Particles and collisions meet other's shell, while a trigger gets other's own
                // collider without the shell check.
                target.SendMessage(message, Shell(other));
                break;
            case "OnTriggerEnter":
                target.SendMessage(message, other.GetComponent<Collider>());
                break;
            case "OnCollisionEnter":
                target.SendMessage(message, new Collision(Shell(other).GetComponent<Collider>()));
                break;
            default:
                target.SendMessage(message);
                break;
        }
    }

    private static GameObject Shell(GameObject other)
    {
        foreach (Transform child in other.transform)
        {
            // Children are checked in order; e.g. a Player with an active Shield gives the Shield,
            // and with the shield inactive gives the Player.
            if (child.gameObject.activeInHierarchy && child.GetComponent<SphereCollider>() != null)
            {
                return child.gameObject;
            }
        }
        return other;
    }

    /// <summary>
    /// The screen stand-in: the scene, then each active object that shows something.
    /// </summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        // The first line names the scene; each following line is "name: parts".
        text.AppendFormat("scene {0}\n", SceneManager.GetActiveScene().name);
        List<string> seen = new List<string>();
        foreach (GameObject root in Roots())
        {
            // Without includeInactive, inactive children are skipped as well.
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
            {
                string line = Shows(t.gameObject);
                if (line.Length > 0)
                {
                    text.AppendFormat("{0}:{1}\n", t.gameObject.name, line);
                }
            }
        }
        return text.ToString();
    }

    private static List<GameObject> Roots()
    {
        List<GameObject> roots = new List<GameObject>();
        // FindObjectsOfType skips inactive objects, so inactive roots such as the asset root are
        // left out.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.parent == null)
            {
                roots.Add(t.gameObject);
            }
        }
        return roots;
    }

    private static string F(float value)
    {
        // Two decimals in the invariant culture, so 0.5 prints as 0.50 in any locale.
        return value.ToString("F2", CultureInfo.InvariantCulture);
    }

    private static string V(Vector3 v)
    {
        // One decimal per axis, e.g. (0.0, 30.0, 0.0).
        return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", v.x, v.y, v.z);
    }

    private static string Shows(GameObject go)
    {
        StringBuilder s = new StringBuilder();
        // All parts of one object go on one line, in component order.
        foreach (Component c in go.GetComponents<Component>())
        {
            switch (c)
            {
                case Text t when t.enabled:
                    s.AppendFormat(" text \"{0}\"", t.text.Replace("\n", "\\n"));
                    break;
                // Images on button objects are skipped as backgrounds; bar fills and other images
                // print their fill amount.
                case Image i when i.enabled && go.GetComponent<Button>() == null:
                    s.AppendFormat(" fill {0}", F(i.fillAmount));
                    break;
                case Slider sl:
                    s.AppendFormat(" value {0}", F(sl.value));
                    break;
                case Button b:
                    s.Append(b.interactable ? " button" : " button not interactable");
                    break;
                case CanvasGroup g:
                    s.AppendFormat(" alpha {0}", F(g.alpha));
                    break;
                case AudioSource a when a.isPlaying:
                    s.AppendFormat(" playing {0} volume {1}", a.lastPlayed.name, F(a.volume));
                    break;
                case ParticleSystem p:
                    // The play count is printed only once it is above zero.
                    s.AppendFormat(p.plays > 0 ? " emitted {0} plays {1}" : " emitted {0}", p.emitted, p.plays);
                    break;
                // This case comes before the Renderer case because SpriteRenderer derives from
                // Renderer and the first matching case wins; sprites then also show their color.
                case SpriteRenderer sr when sr.enabled:
                    s.AppendFormat(" at {0} color {1}", V(go.transform.position), sr.color);
                    break;
                case Renderer r when r.enabled:
                    s.AppendFormat(" at {0}", V(go.transform.position));
                    break;
            }
        }
        return s.ToString();
    }
}
