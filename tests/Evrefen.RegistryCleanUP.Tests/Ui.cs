using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share one registry and one data folder (settings, password, scan exceptions).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Evrefen.RegistryCleanUP.Tests
{
    /// <summary>Drives the windows as a user would: clicks by control name, answers dialogs.</summary>
    internal static class Ui
    {
        /// <summary>Runs the body on an STA thread with its own message loop.</summary>
        public static void RunSta(Action body)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                // Gives the thread its message queue first: Mono starts no timer on a thread without one.
                Application.DoEvents();
                // Mono keeps one WinForms synchronization context, bound to the first UI thread of the
                // process; each test's thread gets its own, so work posted back comes to it.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(new ThreadContext());
                try { body(); }
                catch (Exception ex) { failure = ex; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(5)), "UI thread did not end");
            if (failure != null)
                throw new Exception("UI thread failed", failure);
        }

        /// <summary>Starts the program as its exe does (Controller.Main) on the calling thread; returns when it ends.</summary>
        public static void StartProgram()
        {
            typeof(Controller).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        }

        /// <summary>Posts to the thread that made it, through a control of that thread.</summary>
        private sealed class ThreadContext : SynchronizationContext
        {
            private readonly Control _control = new Control();

            public ThreadContext()
            {
                _control.CreateControl();
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                _control.BeginInvoke(d, state);
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                _control.Invoke(d, state);
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }

        public static void PumpUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddMinutes(3);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition(), "timed out");
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>Raises Click on the named control (buttons, ribbon buttons, labels alike).</summary>
        public static void Click(Control root, string name)
        {
            Control control = Find<Control>(root, name);
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>Once a window matching the condition is open (a modal dialog), runs the answer on it.</summary>
        public static void OnNextDialog(Func<Form, bool> match, Action<Form> answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (dialog == null)
                    return;
                timer.Stop();
                timer.Dispose();
                answer(dialog);
            };
            timer.Start();
        }
    }
}
