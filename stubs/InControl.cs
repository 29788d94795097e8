// Stand-in for InControl (gamepad input): a plain stand-in; the host attaches/detaches devices and presses their controls, no hardware is read.
using System;
using System.Collections.Generic;

namespace InControl
{
    // None is the value of unset fields; the rest are the controls the game names or reads.
    public enum InputControlType { None, Action1, Action2, Action3, Action4, DPadUp, DPadDown, DPadLeft, DPadRight, LeftStickX, LeftStickY, Menu }

    public class InputControl
    {
        internal float next; // host-set value, taken by InputManager.Update at the start of the next frame
        public float Value { get; private set; }
        public float LastValue { get; private set; } // Value at the previous frame
        public bool IsPressed => Value != 0;
        public bool WasPressed => Value != 0 && LastValue == 0;
        public bool WasReleased => Value == 0 && LastValue != 0;
        internal void Commit(float v) { LastValue = Value; Value = v; }
        internal void Clear() { next = Value = LastValue = 0; }
    }

    public class InputDevice
    {
        public static readonly InputDevice Null = new InputDevice("None"); // ActiveDevice with no pad attached: never pressed
        public string Name;
        readonly Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();
        public InputDevice(string name) { Name = name; }

        public InputControl GetControl(InputControlType type)
        {
            if (!controls.TryGetValue(type, out var c)) controls[type] = c = new InputControl();
            return c;
        }
        public InputControl Action1 => GetControl(InputControlType.Action1);
        public InputControl Action2 => GetControl(InputControlType.Action2);
        public InputControl DPadUp => GetControl(InputControlType.DPadUp);
        public InputControl DPadDown => GetControl(InputControlType.DPadDown);
        public InputControl DPadLeft => GetControl(InputControlType.DPadLeft);
        public InputControl DPadRight => GetControl(InputControlType.DPadRight);
        public InputControl LeftStickX => GetControl(InputControlType.LeftStickX);
        public InputControl LeftStickY => GetControl(InputControlType.LeftStickY);
        public bool MenuWasPressed => GetControl(InputControlType.Menu).WasPressed;
        public InputControl AnyButton { get; } = new InputControl(); // pressed while any button (not a stick) is pressed

        // Host side: the value is seen by the game from the next InputManager.Update on.
        public void SetValue(InputControlType type, float value) { GetControl(type).next = value; }
        public void Press(InputControlType type) { SetValue(type, 1); }
        public void Release(InputControlType type) { SetValue(type, 0); }

        internal void Update()
        {
            bool any = false;
            foreach (var kv in controls)
            {
                kv.Value.Commit(kv.Value.next);
                if (kv.Key != InputControlType.LeftStickX && kv.Key != InputControlType.LeftStickY && kv.Value.IsPressed) any = true;
            }
            AnyButton.Commit(any ? 1 : 0);
        }
        internal void Clear() { foreach (var c in controls.Values) c.Clear(); AnyButton.Clear(); }
    }

    public static class InputManager
    {
        public static readonly List<InputDevice> Devices = new List<InputDevice>();
        public static InputDevice ActiveDevice { get; private set; } = InputDevice.Null;
        public static event Action<InputDevice> OnDeviceAttached;
        public static event Action<InputDevice> OnDeviceDetached;

        // Host side: plugging a pad makes it the active device.
        public static void AttachDevice(InputDevice device)
        {
            Devices.Add(device);
            ActiveDevice = device;
            OnDeviceAttached?.Invoke(device);
        }

        // Host side: an unplugged pad is released; the last remaining pad (or Null) becomes active.
        public static void DetachDevice(InputDevice device)
        {
            Devices.Remove(device);
            device.Clear();
            if (ActiveDevice == device) ActiveDevice = Devices.Count > 0 ? Devices[Devices.Count - 1] : InputDevice.Null;
            OnDeviceDetached?.Invoke(device);
        }

        // Called by Engine.Reset: no pad, no subscribers.
        internal static void Reset()
        {
            Devices.Clear();
            ActiveDevice = InputDevice.Null;
            OnDeviceAttached = OnDeviceDetached = null;
        }

        // Called by the frame loop once at the start of each frame.
        public static void Update()
        {
            foreach (var d in Devices) d.Update();
        }
    }
}
