/*
 * Base class for the form tests. Its constructor copies and deletes the settings key under the
 * current user, routes console output into spoken and starts a timer that deals with modal
 * windows; Dispose undoes all of this, deletes the temp story files and fails the test if an
 * unexpected modal window showed up. The static helpers read private fields and call non-public
 * methods by reflection so tests can work TestForm's controls by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using WindowsApplication2;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Homework.Tests
{
    // Runs each test from no saved settings and puts back whatever the user had saved.
    public class Ui : IDisposable
    {
        const string KeyName = "Software\\Homework";
        /// <summary>
        /// Each entry holds a value's name, data and kind, so Dispose can write it back with the
        /// same registry type.
        /// </summary>
        readonly object[][] saved;
        /// <summary>
        /// SpVoice.Speak writes to the console, so this collects one line per spoken text.
        /// </summary>
        protected readonly StringWriter spoken = new StringWriter();
        readonly TextWriter stdout = Console.Out;
        // Hands a modal window to the test that waits for it; any other one fails the test.
        readonly Timer modals = new Timer { Interval = 50 };
        Action<Form> pending;
        /// <summary>
        /// Type name of a modal window closed for lack of a handler; Dispose fails the test if set.
        /// </summary>
        string unexpected;
        readonly List<string> stories = new List<string>();

        public Ui()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName);
            if (key != null)
                saved = key.GetValueNames().Select(n => new object[] { n, key.GetValue(n), key.GetValueKind(n) }).ToArray();
            // The false argument avoids an exception when the key is not there.
            Registry.CurrentUser.DeleteSubKeyTree(KeyName, false);
            Console.SetOut(spoken);
            // A Windows Forms timer ticks on the UI thread, so it still fires while ShowDialog
            // runs its own message loop.
            modals.Tick += delegate
            {
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                Action<Form> act = pending;
                pending = null;
                if (modal != null && act != null)
                    act(modal);
                else if (modal != null)
                {
                    unexpected = modal.GetType().Name;
                    modal.Close();
                }
                else
                    pending = act;
            };
            modals.Start();
        }

        public void Dispose()
        {
            // The timer goes first so it cannot close or handle windows during cleanup.
            modals.Dispose();
            Console.SetOut(stdout);
            // Copied with ToArray because disposing a form removes it from OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                f.Dispose();
            Registry.CurrentUser.DeleteSubKeyTree(KeyName, false);
            stories.ForEach(File.Delete);
            if (saved != null)
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName);
                foreach (object[] v in saved)
                    key.SetValue((string)v[0], v[1], (RegistryValueKind)v[2]);
            }
            Assert.Null(unexpected);
        }

        protected static T Get<T>(object o, string name)
        {
            // Only fields declared on the object's runtime type are found, not private ones of its
            // base classes.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        protected static void Raise(object o, string method, params object[] args)
        {
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        protected static TestForm Open()
        {
            TestForm form = new TestForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        // Lets the next modal window open, hands it to act, and returns once it is closed.
        protected void WithModal(Action open, Action<Form> act)
        {
            pending = act;
            // open blocks while the modal is shown; if none ever opened, pending is still set and
            // the assert fails.
            open();
            Assert.Null(pending);
        }

        protected static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                // Searches depth first and returns the first match in Controls order, direct or
                // nested.
                T found = c as T != null && match((T)c) ? (T)c : Find(c, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        protected string TempStory(string text)
        {
            // GetTempFileName creates an empty file, recorded so Dispose deletes it.
            string file = Path.GetTempFileName();
            stories.Add(file);
            File.WriteAllText(file, text);
            return file;
        }

        protected static void Only(TestForm form, string check)
        {
            foreach (string c in new[] { "cfgIfAdd", "cfgIfSub", "cfgIfMult", "cfgIfDiv", "cfgIfSpell" })
                Get<CheckBox>(form, c).Checked = c == check;
        }

        protected static Problem Current(TestForm form)
        {
            return Get<Problem>(form, "curProblem");
        }

        protected static void Answer(TestForm form, string text)
        {
            Get<TextBox>(form, "txtAnswer").Text = text;
            Get<Button>(form, "btnNext").PerformClick();
        }

        protected static string Text(TestForm form, string label)
        {
            return Get<Control>(form, label).Text;
        }
    }
}
