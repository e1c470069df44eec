using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AZrctrl;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AZrctrl.Tests
{
    /// <summary>
    /// Drives MainForm's own handlers, answers the dialogs they open, and runs the box stand-in
    /// on a free loopback port.
    /// </summary>
    public unsafe class UI : IDisposable
    {
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        private readonly System.Windows.Forms.Timer dialogTimer = new System.Windows.Forms.Timer();

        public MainForm Form;
        public STBStub.Box Box;
        public String Address;
        public readonly List<String> Messages = new List<String>();
        private readonly HashSet<Form> answered = new HashSet<Form>();
        // Called with each dialog other than a message box; a message box is answered by its first button
        public Action<Form> OnDialog = f => f.Close();

        public UI(bool withBox = true)
        {
            Module1.channelListClear(Module1.channelList);
            Module1.scriptsLoad(Module1.rcb, Path.Combine(Path.GetTempPath(), "none.txt"));
            Settings_st* s = Module1.settings;
            s->lastSize = -1;
            s->stbCount = 0;
            s->stbSelected = -1;
            s->clProvider = s->clCountry = 0;
            typeof(MainForm).GetField("channelMenuShown", All).SetValue(null, (byte)0);
            if (withBox) {
                Address = FreeAddress();
                Box = new STBStub.Box(Address, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.chl"));
                Box.Start();
                Module1.stbAdd(s, "Stand-in", Address);
                Module1.stbSelect(s, Module1.String2WCHAR("Stand-in"));
            }
            dialogTimer.Interval = 100;
            dialogTimer.Tick += answerDialogs;
            dialogTimer.Start();
        }

        // A loopback address that nothing listens on
        public static String FreeAddress()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            String address = "127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return address;
        }

        public MainForm Open()
        {
            Form = new MainForm();
            Form.Show();
            Application.DoEvents();
            return Form;
        }

        private void answerDialogs(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) {
                if (f == Form || !f.Visible || answered.Contains(f)) {
                    continue;
                }
                // Answered after this tick returns, so a message box the answer opens is seen too.
                answered.Add(f);
                FieldInfo text = f.GetType().GetField("msgbox_text", All);
                if (text != null) {
                    Messages.Add((String)text.GetValue(f));
                    f.BeginInvoke((Action)(() => ((Button[])f.GetType().GetField("buttons", All).GetValue(f))[0].PerformClick()));
                } else {
                    f.BeginInvoke(OnDialog, f);
                }
            }
        }

        /// <summary>
        /// Answers a file dialog with a path and the filter at typeIndex.
        /// </summary>
        public static Action<Form> FileDialog(String path, int typeIndex = 0)
        {
            return f => {
                List<ComboBox> combos = new List<ComboBox>();
                Button button = null;
                foreach (Control c in f.Controls) {
                    if (c.GetType() == typeof(ComboBox)) { combos.Add((ComboBox)c); }
                    if (c is Button && (c.Text == "Save" || c.Text == "Open")) { button = (Button)c; }
                }
                // The file type list comes first, then the file name.
                combos[0].SelectedIndex = typeIndex;
                combos[1].Text = path;
                button.PerformClick();
            };
        }

        public object Call(String name, params object[] args)
        {
            return typeof(MainForm).GetMethod(name, All).Invoke(Form, args);
        }

        public T Get<T>(String name)
        {
            return (T)typeof(MainForm).GetField(name, All).GetValue(Form);
        }

        /// <summary>
        /// Clicks a menu item by its text through the handler that owns it.
        /// </summary>
        public void Click(String handler, String text)
        {
            Call(handler, null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem(text)));
        }

        /// <summary>
        /// Pumps events until the worker is done and the condition holds.
        /// </summary>
        public void WaitFor(Func<bool> done, int ms = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            do {
                Application.DoEvents();
                Thread.Sleep(20);
                Thread worker = Get<Thread>("thread");
                if (done() && (worker == null || !worker.IsAlive)) {
                    return;
                }
            } while (DateTime.Now < end);
            throw new TimeoutException("Condition not met in " + ms + " ms; keys " + (Box == null ? "" : String.Join(",", Box.Keys)) + "; messages " + String.Join("|", Messages) + "; worker " + (Get<Thread>("thread") != null && Get<Thread>("thread").IsAlive) + " running " + Get<bool>("threadRunning"));
        }

        public void Dispose()
        {
            dialogTimer.Dispose();
            if (Form != null) {
                Form.Dispose();
            }
            if (Box != null) {
                Box.Stop();
            }
        }
    }
}
