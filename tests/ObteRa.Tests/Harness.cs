using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using _840HXL_Controller;
using DeviceStandIn;
using KMain.KControls;
using Xunit;

// The tests drive one user interface at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObteRa.Tests
{
    /// <summary>
    /// A pseudo-terminal pair made by socat: the device stand-in answers on one end, the program
    /// connects to the other. Without options nothing answers.
    /// </summary>
    sealed class DeviceOnPty : IDisposable
    {
        public readonly string ProgramPort;
        public readonly Device Device;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "obtera-" + Guid.NewGuid().ToString("N"));
        private readonly Process socat;
        private readonly FileStream devicePort;

        public DeviceOnPty(DeviceOptions options)
        {
            Directory.CreateDirectory(folder);
            string devicePath = Path.Combine(folder, "device");
            ProgramPort = Path.Combine(folder, "program");
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + devicePath + " pty,raw,echo=0,link=" + ProgramPort) { UseShellExecute = false });
            Assert.True(Ui.WaitFor(() => File.Exists(devicePath) && File.Exists(ProgramPort)), "socat made no pair");
            devicePort = new FileStream(devicePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            if (options != null)
            {
                Device = new Device(options, TextWriter.Null);
                new Thread(() => Device.Run(devicePort)) { IsBackground = true }.Start();
            }
        }

        public void Dispose()
        {
            devicePort.Dispose();
            socat.Kill();
            socat.WaitForExit();
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// The program's main window, shown; closing it runs the program's own closing.
    /// </summary>
    sealed class MainWindow : IDisposable
    {
        public readonly FrmMain Form = new FrmMain();

        public MainWindow()
        {
            Form.Show();
            Ui.WaitFor(() => Form.Visible);
        }

        public T Get<T>(string name)
        {
            return (T)typeof(FrmMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public object Call(string method, params object[] args)
        {
            return typeof(FrmMain).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, args);
        }

        public string LabelText(string name)
        {
            return Get<KLabel>(name).LabelText;
        }

        /// <summary>
        /// Clicks Connect and answers the Connect dialog with RS232 and the port.
        /// </summary>
        public void Connect(string port)
        {
            Ui.OnDialog<ConnectionDlg>(dialog =>
            {
                Ui.Find(dialog, "cmbPort").Text = port;
                Ui.Find<Button>(dialog, "btnOk").PerformClick();
            });
            Ui.Click(Get<KButton>("kBtnConnect"));
        }

        /// <summary>
        /// Connects and waits for the first status replies.
        /// </summary>
        public void ConnectAndWait(string port)
        {
            Connect(port);
            Assert.True(Ui.WaitFor(() => LabelText("kLblOutSignalType") != "" && LabelText("kLblOutAudFreq") != "" && LabelText("kLblDevLoadStatus") != ""),
                        "no status from the device");
        }

        public bool Idle()
        {
            return Ui.WaitFor(() => Get<CommandType>("waitResponse") == CommandType.Unknown);
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
        }
    }

    /// <summary>
    /// Closes the next alert with OK and keeps its text.
    /// </summary>
    sealed class Alert : IDisposable
    {
        private readonly IDisposable watch;

        public Alert()
        {
            watch = Ui.OnDialog<KMain.KUtility.ConfirmDialog>(alert =>
            {
                Text = Ui.Find(alert, "lblMessage").Text;
                Ui.Find<Button>(alert, "btnOk").PerformClick();
            });
        }

        public string Text { get; private set; }

        public void Dispose()
        {
            watch.Dispose();
        }
    }

    static class Ui
    {

        /// <summary>
        /// Pumps the message loop until condition holds; false after the timeout.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Runs action on the dialog of type T once it is shown (inside its modal loop).
        /// </summary>
        public static IDisposable OnDialog<T>(Action<T> action) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible);
                if (dialog == null)
                    return;
                timer.Dispose();
                action(dialog);
            };
            timer.Start();
            return timer;
        }

        public static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).Single();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)Find(parent, name);
        }

        /// <summary>
        /// A click as the mouse gives it.
        /// </summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// The text of a toggle's label, by the order in which it was added.
        /// </summary>
        public static string LabelText(KToggle toggle, int index)
        {
            object label = ((IList)typeof(KToggle).GetField("labels", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(toggle))[index];
            return (string)label.GetType().GetField("Text").GetValue(label);
        }
    }
}
