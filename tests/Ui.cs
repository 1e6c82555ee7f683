using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BlogWriter.Tests
{
    /// <summary>
    /// One UI thread for every test that makes a form, and answers for the modal dialogs that the
    /// code under test opens: each new modal form is handed to the next queued answer.
    /// </summary>
    public static class Ui
    {
        private static readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        private static readonly List<Form> seen = new List<Form>();
        private static readonly Dictionary<Form, DateTime> waiting = new Dictionary<Form, DateTime>();
        private static readonly List<string> unanswered = new List<string>();
        private static readonly Control marshal = Start();

        private static Control Start()
        {
            Control control = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 100;
                timer.Tick += (s, e) => AnswerDialogs();
                timer.Start();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            return control;
        }

        public static void Run(Action action)
        {
            marshal.Invoke(action);
            FailOnUnanswered();
        }

        public static T Run<T>(Func<T> func)
        {
            T result = (T)marshal.Invoke(func);
            FailOnUnanswered();
            return result;
        }

        /// <summary>A dialog that no test answered was closed so the run goes on; the call that opened it fails.</summary>
        private static void FailOnUnanswered()
        {
            lock (unanswered)
            {
                if (unanswered.Count == 0) return;
                string texts = string.Join(" | ", unanswered);
                unanswered.Clear();
                throw new InvalidOperationException("dialog not answered by the test: " + texts);
            }
        }

        private static string TextOf(Form f)
        {
            FieldInfo field = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return field != null ? (string)field.GetValue(f) : f.Text;
        }

        /// <summary>Queues an answer for the next modal dialog.</summary>
        public static void Answer(Action<Form> answer)
        {
            lock (answers) answers.Enqueue(answer);
        }

        /// <summary>Queues an answer that records a message box's text and presses the given button.</summary>
        public static List<string> AnswerMessage(DialogResult button, List<string> texts = null)
        {
            texts = texts ?? new List<string>();
            List<string> record = texts;
            Answer(f =>
            {
                record.Add(TextOf(f));
                f.DialogResult = button;
            });
            return texts;
        }

        /// <summary>Queues an answer for a file dialog: types the path and presses its OK button.</summary>
        public static void AnswerFile(FileDialog dialog, string path)
        {
            Answer(f =>
            {
                BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", flags).GetValue(dialog)).PerformClick();
            });
        }

        public static int PendingAnswers
        {
            get { lock (answers) return answers.Count; }
        }

        private static void AnswerDialogs()
        {
            seen.RemoveAll(f => f.IsDisposed);
            // A dialog closed while it waited starts its ten seconds anew when it is shown again.
            foreach (Form form in new List<Form>(waiting.Keys)) if (!form.Visible) waiting.Remove(form);
            foreach (Form form in new List<Form>(OpenForms()))
            {
                if (!form.Modal || !form.Visible || seen.Contains(form)) continue;
                Action<Form> answer = null;
                lock (answers) if (answers.Count > 0) answer = answers.Dequeue();
                if (answer == null)
                {
                    // Unanswered, it would block the whole run: after ten seconds it is closed.
                    if (!waiting.ContainsKey(form)) waiting[form] = DateTime.Now;
                    else if (DateTime.Now - waiting[form] > TimeSpan.FromSeconds(10))
                    {
                        waiting.Remove(form);
                        lock (unanswered) unanswered.Add(TextOf(form));
                        form.DialogResult = DialogResult.Cancel;
                    }
                    continue;
                }
                waiting.Remove(form);
                seen.Add(form);
                // A dialog shown again (the same form) is a new dialog once it has been hidden.
                EventHandler hidden = null;
                hidden = (s, e) =>
                {
                    if (form.Visible) return;
                    seen.Remove(form);
                    form.VisibleChanged -= hidden;
                };
                form.VisibleChanged += hidden;
                form.BeginInvoke(answer, form);
            }
        }

        private static IEnumerable<Form> OpenForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        /// <summary>Waits on the test thread, letting the UI thread run, until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Run(condition))
            {
                if (DateTime.Now > end) throw new TimeoutException("condition not reached");
                Thread.Sleep(50);
            }
        }

        public static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>Calls a form's private event handler, as a click on that item would.</summary>
        public static void Click(object target, string handler)
        {
            target.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { null, EventArgs.Empty });
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "blogwriter-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
