using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IdaIceLicenseConnector.Tests
{
    /// <summary>
    /// Drives the program's windows as a person would: each test body runs on the one UI thread
    /// that all tests share, and the modal dialogs (under Mono ordinary forms) are answered from a timer.
    /// </summary>
    internal static class Ui
    {
        public static readonly string SettingsDir = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IdaIceLicenseConnector");

        public static readonly Action<Form> Ok = dialog => dialog.DialogResult = DialogResult.OK;
        public static readonly Action<Form> Yes = dialog => dialog.DialogResult = DialogResult.Yes;
        public static readonly Action<Form> No = dialog => dialog.DialogResult = DialogResult.No;

        // One UI thread for all tests: under Mono, Form1's awaits come back through a control of
        // the first UI thread, so that thread has to live on.
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        static Ui()
        {
            var thread = new Thread(() =>
            {
                foreach (Action work in Work.GetConsumingEnumerable())
                    work();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>Runs body on the UI thread, with no settings stored yet.</summary>
        public static void Run(Action body)
        {
            Assert.Contains(Path.GetTempPath().TrimEnd('/'), SettingsDir);
            if (Directory.Exists(SettingsDir))
                Directory.Delete(SettingsDir, true);

            Exception error = null;
            var done = new ManualResetEventSlim();
            Work.Add(() =>
            {
                // As Application.Run does, so that Form1's awaits come back to this thread.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                try { body(); }
                catch (Exception ex) { error = ex; }
                finally
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        form.Dispose();
                    done.Set();
                }
            });
            Assert.True(done.Wait(TimeSpan.FromSeconds(90)), "the UI thread did not finish");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Shows Form1 with the stored settings and waits until its Load has run.</summary>
        public static Form1 StartForm1()
        {
            var form = new Form1(AppSettings.Load());
            form.Show();
            WaitFor(() => Loaded(form));
            return form;
        }

        /// <summary>Whether Form1's Load has run: it ends by replacing the maintenance label.</summary>
        public static bool Loaded(Form1 form)
        {
            return Get<Label>(form, "lblMaintenanceInfo").Text != "Maintenance agreement: Loading...";
        }

        /// <summary>
        /// Enables one of the buttons that only the online start enables (tests never start the
        /// vendor stand-in), presses it and answers what it opens.
        /// </summary>
        public static List<string> PressAsOnline(Form1 form, string button, params Action<Form>[] answers)
        {
            Button pressed = Get<Button>(form, button);
            pressed.Enabled = true;
            return Answer(pressed.PerformClick, answers);
        }

        public static void WaitFor(Func<bool> condition)
        {
            DateTime deadline = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                if (DateTime.Now > deadline)
                    throw new TimeoutException("the window did not get there in time");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)Field(owner, field).GetValue(owner);
        }

        private static FieldInfo Field(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                    return field;
            }
            return null;
        }

        public static void Call(object owner, string method, params object[] arguments)
        {
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, arguments);
        }

        /// <summary>
        /// Starts an action and answers, in order, the modal windows that it opens. Returns what
        /// each one showed: "caption: text" for a message box, the title for any other window.
        /// </summary>
        public static List<string> Answer(Action start, params Action<Form>[] answers)
        {
            var shown = new List<string>();
            var pending = new Queue<Action<Form>>(answers);
            var answered = new HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>()
                    .LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
                if (dialog == null)
                    return;
                answered.Add(dialog);
                FieldInfo text = Field(dialog, "msgbox_text");
                shown.Add(text == null ? dialog.Text : dialog.Text + ": " + text.GetValue(dialog));
                // A window that no answer was given for is closed, so that the test fails on it
                // instead of waiting.
                (pending.Count > 0 ? pending.Dequeue() : d => d.DialogResult = DialogResult.Cancel)(dialog);
            };
            timer.Start();
            try
            {
                start();
                WaitFor(() => pending.Count == 0);
                // Lets the last answer close its window before the caller looks.
                for (int i = 0; i < 20; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }
            finally
            {
                timer.Dispose();
            }
            return shown;
        }

        /// <summary>Answers a file dialog by typing a path and pressing its Save or Open button.</summary>
        public static Action<Form> Choose(string path)
        {
            return dialog =>
            {
                object fileDialog = Field(dialog, "owner")?.GetValue(dialog)
                    ?? throw new InvalidOperationException("not a file dialog: " + dialog.Text);
                Get<ComboBox>(fileDialog, "fileNameComboBox").Text = path;
                Get<Button>(fileDialog, "openSaveButton").PerformClick();
            };
        }
    }
}
