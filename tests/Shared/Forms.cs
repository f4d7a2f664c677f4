using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Shared.Tests
{
    /// <summary>Driving the programs' windows from a test: controls by name, the message loop, modal dialogs.</summary>
    public static class Forms
    {
        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Runs the message loop at least once, then until done or a minute passed.</summary>
        public static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddMinutes(1);
            do
            {
                Application.DoEvents();
                Thread.Sleep(20);
            } while (!done() && DateTime.Now < end);
            Assert.True(done());
        }

        /// <summary>While a modal dialog of type T is up, fills it once (and clicks in it).</summary>
        public static System.Windows.Forms.Timer Answer<T>(Action<T> fill) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    fill(form);
                }
            };
            return timer;
        }
    }
}
