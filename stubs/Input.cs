// Plain stand-in for Unity's keyboard input and its Input System package (UnityEngine, UnityEngine.InputSystem),
// written from what this project calls. The host holds and releases the keys.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        A,
        D,
        J,
        S,
        W,
        Space,
        Escape,
        LeftShift,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        /// <summary>
        /// Unity smooths this axis and throws for an unknown name. Here W or UpArrow against S or
        /// DownArrow gives -1, 0 or 1 at once, and any other name, Horizontal included, gives 0.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float up = GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1f : 0f;
            float down = GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1f : 0f;
            return axisName == "Vertical" ? up - down : 0f;
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down && held.Add(key))
            {
                pressed.Add(key);
            }
            if (!down)
            {
                held.Remove(key);
            }
        }

        internal static void EndFrame()
        {
            pressed.Clear();
        }
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public string name { get; }
        bool enabled;
        List<(string part, KeyCode key)> bindings = new List<(string part, KeyCode key)>();

        public InputAction(string name = null, string binding = null)
        {
            this.name = name;
            if (binding != null)
            {
                bindings.Add((null, Key(binding)));
            }
        }

        public bool triggered
        {
            get { return enabled && bindings.Any(binding => Input.GetKeyDown(binding.key)); }
        }

        public bool IsPressed()
        {
            return enabled && bindings.Any(binding => Input.GetKey(binding.key));
        }

        public void Enable()
        {
            enabled = true;
        }

        public void Disable()
        {
            enabled = false;
        }

        public CompositeSyntax AddCompositeBinding(string composite)
        {
            return new CompositeSyntax(this);
        }

        /// <summary>
        /// Ignores the composite name and never normalizes, so a diagonal reads (1, 1); Unity's 2D
        /// vector composite normalizes by default.
        /// </summary>
        public TValue ReadValue<TValue>() where TValue : struct
        {
            Vector2 value = enabled ? new Vector2(Part("Right") - Part("Left"), Part("Up") - Part("Down")) : Vector2.zero;
            return (TValue)(object)value;
        }

        float Part(string part)
        {
            return bindings.Any(binding => binding.part == part && Input.GetKey(binding.key)) ? 1f : 0f;
        }

        static KeyCode Key(string path)
        {
            return Enum.Parse<KeyCode>(path.Substring(path.IndexOf('/') + 1), true);
        }

        public struct CompositeSyntax
        {
            InputAction action;

            internal CompositeSyntax(InputAction action)
            {
                this.action = action;
            }

            public CompositeSyntax With(string name, string binding)
            {
                action.bindings.Add((name, Key(binding)));
                return this;
            }
        }
    }
}
