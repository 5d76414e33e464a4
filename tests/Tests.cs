/*
 * Tests the admin check, the form's label, and the two Program entry points, partly by waiting for
 * forms to appear. The Opened helper polls Application.OpenForms for a matching form.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace isAdmin
{
    public class Tests
    {
        static Form Opened(Func<Form, bool> match)
        {
            // Polls up to 100 times, sleeping 100 ms after each miss, so a form has about ten
            // seconds to appear before null is returned.
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
                if (f != null) return f;
            }
            return null;
        }

        [Fact]
        public void CheckIsTrueForRootOnly()
        {
            Assert.Equal(Environment.UserName == "root", isAdmin.check());
        }

        [Fact]
        public void FormSaysWhetherUserIsAdmin()
        {
            Assert.Equal(isAdmin.check(), !new frm_checkForAdmin().Controls[0].Text.Contains("not"));
            string text = null;
            Thread th = new Thread(() =>
            {
                // The principal is swapped only on this separate thread, so the test thread's own
                // principal stays unchanged.
                Thread.CurrentPrincipal = new WindowsPrincipal(new WindowsIdentity("nobody"));
                text = new frm_checkForAdmin().Controls[0].Text;
            });
            th.Start();
            th.Join();
            Assert.Equal("You are not an administrator.", text);
        }

        [Fact]
        public void LoadOpensFormInBackground()
        {
            Program.Load();
            Form form = Opened(f => f is frm_checkForAdmin);
            // Invoke runs the lambda on the thread that owns the form, so this reads that thread's
            // apartment state.
            Assert.Equal(ApartmentState.STA, form.Invoke(new Func<ApartmentState>(() => Thread.CurrentThread.GetApartmentState())));
        }

        [Fact]
        public void TestShowsMessageBox()
        {
            new Thread(Program.Test) { IsBackground = true }.Start();
            Form box = Opened(f => !(f is frm_checkForAdmin));
            // The box's text is read from its non-public instance field msgbox_text by reflection.
            Assert.Equal("TEST", box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
        }
    }
}
