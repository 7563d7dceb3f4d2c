// Stands in for NHotkey and NHotkey.Wpf (system-wide hotkeys, which Windows registers and raises):
// each handler is kept under its name, and AddOrReplace replaces the one already there.
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace NHotkey
{
    public class HotkeyEventArgs : EventArgs
    {
    }
}

namespace NHotkey.Wpf
{
    public class HotkeyManager
    {
        private readonly Dictionary<string, EventHandler<HotkeyEventArgs>> handlers = new Dictionary<string, EventHandler<HotkeyEventArgs>>();

        public static HotkeyManager Current { get; } = new HotkeyManager();

        public void AddOrReplace(string name, KeyGesture gesture, EventHandler<HotkeyEventArgs> handler)
        {
            handlers[name] = handler;
        }
    }
}
