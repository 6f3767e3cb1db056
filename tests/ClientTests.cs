/*
 * Shared base for tests that drive the whole Windows Forms client in the test process. The
 * constructor deletes the configuration, queue and log files. StartProgram writes a new
 * configuration, and a queue file when links are given, before it calls Program.Start. Dispose
 * closes every form and resets the process-wide singletons and statics that the client changes.
 * The helpers let a test run the message loop until a condition holds, reach non-public fields and
 * methods by reflection, and click a button while a timer answers any dialog the click opens.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using ComponentFactory.Krypton.Toolkit;
using Edapi.Downloading;
using Edapi.Pluging;
using RSDownloader2;
using RSDownloader2.Config;
using RSDownloader2.Rapidshare;
using RSDownloader2.Tracing;

namespace Tests
{
    /// <summary>
    /// Starts the client as Program does, with a configuration and a queue file that the test writes.
    /// </summary>
    public abstract class ClientTests : TestBase
    {
        private readonly List<string> _dialogs = new List<string>();

        public ClientTests()
        {
            // Each test then sees only the configuration and queue that StartProgram writes and
            // only its own log lines; File.Delete does nothing when a file is absent.
            foreach (string file in new[] { Program.ConfigFile, Program.QueueFile, Path.Combine(Program.AppFolder, "log.txt") })
                File.Delete(file);
        }

        public override void Dispose()
        {
            // Copied to a list first because disposing a form removes it from
            // Application.OpenForms, which would break the enumeration.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
            // Trace.Listeners is process-wide, so TimeTrace listeners left here would keep
            // receiving trace output in later tests; listeners of other types stay.
            foreach (TraceListener listener in Trace.Listeners.OfType<TimeTrace>().ToList()) Trace.Listeners.Remove(listener);
            // TransferFactory and PluginProcessor are shared singletons; only HttpDownloadMatcher
            // is kept, so matchers added by plug-ins or tests cannot change which download type a
            // later test gets.
            TransferFactory.Instance.Matchers.RemoveAll(m => !(m is HttpDownloadMatcher));
            PluginProcessor.Instance.Plugins.Clear();
            // The retry limit is static, so it is set back to 3 for the next test.
            AbstractDownload.MaxTries = 3;
            base.Dispose();
        }

        /// <summary>
        /// setup runs after the defaults (auto-login, destination set to the test folder), so it
        /// can override them; an empty queue writes no queue file, and the constructor has already
        /// deleted any old one.
        /// </summary>
        protected void StartProgram(Action<Configuration> setup, params RapidshareLink[] queue)
        {
            Configuration configuration = new Configuration();
            configuration.AutoLogin = true;
            configuration.Destination = Folder;
            if (setup != null) setup(configuration);
            Configuration.SaveConfiguration(configuration, Program.ConfigFile);
            if (queue.Length > 0)
            {
                SerializableRapidshareLinkList list = new SerializableRapidshareLinkList();
                list.AddRange(queue);
                using (FileStream stream = File.Create(Program.QueueFile))
                    new XmlSerializer(typeof(SerializableRapidshareLinkList)).Serialize(stream, list);
            }
            Program.Start();
        }

        /// <summary>
        /// Runs the window loop until the condition holds.
        /// </summary>
        protected static void Pump(Func<bool> condition, int milliseconds = 30000)
        {
            // Deadline in wall-clock time; the default is 30 seconds.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < end)
            {
                // DoEvents handles pending window messages on this thread so forms and timers can
                // make progress; the 20 ms sleep keeps the loop from spinning.
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // The condition is checked once more after the deadline, so a timeout fails the test
            // instead of returning silently.
            Assert(condition());
        }

        private static void Assert(bool condition)
        {
            Xunit.Assert.True(condition);
        }

        protected static T Field<T>(object owner, string name)
        {
            // The field must be declared on the owner's runtime type; GetField does not return
            // private fields declared on base classes.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        protected static object Call(object owner, string name, params object[] arguments)
        {
            // The overload is chosen by the runtime types of the arguments, so no argument may be
            // null; only non-public instance methods are searched. E.g. Call(form, "GrabLinks",
            // "url", false) looks for GrabLinks(string, bool).
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null,
                arguments.Select(a => a.GetType()).ToArray(), null).Invoke(owner, arguments);
        }

        /// <summary>
        /// Clicks the button that the box shows for the spec.
        /// </summary>
        protected static void ClickSpec(Control box, ButtonSpecAny spec)
        {
            // Looks among the box's sibling controls for the single Button whose Name equals the
            // spec's UniqueName; Single throws if there is none or more than one.
            box.Parent.Controls.OfType<Button>().Single(b => b.Name == spec.UniqueName).PerformClick();
        }

        /// <summary>
        /// Answers a file dialog with the path.
        /// </summary>
        protected static void ChooseFile(Form dialog, string path)
        {
            // Types the path into the one combo box with free-text style, then presses the button
            // captioned Save or Open; Single requires exactly one of each on the dialog.
            dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            dialog.Controls.OfType<Button>().Single(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        }

        /// <summary>
        /// Clicks, and answers each dialog that the click opens with the answer (which closes it); gives
        /// the dialogs' captions.
        /// </summary>
        protected List<string> ClickAnswering(Action click, Action<Form> answer)
        {
            // Forms already open before the click are noted, so the timer acts only on forms that
            // the click opened.
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            List<string> captions = new List<string>();
            // A Windows Forms timer ticks on this thread, so it fires only while click is
            // processing messages, as inside a modal dialog; this lets a dialog the click shows be
            // answered and closed so that click can return.
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Except(before).ToList())
                {
                    // Hidden forms are skipped, so a dialog is recorded only once it is shown.
                    if (!dialog.Visible) continue;
                    captions.Add(dialog.Text);
                    if (answer != null) answer(dialog);
                    // If the answer left the dialog open, it is closed here so the click can
                    // return.
                    if (dialog.Visible) dialog.Close();
                }
            };
            timer.Start();
            click();
            timer.Stop();
            return captions;
        }
    }
}
