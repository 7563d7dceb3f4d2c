using System;
using System.Windows.Forms;

namespace ZalroZa.SensorManager.Utilities
{
    /// <summary>
    /// A hidden message-only window: its Handle is given to code that reports by window messages,
    /// and every message it receives is raised as WndProcCalled.
    /// </summary>
    public class SpongeWindow : NativeWindow
    {
        /// <summary>
        /// HWND_MESSAGE as the parent makes the window message-only, so it is never shown.
        /// </summary>
        private static readonly IntPtr HWND_MESSAGE = new IntPtr(-3);

        public event EventHandler<Message> WndProcCalled;

        public SpongeWindow()
        {
            CreateHandle(new CreateParams { Parent = HWND_MESSAGE });
        }

        protected override void WndProc(ref Message m)
        {
            WndProcCalled?.Invoke(this, m);
            base.WndProc(ref m);
        }
    }
}
