using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The forms share one settings store and one display: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fenvivan.Tests
{
    /// <summary>
    /// Reaches a form's designer fields and event handlers, as a click on them would.
    /// </summary>
    static class Ui
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Flags).GetValue(owner);
        }

        public static void Click(object owner, string handler)
        {
            owner.GetType().GetMethod(handler, Flags).Invoke(owner, new object[] { owner, EventArgs.Empty });
        }

        /// <summary>
        /// Presses a button of the next message box with this title, once it opens.
        /// </summary>
        public static void Answer(string title, string button)
        {
            When<Form>(f => f.Text == title, box => box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick());
        }

        /// <summary>
        /// Runs the action on the next shown form of this type, once it opens.
        /// </summary>
        public static void OnOpen<T>(Action<T> action) where T : Form
        {
            When<T>(f => f.Visible, action);
        }

        /// <summary>
        /// Runs the action once, on the first open form of this type that matches.
        /// </summary>
        static void When<T>(Func<T, bool> match, Action<T> action) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(match);
                if (form == null)
                    return;
                timer.Dispose();
                action(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Pumps the message loop for a while, so that work still under way can land.
        /// </summary>
        public static void Settle(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            WaitFor(() => DateTime.Now > end);
        }

        /// <summary>
        /// Pumps the message loop until the condition holds, or fails after the timeout.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }
    }
}
