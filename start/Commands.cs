/*
 * Runs one scripted input line by its first word; words it does not handle go to Players.Run.
 * Resolve finds a type by name in the Game assembly and its n-th live component, Member reads a
 * field, auto-property backing field or property, and FieldValue joins them. Click picks a method
 * of the resolved type and has Arguments turn the remaining words into typed parameters, which
 * Players also uses for commands from simulated players. Each completed command ends with one
 * engine frame step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// Delivers one line of input as a player's: a click calls the handler that the scene would wire,
    /// on the live object of that type (or a static); a key is held or let go; text is typed into a
    /// field; seconds pass. Nothing here plays the game: it only hands input on.
    /// </summary>
    public static class Commands
    {
        public const string Help = @"Commands, one a line:
  click Type[.n].Method args     call a handler on the live object of that type (n-th of them), or a static
  press Type[.n].Field           click the Button (or flip the Toggle) held there
  type Type[.n].Field text       type text into the input field held in that field
  key KEY down|up                hold or let go a key (Return, Escape, Tab, M, K, J, Z, LeftControl, Mouse0)
  mouse X Y                      move the mouse
  wait SECONDS                   let seconds pass, frame by frame
  join STEAMID NICK              another player joins the hosted lobby with that Steam ID and nick
  leave STEAMID                  that player's connection drops
  send STEAMID Method args       that player's machine sends a command to its object on the server
                                 (a line as its points x,y x,y ...; a drawing, its lines separated by |)
  lobby STEAMID NAME LANGUAGE [PLAYERS WORDLIST]  another Steam user opens a public lobby
  invite STEAMID                 another Steam user opens a private lobby and invites us; we accept in the overlay
  lobbies                        print Steam's lobby directory (type, owner, members, lobby data)
  texts                          print the texts (and toggles) on screen
  show Type[.n].Member[.Member]  print a value (a list one element after the other)
  hold STEAMID                   that player's machine is slow: its next object spawned sends nothing by itself
  shapes                         print the drawn lines and discs, by owner (localhost or the Steam ID of the player whose board it is)
  help, quit";

        public static void Run(string line)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank and # lines return before the frame step at the end, so they take no game
            // time.
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return;
            }
            switch (words[0])
            {
                case "click":
                    Click(words[1], words.Skip(2).ToArray());
                    break;
                case "press":
                    object pressed = FieldValue(words[1]);
                    // A Toggle is flipped rather than set, so two presses restore it; anything
                    // else is cast to Button and its onClick listeners run.
                    if (pressed is Toggle toggle) toggle.isOn = !toggle.isOn; else ((Button)pressed).onClick.Invoke();
                    break;
                case "type":
                    object field = FieldValue(words[1]);
                    // The regex drops the command, the spec and one space, keeping the rest
                    // verbatim: "type T.Field hello  world" gives "hello  world" with both spaces,
                    // which the split words would lose; no text gives an empty string.
                    string typed = System.Text.RegularExpressions.Regex.Match(line, @"^\s*type\s+\S+ ?(.*)$").Groups[1].Value; // as typed, spaces kept
                    if (field is TMP_InputField tmp) tmp.text = typed; else ((InputField)field).text = typed;
                    break;
                case "key":
                    // Key names match case-insensitively; with no third word the key goes down,
                    // and any third word but down lets it go.
                    Input.SetKey(Enum.Parse<KeyCode>(words[1], true), words.Length < 3 || words[2] == "down");
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                    break;
                case "wait":
                    EngineLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "texts":
                    foreach (string text in Texts())
                    {
                        Console.WriteLine(text);
                    }
                    break;
                case "show":
                    string[] path = words[1].Split('.');
                    // A numeric second part is the instance index, so the member chain starts
                    // after three parts: "T.1.a.b" reads a from the second live T, then b from
                    // that, while "T.a.b" starts from the first.
                    int skip = path.Length > 2 && int.TryParse(path[1], out _) ? 3 : 2;
                    // Each further part is looked up on the previous value's runtime type, not its
                    // declared one; a numeric part indexes a list.
                    object value = path.Skip(skip).Aggregate(FieldValue(string.Join('.', path.Take(skip))), (o, m) => Member(o.GetType(), o, m));
                    // Any enumerable but a string prints as its elements joined by commas.
                    Console.WriteLine($"{words[1]}: {(value is System.Collections.IEnumerable e && !(value is string) ? string.Join(", ", e.Cast<object>()) : value)}");
                    break;
                case "shapes":
                    foreach (Shapes.ShapeRenderer s in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<Shapes.ShapeRenderer>(true)))
                    {
                        // The address is that of the client connection owning the shape's
                        // NetworkIdentity, blank when there is none; a Polyline reports its point
                        // count, other shapes their position, colours as RGBA hex.
                        Console.WriteLine($"{s.GetComponentInParent<Mirror.NetworkIdentity>()?.connectionToClient?.address} {s.gameObject.name}: {(s is Shapes.Polyline p ? p.points.Count + " points" : "at " + s.transform.position)} #{ColorUtility.ToHtmlStringRGBA(s.Color)}");
                    }
                    break;
                case "help":
                    Console.WriteLine(Help);
                    break;
                default:
                    // Every other word, known or not, goes to Players.Run, which throws for
                    // unknown commands.
                    Players.Run(words);
                    break;
            }
            // Each line that gets here without throwing is followed by one EngineLoop.RunFrame
            // step of 0.02.
            EngineLoop.RunFrame(0.02f);
        }

        /// <summary>The texts on screen: every active text (and toggle: on/off) with its object's path.</summary>
        public static IEnumerable<string> Texts() =>
            UnityEngine.Object.FindObjectsOfType<TMP_Text>().Where(t => t.enabled && !string.IsNullOrEmpty(t.text)).Select(t => (Path(t.transform), t.text))
                .Concat(UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled && !string.IsNullOrEmpty(t.text)).Select(t => (Path(t.transform), t.text)))
                .Concat(UnityEngine.Object.FindObjectsOfType<Toggle>().Select(t => (Path(t.transform), t.isOn ? "on" : "off")))
                .Select(p => $"{p.Item1}: {p.Item2}");

        /// <summary>
        /// Recurses to the root first, giving paths such as Canvas/Panel/Label.
        /// </summary>
        static string Path(Transform t) => t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;

        /// <summary>Type[.n]: the n-th live object of that game type (0 when not given).</summary>
        static (Type type, object target, string member) Resolve(string spec)
        {
            string[] parts = spec.Split('.');
            // Only types in the assembly named Game are found, namespaced ones by their full name;
            // an unknown name throws.
            Type type = Type.GetType(parts[0] + ", Game") ?? throw new ArgumentException($"No type {parts[0]}");
            // The index is read only with three or more parts, so "T.2" is member "2" of the first
            // T, not the third T.
            int n = parts.Length > 2 && int.TryParse(parts[1], out int i) ? i : 0;
            // Non-component types have no live objects, leaving target null so only statics work.
            UnityEngine.Object[] live = typeof(UnityEngine.Component).IsAssignableFrom(type)
                ? UnityEngine.Object.FindObjectsOfType<UnityEngine.Component>().Where(type.IsInstanceOfType).ToArray()
                : new UnityEngine.Object[0];
            return (type, live.Length > n ? live[n] : null, parts[parts.Length - 1]);
        }

        static object FieldValue(string spec)
        {
            (Type type, object target, string member) = Resolve(spec);
            return Member(type, target, member);
        }

        static object Member(Type type, object target, string member)
        {
            if (int.TryParse(member, out int index))
            {
                return ((System.Collections.IList)target)[index];
            }
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            // Looked up in order: a field of that name, the backing field of an auto-property of
            // that name, then the property.
            FieldInfo f = type.GetField(member, all) ?? type.GetField($"<{member}>k__BackingField", all);
            return f?.GetValue(target) ?? type.GetProperty(member, all).GetValue(target);
        }

        public static object Click(string spec, string[] args)
        {
            (Type type, object target, string member) = Resolve(spec);
            // Candidates are methods of that name whose required parameters the words can fill;
            // the one using most words wins: with two words, a one-parameter method scores 1 and a
            // three-parameter one with two optional scores 2, so the latter runs.
            MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                .Where(m => m.Name == member && m.GetParameters().Count(p => !p.IsOptional) <= args.Length)
                .OrderByDescending(m => Math.Min(m.GetParameters().Length, args.Length)).FirstOrDefault()
                ?? throw new ArgumentException($"No method {spec} taking {args.Length} arguments");
            // Statics run with a null target; instance methods need a live object.
            if (!method.IsStatic && target == null)
            {
                throw new InvalidOperationException($"No live {type.Name}");
            }
            return method.Invoke(method.IsStatic ? null : target, Arguments(method.GetParameters(), args));
        }

        /// <summary>
        /// Words to the parameters' types; the last string parameter takes the rest of the line, and
        /// so does a line (its points `x,y x,y ...`) or a drawing (its lines separated by `|`).
        /// </summary>
        public static object[] Arguments(ParameterInfo[] parameters, string[] args)
        {
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                Type t = parameters[i].ParameterType;
                if (i >= args.Length && parameters[i].IsOptional)
                {
                    values[i] = parameters[i].DefaultValue;
                }
                else if (t == typeof(string))
                {
                    // Only a string in the last place joins all remaining words, so a nick may
                    // hold spaces; earlier strings take one word.
                    values[i] = i == parameters.Length - 1 ? string.Join(' ', args.Skip(i)) : args[i];
                }
                else if (t.IsEnum)
                {
                    values[i] = Enum.Parse(t, args[i], true);
                }
                else if (t == typeof(DrawModule.LineInformation))
                {
                    values[i] = Line(string.Join(' ', args.Skip(i)));
                }
                else if (t == typeof(List<DrawModule.LineInformation>))
                {
                    // The remaining words are joined and cut at '|': "1,2 3,4|5,6" gives a line of
                    // two points and one of one point.
                    values[i] = string.Join(' ', args.Skip(i)).Split('|').Select(Line).ToList();
                }
                else
                {
                    // Other types, such as int, float or bool, convert with invariant culture, so
                    // "0.5" reads the same everywhere.
                    values[i] = Convert.ChangeType(args[i], t, CultureInfo.InvariantCulture);
                }
            }
            return values;
        }

        static DrawModule.LineInformation Line(string points) => new DrawModule.LineInformation
        {
            Points = points.Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(',')).Select(xy => new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture))).ToArray(),
        };
    }
}
