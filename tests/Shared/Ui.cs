using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Runs a program's Main on a UI thread of its own, as its user starts it, and drives the forms
    /// it opens: their controls through Invoke, Mono's message boxes through the buttons they show.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static T Start<T>(Assembly program) where T : Form
        {
            Thread thread = new Thread(() => program.EntryPoint.Invoke(null, null)) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return (T)WaitFor(() => Find(f => f is T && f.IsHandleCreated && f.Visible));
        }

        public static Form Find(Func<Form, bool> match)
        {
            try
            {
                return Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(match);
            }
            catch (InvalidOperationException)
            {
                return null;    // the collection changed while it was read
            }
        }

        public static T WaitFor<T>(Func<T> probe, int seconds = 10) where T : class
        {
            T found = null;
            Until(() => (found = probe()) != null, seconds);
            return found;
        }

        public static void Until(Func<bool> condition, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("condition not met in " + seconds + " s");
                Thread.Sleep(50);
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Any).GetValue(owner);
        }

        public static T On<T>(Control control, Func<T> action)
        {
            return (T)control.Invoke(action);
        }

        public static void On(Control control, Action action)
        {
            control.Invoke(action);
        }

        /// <summary>Starts the action on the UI thread without waiting, for one that opens a modal dialog.</summary>
        public static void Post(Control control, Action action)
        {
            control.BeginInvoke(action);
        }

        public static string Text(Control control)
        {
            return On(control, () => control.Text);
        }

        /// <summary>Waits for a message box, answers it and returns its text.</summary>
        public static string Answer(DialogResult answer = DialogResult.OK, int seconds = 10)
        {
            Form box = WaitFor(() => Find(f => f.GetType().Name == "MessageBoxForm" && f.Visible), seconds);
            return On(box, () =>
            {
                Field<Button[]>(box, "buttons").First(b => b != null && (b.DialogResult == answer || b.Text == answer.ToString())).PerformClick();
                return Field<string>(box, "msgbox_text");
            });
        }

        /// <summary>Raises a control's protected event method, such as OnMouseDown, as its window does, without waiting.</summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            Post(control, () => control.GetType().GetMethod(method, Any).Invoke(control, new object[] { e }));
        }
    }
}
