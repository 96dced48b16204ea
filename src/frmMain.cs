/*
 * Lets a user connect to a device and view and change its video and audio output settings.
 * Connecting creates a DeviceCommunicator, asks for the device address and the user-defined
 * timings, and starts a quarter-second timer. When no reply is awaited, the timer asks in turn for
 * three status replies and disconnects a device that stays silent. Frames come back through
 * dataReceived, which routes each one by its command code to the label, toggle and cache updates.
 * Each selection sends one set command and sets waitResponse, and further selections are ignored
 * until the reply arrives or the wait times out. The preset buttons chain several selections, and
 * DoCombineActions pumps messages until each reply arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using KMain;
using KMain.KControls;
using KMain.KUtility;
using _840HXL_Controller.Properties;
using Timer = System.Windows.Forms.Timer;
using EDIDManager;
using EDIDManager.Tools;
using System.Drawing;
using System.Net.NetworkInformation;


namespace _840HXL_Controller
{
    public partial class FrmMain : KForm
    {
        public const string PRODUCT_NAME = "ObteRa";

        /// <summary>
        /// The open link to the device, or null while disconnected; sendCommand silently drops
        /// frames while it is null, and several handlers test it before acting.
        /// </summary>
        private DeviceCommunicator devCom;
        /// <summary>
        /// Set on each successful connect; UpdateGetEdidMenuItemVisibility reads it to show the
        /// EDID menu item only on an RS232 link.
        /// </summary>
        private DeviceCommunicator.ConnectionTypes _connectionType;
        /// <summary>
        /// Builds every outgoing frame; its DeviceAddress is overwritten from the first payload
        /// byte of the GetDevAddrSoftVersion reply.
        /// </summary>
        private CommandsComposer cmdComposer;
        /// <summary>
        /// The command whose reply is awaited; Unknown when none is.
        /// </summary>
        private CommandType waitResponse;
        /// <summary>
        /// The frame last sent for each command, sent again by "Resend Commands".
        /// </summary>
        private readonly Dictionary<CommandType, byte[]> lastCommands = new Dictionary<CommandType, byte[]>();
        /// <summary>
        /// Every selectable toggle and the byte it sends.
        /// </summary>
        private Dictionary<KToggle, byte> dictSendParam;
        /// <summary>
        /// The edit button of each user-defined resolution and its toggle.
        /// </summary>
        private Dictionary<KButton, KToggle> dictConfUserRes;
        /// <summary>
        /// The highlighted toggle of each group, or null when the group shows none; changeSelected
        /// swaps them, and frmControlsEnabled(false) clears all eight.
        /// </summary>
        private KToggle selectedRes;
        private KToggle selectedPattern;
        private KToggle selectedSignalMode;
        private KToggle selectedHDCP;
        private KToggle selectedColorSpace;
        private KToggle selectedColorDepth;
        private KToggle selectedAudioSample;
        private KToggle selectedAudioBitrate;
        /// <summary>
        /// The byte that the selected resolution sends.
        /// </summary>
        private int selectedIndex;
        /// <summary>
        /// The detailed timings of the seven user-defined slots, as the device gave them.
        /// </summary>
        private byte[][] userDefResBytes;
        /// <summary>
        /// Status timer ticks since the device last answered.
        /// </summary>
        private int noResponseCounter;
        /// <summary>
        /// Ticks spent waiting for each command's reply, indexed by CommandType.
        /// </summary>
        private int[] noResponseCounters;
        /// <summary>
        /// Makes the next output status reply show the device's choices on the toggles even while
        /// a command waits.
        /// </summary>
        private bool needCheckValidLabels = true;
        /// <summary>
        /// Drives status polling, the silence check and the per-command timeouts; it runs only
        /// while connected and is paused while the user-resolution dialog is open.
        /// </summary>
        private Timer timerOutputStatus;
        /// <summary>
        /// In ticks of timerOutputStatus, a quarter second each.
        /// </summary>
        private int timeOutValue;
        /// <summary>
        /// Rotating counter whose remainder modulo 3 picks the next status request; it is advanced
        /// only on ticks when no reply is awaited.
        /// </summary>
        private int nextStatusPoll;
        /// <summary>
        /// Set while the window is minimized, so that the next size change, which is the restore,
        /// starts repaintTimer.
        /// </summary>
        private bool wasMinimized;
        /// <summary>
        /// True only while DoCombineActions is running a preset.
        /// </summary>
        private bool _isCombining;
        /// <summary>
        /// Collects the EDID chunks of GetMonitorEDID replies; StartGettingEdid replaces it with an
        /// empty one before each read.
        /// </summary>
        private EdidData _tempEdidData;
        /// <summary>
        /// Compares this assembly's version with the update source named in the settings.
        /// </summary>
        private AppUpdate _appUpdate;

        /// <summary>
        /// The maps, the timer and the timeout must all exist before the form loads, because
        /// FrmMain_Load and every handler read them.
        /// </summary>
        public FrmMain()
        {
            InitializeComponent();
            InitializeAppearance();

            // The codes of RegData.cs (OutputStatus); Auto is 0 in every group.
            dictSendParam = new Dictionary<KToggle, byte>
            {
                { kTogSignalAuto, 0 }, { kTogSignalHdmi, 1 }, { kTogSignalDvi, 2 },
                { kTogHdcpNo, 0 }, { kTogHdcpYes, 1 },
                { kTogColorSpaceAuto, 0 }, { kTogColorSpaceRgb, 1 }, { kTogColorSpaceYuv444, 2 }, { kTogColorSpaceYuv422, 3 },
                { kTogColorDepthAuto, 0 }, { kTogColorDepth24Bit, 24 }, { kTogColorDepth30Bit, 30 }, { kTogColorDepth36Bit, 36 },
                { kTogAudioSampAuto, 0 }, { kTogAudioSamp44Khz, 1 }, { kTogAudioSamp48Khz, 2 }, { kTogAudioSamp88Khz, 3 },
                { kTogAudioSamp96Khz, 4 }, { kTogAudioSamp176Khz, 5 }, { kTogAudioSamp192Khz, 6 },
                { kTogAudioBitrateAuto, 0 }, { kTogAudioBitrate16Bit, 16 }, { kTogAudioBitrate20Bit, 20 }, { kTogAudioBitrate24Bit, 24 }
            };
            // kTogRes1 to kTogRes24 send 0 to 23; the user-defined slots are 16 to 22.
            for (byte i = 0; i < 24; i++)
                dictSendParam.Add((KToggle)panelResolutions.Controls["kTogRes" + (i + 1)], i);
            // Each pattern toggle sends the number held in its Tag string, so every Tag in
            // panelPatterns must parse as a byte or the constructor throws.
            foreach (KToggle tog in panelPatterns.Controls.OfType<KToggle>())
                dictSendParam.Add(tog, byte.Parse((string)tog.Tag));

            // Slot buttons 1 to 7 edit the toggles that send codes 16 to 22; kBtnConfRes_OnClick
            // turns the code back into a slot index from 0 to 6.
            dictConfUserRes = new Dictionary<KButton, KToggle>
            {
                { kBtnConfRes1, kTogRes17 }, { kBtnConfRes2, kTogRes18 }, { kBtnConfRes3, kTogRes19 }, { kBtnConfRes4, kTogRes20 },
                { kBtnConfRes5, kTogRes21 }, { kBtnConfRes6, kTogRes22 }, { kBtnConfRes7, kTogRes23 }
            };

            cmdComposer = new CommandsComposer();
            // Passing components adds the timer to the form's container, so it is disposed with
            // the form.
            timerOutputStatus = new Timer(components);
            // 250 ms, so timeOutValue counts quarter seconds: a value of 20 gives five seconds.
            timerOutputStatus.Interval = 250;
            timerOutputStatus.Tick += new EventHandler(timerOutputStatus_Tick);
            // Int32.Parse throws a FormatException if the text box does not hold a number when the
            // form is built; later edits go through btnUpdateTimeout_Click, which uses TryParse.
            timeOutValue = Int32.Parse(txtTimeOut.EditText);
            _appUpdate = new AppUpdate(typeof(FrmMain).Assembly.GetName().Version, Settings.Default.UpdateSource);
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            // The user-defined slots show their saved names and, where saved, their timings.
            for (int i = 0; i < 7; i++)
            {
                changeUserResLabelText(getResName(i), i);
                // Settings keys run from Res1Edid to Res7Edid. Each holds the comma-separated
                // decimal bytes that saveUserDefinedResolutions wrote, and a malformed entry makes
                // byte.Parse throw.
                string savedTiming = (string)UserResolutionsSettings.Default["Res" + (i + 1) + "Edid"];
                if (!string.IsNullOrEmpty(savedTiming))
                    showUserResTiming(i, savedTiming.Split(',').Select(byte.Parse).ToArray());
            }
            // Everything stays disabled until connect succeeds.
            frmControlsEnabled(false);
        }

        /*-------------------------------------------------------------------------------------------------*/
        #region Device link

        private void sendCommand(byte[] command, CommandType commandType)
        {
            if (devCom == null)
                return;
            // The frame is stored before it is written so that the tick can repeat it when "Resend
            // Commands" is checked; each later send of the same command type replaces it.
            lastCommands[commandType] = command;
            devCom.WriteCmd(command);
        }

        /// <summary>
        /// Marks commandType as awaited; the selection handlers ignore clicks until its reply.
        /// </summary>
        private void waitForEvent(CommandType commandType)
        {
            // Clears any ticks left from an earlier wait for this command, so the new wait gets
            // the full timeout.
            noResponseCounters[(int)commandType] = 0;
            // From here until dataReceived or the tick clears it, the selection handlers and
            // resetToolStripMenuItem_Click return without sending.
            waitResponse = commandType;
        }

        private void initialiseNoResponseCounters()
        {
            noResponseCounter = 0;
            // Sized by the largest CommandType value plus one so that a command code can index it
            // directly. For example, if the largest value were 40, the array would hold 41
            // counters.
            noResponseCounters = new int[Enum.GetValues(typeof(CommandType)).Cast<int>().Max() + 1];
        }

        /// <summary>
        /// Called by the link's reader through Invoke when frames have arrived: acts on each by
        /// its command code. The awaited reply, or an error reply, ends the wait.
        /// </summary>
        internal void dataReceived()
        {
            byte[] frame;
            // Drains every queued frame in one call. It stops when ReadCmd returns null, or as
            // soon as devCom is null.
            while (devCom != null && (frame = devCom.ReadCmd()) != null)
            {
                // Any frame counts as the device answering and restarts the silence countdown in
                // the tick.
                noResponseCounter = 0;
                PartOfEDID reply = new PartOfEDID();
                // frame[2] is the command code and frame[3] a slot or chunk index; the whole frame
                // and frame[4] go to PartOfEDID, which yields the payload bytes.
                reply.parseBytes(frame, frame[4]);
                byte[] data = reply.getBytes();
                CommandType commandType = (CommandType)frame[2];
                switch (commandType)
                {
                    case CommandType.GetDevAddrSoftVersion:
                        cmdComposer.DeviceAddress = data[0];
                        break;
                    case CommandType.GetOutputStatus:
                        showOutputStatus(data);
                        break;
                    case CommandType.GetActualOutputStatus:
                        showActualOutputStatus(data);
                        break;
                    case CommandType.GetMonitorStatus:
                        showMonitorStatus(data);
                        break;
                    case CommandType.GetDetailedTiming:
                        // frame[3] is the slot index from 0 to 6. The cache filled here is what
                        // saveUserDefinedResolutions writes out, and a higher index would throw.
                        userDefResBytes[frame[3]] = data;
                        showUserResTiming(frame[3], data);
                        // The edit button asked for this timing: the dialog opens with it.
                        if (waitResponse == CommandType.GetDetailedTiming)
                        {
                            // The wait is cleared before the modal dialog opens, because the
                            // dialog runs its own message loop during which ticks and frames keep
                            // arriving.
                            waitResponse = CommandType.Unknown;
                            showUserResConfDlg(frame[3], data);
                        }
                        break;
                    case CommandType.GetMonitorEDID:
                        _tempEdidData.ByteList.AddRange(data);
                        _tempEdidData.Index = frame[3];
                        // While the device reports chunk index 0 or more data to come, the
                        // continue also skips the wait check below, so the GetMonitorEDID wait
                        // lasts until the final chunk.
                        if (_tempEdidData.Index == 0 || _tempEdidData.IsGettingData)
                            continue;
                        showEdidData();
                        break;
                }
                // The awaited reply or an error reply ends the wait; replies to other commands,
                // such as the status polls, leave it in place.
                if (commandType == waitResponse || frame[2] == CommandsComposer.Error)
                    waitResponse = CommandType.Unknown;
            }
        }

        /// <summary>
        /// Every quarter second: gives up on a silent device, counts the wait for an awaited
        /// reply, and otherwise asks for the next of the three status replies.
        /// </summary>
        private void timerOutputStatus_Tick(object sender, EventArgs e)
        {
            // Every tick counts and every frame resets the count. With timeOutValue at 20, the
            // 21st silent tick, just over five seconds, disconnects unless the "no disconnect
            // check" box is ticked.
            if (++noResponseCounter > timeOutValue && !chkBoxNoDisconectCheck.Checked)
            {
                // disconnect sets devCom to null, so any preset steps still to come return without
                // sending.
                disconnect();
                // A preset waiting for this device's reply goes on.
                waitResponse = CommandType.Unknown;
                showAlert(this, "The device does not respond. It has been disconnected.");
                return;
            }
            // Only one wait exists at a time, and no status poll is sent while it lasts.
            if (waitResponse != CommandType.Unknown)
            {
                // Counts ticks for the awaited command only. Past the timeout it either resends
                // the stored frame and keeps waiting, or gives up.
                if (++noResponseCounters[(int)waitResponse] > timeOutValue)
                {
                    noResponseCounters[(int)waitResponse] = 0;
                    if (chkBoxResendCommands.Checked)
                        sendCommand(lastCommands[waitResponse], waitResponse);
                    else
                        waitResponse = CommandType.Unknown;
                }
                return;
            }
            // Ticks with remainders 0, 1 and 2 ask for the output status, the actual output status
            // and the monitor status, so with no waits each one is refreshed every 750 ms.
            switch (nextStatusPoll++ % 3)
            {
                case 0:
                    sendCommand(cmdComposer.cmdGetOutputStatus(), CommandType.GetOutputStatus);
                    break;
                case 1:
                    sendCommand(cmdComposer.cmdGetActualOutputStatus(), CommandType.GetActualOutputStatus);
                    break;
                default:
                    sendCommand(cmdComposer.cmdGetMonitorStatus(), CommandType.GetMonitorStatus);
                    break;
            }
        }

        private void showOutputStatus(byte[] data)
        {
            // The payload must hold at least eight bytes, in this order: HDCP, resolution,
            // pattern, deep colour, colour space, HDMI/DVI, audio sample and audio bit; a shorter
            // one throws.
            OutputStatus status = new OutputStatus
            {
                FollowencryMonitor = data[0], Resolution = data[1], Pattern = data[2], DeepColor = data[3],
                ColorSpace = data[4], HdmiDvi = data[5], AudioSample = data[6], AudioBit = data[7]
            };
            // These two labels follow the device even while a user choice is pending.
            SetKLabel(kLblOutHDCP, status.txtHDCP());
            SetKLabel(kLblOutSignalType, status.txtHdmiDvi());
            // While a choice of the user's is on its way, the toggles keep showing it.
            if (!needCheckValidLabels && waitResponse != CommandType.Unknown)
                return;
            // A code that no toggle of the group sends gives null, which clears the group's
            // highlight instead of throwing.
            changeSelectedResolution(getToggle("kTogRes", status.Resolution));
            changeSelectedPattern(getToggle("kTogPattern", status.Pattern));
            changeSelectedSignalMode(getToggle("kTogSignal", status.HdmiDvi));
            changeSelectedHDCP(getToggle("kTogHdcp", status.FollowencryMonitor));
            changeSelectedColorSpace(getToggle("kTogColorSpace", status.ColorSpace));
            changeSelectedColorDepth(getToggle("kTogColorDepth", status.DeepColor));
            changeSelectedAudioSample(getToggle("kTogAudioSamp", status.AudioSample));
            changeSelectedAudioBitrate(getToggle("kTogAudioBitrate", status.AudioBit));
            // Colour and audio toggles stay enabled unless the device reports the DVI code, which
            // is 2.
            enableAudioAndColorButtons(status.HdmiDvi != dictSendParam[kTogSignalDvi]);
            // After the first full reply, later replies no longer override a pending user choice.
            needCheckValidLabels = false;
        }

        private void showActualOutputStatus(byte[] data)
        {
            // Four payload bytes in this order: deep colour, colour space, audio sample and audio
            // bit.
            ActualOutputStatus status = new ActualOutputStatus
            {
                DeepColor = data[0], ColorSpace = data[1], AudioSample = data[2], AudioBit = data[3]
            };
            SetKLabel(kLblOutColorSpace, status.txtColorSpace());
            SetKLabel(kLblOutDeepColor, status.txtDeepColor());
            SetKLabel(kLblOutAudFreq, status.txtAudioFreq());
            SetKLabel(kLblOutAudBit, status.txtAudioBitrate());
        }

        private void showMonitorStatus(byte[] data)
        {
            // Four payload bytes in this order: type, HDCP status, deep colour status and load
            // status.
            MonitorStatus status = new MonitorStatus
            {
                Type = data[0], HdcpStatus = data[1], DeepColorStatus = data[2], LoadStatus = data[3]
            };
            SetKLabel(kLblDevType, status.txtType());
            SetKLabel(kLblDevHDCP, status.txtHdcpStatus());
            SetKLabel(kLblDevDeepColor, status.txtDeepColor());
            SetKLabel(kLblDevLoadStatus, status.txtLoadStatus());
            // The style updates run after the new texts are set on their labels.
            UpdateKLblDevHDCPStyle();
            UpdateKLblDevLoadStatusStyle();
        }

        private void showEdidData()
        {
            // The collected chunks are parsed as one block, in the order they arrived.
            EdidReader edid = new EdidReader(_tempEdidData.ByteList.ToArray());
            SetKLabel(lblModelNameData, edid.GetModelName());
            SetKLabel(lblManufacturerData, edid.GetManufacturerId());
            SetKLabel(lblProductCodeData, edid.GetProductCode());
            SetKLabel(lblSerialNumberData, edid.GetSerialNumber());
            SetKLabel(lblInputSignalData, edid.IsDigitalInput() ? "Digital" : "Analog");
            // The native resolution is named from the first detailed timing, in the same way as
            // the user-defined slots.
            SetKLabel(lblNativeResolutionData, getUserDefinedResolutionName(edid.GetFirstDetailedTiming()));
            // The panel appears only once a complete read has been shown; ClearEdidData blanks its
            // labels but leaves it visible.
            pnlEdidData.Visible = true;
        }

        private void SetKLabel(KLabel label, string text)
        {
            label.LabelText = text;
            // Refresh repaints the label at once. Labels set inside DoCombineActions' waiting loop
            // therefore show up without waiting for a paint message.
            label.Refresh();
        }

        internal static void showAlert(IWin32Window owner, string text)
        {
            // A modal alert with only an OK button, owned by the given window; it is static so
            // code without a form instance can use it.
            ConfirmDialog messageBox = new ConfirmDialog();
            messageBox.setText("Alert", text);
            messageBox.Dialog_icon = ConfirmDialog.DIALOG_ICON.Alert;
            messageBox.ShowIcon = true;
            messageBox.showCancelButton(false);
            messageBox.ShowDialog(owner);
        }

        #endregion

        /*-------------------------------------------------------------------------------------------------*/
        #region Selections

        /// <summary>
        /// The toggle whose name starts with namePrefix (its group) and that sends value; null
        /// when the group has none.
        /// </summary>
        private KToggle getToggle(string namePrefix, int value)
        {
            // The name prefix picks the group, because the same byte is sent by toggles of several
            // groups. For example, getToggle("kTogColorDepth", 30) gives kTogColorDepth30Bit,
            // while 30 alone also matches no other group's toggle only by chance. The first match
            // in dictionary order wins.
            return dictSendParam.Keys.FirstOrDefault(tog => tog.Name.StartsWith(namePrefix) && dictSendParam[tog] == value);
        }

        /// <summary>
        /// The previous toggle of a group loses its highlight and tog gets it.
        /// </summary>
        private static KToggle changeSelected(KToggle previous, KToggle tog)
        {
            // Clicking the toggle that is already highlighted leaves it highlighted; a null tog
            // only clears the previous one.
            if (previous != null && previous != tog)
                previous.Selected = false;
            if (tog != null)
                tog.Selected = true;
            return tog;
        }

        private void changeSelectedResolution(KToggle tog)
        {
            selectedRes = changeSelected(selectedRes, tog);
            // selectedIndex keeps the last code sent or reported and is not cleared when tog is
            // null; ForceResolutionChange compares against it.
            if (tog != null)
                selectedIndex = dictSendParam[tog];
        }

        private void changeSelectedPattern(KToggle tog)
        {
            selectedPattern = changeSelected(selectedPattern, tog);
        }

        private void changeSelectedSignalMode(KToggle tog)
        {
            selectedSignalMode = changeSelected(selectedSignalMode, tog);
        }

        private void changeSelectedHDCP(KToggle tog)
        {
            selectedHDCP = changeSelected(selectedHDCP, tog);
        }

        private void changeSelectedColorSpace(KToggle tog)
        {
            selectedColorSpace = changeSelected(selectedColorSpace, tog);
        }

        private void changeSelectedColorDepth(KToggle tog)
        {
            selectedColorDepth = changeSelected(selectedColorDepth, tog);
        }

        private void changeSelectedAudioSample(KToggle tog)
        {
            selectedAudioSample = changeSelected(selectedAudioSample, tog);
        }

        private void changeSelectedAudioBitrate(KToggle tog)
        {
            selectedAudioBitrate = changeSelected(selectedAudioBitrate, tog);
        }

        /// <summary>
        /// A DVI signal carries neither audio nor a colour choice, so those toggles are greyed
        /// while it is sent. Nothing is enabled while disconnected.
        /// </summary>
        private void enableAudioAndColorButtons(bool state)
        {
            // "kTogColor" covers both colour space and colour depth, and "kTogAudio" covers both
            // audio groups. Since devCom must be non-null, the call from frmControlsEnabled(false)
            // disables them all.
            foreach (KToggle tog in dictSendParam.Keys.Where(tog => tog.Name.StartsWith("kTogColor") || tog.Name.StartsWith("kTogAudio")))
                tog.Enabled = state && devCom != null;
        }

        #endregion

        /*-------------------------------------------------------------------------------------------------*/
        #region User-defined resolutions

        private void changeUserResLabelText(string text, int settingIndex)
        {
            getToggle("kTogRes", settingIndex + 16).setLabelText(1, text);
        }

        private void showUserResTiming(int settingIndex, byte[] detailedTiming)
        {
            // The timing bytes are shown as text such as "1920x1080 60", built by
            // getUserDefinedResolutionName.
            getToggle("kTogRes", settingIndex + 16).setLabelText(2, getUserDefinedResolutionName(new CEA_Editor.Detailed_Timing(detailedTiming)));
        }

        /// <summary>
        /// The position in the resolution dialog's list of the slot's standard resolution, 255
        /// when it has none.
        /// </summary>
        private byte getPreDefResForUserRes(int index)
        {
            // Slots are stored in separate settings properties, so each index needs its own case;
            // any index outside 0 to 6 gets the Custom value.
            switch (index)
            {
                case 0:
                    return UserResolutionsSettings.Default.Res1ResNum;
                case 1:
                    return UserResolutionsSettings.Default.Res2ResNum;
                case 2:
                    return UserResolutionsSettings.Default.Res3ResNum;
                case 3:
                    return UserResolutionsSettings.Default.Res4ResNum;
                case 4:
                    return UserResolutionsSettings.Default.Res5ResNum;
                case 5:
                    return UserResolutionsSettings.Default.Res6ResNum;
                case 6:
                    return UserResolutionsSettings.Default.Res7ResNum;
            }
            return (byte)Resolution.Custom;
        }

        private void setUserResToPreDefRes(int index, byte preDefResIndex)
        {
            switch (index)
            {
                case 0:
                    UserResolutionsSettings.Default.Res1ResNum = preDefResIndex;
                    break;
                case 1:
                    UserResolutionsSettings.Default.Res2ResNum = preDefResIndex;
                    break;
                case 2:
                    UserResolutionsSettings.Default.Res3ResNum = preDefResIndex;
                    break;
                case 3:
                    UserResolutionsSettings.Default.Res4ResNum = preDefResIndex;
                    break;
                case 4:
                    UserResolutionsSettings.Default.Res5ResNum = preDefResIndex;
                    break;
                case 5:
                    UserResolutionsSettings.Default.Res6ResNum = preDefResIndex;
                    break;
                case 6:
                    UserResolutionsSettings.Default.Res7ResNum = preDefResIndex;
                    break;
            }

            // Saves the settings even when the index matched no slot.
            UserResolutionsSettings.Default.Save();
        }

        #endregion

        /*-------------------------------------------------------------------------------------------------*/
        #region Private methodes

        private void frmControlsEnabled( bool state )
        {
            // Enabling turns on every toggle, including colour and audio; the next output status
            // reply greys those again if the device sends DVI.
            foreach (KToggle tog in dictSendParam.Keys)
                tog.Enabled = state;

            foreach (KButton btn in dictConfUserRes.Keys)
                btn.ButtonEnabled = state;
                
            deviceResetToolStripMenuItem.Enabled = state;
            // Disabling also forgets every highlight and blanks every status label, so nothing
            // from the last session stays on screen.
            if (!state)
            {
                if (selectedRes != null) selectedRes.Selected = false;
                if (selectedPattern != null) selectedPattern.Selected = false;
                if (selectedSignalMode != null) selectedSignalMode.Selected = false;
                if (selectedHDCP != null) selectedHDCP.Selected = false;
                if (selectedColorSpace != null) selectedColorSpace.Selected = false;
                if (selectedColorDepth != null) selectedColorDepth.Selected = false;
                if (selectedAudioSample != null) selectedAudioSample.Selected = false;
                if (selectedAudioBitrate != null) selectedAudioBitrate.Selected = false;
                
                // Nulling the fields keeps changeSelected from touching toggles highlighted in the
                // previous session.
                selectedRes = selectedPattern = selectedSignalMode = selectedHDCP =
                selectedColorSpace = selectedColorDepth = selectedAudioSample = selectedAudioBitrate = null;

                kLblDevDeepColor.LabelText = "";
                kLblDevDeepColor.Refresh();

                kLblDevHDCP.LabelText = "";
                UpdateKLblDevHDCPStyle();
                kLblDevHDCP.Refresh();

                kLblDevLoadStatus.LabelText = "";
                UpdateKLblDevLoadStatusStyle();
                kLblDevLoadStatus.Refresh();

                kLblDevType.LabelText = "";
                kLblDevType.Refresh();

                kLblOutAudBit.LabelText = "";
                kLblOutAudBit.Refresh();

                kLblOutAudFreq.LabelText = "";
                kLblOutAudFreq.Refresh();

                kLblOutColorSpace.LabelText = "";
                kLblOutColorSpace.Refresh();

                kLblOutDeepColor.LabelText = "";
                kLblOutDeepColor.Refresh();

                kLblOutHDCP.LabelText = "";
                kLblOutHDCP.Refresh();

                kLblOutSignalType.LabelText = "";
                kLblOutSignalType.Refresh();

                // Greys the colour and audio toggles through the same path that showOutputStatus
                // uses.
                enableAudioAndColorButtons(state);
            }
            // The preset buttons follow the connection state as well.
            pnlCombineButtons.Enabled = state;
        }

        private void kBtnConnect_OnClick(object sender, EventArgs e)
        {
            if (devCom == null)
                connect();
            else
                disconnect();
        }

        private void connect()
        {
            // A fresh, empty cache, made even if the dialog is cancelled.
            // saveUserDefinedResolutions writes timings only once all seven slots have arrived
            // again.
            userDefResBytes = new byte[7][];
            ConnectionDlg connDlg = new ConnectionDlg();
            connDlg.ShowDialog(this);
            if (connDlg.DialogResult == DialogResult.OK)
            {
                frmControlsEnabled(true);
                // The counter array must exist before any disconnect, which clears it; the
                // failed-connect path below relies on this.
                initialiseNoResponseCounters();
                devCom = new DeviceCommunicator(connDlg.ConnectionType, connDlg.ConnectionString, this);
                // On failure, disconnect shuts the port, nulls devCom and disables the controls
                // enabled just above.
                if ( ! devCom.InitComPort() )
                {
                    ConfirmDialog messageBox = new ConfirmDialog();
                    messageBox.setText("Alert", "Unable to connect to the device!");
                    messageBox.Dialog_icon = ConfirmDialog.DIALOG_ICON.Alert;
                    messageBox.ShowIcon = true;
                    messageBox.showCancelButton(false);

                    messageBox.ShowDialog(this);
                    disconnect();
                    return;
                }
                kBtnConnect.Text = "Disconnect";
                // The address request is awaited, so selection clicks are ignored until its reply
                // or timeout. The timing request that follows is not awaited, and its replies only
                // fill the slot cache and labels.
                sendCommand(cmdComposer.cmdGetDevAddrSoftVer(), CommandType.GetDevAddrSoftVersion);
                waitResponse = CommandType.GetDevAddrSoftVersion;
                sendCommand(cmdComposer.cmdGetAllDetailedTiming(), CommandType.GetDetailedTiming);
                timerOutputStatus.Enabled = true;
                timerOutputStatus.Start();
                // Stored before UpdateGetEdidMenuItemVisibility reads it on the next line.
                _connectionType = connDlg.ConnectionType;
                UpdateGetEdidMenuItemVisibility();
            }
        }

        private void disconnect()
        {
            // Saves first, while the cache still holds this session's timings.
            saveUserDefinedResolutions();
            
            if (timerOutputStatus != null)
            {
                timerOutputStatus.Stop();
                timerOutputStatus.Enabled = false;
            }
            
            if (devCom != null)
            {
                devCom.ShutdownComPort();
                devCom = null;                
            }    

            // The next connection shows the device's own choices on the toggles from its first
            // status reply.
            needCheckValidLabels = true;
            kBtnConnect.Text = "Connect";
            frmControlsEnabled(false);
            noResponseCounter = 0;
            // Assumes initialiseNoResponseCounters has run, which connect does before any path
            // that can reach here.
            for (int i = 0; i < noResponseCounters.Length; i++)
                noResponseCounters[i] = 0;

            // The EDID item stays hidden until the next RS232 connection.
            getEDIDInfoToolStripMenuItem.Visible = false;
            ClearEdidData();
        }               

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The port is shut but devCom is not nulled, since the form is closing.
            if ( devCom != null )
                devCom.ShutdownComPort();
            Cursor = Cursors.Default;

            saveUserDefinedResolutions();
        }

        private void saveUserDefinedResolutions()
        {
            // Timings are written only when all seven slots are cached; otherwise the earlier
            // saved strings stay. Names and standard-resolution indexes are saved separately, when
            // they change.
            if (userDefResBytes != null && userDefResBytes[0] != null && userDefResBytes[1] != null && userDefResBytes[2] != null &&
                userDefResBytes[3] != null && userDefResBytes[4] != null && userDefResBytes[5] != null && userDefResBytes[6] != null)
            {
                // Bytes become comma-separated decimals; for example, the bytes 0x02 and 0x3A are
                // stored as "2,58", the form FrmMain_Load splits and parses.
                UserResolutionsSettings.Default.Res1Edid = string.Join(",", userDefResBytes[0].Select(i => i.ToString()).ToArray());
                UserResolutionsSettings.Default.Res2Edid = string.Join(",", userDefResBytes[1].Select(i => i.ToString()).ToArray());
                UserResolutionsSettings.Default.Res3Edid = string.Join(",", userDefResBytes[2].Select(i => i.ToString()).ToArray());
                UserResolutionsSettings.Default.Res4Edid = string.Join(",", userDefResBytes[3].Select(i => i.ToString()).ToArray());
                UserResolutionsSettings.Default.Res5Edid = string.Join(",", userDefResBytes[4].Select(i => i.ToString()).ToArray());
                UserResolutionsSettings.Default.Res6Edid = string.Join(",", userDefResBytes[5].Select(i => i.ToString()).ToArray());
                UserResolutionsSettings.Default.Res7Edid = string.Join(",", userDefResBytes[6].Select(i => i.ToString()).ToArray());
            }
            UserResolutionsSettings.Default.Save();
        }

        private void PatternSelect_OnClick(object sender)
        {
            // The toggle is highlighted before the frame goes out, so the user's choice shows at
            // once; showOutputStatus leaves it alone until the wait ends.
            if (devCom == null || waitResponse != CommandType.Unknown) return;
            changeSelectedPattern((KToggle)sender);
            sendCommand(cmdComposer.cmdSetOutputStatus(CommandsComposer.OutputStatusOf2.Pattern, dictSendParam[(KToggle)sender]), CommandType.SetOutputStatus);
            waitForEvent(CommandType.SetOutputStatus);
        }

        private void ResolutionSelect_OnClick(object sender)
        {
            // Besides the highlight, changeSelectedResolution records the code in selectedIndex,
            // which ForceResolutionChange later checks.
            if (devCom == null || waitResponse != CommandType.Unknown) return;
            changeSelectedResolution((KToggle)sender);
            sendCommand(cmdComposer.cmdSetOutputStatus(CommandsComposer.OutputStatusOf2.Resolution, dictSendParam[(KToggle)sender]), CommandType.SetOutputStatus);
            waitForEvent(CommandType.SetOutputStatus);
        }

        private void SignalModeSelect_OnClick(object sender)
        {
            if (devCom == null || waitResponse != CommandType.Unknown) return;
            changeSelectedSignalMode((KToggle)sender);
            sendCommand(cmdComposer.cmdSetOutputStatus(CommandsComposer.OutputStatusOf2.HdmiDvi, dictSendParam[(KToggle)sender]), CommandType.SetOutputStatus);
            waitForEvent(CommandType.SetOutputStatus);
        }

        private void HdcpSelect_OnClick(object sender)
        {
            // HDCP uses its own command, SetOutputEncDec, rather than SetOutputStatus, so its
            // reply and timeout are tracked under that command.
            if (devCom == null || waitResponse != CommandType.Unknown) return;
            changeSelectedHDCP((KToggle)sender);
            sendCommand(cmdComposer.cmdSetOutputEncDec(dictSendParam[(KToggle)sender]), CommandType.SetOutputEncDec);
            waitForEvent(CommandType.SetOutputEncDec);
        }

        private void ColorSpaceSelect_OnClick(object sender)
        {
            if (devCom == null || waitResponse != CommandType.Unknown) return;
            changeSelectedColorSpace((KToggle)sender);
            sendCommand(cmdComposer.cmdSetOutputStatus(CommandsComposer.OutputStatusOf2.ColorSpace, dictSendParam[(KToggle)sender]), CommandType.SetOutputStatus);
            waitForEvent(CommandType.SetOutputStatus);
        }

        private void ColorDepthSelect_OnClick(object sender)
        {
            if (devCom == null || waitResponse != CommandType.Unknown) return;
            changeSelectedColorDepth((KToggle)sender);
            sendCommand(cmdComposer.cmdSetOutputStatus(CommandsComposer.OutputStatusOf2.DeepColor, dictSendParam[(KToggle)sender]), CommandType.SetOutputStatus);
            waitForEvent(CommandType.SetOutputStatus);
        }

        private void AudioSampleSelect_OnClick(object sender)
        {
            if (devCom == null || waitResponse != CommandType.Unknown) return;
            changeSelectedAudioSample((KToggle)sender);
            sendCommand(cmdComposer.cmdSetOutputStatus(CommandsComposer.OutputStatusOf2.AudioSample, dictSendParam[(KToggle)sender]), CommandType.SetOutputStatus);
            waitForEvent(CommandType.SetOutputStatus);
        }

        private void AudioBitrateSelect_OnClick(object sender)
        {
            if (devCom == null || waitResponse != CommandType.Unknown) return;
            changeSelectedAudioBitrate((KToggle)sender);
            sendCommand(cmdComposer.cmdSetOutputStatus(CommandsComposer.OutputStatusOf2.AudioBitRate, dictSendParam[(KToggle)sender]), CommandType.SetOutputStatus);
            waitForEvent(CommandType.SetOutputStatus);
        }
      
        private int calc_RefreshRate(CEA_Editor.Detailed_Timing detailed_timing)
        {           
            float pixel_clock_Mhz;
            float HBlanking;
            float VBlanking;            
            float HActive;
            float VActive;
            float vertTotal;
            float horizTotal;            
            float refHz;
            
            pixel_clock_Mhz = float.Parse(detailed_timing.GetPixelClock());
            HBlanking = float.Parse(detailed_timing.GetHorizontalBlanking());
            VBlanking = float.Parse(detailed_timing.GetVerticalBlanking());            
            HActive = float.Parse(detailed_timing.GetHorizontalAddressableVideo());
            VActive = float.Parse(detailed_timing.GetVerticalAddressableVideo());
            vertTotal = VBlanking + VActive;
            horizTotal = HBlanking + HActive;
            // pixelclock in KHz TotalHorizontalRes * TotalVerticalRes * vertical frequency = PixelClock
            refHz = pixel_clock_Mhz * 1000f / (horizTotal * vertTotal);            
            // Rounded to the nearest whole number, so 59.94 is shown as 60.
            return (int)Math.Round(refHz);
        }

        private string getUserDefinedResolutionName(CEA_Editor.Detailed_Timing detailed_timing)
        {
            string horizontalRes;
            string verticalRes;
            string resolution;
            int verRes;
            int refreshRate;

            horizontalRes = detailed_timing.GetHorizontalAddressableVideo();
            verticalRes = detailed_timing.GetVerticalAddressableVideo();
            verRes = int.Parse(verticalRes);
            // An interlaced timing stores one field, so its line count is doubled: 540 becomes
            // "1080i". A progressive 720 stays "720", giving names like "1280x720 60".
            if (detailed_timing.IsInterlaced())
            {
                verRes = verRes * 2;
                resolution = verRes.ToString() + "i";
            }
            else
            {
                resolution = verRes.ToString();
            }
            refreshRate = calc_RefreshRate(detailed_timing);
            return horizontalRes + "x" + resolution + " " + refreshRate.ToString();
        }

        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {            
            // Ignored while disconnected or while another reply is awaited.
            if (devCom != null && waitResponse == CommandType.Unknown)
            {
                sendCommand(cmdComposer.cmdResetDevice(), CommandType.ResetDevice);
                waitForEvent(CommandType.ResetDevice);              
            }
        }
        
        private void kBtnConfRes_OnClick(object sender, EventArgs e)
        {
            KToggle kTog = dictConfUserRes[(KButton)sender];
            // For example, kBtnConfRes1 maps to kTogRes17, which sends 16, so res is 17 and
            // settingIndex is 0; in general settingIndex is the send code minus 16.
            byte res = (byte)(dictSendParam[kTog] + 1);
            
            byte settingIndex = (byte)(res - 17);

            // The wait is what makes dataReceived open the dialog when the timing arrives, and it
            // also blocks selection clicks meanwhile.
            waitForEvent(CommandType.GetDetailedTiming);
            sendCommand(cmdComposer.cmdGetDetailedTiming(settingIndex), CommandType.GetDetailedTiming);
        }

        private void showUserResConfDlg(byte settingIndex, byte[] detailedTiming)
        {
            // Controls and timer are off while the modal dialog runs, so no polls, timeouts or
            // clicks happen during editing.
            frmControlsEnabled(false);
            
            timerOutputStatus.Enabled = false;
            // The dialog is titled "Resolution 17" to "Resolution 23" to match the toggle numbers.
            FrmUserResolutionConf frm = new FrmUserResolutionConf(getPreDefResForUserRes(settingIndex), getResName(settingIndex), "Resolution " + (settingIndex + 17).ToString(), detailedTiming);
            DialogResult dres = frm.ShowDialog();            
            timerOutputStatus.Enabled = true;
            frmControlsEnabled(true);
            
            if (dres == System.Windows.Forms.DialogResult.OK)
            {       
                // Name, label and standard-resolution index are stored whichever option was
                // chosen; only the frame sent next depends on it.
                setResName(settingIndex, frm.SelectedResLabel);
                changeUserResLabelText(frm.SelectedResLabel, settingIndex);               
                setUserResToPreDefRes(settingIndex, frm.SelectedResIndex);
                if (frm.ChoosedAdvanced)
                    sendCommand(cmdComposer.cmdSetupDetailedTimingByHand(settingIndex, frm.DetailedTimingBytes, false), CommandType.SetDetailedTiming);
                else if (frm.ChoosedStandardRes)
                    sendCommand(cmdComposer.cmdSetupDetailedTimingByPredefinedRes(settingIndex, false, getProperResolutonValue(frm.SelectedResIndex)), CommandType.SetDetailedTiming);
                // Asks again for the slot's timing without waiting, so the cache and label show
                // what the device now holds.
                sendCommand(cmdComposer.cmdGetDetailedTiming(settingIndex), CommandType.GetDetailedTiming);

                // Runs after the new timing has been sent.
                ForceResolutionChange(settingIndex);
            }             
        }

        private void ForceResolutionChange(byte settingIndex)
        {
            // Acts only when the edited slot's code, which is the slot index plus 16, is the
            // current resolution.
            if (selectedIndex == (settingIndex +16))
            {
                try
                {
                    // Takes the first toggle whose send value equals selectedIndex.
                    // ResolutionSelect_OnClick then sends that value as the resolution;
                    // BeginInvoke runs it after the current handler returns.
                    KToggle kTog = dictSendParam.FirstOrDefault(x => x.Value == selectedIndex).Key;
                    if (kTog != null) 
                        BeginInvoke(new Action(() => ResolutionSelect_OnClick(kTog)));
                }
                catch { }
            }            
        }

        private void setResName(int index, string name)
        {
            switch (index)
            {
                case 0:
                    UserResolutionsSettings.Default.Res1Name = name;
                    break;
                case 1:
                    UserResolutionsSettings.Default.Res2Name = name;
                    break;
                case 2:
                    UserResolutionsSettings.Default.Res3Name = name;
                    break;
                case 3:
                    UserResolutionsSettings.Default.Res4Name = name;
                    break;
                case 4:
                    UserResolutionsSettings.Default.Res5Name = name;
                    break;
                case 5:
                    UserResolutionsSettings.Default.Res6Name = name;
                    break;
                case 6:
                    UserResolutionsSettings.Default.Res7Name = name;
                    break;
            }

            UserResolutionsSettings.Default.Save();
        }

        /// <summary>
        /// Returns null for an index outside 0 to 6.
        /// </summary>
        private string getResName(int index)
        {
            switch (index)
            {
                case 0:
                    return UserResolutionsSettings.Default.Res1Name;
                case 1:
                    return UserResolutionsSettings.Default.Res2Name;
                case 2:
                    return UserResolutionsSettings.Default.Res3Name;
                case 3:
                    return UserResolutionsSettings.Default.Res4Name;
                case 4:
                    return UserResolutionsSettings.Default.Res5Name;
                case 5:
                    return UserResolutionsSettings.Default.Res6Name;
                case 6:
                    return UserResolutionsSettings.Default.Res7Name;
            }

            return null;
        }

        private byte getProperResolutonValue(int index)
        {
            // Turns the position chosen in the resolution dialog, from 0 to 30, into the
            // Resolution value that cmdSetupDetailedTimingByPredefinedRes sends; any other
            // position gives Custom.
            switch (index)
            {
                case  0:return (byte)Resolution.VGA_Tmg ;
                case 1: return (byte)Resolution.VGA_60;
                case 2: return (byte)Resolution.SVGA_Tmg;
                case 3: return (byte)Resolution.SVGA_60;
                case 4: return (byte)Resolution.XGA_Tmg;
                case 5: return (byte)Resolution.XGA_60;
                case 6: return (byte)Resolution._720_Tmg;
                case 7: return (byte)Resolution.WXGA_Tmg;
                case 8: return (byte)Resolution._720p_60;
                case 9: return (byte)Resolution.WXGA;
                case 10: return (byte)Resolution.WXGAp;
                case 11: return (byte)Resolution.SXGA_Tmg;
                case 12: return (byte)Resolution._1080_Tmg;
                case 13: return (byte)Resolution.SXGA_60;
                case 14: return (byte)Resolution.UXGA_Tmg;
                case 15: return (byte)Resolution._1080i_60;
                case 16: return (byte)Resolution._720p_50;
                case 17: return (byte)Resolution.UXGAp;
                case 18: return (byte)Resolution.QXGA_Tmg;
                case 19: return (byte)Resolution._1080p_30;
                case 20: return (byte)Resolution._1080p_25;
                case 21: return (byte)Resolution.QXGA_60;
                case 22: return (byte)Resolution._1080i_50;
                case 23: return (byte)Resolution._1080p_60;
                case 24: return (byte)Resolution._2160;
                case 25: return (byte)Resolution._2160p_30;
                case 26: return (byte)Resolution._2160p_60;
                case 27: return (byte)Resolution.Auto;
                case 28: return (byte)Resolution._3840x2160p_60;
                case 29: return (byte)Resolution._4096x2160p_60;
                case 30: return (byte)Resolution._3840x2160p_50;
                default: return (byte)Resolution.Custom;

            }


        }


        #endregion
        /*-------------------------------------------------------------------------------------------------*/
        #region Form events
        /*-------------------------------------------------------------------------------------------------*/
        private void deviceResetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike resetToolStripMenuItem_Click, this does not check for a pending wait; it
            // replaces any current wait with ResetDevice.
            waitForEvent(CommandType.ResetDevice);
            sendCommand(cmdComposer.cmdResetDevice(), CommandType.ResetDevice);            
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About aboutForm = new About();
            aboutForm.FadeOnOpen = true;
            aboutForm.ShowKDialog();

        }
        /*-------------------------------------------------------------------------------------------------*/
        #region On Paint

        /*Resizes the panel infos according to the form size.*/
        private void FrmMain_Resize(object sender, EventArgs e)
        {
            //Resize kLine1(left of connection buttons)
            int x = panelPatterns.Left - ((panelPatterns.Left - panelResolutions.Right) / 2) - 5;
            int y = panelResolutions.Top + 8;
            // Each divider sits near the middle of the gap between two panels. For example, with
            // panelResolutions.Right at 300 and panelPatterns.Left at 340, x is 340 − 20 − 5 =
            // 315.
            kLine1.Location = new System.Drawing.Point(x, y);
            //Resize kLine3(right of connection buttons)
            int width = panelOutputSettings.Left - ((panelOutputSettings.Left - panelPatterns.Right) / 2) - 6;
            int line3verticalPos = panelResolutions.Top + 8;
            kLine3.Location = new System.Drawing.Point(width, line3verticalPos);
            //Resize Device status panel
            panelInfo.Width = this.Width - 25;
        }

        //function to get enum type by index
        private string getCommandTypeByIndex(int i)
        {
            // Enum.GetValues returns the values sorted by their unsigned magnitude, so i is a
            // position in that order, not a command code.
            Array enumValues = Enum.GetValues(typeof(CommandType));
            return enumValues.GetValue(i).ToString();
        }

        private void FrmMain_SizeChanged(object sender, EventArgs e)
        {
            // Starts repaintTimer on the first size change after a minimize, which is the restore.
            if (wasMinimized) repaintTimer.Start();

            if (this.WindowState == FormWindowState.Minimized)
            {
                wasMinimized = true;
            }
            else
            {
                wasMinimized = false;
            }
        }

        private void repaintTimer_Tick(object sender, EventArgs e)
        {
            // A one-shot: each restore gets a single delayed repaint of the four panels.
            repaintTimer.Stop();
            wasMinimized = false;

            panelOutputSettings.Refresh();
            panelPatterns.Refresh();
            panelResolutions.Refresh();
            panelStatus.Refresh();
        }

        /*--------------------------------------------------------------------------------------------------*/

        private void btnUpdateTimeout_Click(object sender, EventArgs e)
        {
            // Text that is not a number leaves the timeout as it was.
            int value;
            // A new value applies from the next tick, to both the silence check and the
            // per-command waits.
            if (Int32.TryParse(txtTimeOut.EditText, out value))
                timeOutValue = value;

        }

        private void UpdateGetEdidMenuItemVisibility()
        {
            // The EDID read is offered only on an RS232 link.
            getEDIDInfoToolStripMenuItem.Visible = _connectionType == DeviceCommunicator.ConnectionTypes.RS232;
        }
        

        private void StartGettingEdid()
        {
            // A new buffer drops any chunks left from an earlier read before the first new one
            // arrives.
            _tempEdidData = new EdidData();
            ClearEdidData();
            sendCommand(cmdComposer.cmdGetEDID(), CommandType.GetMonitorEDID);
            // The wait is set directly rather than through waitForEvent, so selection clicks are
            // blocked until the final chunk or a timeout.
            waitResponse = CommandType.GetMonitorEDID;
        }

        private void ClearEdidData()
        {
            SetKLabel(lblModelNameData, "");
            SetKLabel(lblManufacturerData, "");
            SetKLabel(lblProductCodeData, "");
            SetKLabel(lblSerialNumberData, "");
            SetKLabel(lblInputSignalData, "");
            SetKLabel(lblNativeResolutionData, "");
        }

        private void getEDIDInfoToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            StartGettingEdid();
        }

        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A failed check is swallowed and the dialog is still offered next.
            try
            {
                _appUpdate.CheckForUpdate();
            }
            catch
            {
            }
            try
            {
                // Showing is skipped while the update dialog is already open, and any error in
                // showing it is swallowed.
                if (!_appUpdate.IsVisible)               
                    _appUpdate.ShowKDialog();                
            }
            catch 
            {}
        }

        private void FrmMain_KeyUp(object sender, KeyEventArgs e)
        {
            // F5 reads the EDID only when its menu item is visible and enabled. Keys 1 to 9 run
            // the preset whose button is enabled, and preset 10 has no key.
            switch (e.KeyCode)
            {
                case Keys.F5:
                    if (getEDIDInfoToolStripMenuItem.Visible && getEDIDInfoToolStripMenuItem.Enabled)
                    {
                        StartGettingEdid();
                        e.Handled = true;
                    }
                    break;
                case Keys.D1:
                    if (btnCombine1.Enabled)
                    {
                        Combine1();
                        e.Handled = true;
                    }
                    break;
                case Keys.D2:
                    if (btnCombine2.Enabled)
                    {
                        Combine2();
                        e.Handled = true;
                    }
                    break;
                case Keys.D3:
                    if (btnCombine3.Enabled)
                    {
                        Combine3();
                        e.Handled = true;
                    }
                    break;
                case Keys.D4:
                    if (btnCombine4.Enabled)
                    {
                        Combine4();
                        e.Handled = true;
                    }
                    break;
                case Keys.D5:
                    if (btnCombine5.Enabled)
                    {
                        Combine5();
                        e.Handled = true;
                    }
                    break;
                case Keys.D6:
                    if (btnCombine6.Enabled)
                    {
                        Combine6();
                        e.Handled = true;
                    }
                    break;
                case Keys.D7:
                    if (btnCombine7.Enabled)
                    {
                        Combine7();
                        e.Handled = true;
                    }
                    break;
                case Keys.D8:
                    if (btnCombine8.Enabled)
                    {
                        Combine8();
                        e.Handled = true;
                    }
                    break;
                case Keys.D9:
                    if (btnCombine9.Enabled)
                    {
                        Combine9();
                        e.Handled = true;
                    }
                    break;
            }
        }

        private void btnCombine1_Click(object sender, EventArgs e)
        {
            Combine1();
        }

        private void btnCombine2_Click(object sender, EventArgs e)
        {
            Combine2();
        }

        private void btnCombine3_Click(object sender, EventArgs e)
        {
            Combine3();
        }

        private void btnCombine4_Click(object sender, EventArgs e)
        {
            Combine4();
        }

        private void btnCombine5_Click(object sender, EventArgs e)
        {
            Combine5();
        }

        private void btnCombine6_Click(object sender, EventArgs e)
        {
            Combine6();
        }

        private void btnCombine7_Click(object sender, EventArgs e)
        {
            Combine7();
        }

        private void btnCombine8_Click(object sender, EventArgs e)
        {
            Combine8();
        }

        private void btnCombine9_Click(object sender, EventArgs e)
        {
            Combine9();
        }

        private void btnCombine10_Click(object sender, EventArgs e)
        {
            Combine10();
        }

        private void btnPatterns2_12_22_Click(object sender, EventArgs e)
        {
            // Cycles pattern 2, then 12, then 22, then back to 2; any other pattern, or none,
            // starts at 2. While a reply is awaited, PatternSelect_OnClick ignores the call and
            // the highlight does not move.
            if (selectedPattern == kTogPattern2)
            {
                PatternSelect_OnClick(kTogPattern12);
            }
            else if (selectedPattern == kTogPattern12)
            {
                PatternSelect_OnClick(kTogPattern22);
            }
            else
            {
                PatternSelect_OnClick(kTogPattern2);
            }
        }

        // rgb 1080 pattern 22
        private void Combine1()
        {
            // Each step starts only after the previous one's reply, error or give-up; resolution
            // goes first and colour space last.
            DoCombineActions(new List<Action>
                                 {
                                     ()=>ResolutionSelect_OnClick(kTogRes14),
                                     ()=>PatternSelect_OnClick(kTogPattern22),
                                     ()=>SignalModeSelect_OnClick(kTogSignalHdmi),
                                     ()=>HdcpSelect_OnClick(kTogHdcpNo),
                                     ()=>ColorSpaceSelect_OnClick(kTogColorSpaceRgb)
                                 });
        }

        // rgb 720 pattern 2
        private void Combine2()
        {
            DoCombineActions(new List<Action>
                                 {
                                     ()=>ResolutionSelect_OnClick(kTogRes4),
                                     ()=>PatternSelect_OnClick(kTogPattern2),
                                     ()=>SignalModeSelect_OnClick(kTogSignalHdmi),
                                     ()=>HdcpSelect_OnClick(kTogHdcpNo),
                                     ()=>ColorSpaceSelect_OnClick(kTogColorSpaceRgb)
                                 });
        }

        // rgb 1080 pattern 19
        private void Combine3()
        {
            DoCombineActions(new List<Action>
                                 {
                                     ()=>ResolutionSelect_OnClick(kTogRes14),
                                     ()=>PatternSelect_OnClick(kTogPattern19),
                                     ()=>SignalModeSelect_OnClick(kTogSignalHdmi),
                                     ()=>HdcpSelect_OnClick(kTogHdcpYes),
                                     ()=>ColorSpaceSelect_OnClick(kTogColorSpaceRgb)
                                 });
        }

        // rgb 720p60 pattern 12
        private void Combine4()
        {
            DoCombineActions(new List<Action>
                                 {
                                     ()=>ResolutionSelect_OnClick(kTogRes12),
                                     ()=>PatternSelect_OnClick(kTogPattern12),
                                     ()=>SignalModeSelect_OnClick(kTogSignalHdmi),
                                     ()=>HdcpSelect_OnClick(kTogHdcpYes),
                                     ()=>ColorSpaceSelect_OnClick(kTogColorSpaceRgb)
                                 });
        }

        // dvi 720p60 pattern 12
        private void Combine5()
        {
          DoCombineActions(new List<Action>
                                 {
                                     ()=>ResolutionSelect_OnClick(kTogRes12),
                                     ()=>PatternSelect_OnClick(kTogPattern12),
                                     ()=>SignalModeSelect_OnClick(kTogSignalDvi),
                                     ()=>HdcpSelect_OnClick(kTogHdcpYes),
                                     ()=>ColorSpaceSelect_OnClick(kTogColorSpaceRgb)
                                 });
        }

        // dvi 720p60 pattern 12  - no hdcp
        private void Combine6()
        {
            DoCombineActions(new List<Action>
                                 {
                                     ()=>ResolutionSelect_OnClick(kTogRes12),
                                     ()=>PatternSelect_OnClick(kTogPattern12),
                                     ()=>SignalModeSelect_OnClick(kTogSignalDvi),
                                     ()=>HdcpSelect_OnClick(kTogHdcpNo),
                                     ()=>ColorSpaceSelect_OnClick(kTogColorSpaceRgb)
                                 });
        }

        // dvi 1080 pattern 22 - no hdcp
        private void Combine7()
        {
            // No colour space step in this preset.
            DoCombineActions(new List<Action>
                                 {
                                     ()=>ResolutionSelect_OnClick(kTogRes14),
                                     ()=>PatternSelect_OnClick(kTogPattern22),
                                     ()=>SignalModeSelect_OnClick(kTogSignalDvi),
                                     ()=>HdcpSelect_OnClick(kTogHdcpNo)
                                 });
        }

        //dvi 720 pattern 12
        private void Combine8()
        {
          // No colour space step in this preset either.
          DoCombineActions(new List<Action>
                                 {
                                     ()=>ResolutionSelect_OnClick(kTogRes4),
                                     ()=>PatternSelect_OnClick(kTogPattern12),
                                     ()=>SignalModeSelect_OnClick(kTogSignalDvi),
                                     ()=>HdcpSelect_OnClick(kTogHdcpNo)
                                 });
        }

        // rgb 480 pattern 22  
        private void Combine9()
        {
            DoCombineActions(new List<Action>
                                 {
                                     ()=>ResolutionSelect_OnClick(kTogRes9),
                                     ()=>PatternSelect_OnClick(kTogPattern22),
                                     ()=>SignalModeSelect_OnClick(kTogSignalHdmi),
                                     ()=>HdcpSelect_OnClick(kTogHdcpNo),
                                     ()=>ColorSpaceSelect_OnClick(kTogColorSpaceRgb)
                                 });
        }

        // rgb 720_50 no pattern 
        private void Combine10()
        {
            // Pattern and HDCP are left as they are.
            DoCombineActions(new List<Action>
                                 {
                                     ()=>ResolutionSelect_OnClick(kTogRes13),
                                     ()=>SignalModeSelect_OnClick(kTogSignalHdmi),
                                     ()=>ColorSpaceSelect_OnClick(kTogColorSpaceRgb),
                                 });
        }

        private void DoCombineActions(List<Action> actionList)
        {
            // The panels are disabled so no click can start a second wait while the steps run.
            pnlCombineButtons.Enabled = false;
            _isCombining = true;
            panelResolutions.Enabled = false;
            panelPatterns.Enabled = false;
            panelOutputSettings.Enabled = false;
            // Lets the disabled state paint before the first step blocks the handler.
            Application.DoEvents();

            foreach (var action in actionList)
            {
                // Each action is a selection handler that sends one frame and sets waitResponse.
                // While disconnected it returns at once, and the wait loop below is skipped.
                action();
                while (waitResponse != CommandType.Unknown)
                {
                    // Sleeping and pumping messages lets timer ticks and dataReceived calls run.
                    // These end the wait through a reply, an error reply, a give-up or a
                    // disconnect.
                    Thread.Sleep(100);
                    Application.DoEvents();
                }
            }
            panelResolutions.Enabled = true;
            panelPatterns.Enabled = true;
            panelOutputSettings.Enabled = true;
            // Preset buttons come back only if the link survived the steps; the toggles inside the
            // re-enabled panels keep whatever state frmControlsEnabled gave them.
            pnlCombineButtons.Enabled = devCom != null;
            _isCombining = false;
            SetCombineButtonsEnable();
        }

        #endregion

        #endregion
    }
}
