using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Answers the modal windows (message boxes, dialogs) that an action opens, so that a test never
    /// waits for a user: each new modal form is handed once to the answer, which fills and closes it.
    /// </summary>
    public static class ModalDialogs
    {
        public static void Answer(Action action, Action<Form> answer)
        {
            var seen = new HashSet<Form>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    if (form.Modal && form.Visible && seen.Add(form)) Later(() => answer(form));
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
        }

        /// <summary>
        /// Runs the action from the message loop, outside this Tick: a dialog that it opens in turn is
        /// then answered too (a timer does not tick inside its own Tick). Not BeginInvoke, which would
        /// undo the culture that the action sets.
        /// </summary>
        private static void Later(Action action)
        {
            var once = new Timer { Interval = 1 };
            once.Tick += (s, e) => { once.Dispose(); action(); };
            once.Start();
        }

        /// <summary>The text of a message box (Mono's MessageBoxForm), null for other windows.</summary>
        public static string MessageText(Form form) =>
            form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(form) as string;

        public static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();
    }
}
