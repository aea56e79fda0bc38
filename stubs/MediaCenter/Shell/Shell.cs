// Stand-in of the Windows Media Center host for running tubeCore here: the host's console. It
// prints the pages the add-in shows with what can be invoked on them (found by reflection) and
// carries out typed commands on the application thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.UI;
using UIApplication = Microsoft.MediaCenter.UI.Application;

namespace MediaCenterShell
{
    internal class Shell
    {
        public const string Help = "commands: <n> invoke item n | choose <n> <option-number> | type <n> <text> | get <path> | set <path> [text] | dialog <button> | back | show | call <method> [args] (an argument n takes item n where the method wants an object) | help | quit";

        private readonly AddInHost _host;
        private readonly object _lock = new object();
        private List<KeyValuePair<string, object>> _items = new List<KeyValuePair<string, object>>();
        private readonly List<Action> _unsubscribe = new List<Action>();
        private PageSession _session;
        private string _source;
        private IDictionary<string, object> _properties;

        public Shell(AddInHost host)
        {
            _host = host;
            host.PageShown += OnPageShown;
            host.Notice += text => Console.WriteLine("* " + text);
        }

        /// <summary>
        /// Runs the action on the application thread and waits until that thread has nothing left
        /// to do or a dialog waits for an answer.
        /// </summary>
        public void Run(Action action)
        {
            UIApplication.DeferredInvoke(args =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: {0}", e is TargetInvocationException ? e.InnerException : e);
                }
            });
            WaitForIdle();
        }

        /// <summary>
        /// Carries out one typed line; false to quit.
        /// </summary>
        public bool Execute(string line)
        {
            var parts = line.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return true;
            }

            var command = parts[0].ToLowerInvariant();
            var rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            int number;

            switch (command)
            {
                case "quit":
                    return false;

                case "help":
                    Console.WriteLine(Help);
                    break;

                case "show":
                    Run(ShowPage);
                    break;

                case "back":
                    var session = _session as HistoryOrientedPageSession;
                    if (session == null)
                    {
                        Console.WriteLine("no page session with a history");
                    }
                    else
                    {
                        Run(session.BackPage);
                    }

                    break;

                case "dialog":
                    if (!_host.MediaCenterEnvironment.AnswerDialog(rest))
                    {
                        Console.WriteLine("no open dialog has the button '{0}'", rest);
                    }

                    WaitForIdle();
                    break;

                case "choose":
                    var choiceArgs = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    int option = -1;
                    var choice = choiceArgs.Length == 2 && int.TryParse(choiceArgs[1], out option) ? Item(choiceArgs[0]) as Choice : null;
                    if (choice == null || choice.Options == null || option < 0 || option >= choice.Options.Count)
                    {
                        Console.WriteLine("usage: choose <n> <option-number>, n being a choice and the option one of its numbers");
                    }
                    else
                    {
                        Run(() => choice.Chosen = choice.Options[option]);
                    }

                    break;

                case "type":
                    var textArgs = rest.Split(new[] { ' ' }, 2);
                    var text = Item(textArgs[0]) as EditableText;
                    if (text == null)
                    {
                        Console.WriteLine("usage: type <n> <text>, n being a text");
                    }
                    else
                    {
                        Run(() =>
                        {
                            text.Value = textArgs.Length > 1 ? textArgs[1] : string.Empty;
                            text.Submit();
                        });
                    }

                    break;

                case "get":
                case "set":
                    // A path from a page property, as the page's markup binds it: Application.CreditCardInfo.CardNumber
                    var setArgs = rest.Split(new[] { ' ' }, 2);
                    var path = setArgs[0].Split('.');
                    Run(() => GetOrSet(path, command == "set" ? (setArgs.Length > 1 ? setArgs[1] : string.Empty) : null));
                    break;

                case "call":
                    var callArgs = Tokens(rest);
                    if (callArgs.Count == 0)
                    {
                        Console.WriteLine("usage: call <method> [args]");
                    }
                    else
                    {
                        Run(() => Call(callArgs[0], callArgs.Skip(1).ToArray()));
                    }

                    break;

                default:
                    if (!int.TryParse(command, out number))
                    {
                        Console.WriteLine("unknown command. " + Help);
                        break;
                    }

                    var item = Item(command);
                    if (item is ICommand)
                    {
                        Run(((ICommand)item).Invoke);
                    }
                    else if (item != null)
                    {
                        Console.WriteLine(Describe(item));
                    }
                    else
                    {
                        Console.WriteLine("no item {0}", number);
                    }

                    break;
            }

            return true;
        }

        private void WaitForIdle()
        {
            UIApplication.WaitForIdle(() => _host.MediaCenterEnvironment.HasOpenDialog);
        }

        private object Item(string text)
        {
            int number;
            lock (_lock)
            {
                return int.TryParse(text, out number) && number >= 1 && number <= _items.Count ? _items[number - 1].Value : null;
            }
        }

        private void OnPageShown(PageSession session, string source, IDictionary<string, object> properties)
        {
            lock (_lock)
            {
                _session = session;
                _source = source;
                _properties = properties;
            }

            ShowPage();
        }

        /// <summary>
        /// Prints the current page: its name, its properties, and the numbered commands, choices
        /// and texts reachable from them; then follows their changes until the next page.
        /// </summary>
        private void ShowPage()
        {
            string source;
            IDictionary<string, object> properties;
            lock (_lock)
            {
                source = _source;
                properties = _properties ?? new Dictionary<string, object>();
                foreach (var unsubscribe in _unsubscribe)
                {
                    unsubscribe();
                }

                _unsubscribe.Clear();
            }

            if (source == null)
            {
                Console.WriteLine("no page shown yet");
                return;
            }

            var output = new StringBuilder();
            output.AppendLine(string.Format("page {0} ({1})", source.Substring(source.LastIndexOf('/') + 1), source));
            foreach (var property in properties)
            {
                output.AppendLine(string.Format("  {0} = {1}", property.Key, Format(property.Value)));
                Follow(property.Value as IPropertyObject, property.Key);
            }

            var items = new List<KeyValuePair<string, object>>();
            var seen = new HashSet<object>(new ReferenceComparer());
            foreach (var property in properties)
            {
                Walk(property.Value, property.Key, 0, false, items, seen, output);
            }

            for (var i = 0; i < items.Count; i++)
            {
                output.AppendLine(string.Format("  [{0}] {1}: {2}", i + 1, items[i].Key, Describe(items[i].Value)));
            }

            var played = _host.MediaCenterEnvironment.Played;
            lock (played)
            {
                if (played.Count > 0)
                {
                    var transport = _host.MediaCenterEnvironment.MediaExperience.Transport;
                    output.AppendLine(string.Format("  media: {0} ({1}, {2})", played[played.Count - 1].Media, transport.PlayState, transport.Position));
                }
            }

            lock (_lock)
            {
                _items = items;
            }

            Console.Write(output.ToString());
        }

        /// <summary>
        /// Collects the commands, choices and texts in the value, in the lists it holds and in its
        /// properties of those kinds, a few levels deep. A list inside a list item is not opened.
        /// </summary>
        private void Walk(object value, string label, int depth, bool inList, List<KeyValuePair<string, object>> items, HashSet<object> seen, StringBuilder output)
        {
            if (value == null || value is string || !seen.Add(value))
            {
                return;
            }

            if (value is ICommand || value is Choice || value is EditableText)
            {
                items.Add(new KeyValuePair<string, object>(label, value));
                if (!(value is ICommand))
                {
                    return;
                }
            }

            var list = value as IList;
            if (list != null)
            {
                if (inList || value is Array)
                {
                    return;
                }

                var elements = list.Cast<object>().ToList();
                output.AppendLine(string.Format("  {0}: {1} items", label, elements.Count));
                if (depth > 0)
                {
                    Follow(value as IPropertyObject, label);
                }

                for (var i = 0; i < elements.Count; i++)
                {
                    Walk(elements[i], string.Format("{0}[{1}]", label, i), depth + 1, true, items, seen, output);
                }

                return;
            }

            if (depth >= 3 || !(value is ModelItem))
            {
                return;
            }

            foreach (var property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var type = property.PropertyType;
                var wanted = typeof(ICommand).IsAssignableFrom(type) || typeof(Choice).IsAssignableFrom(type) || typeof(EditableText).IsAssignableFrom(type)
                             || (typeof(IList).IsAssignableFrom(type) && !type.IsArray);
                if (!wanted || !property.CanRead || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }

                object propertyValue;
                try
                {
                    propertyValue = property.GetValue(value, null);
                }
                catch (Exception)
                {
                    continue;
                }

                Walk(propertyValue, label + "." + property.Name, depth + 1, inList, items, seen, output);
            }
        }

        /// <summary>
        /// Prints the changes the object announces, until the next page is printed.
        /// </summary>
        private void Follow(IPropertyObject target, string label)
        {
            if (target == null)
            {
                return;
            }

            PropertyChangedEventHandler handler = (sender, property) =>
                Console.WriteLine("  {0}.{1} = {2}", label, property, Format(Read(sender, property)));
            target.PropertyChanged += handler;
            lock (_lock)
            {
                _unsubscribe.Add(() => target.PropertyChanged -= handler);
            }
        }

        private void Call(string name, string[] args)
        {
            IDictionary<string, object> properties;
            lock (_lock)
            {
                properties = _properties ?? new Dictionary<string, object>();
            }

            foreach (var target in properties.Values.Where(v => v != null))
            {
                var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase) && m.GetParameters().Length == args.Length);
                if (method == null)
                {
                    continue;
                }

                var parameters = method.GetParameters();
                var values = new object[args.Length];
                for (var i = 0; i < args.Length; i++)
                {
                    var item = parameters[i].ParameterType == typeof(string) ? null : Item(args[i]);
                    values[i] = parameters[i].ParameterType.IsInstanceOfType(item) ? item : Convert.ChangeType(args[i], parameters[i].ParameterType);
                }

                var result = method.Invoke(target, values);
                Console.WriteLine(method.ReturnType == typeof(void) ? "called {0}.{1}" : "called {0}.{1}: {2}", target.GetType().Name, method.Name, Format(result));
                return;
            }

            Console.WriteLine("no object on this page has a method {0} taking {1} arguments", name, args.Length);
        }

        private void GetOrSet(string[] path, string value)
        {
            object target;
            lock (_lock)
            {
                target = _properties != null && _properties.ContainsKey(path[0]) ? _properties[path[0]] : null;
            }

            for (var i = 1; i < path.Length - 1 && target != null; i++)
            {
                var info = target.GetType().GetProperty(path[i]);
                target = info == null ? null : info.GetValue(target, null);
            }

            var property = target == null || path.Length < 2 ? null : target.GetType().GetProperty(path[path.Length - 1]);
            if (property == null)
            {
                Console.WriteLine("usage: get <path> | set <path> [text], the path leading from a page property to a property");
                return;
            }

            if (value != null)
            {
                property.SetValue(target, Convert.ChangeType(value, property.PropertyType), null);
            }

            Console.WriteLine("{0} = {1}", string.Join(".", path), Format(property.GetValue(target, null)));
        }

        private static object Read(object target, string property)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetProperty(property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (info != null && info.GetIndexParameters().Length == 0)
                {
                    try
                    {
                        return info.GetValue(target, null);
                    }
                    catch (Exception e)
                    {
                        return "(" + e.GetType().Name + ")";
                    }
                }
            }

            return "(changed)";
        }

        private static string Describe(object item)
        {
            var choice = item as Choice;
            if (choice != null)
            {
                var options = choice.Options == null ? new List<object>() : choice.Options.Cast<object>().ToList();
                return string.Format("choice {0} of {1}", Format(choice.Chosen), string.Join(" ", options.Select((o, i) => string.Format("({0}) {1}", i, Format(o)))));
            }

            var text = item as EditableText;
            if (text != null)
            {
                return "text " + Format(text.Value);
            }

            return "command " + Format(Read(item, "Description")) + Details(item);
        }

        /// <summary>
        /// The texts, numbers and flags that a kind of command adds to Command (a tile's metadata,
        /// a queue row's progress and status), those that have a value: " (Name value, ...)".
        /// </summary>
        private static string Details(object item)
        {
            var details = item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.DeclaringType != typeof(Command) && typeof(Command).IsAssignableFrom(p.DeclaringType) && p.GetIndexParameters().Length == 0
                            && (p.PropertyType == typeof(string) || p.PropertyType.IsPrimitive))
                .Select(p => new { p.Name, Value = Read(item, p.Name) })
                .Where(p => p.Value != null && !string.Empty.Equals(p.Value))
                .Select(p => p.Name + " " + Format(p.Value))
                .ToList();
            return details.Count == 0 ? string.Empty : " (" + string.Join(", ", details) + ")";
        }

        private static string Format(object value)
        {
            if (value == null)
            {
                return "null";
            }

            if (value is string)
            {
                return "\"" + value + "\"";
            }

            var collection = value as ICollection;
            if (collection != null && !(value is Array))
            {
                return string.Format("{0} ({1} items)", value.GetType().FullName, collection.Count);
            }

            if (value is ModelItem)
            {
                var description = Read(value, "Description") as string;
                return description == null ? value.GetType().FullName : value.GetType().FullName + " \"" + description + "\"";
            }

            return value.ToString();
        }

        private static List<string> Tokens(string text)
        {
            var tokens = new List<string>();
            var current = new StringBuilder();
            var quoted = false;
            var any = false;
            foreach (var c in text)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    any = true;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (any)
                    {
                        tokens.Add(current.ToString());
                    }

                    current.Clear();
                    any = false;
                }
                else
                {
                    current.Append(c);
                    any = true;
                }
            }

            if (any)
            {
                tokens.Add(current.ToString());
            }

            return tokens;
        }

        private class ReferenceComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
