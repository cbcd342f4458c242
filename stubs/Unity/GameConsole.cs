// Stand-in for Unity's screen and input: a text console over the scene (show, click, type, drag, key, wait, quit).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// One command a line. A path joins node names from a scene root with '/'; "name#k" is the k-th (0-based)
    /// sibling of that name, as <c>show</c> prints it. <c>type</c> takes the path up to the first space, then the text (a
    /// slider's number, a dropdown's option index); <c>drag</c> takes two paths.
    /// </summary>
    public static class GameConsole
    {
        internal static double waitUntil;

        // Runs queued standard-input lines between frames; a "wait" holds back the lines after it.
        internal static void Pump()
        {
            while (PlayerLoop.now >= waitUntil - 1e-6 && PlayerLoop.lines.TryDequeue(out var l))
            {
                if (l == null)
                {
                    Application.Quit();
                    return;
                }
                var w = l.Trim().Split(' ', 2);
                if (w[0] == "wait") waitUntil = PlayerLoop.now + Seconds(w.Length > 1 ? w[1] : "");
                else System.Console.Write(Execute(l));
            }
        }

        static float Seconds(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0;

        /// <summary>Runs one command and returns what it prints; "wait" runs the loop (paced) for that long.</summary>
        public static string Execute(string line)
        {
            var w = line.Trim().Split(' ', 2);
            var arg = w.Length > 1 ? w[1].Trim() : "";
            try
            {
                switch (w[0])
                {
                    case "": return "";
                    case "show": return Show(arg);
                    case "click": return Click(arg);
                    case "type": return Type(arg);
                    case "drag": return Drag(arg);
                    case "key":
                        if (!Enum.TryParse<KeyCode>(arg, true, out var k)) return "error: unknown key " + arg + "\n";
                        Input.held.Add(k);
                        return "";
                    case "wait":
                        PlayerLoop.RunFor(Seconds(arg));
                        return "";
                    case "quit":
                        Application.Quit();
                        return "";
                    default: return "error: unknown command " + w[0] + "\n";
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return "error: " + e.Message + "\n";
            }
        }

        static Transform Node(string path, out string error)
        {
            var t = path == "" ? null : PlayerLoop.Resolve(null, path, false);
            error = t is null ? "error: no node " + path + "\n" : !t.gameObject.activeInHierarchy ? "error: " + path + " is inactive\n" : null;
            return t;
        }

        static string Show(string path)
        {
            var sb = new StringBuilder();
            if (path == "")
                foreach (var r in PlayerLoop.roots.ToArray()) Print(r.transform, 0, sb);
            else if (Node(path, out var error) is Transform t && error == null) Print(t, 0, sb);
            else return error;
            return sb.ToString();
        }

        static void Print(Transform t, int depth, StringBuilder sb)
        {
            var g = t.gameObject;
            if (!g.activeInHierarchy) return;
            var sibs = t.parent is null ? PlayerLoop.roots : t.parent.children.Select(c => c.gameObject).ToList();
            var k = sibs.TakeWhile(s => s != g).Count(s => s.name == g.name);
            sb.Append(' ', depth * 2).Append(k > 0 ? g.name + "#" + k : g.name);
            if (g.Has<Text>() is Text x) sb.Append(" text=\"").Append((x.text ?? "").Replace("\n", "\\n")).Append('"');
            if (g.Has<Image>() is Image im && im.sprite != null) sb.Append(" image=").Append(im.sprite.name);
            if (g.Has<InputField>() is InputField f) sb.Append(" input=\"").Append(f.text).Append('"');
            if (g.Has<Toggle>() is Toggle o) sb.Append(o.isOn ? " toggle=on" : " toggle=off");
            if (g.Has<Slider>() is Slider sl) sb.Append(" slider=").Append(sl.value.ToString(CultureInfo.InvariantCulture));
            if (g.Has<Dropdown>() is Dropdown dd) sb.Append(" dropdown=").Append(dd.value).Append(" options=\"").Append(string.Join("|", dd.options.Select(i => i.text))).Append('"');
            if (g.Has<Button>() is Button b) sb.Append(b.Usable ? " button" : " button(disabled)");
            if (g.Has<EventTrigger>() is EventTrigger e && e.triggers.Any(i => i.eventID == EventTriggerType.PointerClick)) sb.Append(" clickable");
            sb.Append('\n');
            foreach (var c in t.children.ToArray()) Print(c, depth + 1, sb);
        }

        // The click goes to the nearest node up from the path that handles it, as a pointer click does.
        static string Click(string path)
        {
            var t = Node(path, out var error);
            if (error != null) return error;
            for (; t is not null; t = t.parent)
            {
                var g = t.gameObject;
                var b = g.Has<Button>();
                var o = g.Has<Toggle>();
                var e = g.Has<EventTrigger>();
                var ev = e != null && e.IsActiveAndEnabled() && e.triggers.Any(i => i.eventID == EventTriggerType.PointerClick);
                if (b == null && o == null && !ev) continue;
                Input.mousePosition = t.position;
                bool bu = b?.Usable == true, ou = o?.Usable == true;
                if (bu) b.onClick.Invoke();
                if (ou) o.isOn = !o.isOn;
                if (ev) e.Fire(EventTriggerType.PointerClick, new PointerEventData(EventSystem.current) { position = t.position });
                return bu || ou || ev ? "" : "error: " + path + " is not interactable\n";
            }
            return "error: nothing to click at " + path + "\n";
        }

        // Sets an input field's text, a slider's value or a dropdown's option, as the player's edit, drag or pick does.
        static string Type(string arg)
        {
            var w = arg.Split(' ', 2);
            var t = Node(w[0], out var error);
            if (error != null) return error;
            var text = w.Length > 1 ? w[1] : "";
            var g = t.gameObject;
            if (g.Has<InputField>() is InputField f && f.Usable)
            {
                f.text = text;
                f.onEndEdit.Invoke(f.text);
            }
            else if (g.Has<Slider>() is Slider s && s.Usable)
            {
                if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var v)) return "error: not a number: " + text + "\n";
                s.value = v;
            }
            else if (g.Has<Dropdown>() is Dropdown d && d.Usable)
            {
                if (!int.TryParse(text, out var i) || i < 0 || i >= d.options.Count) return "error: no option " + text + " at " + w[0] + "\n";
                d.value = i;
            }
            else return "error: no input field, slider or dropdown at " + w[0] + "\n";
            return "";
        }

        // A pointer's drag: it enters the first node and drags it, leaves it for the second, drags on and ends the drag
        // there. Each event goes to the nearest node up from the path that handles it.
        static string Drag(string arg)
        {
            var w = arg.Split(' ', 2);
            var from = Node(w[0], out var error);
            if (error != null) return error;
            if (w.Length < 2) return "error: drag needs two paths\n";
            var to = Node(w[1].Trim(), out error);
            if (error != null) return error;
            if (Handler(from, EventTriggerType.Drag) == null) return "error: nothing to drag at " + w[0] + "\n";
            void Fire(Transform at, Transform t, EventTriggerType type)
            {
                Input.mousePosition = at.position;
                Handler(t, type)?.Fire(type, new PointerEventData(EventSystem.current) { position = at.position });
            }
            Fire(from, from, EventTriggerType.PointerEnter);
            Fire(from, from, EventTriggerType.Drag);
            Fire(to, from, EventTriggerType.PointerExit);
            Fire(to, to, EventTriggerType.PointerEnter);
            Fire(to, from, EventTriggerType.Drag);
            Fire(to, from, EventTriggerType.EndDrag);
            return "";
        }

        static EventTrigger Handler(Transform t, EventTriggerType type)
        {
            for (; t is not null; t = t.parent)
                if (t.gameObject.Has<EventTrigger>() is EventTrigger e && e.IsActiveAndEnabled() && e.triggers.Any(i => i.eventID == type)) return e;
            return null;
        }

        static bool IsActiveAndEnabled(this Behaviour b) => b.enabled && b.gameObject.activeInHierarchy;
    }
}
