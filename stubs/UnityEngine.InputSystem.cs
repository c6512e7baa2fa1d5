// Stand-in for Unity's Input System (UnityEngine.InputSystem): input actions bound to a
// touchscreen that a host presses at a screen position and releases.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button
    }

    public class InputAction
    {
        internal static readonly List<InputAction> enabled = new List<InputAction>();
        internal readonly string binding;

        public InputAction(string name, InputActionType type, string binding)
        {
            this.binding = binding;
        }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> canceled;

        public struct CallbackContext
        {
        }

        public void Enable()
        {
            if (!enabled.Contains(this))
            {
                enabled.Add(this);
            }
        }

        public void Disable()
        {
            enabled.Remove(this);
        }

        // The touch position, which the position action reads
        public T ReadValue<T>()
        {
            return (T)(object)Touchscreen.position;
        }

        internal void Raise(bool press)
        {
            (press ? started : canceled)?.Invoke(new CallbackContext());
        }
    }

    // The screen's primary touch, in pixels from the bottom left
    public static class Touchscreen
    {
        const string press = "<Touchscreen>/primaryTouch/press";
        internal static Vector2 position;

        public static void Press(Vector2 screenPosition)
        {
            position = screenPosition;
            Raise(true);
        }

        public static void Release()
        {
            Raise(false);
        }

        static void Raise(bool down)
        {
            foreach (var action in InputAction.enabled.ToArray())
            {
                if (action.binding == press)
                {
                    action.Raise(down);
                }
            }
        }
    }
}
