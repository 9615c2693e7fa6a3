using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using Xunit.Abstractions;
using ZenmeNex.GarneVo.Active;

[assembly: TestCollectionOrderer("Tests.KeyboardTestsFirst", "Tests")]

namespace Tests
{
    /// <summary>The wizard's typing runs before the other windows' tests: keys sent after them were now and
    /// then lost in the X state they leave behind (no window manager tidies it under Xvfb).</summary>
    public class KeyboardTestsFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections) =>
            collections.OrderBy(c => c.DisplayName.Contains(nameof(ActiveWizardTests)) ? 0 : 1);
    }

    // The activation wizard as the add-ins open it, driven from the keyboard under Xvfb.
    public class ActiveWizardTests
    {
        // 012 EasyMailTrimmer's call: its DLL by full path, its edition and key.
        const string RegKey = @"Software\ZenmeNex\EasyMailTrimmer";
        static readonly string ProductDll = typeof(ActiveClass).Assembly.Location;

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr display, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
        [DllImport("libX11.so.6")] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11.so.6")] static extern int XChangeProperty(IntPtr display, IntPtr w, IntPtr property, IntPtr type, int format, int mode, ref IntPtr data, int count);

        // Xvfb runs no window manager: give a window the keyboard focus as the window manager does
        // when the user clicks on it (focus moves onto its frame, so Mono sees it activated, and the
        // root's _NET_ACTIVE_WINDOW names it: Mono's SendKeys types into the window named there).
        static void ClickInto(Form form)
        {
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            XQueryTree(display, form.Handle, out IntPtr root, out IntPtr frame, out IntPtr children, out int count);
            XSetInputFocus(display, IntPtr.Zero, 2, IntPtr.Zero);
            XSetInputFocus(display, frame, 2, IntPtr.Zero);
            XChangeProperty(display, root, XInternAtom(display, "_NET_ACTIVE_WINDOW", false), (IntPtr)33, 32, 0, ref frame, 1);
            XCloseDisplay(display);
        }

        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        // Runs ActiveClass.ActiveProduct as the add-ins call it, doing the user's acts one per timer tick
        // inside the wizard's modal loop. Each message box it shows is read and answered with Enter (OK);
        // their texts are returned.
        static List<string> RunWizard(params Action<Form>[] acts)
        {
            var shown = new List<string>();
            var todo = new Queue<Action<Form>>(acts);
            int ticks = 0;
            bool needFocus = true;
            using (var timer = new Timer { Interval = 60 })
            {
                timer.Tick += (s, e) =>
                {
                    Form wizard = Application.OpenForms.OfType<frmActiveMain>().FirstOrDefault();
                    if (wizard == null || !wizard.Visible)
                        return;
                    if (++ticks > 400)
                    {
                        wizard.Close();
                        return;
                    }
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (box != null)
                    {
                        shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        ClickInto(box);
                        SendKeys.Send("{ENTER}");
                        needFocus = true;
                        return;
                    }
                    if (needFocus)
                    {
                        ClickInto(wizard);
                        needFocus = false;
                    }
                    else if (todo.Count > 0)
                    {
                        Action<Form> act = todo.Dequeue();
                        // From the wizard's loop, so that a message box it opens does not hold this tick.
                        wizard.BeginInvoke((Action)(() => act(wizard)));
                    }
                };
                timer.Start();
                ActiveClass.ActiveProduct(ProductDll, "EMT", RegKey);
            }
            Assert.True(ticks <= 400, "the wizard did not close");
            return shown;
        }

        // The keys go to the box the wizard has active, the wizard named active just before (as a click into it does).
        static Action<Form> Type(string keys) => w => { ClickInto(w); w.ActiveControl?.Focus(); SendKeys.Send(keys); };

        // Mono's SendKeys gives Esc no key code here, so Cancel is clicked.
        static readonly Action<Form> ClickCancel = w => Find<Button>(w, "CancelFormButton").PerformClick();

        static string ActiveCode()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegKey))
                return key?.GetValue("Code") as string;
        }

        static string Message(string id) =>
            new System.Resources.ResourceManager("ZenmeNex.GarneVo.Active.Resources.Message", typeof(ActiveClass).Assembly).GetString(id);

        [Fact]
        public void TypedSerialIsRefusedByTheLicenceServerAndTheProductStaysUnactivated()
        {
            bool stillAtStep1 = false;
            var acts = new List<Action<Form>>();
            acts.AddRange("ABCDEFGHIJKLMNOPQRSTUVWXY".Select(c => Type(c.ToString())));
            acts.Add(Type("{ENTER}"));
            acts.Add(w => stillAtStep1 = Find<Panel>(w, "Step1").Visible && !Find<Panel>(w, "Step2").Visible);
            acts.Add(ClickCancel);

            List<string> shown = RunWizard(acts.ToArray());

            Assert.Equal(new[] { Message("60073") }, shown);
            Assert.True(stillAtStep1);
            Assert.Null(ActiveCode());
        }

        [Fact]
        public void SerialBoxesTabOnWhenFullGoBackOnBackspaceSplitAPasteAndEnableNextOnlyWhenAllAreFull()
        {
            var seen = new List<string>();
            Action<Form> look = w => seen.Add(string.Join("|", Enumerable.Range(1, 5).Select(i => Find<TextBox>(w, "txtSerialNo" + i).Text))
                + " focus=" + w.ActiveControl.Name + " next=" + Find<Button>(w, "btnNext").Enabled);

            RunWizard(
                Type("abcd"), look,                      // four characters: stays in box 1
                Type("e"), look,                         // the fifth moves on to box 2
                Type("{BACKSPACE}"), look,               // Backspace in the empty box 2 goes back
                w => Clipboard.SetText("AAAAA-BBBBB-CCCCC-DDDD"), Type("^v"), look, // 19 characters: no split
                w => Clipboard.SetText(" ABCDE-FGHIJ-KLMNO-PQRST-UVWXY "), Type("^v"), look,
                ClickCancel);

            Assert.Equal(new[]
            {
                "ABCD|||| focus=txtSerialNo1 next=False",
                "ABCDE|||| focus=txtSerialNo2 next=False",
                "ABCDE|||| focus=txtSerialNo1 next=False",
                "ABCDE|||| focus=txtSerialNo1 next=False",
                "ABCDE|FGHIJ|KLMNO|PQRST|UVWXY focus=btnNext next=True",
            }, seen);
            Assert.Null(ActiveCode());
        }
    }
}
