// Stand-in of Unity's Input System package (UnityEngine.InputSystem with its Utilities and
// OnScreen namespaces). It cannot be had here. The host's keyboard and gamepad controls are named
// as the package names them ("<Keyboard>/z", "<Gamepad>/buttonSouth"); when one changes, every
// action enabled at that moment whose effective binding path matches it fires.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button, PassThrough }

    public class InputControl
    {
        internal float value;

        internal InputControl(string path)
        {
            this.path = path;
            int slash = path.IndexOf('/');
            device = path.Substring(1, slash - 2);
            name = path.Substring(slash + 1);
        }

        public string path { get; }
        public string name { get; }
        internal string device { get; }

        internal bool Matches(string bindingPath) => string.Equals(bindingPath, path, StringComparison.OrdinalIgnoreCase);
    }

    public struct InputBinding
    {
        public string name { get; set; }
        public string path { get; set; }
        public string overridePath { get; set; }
        public string effectivePath => overridePath ?? path;
        public bool isComposite { get; set; }
        public bool isPartOfComposite { get; set; }
    }

    public class InputAction
    {
        internal readonly List<InputBinding> bindingList = new List<InputBinding>();
        private bool inProgress;

        public InputAction(string name = null, InputActionType type = InputActionType.Value)
        {
            this.name = name;
            this.type = type;
        }

        public string name { get; }
        public InputActionType type { get; }
        public bool enabled { get; private set; }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public ReadOnlyArray<InputBinding> bindings => new ReadOnlyArray<InputBinding>(bindingList.ToArray());

        public ReadOnlyArray<InputControl> controls
            => new ReadOnlyArray<InputControl>(bindingList.Where(b => !b.isComposite && b.effectivePath != null)
                .Select(b => InputSystem.Control(b.effectivePath)).ToArray());

        public void Enable()
        {
            if (enabled) return;
            enabled = true;
            InputSystem.enabledActions.Add(this);
        }

        public void Disable()
        {
            if (!enabled) return;
            enabled = false;
            InputSystem.enabledActions.Remove(this);
            if (inProgress)
            {
                inProgress = false;
                Raise(canceled, null);
            }
        }

        internal void SetOverride(int index, string path)
        {
            InputBinding b = bindingList[index];
            b.overridePath = path;
            bindingList[index] = b;
        }

        /// <summary>Fires the action if one of its bindings reads the control that changed.</summary>
        internal void Changed(InputControl control)
        {
            object value = null;
            for (int i = 0; i < bindingList.Count; i++)
            {
                InputBinding b = bindingList[i];
                if (b.isComposite)
                {
                    int end = i + 1;
                    while (end < bindingList.Count && bindingList[end].isPartOfComposite) end++;
                    List<InputBinding> parts = bindingList.GetRange(i + 1, end - i - 1);
                    if (parts.Any(p => control.Matches(p.effectivePath))) value = Vector(parts);
                    i = end - 1;
                }
                else if (control.Matches(b.effectivePath)) value = control.value;
            }
            if (value == null) return;
            bool actuated = value is Vector2 v ? v.x != 0 || v.y != 0 : (float)value > 0.5f;
            if (type == InputActionType.PassThrough)
            {
                Raise(performed, value);
            }
            else if (actuated)
            {
                if (type == InputActionType.Button && inProgress) return;
                if (!inProgress) Raise(started, value);
                inProgress = true;
                Raise(performed, value);
            }
            else if (inProgress)
            {
                inProgress = false;
                Raise(canceled, value);
            }
        }

        /// <summary>
        /// Every composite is read as up, down, left and right parts into a Vector2, whatever its
        /// name, and the result is not normalized. The package's 2DVector composite normalizes by
        /// default, so right plus up gives about (0.71, 0.71) there and (1, 1) here.
        /// </summary>
        private static Vector2 Vector(List<InputBinding> parts)
        {
            float Part(string name) => parts.Where(p => string.Equals(p.name, name, StringComparison.OrdinalIgnoreCase))
                .Select(p => InputSystem.Control(p.effectivePath).value).DefaultIfEmpty(0).Max();
            return new Vector2(Part("right") - Part("left"), Part("up") - Part("down"));
        }

        private void Raise(Action<CallbackContext> handlers, object value)
        {
            if (handlers == null) return;
            var context = new CallbackContext(this, value);
            foreach (Action<CallbackContext> h in handlers.GetInvocationList()) Host.Guard(() => h(context));
        }

        public struct CallbackContext
        {
            private readonly object value;

            internal CallbackContext(InputAction action, object value)
            {
                this.action = action;
                this.value = value;
            }

            public InputAction action { get; }

            /// <summary>
            /// A value of another type gives default here. The package throws an
            /// InvalidOperationException when the requested type does not fit the bound control.
            /// </summary>
            public TValue ReadValue<TValue>() where TValue : struct => value is TValue v ? v : default;
        }
    }

    public class InputActionMap
    {
        internal readonly List<InputAction> actionList = new List<InputAction>();

        public InputActionMap(string name = null) { this.name = name; }

        public string name { get; }

        /// <summary>
        /// Names are compared exactly and IDs never match. The package's lookup also accepts an
        /// action's ID and ignores case.
        /// </summary>
        public InputAction this[string actionNameOrId]
            => actionList.FirstOrDefault(a => a.name == actionNameOrId) ?? throw new KeyNotFoundException(actionNameOrId);

        public void Enable() => actionList.ForEach(a => a.Enable());
        public void Disable() => actionList.ForEach(a => a.Disable());
    }

    public static class InputActionSetupExtensions
    {
        public static InputAction AddAction(this InputActionMap map, string name, InputActionType type = default, string binding = null)
        {
            var action = new InputAction(name, type);
            map.actionList.Add(action);
            if (binding != null) action.AddBinding(binding);
            return action;
        }

        public static BindingSyntax AddBinding(this InputAction action, string path)
        {
            action.bindingList.Add(new InputBinding { path = path });
            return new BindingSyntax();
        }

        public static CompositeSyntax AddCompositeBinding(this InputAction action, string composite)
        {
            action.bindingList.Add(new InputBinding { name = composite, path = composite, isComposite = true });
            return new CompositeSyntax(action);
        }

        public struct BindingSyntax { }

        public struct CompositeSyntax
        {
            private readonly InputAction action;

            internal CompositeSyntax(InputAction action) { this.action = action; }

            public CompositeSyntax With(string name, string binding)
            {
                action.bindingList.Add(new InputBinding { name = name, path = binding, isPartOfComposite = true });
                return this;
            }
        }
    }

    public class InputActionReference : ScriptableObject
    {
        public InputAction action { get; private set; }

        public static InputActionReference Create(InputAction action)
        {
            var reference = CreateInstance<InputActionReference>();
            reference.action = action;
            reference.name = action.name;
            return reference;
        }
    }

    public static class InputActionRebindingExtensions
    {
        /// <summary>As in the package, an enabled action cannot be rebound.</summary>
        public static RebindingOperation PerformInteractiveRebinding(this InputAction action, int bindingIndex = -1)
            => action.enabled ? throw new InvalidOperationException("Cannot rebind action '" + action.name + "' while it is enabled")
                : new RebindingOperation(action, bindingIndex < 0 ? 0 : bindingIndex);

        public static int GetBindingIndexForControl(this InputAction action, InputControl control)
            => action.bindingList.FindIndex(b => !b.isComposite && control.Matches(b.effectivePath));

        /// <summary>Listens for the next control pressed on a device not excluded and makes it the binding's override.</summary>
        public sealed class RebindingOperation : IDisposable
        {
            private readonly int bindingIndex;
            private readonly List<string> excluded = new List<string>();
            private float wait;
            private Action<RebindingOperation> onComplete;

            internal RebindingOperation(InputAction action, int bindingIndex)
            {
                this.action = action;
                this.bindingIndex = bindingIndex;
            }

            public InputAction action { get; }

            public RebindingOperation WithControlsExcluding(string path)
            {
                excluded.Add(path);
                return this;
            }

            /// <summary>
            /// Here the first control offered wins at once and its override is set, and the wait
            /// only delays the completion callback. In the package, other controls may still win
            /// the match during the wait.
            /// </summary>
            public RebindingOperation OnMatchWaitForAnother(float seconds)
            {
                wait = seconds;
                return this;
            }

            public RebindingOperation OnComplete(Action<RebindingOperation> callback)
            {
                onComplete = callback;
                return this;
            }

            public RebindingOperation Start()
            {
                InputSystem.listeners.Add(this);
                return this;
            }

            public void Dispose() => InputSystem.listeners.Remove(this);

            internal bool Offer(InputControl control)
            {
                // An exclusion matches a bare device name such as "Mouse" or one exact control
                // path. A pattern such as "<Mouse>", which in the package excludes every mouse
                // control, excludes nothing here.
                if (excluded.Any(x => string.Equals(x, control.device, StringComparison.OrdinalIgnoreCase) || control.Matches(x))) return false;
                InputSystem.listeners.Remove(this);
                action.SetOverride(bindingIndex, control.path);
                Host.After(wait, () => onComplete?.Invoke(this));
                return true;
            }
        }
    }

    public static class InputControlPath
    {
        [Flags]
        public enum HumanReadableStringOptions { None = 0, OmitDevice = 2, UseShortNames = 4 }

        /// <summary>"&lt;Gamepad&gt;/buttonSouth" reads "Button South [Gamepad]", or "Button South" without the device.</summary>
        public static string ToHumanReadableString(string path, HumanReadableStringOptions options = HumanReadableStringOptions.None, InputControl control = null)
        {
            var parsed = new InputControl(path);
            // Words come from splitting the control name at capitals, and UseShortNames is
            // ignored. The package takes display names from the control layouts.
            string words = Regex.Replace(parsed.name, "(?<=[a-z0-9])([A-Z])", " $1");
            words = char.ToUpperInvariant(words[0]) + words.Substring(1);
            return (options & HumanReadableStringOptions.OmitDevice) != 0 ? words : words + " [" + parsed.device + "]";
        }
    }

    /// <summary>The devices' controls and the enabled actions; the host changes a control through Host.Press.</summary>
    public static class InputSystem
    {
        internal static readonly List<InputAction> enabledActions = new List<InputAction>();
        internal static readonly List<InputActionRebindingExtensions.RebindingOperation> listeners = new List<InputActionRebindingExtensions.RebindingOperation>();
        private static readonly Dictionary<string, InputControl> controls = new Dictionary<string, InputControl>(StringComparer.OrdinalIgnoreCase);

        internal static InputControl Control(string path)
        {
            if (!controls.TryGetValue(path, out InputControl control)) controls[path] = control = new InputControl(path);
            return control;
        }

        internal static void Change(string path, float value)
        {
            InputControl control = Control(path);
            if (control.value == value) return;
            control.value = value;
            if (value > 0)
            {
                foreach (var operation in listeners.ToList())
                {
                    if (operation.Offer(control)) break;
                }
            }
            foreach (InputAction action in enabledActions.ToList()) action.Changed(control);
        }

        internal static void Reset()
        {
            enabledActions.Clear();
            listeners.Clear();
            controls.Clear();
        }
    }
}

namespace UnityEngine.InputSystem.Utilities
{
    public readonly struct ReadOnlyArray<TValue> : IReadOnlyList<TValue>
    {
        private readonly TValue[] array;

        public ReadOnlyArray(TValue[] array) { this.array = array ?? new TValue[0]; }

        public TValue this[int index] => array[index];
        public int Count => array.Length;
        public IEnumerator<TValue> GetEnumerator() => ((IEnumerable<TValue>)array).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => array.GetEnumerator();
    }
}

namespace UnityEngine.InputSystem.OnScreen
{
    // Only so that the namespace exists: CardGame imports it and calls nothing in it.
    public class OnScreenButton : MonoBehaviour { }
}
