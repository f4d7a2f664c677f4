// Stand-in for the receiving half of user32's SendMessage between processes (see win32shim.c): Mono's
// message loop drops a WndProc's result, so a process whose windows are sent messages adds this filter
// (Application.AddMessageFilter). A message the shim's SendMessage sent arrives posted, with bit 0x10000
// set; the filter runs the window's WndProc with the message itself and hands the result back.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Win32
{
    public class SentMessages : IMessageFilter
    {
        const int Sent = 0x10000;

        static readonly MethodInfo WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);

        [DllImport("libwin32shim.so")]
        static extern int ReplySentMessage(int hWnd, IntPtr result);

        public bool PreFilterMessage(ref Message m)
        {
            if ((m.Msg & Sent) == 0)
                return false;
            object[] args = { Message.Create(m.HWnd, m.Msg & ~Sent, m.WParam, m.LParam) };
            Control window = Control.FromHandle(m.HWnd);
            if (window != null)
                WndProc.Invoke(window, args);
            ReplySentMessage((int)m.HWnd, ((Message)args[0]).Result);
            return true;
        }
    }
}
