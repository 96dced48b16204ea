using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using _840HXL_Controller;
using _840HXL_Controller.Properties;
using DeviceStandIn;
using EDIDManager;
using KMain.KControls;
using LandeNia;
using Xunit;

namespace ObteRa.Tests
{
    /// <summary>
    /// The jobs that talk to the device, through FrmMain and the device stand-in on a
    /// pseudo-terminal.
    /// </summary>
    public class DeviceJobTests
    {
        [Fact]
        public void ConnectShowsTheDeviceAndDisconnectClearsIt()
        {
            File.Delete("LogFile.txt");
            Logger.EnableLogging = true;
            try
            {
                using (DeviceOnPty pty = new DeviceOnPty(new DeviceOptions()))
                using (MainWindow main = new MainWindow())
                {
                    KToggle pattern1 = main.Get<KToggle>("kTogPattern1");
                    Assert.False(pattern1.Enabled);

                    main.ConnectAndWait(pty.ProgramPort);

                    Assert.Equal("Disconnect", main.Get<KButton>("kBtnConnect").Text);
                    Assert.True(pattern1.Enabled);
                    Assert.True(Ui.WaitFor(() => pattern1.Selected));
                    Assert.Equal("640x480 60", Ui.LabelText(main.Get<KToggle>("kTogRes17"), 2));
                    Assert.True(Ui.WaitFor(() => main.LabelText("kLblDevType") == "HDMI" && main.LabelText("kLblOutDeepColor") == "36 bit"));
                    Assert.Equal("HPD", main.LabelText("kLblDevLoadStatus"));
                    Assert.Equal("48K/s", main.LabelText("kLblOutAudFreq"));
                    Assert.Equal(" No HDCP", main.LabelText("kLblOutHDCP"));
                    string log = File.ReadAllText("LogFile.txt");
                    Assert.Contains("tx:170 1 2 0 0 3 ", log);
                    Assert.Contains("rx:170 1 2 0 8 ", log);

                    Ui.Click(main.Get<KButton>("kBtnConnect"));

                    Assert.Equal("Connect", main.Get<KButton>("kBtnConnect").Text);
                    Assert.False(pattern1.Enabled);
                    Assert.False(pattern1.Selected);
                    Assert.Equal("", main.LabelText("kLblDevType"));
                }
            }
            finally
            {
                Logger.EnableLogging = false;
            }
        }

        [Fact]
        public void NoMonitorShowsNoHpdAndLeavesTheEdidEmpty()
        {
            using (DeviceOnPty pty = new DeviceOnPty(new DeviceOptions { MonitorConnected = false }))
            using (MainWindow main = new MainWindow())
            {
                main.ConnectAndWait(pty.ProgramPort);

                Assert.Equal("No HPD", main.LabelText("kLblDevLoadStatus"));
                Assert.Equal(Color.Maroon, main.Get<KLabel>("kLblDevLoadStatus").ForeColor);

                main.Call("FrmMain_KeyUp", main.Form, new KeyEventArgs(Keys.F5));
                Assert.True(main.Idle());
                Assert.Equal("", main.LabelText("lblModelNameData"));
                Assert.Equal("", main.LabelText("lblNativeResolutionData"));
            }
        }

        [Fact]
        public void ConnectionFailuresEndDisconnectedWithAnAlert()
        {
            using (MainWindow main = new MainWindow())
            {
                Alert alert = new Alert();
                main.Connect("/dev/no-such-port");
                Assert.Equal("Unable to connect to the device!", alert.Text);
                Assert.Equal("Connect", main.Get<KButton>("kBtnConnect").Text);

                using (DeviceOnPty silent = new DeviceOnPty(null))
                {
                    alert = new Alert();
                    main.Connect(silent.ProgramPort);
                    Assert.Equal("Disconnect", main.Get<KButton>("kBtnConnect").Text);
                    Assert.True(Ui.WaitFor(() => alert.Text != null), "no alert for the silent device");
                    Assert.Contains("does not respond", alert.Text);
                    Assert.Equal("Connect", main.Get<KButton>("kBtnConnect").Text);
                    Assert.False(main.Get<KToggle>("kTogRes1").Enabled);
                }
            }
        }

        [Fact]
        public void WithNoDisconnectCheckASilentDeviceOnlyEndsTheWait()
        {
            using (DeviceOnPty silent = new DeviceOnPty(null))
            using (MainWindow main = new MainWindow())
            using (Alert alert = new Alert())
            {
                main.Get<CheckBox>("chkBoxNoDisconectCheck").Checked = true;
                main.Connect(silent.ProgramPort);
                Assert.Equal(CommandType.GetDevAddrSoftVersion, main.Get<CommandType>("waitResponse"));

                Assert.True(main.Idle());
                Ui.WaitFor(() => false, 1000);
                Assert.Null(alert.Text);
                Assert.Equal("Disconnect", main.Get<KButton>("kBtnConnect").Text);
            }
        }

        [Fact]
        public void PresetFiveSetsTheDeviceAndDviGreysAudioAndColour()
        {
            using (DeviceOnPty pty = new DeviceOnPty(new DeviceOptions()))
            using (MainWindow main = new MainWindow())
            {
                main.ConnectAndWait(pty.ProgramPort);

                Ui.Click(main.Get<KButton>("btnCombine5"));

                // HDCP on, resolution 11, pattern 11, colour space RGB, DVI.
                Assert.Equal(new byte[] { 1, 11, 11, 0, 1, 2, 0, 0 }, pty.Device.OutputStatus);
                Assert.True(Ui.WaitFor(() => main.LabelText("kLblOutSignalType") == "DVI" && !main.Get<KToggle>("kTogAudioSamp48Khz").Enabled));
                Assert.False(main.Get<KToggle>("kTogColorSpaceYuv444").Enabled);
                Assert.True(main.Get<KToggle>("kTogRes12").Selected);
                // The shortcuts work again once the preset is done.
                Assert.True(main.Get<KButton>("btnCombine1").Enabled);
            }
        }

        [Fact]
        public void PatternButtonCyclesTwoTwelveTwentyTwo()
        {
            using (DeviceOnPty pty = new DeviceOnPty(new DeviceOptions()))
            using (MainWindow main = new MainWindow())
            {
                main.ConnectAndWait(pty.ProgramPort);
                foreach (byte pattern in new byte[] { 1, 11, 21, 1 })
                {
                    Ui.Click(main.Get<KButton>("btnPatterns2_12_22"));
                    Assert.True(main.Idle());
                    Assert.Equal(pattern, pty.Device.OutputStatus[2]);
                }
            }
        }

        [Fact]
        public void DeviceResetBringsBackTheDefaults()
        {
            using (DeviceOnPty pty = new DeviceOnPty(new DeviceOptions()))
            using (MainWindow main = new MainWindow())
            {
                main.ConnectAndWait(pty.ProgramPort);
                KToggle pattern5 = main.Get<KToggle>("kTogPattern5");
                Ui.Click(pattern5);
                Assert.True(main.Idle());
                Assert.Equal(4, pty.Device.OutputStatus[2]);

                main.Get<ToolStripMenuItem>("deviceResetToolStripMenuItem").PerformClick();

                Assert.True(main.Idle());
                Assert.Equal(0, pty.Device.OutputStatus[2]);
                Assert.True(Ui.WaitFor(() => main.Get<KToggle>("kTogPattern1").Selected && !pattern5.Selected));
            }
        }

        [Fact]
        public void F5ShowsTheMonitorsEdid()
        {
            DeviceOptions monitor = new DeviceOptions
            {
                MonitorName = "Studio 27", ManufacturerId = "XYZ", ProductCode = 0x0042, SerialNumber = 4711, PreferredTiming = 8
            };
            using (DeviceOnPty pty = new DeviceOnPty(monitor))
            using (MainWindow main = new MainWindow())
            {
                main.ConnectAndWait(pty.ProgramPort);

                main.Call("FrmMain_KeyUp", main.Form, new KeyEventArgs(Keys.F5));

                Assert.True(Ui.WaitFor(() => main.LabelText("lblNativeResolutionData") != ""));
                Assert.Equal("Studio 27", main.LabelText("lblModelNameData"));
                Assert.Equal("XYZ", main.LabelText("lblManufacturerData"));
                Assert.Equal("0x0042", main.LabelText("lblProductCodeData"));
                Assert.Equal("4711", main.LabelText("lblSerialNumberData"));
                Assert.Equal("Digital", main.LabelText("lblInputSignalData"));
                Assert.Equal("1280x720 60", main.LabelText("lblNativeResolutionData"));
                Assert.True(main.Idle());
            }
        }

        [Fact]
        public void UserResolutionsTakeStandardOrAdvancedTimingsAndKeepTheirNames()
        {
            UserResolutionsSettings.Default.Reset();
            using (DeviceOnPty pty = new DeviceOnPty(new DeviceOptions()))
            {
                using (MainWindow main = new MainWindow())
                {
                    main.ConnectAndWait(pty.ProgramPort);
                    // Slot 1 is the output: its edit selects it again, on the form's thread.
                    Ui.Click(main.Get<KToggle>("kTogRes17"));
                    Assert.True(main.Idle());
                    File.Delete("LogFile.txt");
                    Logger.EnableLogging = true;
                    Control.CheckForIllegalCrossThreadCalls = true;
                    string refusal = null;
                    EditUserResolution(main, "kBtnConfRes1", dialog =>
                    {
                        Ui.Find(dialog, "txtName").Text = " ";
                        Ui.Find<ListBox>(dialog, "lstResolutions").SelectedIndex = 23;
                        Alert alert = new Alert();
                        Ui.Find<Button>(dialog, "btnOk").PerformClick();
                        refusal = alert.Text;
                        Ui.Find(dialog, "txtName").Text = "Studio";
                    });
                    Assert.Equal("Give the resolution a name.", refusal);
                    bool selectedAgain = Ui.WaitFor(() => File.ReadAllText("LogFile.txt").Contains("tx:170 1 5 "));
                    Logger.EnableLogging = false;
                    Control.CheckForIllegalCrossThreadCalls = false;
                    Assert.True(selectedAgain && main.Idle());

                    EditUserResolution(main, "kBtnConfRes2", dialog =>
                    {
                        Ui.Find(dialog, "txtName").Text = "Stage";
                        Ui.Find<RadioButton>(dialog, "rbAdvanced").Checked = true;
                        string[] fields = { "txtPixelClock", "txtHActive", "txtHBlanking", "txtHSyncOffset", "txtHSyncWidth",
                                            "txtVActive", "txtVBlanking", "txtVSyncOffset", "txtVSyncWidth" };
                        string[] values = { "74250", "1280", "370", "110", "40", "720", "30", "5", "5" };
                        for (int i = 0; i < fields.Length; i++)
                            Ui.Find(dialog, fields[i]).Text = values[i];
                    });

                    KToggle res17 = main.Get<KToggle>("kTogRes17");
                    KToggle res18 = main.Get<KToggle>("kTogRes18");
                    Assert.True(Ui.WaitFor(() => Ui.LabelText(res17, 2) == "1920x1080 60" && Ui.LabelText(res18, 2) == "1280x720 60"));
                    Assert.Equal("Studio", Ui.LabelText(res17, 1));
                    Assert.Equal("Stage", Ui.LabelText(res18, 1));
                    Assert.Equal("148500", new CEA_Editor.Detailed_Timing(pty.Device.UserTimings[0]).GetPixelClock());
                    Assert.Equal("74250", new CEA_Editor.Detailed_Timing(pty.Device.UserTimings[1]).GetPixelClock());
                    Assert.True(main.Get<KButton>("kBtnConfRes3").Enabled);
                }
                using (MainWindow again = new MainWindow())
                {
                    KToggle res17 = again.Get<KToggle>("kTogRes17");
                    Assert.Equal("Studio", Ui.LabelText(res17, 1));
                    Assert.Equal("1920x1080 60", Ui.LabelText(res17, 2));
                }
            }
        }

        /// <summary>
        /// Clicks the edit button; the dialog opens when the device has sent the slot's timing.
        /// </summary>
        private static void EditUserResolution(MainWindow main, string editButton, Action<FrmUserResolutionConf> fill)
        {
            bool done = false;
            Ui.OnDialog<FrmUserResolutionConf>(dialog =>
            {
                fill(dialog);
                Ui.Find<Button>(dialog, "btnOk").PerformClick();
                done = true;
            });
            Ui.Click(main.Get<KButton>(editButton));
            Assert.True(Ui.WaitFor(() => done));
            Assert.True(main.Idle());
        }
    }
}
