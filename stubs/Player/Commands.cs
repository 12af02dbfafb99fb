// The start's typed commands, in place of touches and the screen (see README): show, call, set,
// wait, quit. The tests use the same code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Commands
    {
        /// <summary>Runs one command line and returns what it prints.</summary>
        public static string Run(string line)
        {
            var parts = Split(line.Trim());
            if (parts.Count == 0) return "";
            try
            {
                switch (parts[0])
                {
                    case "show": return Show();
                    case "call": return Call(parts[1], parts.Skip(2).ToArray());
                    case "set": return Set(parts[1], string.Join(" ", parts.Skip(2)));
                    case "wait":
                        // The time given, then until the requests begun meanwhile have come back.
                        if (parts.Count > 1) Engine.Run(float.Parse(parts[1], CultureInfo.InvariantCulture));
                        Engine.RunUntilIdle(10);
                        return "";
                    case "quit": Application.Quit(); return "";
                    default: return "unknown command: " + parts[0] + " (show, call Type.Method [args], set Type.field value, wait [seconds], quit)";
                }
            }
            catch (Exception e) when (!(e is OutOfMemoryException))
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                return "error: " + e.Message;
            }
        }

        static List<string> Split(string line)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            bool quoted = false, any = false;
            foreach (var c in line)
            {
                if (c == '"') { quoted = !quoted; any = true; }
                else if (c == ' ' && !quoted) { if (any) parts.Add(current.ToString()); current.Clear(); any = false; }
                else { current.Append(c); any = true; }
            }
            if (any) parts.Add(current.ToString());
            return parts;
        }

        public static string Show()
        {
            var sb = new StringBuilder();
            var sc = ScreenController.Instance;
            var screens = sc.screensLayer.Cast<Transform>().Where(t => t.gameObject.activeInHierarchy).Select(t => t.name).ToList();
            sb.AppendLine("screen: " + string.Join(" > ", screens));
            sb.AppendLine("popups: " + string.Join(" > ", sc.popupStack.Reverse().Select(p => p.name)));
            if (sc.loader.activeSelf) sb.AppendLine("loader: shown");
            foreach (var root in GameObject.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null))
                Describe(root.transform, root.name, sb);
            var toasts = FirstScene.Toasts.ToList();
            FirstScene.Toasts.Clear();
            foreach (var t in toasts) sb.AppendLine("toast " + t);
            foreach (var sound in AudioSource.Heard) sb.AppendLine("sound " + sound);
            AudioSource.Heard.Clear();
            return sb.ToString().TrimEnd();
        }

        static void Describe(Transform t, string path, StringBuilder sb)
        {
            foreach (var c in t.GetComponents<Component>())
            {
                switch (c)
                {
                    case InputField f: sb.AppendLine($"{path}: InputField \"{f.text}\""); break;
                    case Text x when t.GetComponentInParent<InputField>() == null: sb.AppendLine($"{path}: \"{x.text}\""); break;
                    case Toggle g: sb.AppendLine($"{path}: Toggle {(g.isOn ? "on" : "off")}{(g.interactable ? "" : " (disabled)")}"); break;
                    case Button b: sb.AppendLine($"{path}: Button{(b.interactable ? "" : " (disabled)")}"); break;
                    case ChartAndGraph.BarChart bar when bar.DataSource.TotalCategories > 0: sb.AppendLine($"{path}: BarChart {bar.DataSource}"); break;
                    case ChartAndGraph.GraphChartBase graph when graph.DataSource.ToString() != "": sb.AppendLine($"{path}: GraphChart {graph.DataSource}"); break;
                }
            }
            foreach (Transform child in t)
                if (child.gameObject.activeInHierarchy) Describe(child, path + "/" + child.name, sb);
        }

        /// <summary>The active components of the named type (or its base types), in hierarchy order.</summary>
        static List<Component> Find(string typeName)
        {
            var list = new List<Component>();
            foreach (var root in GameObject.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null).ToList())
                Collect(root.transform, typeName, list);
            return list;
        }

        static void Collect(Transform t, string typeName, List<Component> list)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (var c in t.GetComponents<Component>())
                for (var type = c.GetType(); type != null; type = type.BaseType)
                    if (type.Name == typeName) { list.Add(c); break; }
            foreach (Transform child in t) Collect(child, typeName, list);
        }

        /// <summary>"Type.member" or "Type[i].member": the i-th active one, else the topmost (last drawn).</summary>
        static (Component target, string member) Target(string spec)
        {
            var dot = spec.LastIndexOf('.');
            if (dot < 0) throw new ArgumentException("expected Type.member");
            var typePart = spec.Substring(0, dot);
            int index = -1;
            var bracket = typePart.IndexOf('[');
            if (bracket >= 0)
            {
                index = int.Parse(typePart.Substring(bracket + 1).TrimEnd(']'));
                typePart = typePart.Substring(0, bracket);
            }
            var found = Find(typePart);
            if (found.Count == 0) throw new ArgumentException("no active " + typePart);
            if (index >= found.Count) throw new ArgumentException(typePart + " has " + found.Count + " active");
            return (index >= 0 ? found[index] : found[found.Count - 1], spec.Substring(dot + 1));
        }

        static string Call(string spec, string[] args)
        {
            var (target, name) = Target(spec);
            var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            if (method == null) throw new ArgumentException(target.GetType().Name + " has no public " + name + " taking " + args.Length + " arguments");
            var values = method.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
            var result = method.Invoke(target, values);
            if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
            Engine.RunFrame();
            return "";
        }

        static object Parse(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s, true);
            if (t == typeof(bool)) return bool.Parse(s);
            // An object (a chart's event data): its constructor's arguments joined by commas.
            var parts = s.Split(',');
            var make = typeof(IConvertible).IsAssignableFrom(t) ? null : t.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == parts.Length);
            if (make != null) return make.Invoke(make.GetParameters().Select((p, i) => Parse(parts[i], p.ParameterType)).ToArray());
            return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        static string Set(string spec, string value)
        {
            var (target, name) = Target(spec);
            var type = target.GetType();
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
            var held = field != null ? field.GetValue(target) : type.GetProperty(name)?.GetValue(target);
            switch (held)
            {
                case InputField f: f.text = value; f.onEndEdit.Invoke(f.text); break;
                case Toggle g: g.isOn = bool.Parse(value); break;
                case Slider s: s.value = float.Parse(value, CultureInfo.InvariantCulture); break;
                case Dropdown d:
                    var i = d.options.FindIndex(o => o.text == value);
                    d.value = i >= 0 ? i : int.Parse(value);
                    break;
                default: throw new ArgumentException(spec + " holds no InputField, Toggle, Slider or Dropdown");
            }
            Engine.RunFrame();
            return "";
        }
    }
}
