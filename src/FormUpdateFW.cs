/*
 * Updates a HID device's firmware in up to two stages and shows progress on a borderless form: one
 * stage writes the CXFW image, the other sends an image to a second chip through STM32CmdSend. On
 * load, and whenever the listener reports the device arriving, backgroundWorkerCheckVer reads the
 * versions. Its completion handler then uses curstate, VerSame and STM32FWNeedUpdate to offer the
 * Update button, start the next stage, or close with NextPage set. The CXFW stage runs ProgramCXFW
 * on its own thread and ends in STATE_DEVRESET, and the next arrival event restarts the version
 * check. The second stage is a chain of BackgroundWorkers (enter update mode, check mode, start,
 * send packets, end with checksum), where each completion handler starts the next worker or calls
 * processupdatefail. Connection flags, versions and the next page live in static members of
 * Common, so the order in which these handlers run decides the outcome.
 */
using CustomerFirmwareUpdater;
using CustomProgressBar;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace CyleRex
{
    public partial class FormUpdateFW : Form
    {
        uint m_uAddressBegin;
        uint m_uAddressEnd;
        bool m_fAddressBeginSet;
        /// <summary>
        /// Field initializers run before the constructor body, so Common.updateInfo must already be
        /// filled in when the form is created; both sizes are copied once here and not read again
        /// from updateInfo.
        /// </summary>
        private ushort m_uPageSize = Common.updateInfo.PageSize;
        private ushort m_uDataPacketSize = Common.updateInfo.DataPacketSize;
        string m_strFormattedData = "";

        /// <summary>
        /// Shared helper used for presence checks, CX version reads, the CXFW write and its
        /// progress counter, and the delays in the packet loop; it is called both from UI event
        /// handlers and from worker threads.
        /// </summary>
        DeviceInterface device = new DeviceInterface();
        NXPDeviceInterface nxpdevice = new NXPDeviceInterface();
        /// <summary>
        /// Receives the window messages that WndProc passes on and raises RaiseDeviceEvent for the
        /// IDs registered in Load.
        /// </summary>
        private DeviceListener deviceListener = new DeviceListener();
        /// <summary>
        /// The two IDs are compared against each listener event to tell which device changed;
        /// romdevVidPid stays unset when no ROMVID/ROMPID pair is configured.
        /// </summary>
        Common.VidPid deviceVidPid;
        Common.VidPid romdevVidPid;
        /// <summary>
        /// Mouse position within the pressed control at the last MouseDown; Point.Empty until the
        /// first press.
        /// </summary>
        Point lastPoint = Point.Empty;

        /// <summary>
        /// Step of the update the form is in. Handlers compare it with == and also with &lt; and
        /// &lt;=, so those relational checks depend on the declared order of the eState members.
        /// </summary>
        eState curstate = eState.STATE_CHECKFW;

        bool retryclose = false;
        /// <summary>
        /// Set by processupdatefail while its retry dialog is open; while it is set, any connect
        /// event sets devreconnect, which the dialog loop reads to decide whether Retry may restart
        /// the update.
        /// </summary>
        public bool checkingretry = false;
        bool devreconnect = false;

        /// <summary>
        /// Outcome of ProgramCXFW, written on its own thread and read in
        /// backgroundWorkerUpdateCXFW_RunWorkerCompleted, which runs only after DoWork has waited
        /// for that thread to end.
        /// </summary>
        bool result = false;
        /// <summary>
        /// Last progress value reported by the CXFW worker, kept to spot jumps of 100 or more
        /// between readings.
        /// </summary>
        int lastprogress;

        const byte COMMAND_WRITE = 0x81;
        const byte COMMAND_ERASE = 0x82;
        const byte COMMAND_CHECKSUM = 0x83;
        const byte COMMAND_EXITBL = 0x84;
        const byte COMMAND_VERIFY = 0x87;
        const byte COMMAND_STATUS = 0x8F;

        public FormUpdateFW()
        {
            InitializeComponent();
        }

        private void FormUpdateFW_Load(object sender, EventArgs e)
        {
            // The designer already sets DoubleBuffered; the style flags also make the form paint
            // all of itself in one buffered pass over the stretched background image.
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            labelUpdateprogress.ForeColor = Common.lightgray;

            buttonCancel.Text = Properties.Resources.cancel;
            buttonUpdate.Text = Properties.Resources.update; //"Update";
            buttonCancel.Visible = true;
            buttonCancel.Enabled = true;
            buttonCancel.BackgroundImage = global::CyleRex.Properties.Resources.button_cancel_normal;

            // The dummy marker is checked before the retail marker; only when neither applies does
            // the zh-CN UI culture select CHSProductName. Title is used as a format string with
            // the upper-cased name as its argument.
            if (Common.fordummy)
            {
                labelHeader.Text = string.Format(Properties.Resources.Title, Common.updateInfo.ProductName.ToUpper() + " (DUMMY)");
            }
            else if (Common.retailfw)
            {
                labelHeader.Text = string.Format(Properties.Resources.Title, Common.updateInfo.ProductName.ToUpper() + " (RETAIL)");
            }
            else if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name == "zh-CN")
            {
                labelHeader.Text = string.Format(Properties.Resources.Title.ToUpper(), Common.updateInfo.CHSProductName.ToUpper());
            }
            else
            {
                labelHeader.Text = string.Format(Properties.Resources.Title.ToUpper(), Common.updateInfo.ProductName.ToUpper());
            }
            // The caption matches the header; the message boxes in this class use labelHeader.Text
            // as their caption.
            this.Text = labelHeader.Text;
            labelHeader.ForeColor = Common.greendarktheme;

            // VID and PID are hex strings parsed with base 16, so "0521" becomes 0x521.
            // romdevconnected is only written when the normal ID is absent, so a found normal
            // device leaves it at its previous value.
            if (device.IsExist(Convert.ToUInt32(Common.updateInfo.VID, 16), Convert.ToUInt32(Common.updateInfo.PID, 16)))
            {//exist
                Common.deviceconnected = true;
            }
            else
            {
                Common.deviceconnected = false;

                if (device.IsExist(Convert.ToUInt32(Common.updateInfo.ROMVID, 16), Convert.ToUInt32(Common.updateInfo.ROMPID, 16)))
                {//exist
                    Common.romdevconnected = true;
                }
                else
                {
                    Common.romdevconnected = false;
                }
            }
            // The plug-in prompt is drawn white when either ID is present and in the theme green
            // otherwise; HandleDeviceListenerEvent switches it in the same way later.
            if (Common.deviceconnected || Common.romdevconnected)
            {
                labelpluginDevice.ForeColor = Color.White;
            }
            else
            {
                labelpluginDevice.ForeColor = Common.greendarktheme;
            }

            // Both IDs are registered before Start so that arrival and removal of either are
            // reported; the ROM ID is skipped when either half of it is empty.
            deviceVidPid = new Common.VidPid(Common.updateInfo.VID, Common.updateInfo.PID, false);
            deviceListener.AddDevice(deviceVidPid);
            if (Common.updateInfo.ROMVID != "" && Common.updateInfo.ROMPID != "")
            {
                romdevVidPid = new Common.VidPid(Common.updateInfo.ROMVID, Common.updateInfo.ROMPID, false);
                deviceListener.AddDevice(romdevVidPid);
            }

            // The listener is started with this window's handle and relies on WndProc handing it
            // every message; the event handler is attached right after.
            deviceListener.Start(this.Handle);
            deviceListener.RaiseDeviceEvent += new EventHandler<DeviceListenerEvent>(this.HandleDeviceListenerEvent);

            labelpluginDevice.Text = Properties.Resources.pluginheadset;
            this.BackgroundImage = global::CyleRex.Properties.Resources.connheadset;

            // Version labels are anchored to the bottom edge. With the designer sizes (client
            // height 574, label heights 20) the target label lands at y = 574 - 32 - 20 = 522 and
            // the device label at 574 - 40 - 20 - 20 = 494.
            labelCurFWver.Location = new Point(labelCurFWver.Location.X, ClientSize.Height - 40 - labeltargetver.Height - labelCurFWver.Height);
            labeltargetver.Location = new Point(labeltargetver.Location.X, ClientSize.Height - 32 - labeltargetver.Height);

            // Buttons sit at the bottom right: with width 730 and 90-pixel buttons, Update starts
            // at x = 730 - 40 - 90 = 600 and Cancel at 730 - 50 - 90 - 90 = 500.
            // FormUpdateFW_Shown places them again once the form is shown.
            buttonUpdate.Location = new Point(ClientSize.Width - 40 - buttonUpdate.Width, ClientSize.Height - Common.hspacebtnbottom - buttonUpdate.Size.Height);
            buttonCancel.Location = new Point(ClientSize.Width - 50 - buttonUpdate.Width - buttonCancel.Width, ClientSize.Height - Common.hspacebtnbottom - buttonCancel.Size.Height);

            BringToFront();

            // A connected device gets its versions read on a worker. A device present only under
            // the ROM ID is treated as having no version, so the form offers the update at once
            // with the target version shown.
            if (Common.deviceconnected)
            {
                if (!backgroundWorkerCheckVer.IsBusy)
                {
                    backgroundWorkerCheckVer.RunWorkerAsync();
                }

            }
            else if (Common.romdevconnected)
            {
                labelCurFWver.ForeColor = Common.lightgray;
                labelCurFWver.Visible = true;
                labelCurFWver.Text = Properties.Resources.devicever;

                labeltargetver.Visible = true;
                labeltargetver.Text = Properties.Resources.newver + Common.updateInfo.TargetFWVer;
                labeltargetver.ForeColor = Common.greendarktheme;

                buttonUpdate.BackgroundImage = global::CyleRex.Properties.Resources.button_update_normal;
                buttonUpdate.Enabled = true;

                labelPromptMessage.Visible = true;
                labelPromptMessage.Text = Properties.Resources.anupdaterequired;
                labelPromptMessage.ForeColor = Common.greendarktheme;
            }
        }

        /// <summary>
        /// Every message goes through deviceListener.Process before normal handling; this is the
        /// only path by which arrival and removal reach HandleDeviceListenerEvent.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            deviceListener.Process(ref m);
            base.WndProc(ref m);
        }

        /// <summary>
        /// Tracks connect and disconnect of the two registered IDs, updates the shared flags and
        /// labels, and restarts the version check when the normal device comes back. That restart
        /// is how the flow resumes after the CXFW stage sets STATE_DEVRESET.
        /// </summary>
        private void HandleDeviceListenerEvent(object sender, DeviceListenerEvent e)
        {
            // While the failure dialog is open, an arrival of either ID counts as a reconnect.
            if (checkingretry && e.IsConnected())
            {
                devreconnect = true;
            }
            if (this.deviceVidPid == e.GetVidPid())
            {
                if (!e.IsConnected())
                {
                    Common.deviceconnected = false;
                    // For the listed PIDs, a removal during STATE_DEVRESET (the state set after a
                    // successful CXFW write) leaves the prompt color unchanged; any other removal
                    // turns it back to the pending green.
                    if ((Common.updateInfo.PID == "0521" || Common.updateInfo.PID == "0526" || Common.updateInfo.PID == "0527" || Common.updateInfo.PID == "0529") && (curstate == eState.STATE_DEVRESET))
                    {

                    }
                    else
                    {
                        labelpluginDevice.ForeColor = Common.greendarktheme;
                    }
                    // Only in STATE_CHECKFW, before an update starts, are the version labels
                    // hidden and Update disabled. During an update a removal leaves the screen
                    // alone, and the running step sees the cleared flag instead.
                    if (curstate == eState.STATE_CHECKFW)
                    {
                        labelCurFWver.Visible = false;
                        labeltargetver.Visible = false;
                        labelPromptMessage.Visible = false;
                        labelUpdateInfor.Visible = false;
                        labelUpdateprogress.Visible = false;
                        buttonUpdate.Enabled = false;
                        buttonUpdate.BackgroundImage = global::CyleRex.Properties.Resources.button_update_disabled;
                    }

                }
                else
                {
                    Common.deviceconnected = true;
                    labelpluginDevice.ForeColor = Color.White;


                    if (Common.updateInfo.PID == "0521" || Common.updateInfo.PID == "0526" || Common.updateInfo.PID == "0527" || Common.updateInfo.PID == "0529")
                    {
                        if (curstate == eState.STATE_DEVRESET)
                        {
                            labelremovethenconn.ForeColor = Color.White;
                        }
                    }

                    labelPromptMessage.ForeColor = Common.greendarktheme;

                    // After a 2 s pause the check starts only if the flag is still set and the
                    // worker is idle. In STATE_DEVRESET its completion handler then chooses
                    // between the second stage and the final page.
                    Thread.Sleep(2000);
                    if (Common.deviceconnected)
                    {
                        if (!backgroundWorkerCheckVer.IsBusy)
                        {
                            backgroundWorkerCheckVer.RunWorkerAsync();
                        }
                    }

                }
            }
            else if (this.romdevVidPid == e.GetVidPid())
            {
                if (!e.IsConnected())
                {
                    Common.romdevconnected = false;
                    labelpluginDevice.ForeColor = Common.greendarktheme;
                    if (curstate == eState.STATE_CHECKFW)
                    {
                        labelCurFWver.Visible = false;
                        labeltargetver.Visible = false;
                        labelPromptMessage.Visible = false;
                        labelUpdateInfor.Visible = false;
                        labelUpdateprogress.Visible = false;
                        buttonUpdate.Enabled = false;
                        buttonUpdate.BackgroundImage = global::CyleRex.Properties.Resources.button_update_disabled;
                    }
                }
                else
                {
                    // A ROM-ID arrival, either before an update or after the CXFW write, builds
                    // the same screen Load builds for this case: an empty device version, the
                    // target version and an enabled Update button.
                    Common.romdevconnected = true;
                    labelpluginDevice.ForeColor = Common.lightgray;
                    labelPromptMessage.ForeColor = Common.greendarktheme;
                    if (curstate == eState.STATE_CHECKFW || curstate == eState.STATE_DEVRESET)
                    {
                        Thread.Sleep(2000);
                        labelCurFWver.ForeColor = Common.lightgray;
                        labelCurFWver.Visible = true;
                        labelCurFWver.Text = Properties.Resources.devicever;

                        labeltargetver.Visible = true;
                        labeltargetver.Text = Properties.Resources.newver + Common.updateInfo.TargetFWVer;
                        labeltargetver.ForeColor = Common.greendarktheme;

                        buttonUpdate.BackgroundImage = global::CyleRex.Properties.Resources.button_update_normal;
                        buttonUpdate.Enabled = true;

                        labelPromptMessage.Visible = true;
                        labelPromptMessage.Text = Properties.Resources.anupdaterequired;
                        labelPromptMessage.ForeColor = Common.greendarktheme;
                    }
                }
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Close is chosen as the next page before the form closes, so the caller leaves the
            // updater.
            Common.NextPage = PageIndex.Close;
            Close();
        }

        /// <summary>
        /// Runs on a worker thread in three steps, each with its own retry budget: hardware ID (3
        /// tries), second-chip version (3 tries), and CX version (10 tries, 1 s apart). e.Result
        /// becomes 1 only when a CX version is accepted; the completion handler treats anything
        /// else as a failed read.
        /// </summary>
        private void backgroundWorkerCheckVer_DoWork(object sender, DoWorkEventArgs e)
        {
            int retry = 0;
            e.Result = 0;

            if (Common.deviceconnected)
            {
                {//STM32 get HWID
                    // Without Update2Chip the loop makes no request, and devhwid keeps whatever
                    // value Common already holds. A failed read sets devhwid to -1, and if all 3
                    // tries fail the method returns with Result 0.
                    retry = 0;
                    while (retry < 3)
                    {
                        retry++;
                        if (Common.updateInfo.Update2Chip)
                        {
                            byte tmpdevhwid = 0;
                            if (device.getHWID(Common.updateInfo.VID, Common.updateInfo.PID, Common.updateInfo.RptType, Common.updateInfo.FeatureRptLen, Common.updateInfo.InputRptLen, Common.updateInfo.OutputRptLen, ref tmpdevhwid))
                            {
                                Common.devhwid = tmpdevhwid;
                                break;
                            }
                            else
                            {
                                Common.devhwid = -1;
                            }
                        }
                    }
                    if (Common.devhwid == -1)
                    {
                        return;
                    }
                }


                {//STM32 get ver
                    retry = 0;
                    while (retry < 3)
                    {
                        retry++;
                        if (Common.updateInfo.UpdateSTM32)
                        {
                            byte[] retdata = new byte[37];
                            // Command 0x81 under report ID 0x60. A reply counts only when it
                            // echoes 0x81 in byte 1 and has 1 in byte 2; bytes 3 to 5 are then
                            // read as major, minor and patch.
                            if (STM32CmdSend(0x60, 0x81, 0, null, retdata))
                            {
                                if (retdata[1] == 0x81 && retdata[2] == 0x01)
                                {
                                    // Minor and patch are zero-padded to two digits for display.
                                    // The comparison below orders the parts as numbers. Example:
                                    // 9, 0, 0 gives "9.00.00", which compares below "10.00.00".
                                    string tmpSTM32FWVer = string.Format("{0}.{1:d2}.{2:d2}", retdata[3], retdata[4], retdata[5]);
                                    // An all-zero version is taken as no answer and uses up one of
                                    // the 3 tries.
                                    if (tmpSTM32FWVer == "" || tmpSTM32FWVer == "0.00.00")
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Common.updateInfo.ActSTM32FWVer = tmpSTM32FWVer;
                                        // A devhwid of 128 selects SecondSTM32NewVer as the
                                        // target, just as it selects SecondSTM32.bin in
                                        // backgroundWorkerProgram_DoWork. Version.CompareTo is
                                        // negative when the device is older: 1.02.03 against
                                        // 1.03.00 gives -1. So only an older device needs the
                                        // update, and an equal or newer one does not.
                                        if (Common.devhwid == 128)
                                        {
                                            Common.updateInfo.STM32VerSame = new Version(tmpSTM32FWVer).CompareTo(new Version(Common.updateInfo.SecondSTM32NewVer));
                                        }
                                        else
                                        {
                                            Common.updateInfo.STM32VerSame = new Version(tmpSTM32FWVer).CompareTo(new Version(Common.updateInfo.STM32NewVer));
                                        }


                                        if (Common.updateInfo.STM32VerSame < 0)
                                        {
                                            Common.STM32FWNeedUpdate = true;
                                        }
                                        else
                                        {
                                            Common.STM32FWNeedUpdate = false;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // When no version could be read, this stage is marked as needing an update and
                    // the displayed version becomes 0.00.00. This also runs when UpdateSTM32 is
                    // off; every read of STM32FWNeedUpdate in this class is paired with a check of
                    // UpdateSTM32.
                    if (Common.updateInfo.ActSTM32FWVer == null || Common.updateInfo.ActSTM32FWVer == "")
                    {
                        Common.STM32FWNeedUpdate = true;
                        Common.updateInfo.ActSTM32FWVer = "0.00.00";
                    }
                }

                {//Polling version
                    retry = 0;
                    while (retry < 10)
                    {
                        retry++;

                        Common.updateInfo.ActFWVer = device.GetCXFirmwareVer(Common.updateInfo.VID, Common.updateInfo.PID,
                            Common.updateInfo.RptType, Common.updateInfo.FeatureRptLen, Common.updateInfo.InputRptLen, Common.updateInfo.OutputRptLen);
                        // A zero version is retried unless retailfw is set, in which case zero is
                        // accepted as the device's version.
                        if (Common.updateInfo.ActFWVer != 0 || (Common.retailfw == true && Common.updateInfo.ActFWVer == 0))
                        {
                            e.Result = 1;

                            // VerSame means no CXFW write is needed: it is true when the target is
                            // not above the device version. Example: target 0x0105 and device
                            // 0x0104 give false. PID 0514 is always treated as needing the write.
                            if (Common.updateInfo.TargetFWVer > Common.updateInfo.ActFWVer)
                            {
                                Common.updateInfo.VerSame = false;
                            }
                            else
                            {
                                if (Common.updateInfo.PID == "0514")
                                {
                                    Common.updateInfo.VerSame = false;
                                }
                                else
                                {
                                    Common.updateInfo.VerSame = true;
                                }
                            }
                            break;
                        }
                        // Up to 10 reads one second apart, so a silent device holds this worker
                        // for about 10 s before the retry dialog appears.
                        Thread.Sleep(1000);
                    }
                }
            }
            else if (Common.romdevconnected)
            {
                // For a ROM-ID device the version is taken as 0 and the write as needed; e.Result
                // stays 0 in this branch.
                Common.updateInfo.VerSame = false;
                Common.updateInfo.ActFWVer = 0;
            }
        }

        /// <summary>
        /// Two's-complement checksum over bytes 1 to datalen-2. It skips the report ID in byte 0
        /// and the last byte, which receives the result. Only the low byte of the sum is used
        /// (index 0 of GetBytes on a little-endian host). Example: sum 0x1234 has low byte 0x34,
        /// giving 0xFF - 0x34 + 1 = 0xCC. Then 0x34 + 0xCC = 0x100, so the covered bytes plus the
        /// checksum add up to 0 modulo 256. A low byte of 0 gives 0x100, which the cast turns into
        /// 0.
        /// </summary>
        public byte checksum(int datalen, byte[] data)
        {
            int sum = 0;
            //from transaction_id to crc-1byte
            for (int i = 1; i < datalen - 1; ++i)
                sum += data[i];
            //byte sum check
            byte[] bsumcheck = BitConverter.GetBytes(sum);
            return (byte)(0xff - bsumcheck[0] + 0x01);
        }

        /// <summary>
        /// Sends one 37-byte output report and polls for the matching input report, opening and
        /// closing the HID handle on every call. Layout: byte 0 report ID, byte 1 command, bytes 2
        /// to 35 payload (so datalen is at most 34 and data must hold datalen bytes), byte 36
        /// checksum. Returns true once a reply echoes the command in byte 1. Otherwise it returns
        /// the result of the last HID call, so callers check the status bytes in retdata
        /// themselves.
        /// </summary>
        private bool STM32CmdSend(byte rptid, byte controlid, byte datalen, byte[] data, byte[] retdata)
        {
            bool retval = false;
            IntPtr deviceHandle = HIDClass.OpenDevice(Common.updateInfo.VID, Common.updateInfo.PID, Common.updateInfo.OutputRptLen, Common.updateInfo.InputRptLen);
            if (deviceHandle != IntPtr.Zero)
            {
                byte[] dataBuffer = new byte[37];
                Array.Clear(dataBuffer, 0, dataBuffer.Length);
                dataBuffer[0] = rptid; //report-Id
                dataBuffer[1] = controlid; //Command-Id
                if (datalen != 0)
                {
                    Array.Copy(data, 0, dataBuffer, 2, datalen);
                }
                dataBuffer[36] = checksum(dataBuffer.Length, dataBuffer);
                retval = HIDClass.HidD_SetOutputReport(deviceHandle, dataBuffer, dataBuffer.Length);

                // A 20 ms pause comes before the first read, then up to 10 reads with 100 ms
                // between mismatches, so an unanswered command gives up after roughly one second.
                Thread.Sleep(20);

                int sendCount = 0;
                while (sendCount < 10)
                {
                    Array.Clear(retdata, 0, retdata.Length);
                    // Each read asks for input report 0x61. The buffer is cleared first, so an
                    // echo left by the previous read cannot match.
                    retdata[0] = 0x61;
                    retval = HIDClass.HidD_GetInputReport(deviceHandle, retdata, retdata.Length);

                    sendCount++;
                    if (retdata[1] != controlid)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    else
                    {
                        retval = true;
                        break;
                    }
                }
                HIDClass.CloseHandle(deviceHandle);
            }
            return retval;
        }

        /// <summary>
        /// Acts as the dispatcher of the whole flow after each version read. It fills the version
        /// labels, then uses VerSame, curstate and the second-chip flags to offer Update, start the
        /// second stage, move to the final page, or ask to retry the read.
        /// </summary>
        private void backgroundWorkerCheckVer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Convert.ToInt32(e.Result) == 1)
            {
                labelCurFWver.ForeColor = Common.lightgray;
                string stm32ver = "";
                // When the second chip is updated, its version is shown first. Example:
                // STM32NewVer 1.02.03 and TargetFWVer 0x105 give a target label ending in
                // 1.02.03.0105, since X4 pads to four hex digits.
                if (Common.updateInfo.UpdateSTM32)
                {
                    if (Common.updateInfo.ActSTM32FWVer != "")
                    {
                        stm32ver = Common.updateInfo.ActSTM32FWVer + ".";
                    }
                    else
                    {
                        stm32ver = "0.";
                    }
                }
                if (Common.updateInfo.UpdateSTM32)
                {
                    if (Common.devhwid == 128)
                    {
                        labeltargetver.Text = Properties.Resources.newver + Common.updateInfo.SecondSTM32NewVer + "." +
                                          Common.updateInfo.TargetFWVer.ToString("X4");
                    }
                    else
                    {
                        labeltargetver.Text = Properties.Resources.newver + Common.updateInfo.STM32NewVer + "." +
                                          Common.updateInfo.TargetFWVer.ToString("X4");
                    }
                }
                else
                {
                    labeltargetver.Text = Properties.Resources.newver +
                                          Common.updateInfo.TargetFWVer.ToString("X4");
                }
                // The device label shows both versions when the CX version is nonzero. It shows
                // the second-chip version followed by 0 when only that one is known. Otherwise it
                // shows the CX version alone, which is 0000 here.
                if (Common.updateInfo.ActFWVer != 0)
                {
                    labelCurFWver.Text = Properties.Resources.devicever + stm32ver +
                                         Common.updateInfo.ActFWVer.ToString("X4");
                }
                else if ((Common.updateInfo.UpdateSTM32 == true) && Common.updateInfo.ActSTM32FWVer != "")
                {
                    labelCurFWver.Text = Properties.Resources.devicever + stm32ver + "0";
                }
                else
                {
                    labelCurFWver.Text = Properties.Resources.devicever + Common.updateInfo.ActFWVer.ToString("X4");
                }

                if (Common.updateInfo.VerSame == true)
                {
                    // With VerSame true the CXFW part is current. In STATE_CHECKFW the result is
                    // shown and Update is offered only for the second chip. In STATE_DEVRESET,
                    // after a CXFW write, the form goes straight on to the second stage or to the
                    // final page.
                    if (curstate <= eState.STATE_FAILED)
                    {
                        if (curstate == eState.STATE_CHECKFW)
                        {
                            labelCurFWver.Visible = true;
                            labeltargetver.Visible = true;
                            buttonUpdate.BackgroundImage = global::CyleRex.Properties.Resources.button_update_disabled;
                            buttonUpdate.Enabled = false;
                            Common.CXFWNeedUpdate = false;

                            if (Common.updateInfo.UpdateSTM32 == true && Common.STM32FWNeedUpdate == true)
                            {
                                labelCurFWver.Visible = true;
                                labeltargetver.Visible = true;
                                // VerSame is cleared so the screen shows an update as needed.
                                // Because CXFWNeedUpdate was just set false, buttonUpdate_Click
                                // skips the CXFW stage and starts the second one.
                                Common.updateInfo.VerSame = false;
                                labeltargetver.ForeColor = Common.greendarktheme;
                                labelCurFWver.Visible = true;
                                labelPromptMessage.Visible = true;
                                labelUpdateInfor.Visible = false;
                                labelUpdateprogress.Visible = false;
                                progressBarupdate.Visible = false;
                                labelPromptMessage.ForeColor = Common.greendarktheme;
                                labelPromptMessage.Text = Properties.Resources.anupdaterequired;
                                buttonUpdate.BackgroundImage = global::CyleRex.Properties.Resources.button_update_normal;
                                buttonUpdate.Enabled = true;
                            }
                            else
                            {
                                labeltargetver.ForeColor = Common.lightgray;
                                labelPromptMessage.Visible = true;
                                labelPromptMessage.Text = Properties.Resources.noupdaterequired;
                                labelPromptMessage.ForeColor = Common.greendarktheme;
                            }
                        }

                        else if (curstate == eState.STATE_DEVRESET)
                        {
                            if (Common.updateInfo.UpdateSTM32 == true && Common.STM32FWNeedUpdate == true)
                            {
                                curstate = eState.STATE_STM32UPDATING;
                                if (!backgroundWorkerenterfwumode.IsBusy)
                                {
                                    backgroundWorkerenterfwumode.RunWorkerAsync();
                                }
                            }
                            else
                            {
                                labeltargetver.ForeColor = Common.lightgray;
                                labelCurFWver.Visible = true;
                                labeltargetver.Visible = true;

                                // NextPage tells the caller which form to show next. DoEvents lets
                                // the label changes paint before the 1 s pause blocks this thread,
                                // and then the form closes.
                                Common.NextPage = PageIndex.FormCongratulation;
                                Application.DoEvents();
                                Thread.Sleep(1000);
                                Close();
                            }

                        }

                    }
                    else if (curstate == eState.STATE_STM32FAILED)
                    {
                        // After a failed second stage, a successful check goes straight back into
                        // that stage without waiting for the button.
                        curstate = eState.STATE_STM32UPDATING;
                        if (!backgroundWorkerenterfwumode.IsBusy)
                        {
                            backgroundWorkerenterfwumode.RunWorkerAsync();
                        }
                    }
                    else
                    {
                        // Any state outside the branches above moves to the final page and closes
                        // the form.
                        labeltargetver.ForeColor = Common.lightgray;
                        labelCurFWver.Visible = true;
                        labeltargetver.Visible = true;
                        Common.NextPage = PageIndex.FormCongratulation;
                        Application.DoEvents();
                        Thread.Sleep(1000);
                        Close();
                    }
                }
                else
                {

                    // The CXFW part is older than the target, so the update is offered whatever
                    // the state.
                    labeltargetver.Visible = true;
                    labeltargetver.ForeColor = Common.greendarktheme;
                    labelCurFWver.Visible = true;
                    labelPromptMessage.Visible = true;
                    labelUpdateInfor.Visible = false;
                    labelUpdateprogress.Visible = false;
                    progressBarupdate.Visible = false;
                    labelPromptMessage.ForeColor = Common.greendarktheme;
                    labelPromptMessage.Text = Properties.Resources.anupdaterequired;
                    buttonUpdate.BackgroundImage = global::CyleRex.Properties.Resources.button_update_normal;
                    buttonUpdate.Enabled = true;
                }
            }
            else
            {
                // No accepted CX version. Retry runs the read again from this handler, which is
                // possible because the worker no longer counts as busy once its completion handler
                // runs. Cancel leaves a red message and enables Cancel.
                if (MessageBox.Show(Properties.Resources.checkverfail, labelHeader.Text, //"Can't get version information!"
                    MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                {
                    backgroundWorkerCheckVer.RunWorkerAsync();
                }
                else
                {
                    labelUpdateInfor.Text = Properties.Resources.checkverfail;
                    labelUpdateInfor.ForeColor = System.Drawing.Color.Red;
                    buttonCancel.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The hover handlers swap the button images between their normal and hover versions.
        /// </summary>
        private void buttonCancel_MouseEnter(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = global::CyleRex.Properties.Resources.button_cancel_hover;

        }

        private void buttonCancel_MouseLeave(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = global::CyleRex.Properties.Resources.button_cancel_normal;
        }

        private void buttonUpdate_MouseEnter(object sender, EventArgs e)
        {
            buttonUpdate.BackgroundImage = global::CyleRex.Properties.Resources.button_update_hover;
        }

        private void buttonUpdate_MouseLeave(object sender, EventArgs e)
        {
            buttonUpdate.BackgroundImage = global::CyleRex.Properties.Resources.button_update_normal;
        }

        /// <summary>
        /// Starts an update, either from the Update button or, with null arguments, from Retry in
        /// processupdatefail. Both buttons stay disabled during the update, and the progress
        /// display is reset to 0%. CXFWNeedUpdate selects the first stage. If it is false, the
        /// second-chip chain starts at once, with curstate set first so later handlers know which
        /// stage is running.
        /// </summary>
        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            buttonCancel.Enabled = false;
            buttonUpdate.Enabled = false;
            buttonUpdate.BackgroundImage = global::CyleRex.Properties.Resources.button_update_disabled;
            buttonCancel.BackgroundImage = global::CyleRex.Properties.Resources.button_cancel_disabled;

            labelUpdateInfor.Visible = true;
            labelUpdateprogress.Visible = true;
            labelUpdateprogress.ForeColor = Common.lightgray;
            progressBarupdate.Visible = true;
            progressBarupdate.Value = 0;
            labelUpdateprogress.Text = "0%";

            // The device's progress counter is cleared so the first reading in the CXFW worker
            // starts from 0.
            device.ResetCXFWProgress();
            if (Common.CXFWNeedUpdate == true)
            {
                labelPromptMessage.Text = Properties.Resources.Nounplug;
                labelPromptMessage.ForeColor = Common.greendarktheme;
                if (!backgroundWorkerUpdateCXFW.IsBusy)
                {
                    backgroundWorkerUpdateCXFW.RunWorkerAsync();
                }
            }
            else
            {
                curstate = eState.STATE_STM32UPDATING;
                if (!backgroundWorkerenterfwumode.IsBusy)
                {
                    backgroundWorkerenterfwumode.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Runs on the thread started by backgroundWorkerUpdateCXFW_DoWork; the argument is a boxed
        /// bool, true for a verify-only run. The image file sits next to the executable. It is
        /// written from the resource set Common.resfile only when missing, so an existing file is
        /// used as it is.
        /// </summary>
        public void ProgramCXFW(object verifyonly)
        {
            string filepath;
            if (Common.updateInfo.FWType == FWFileType.PTC)
            {
                filepath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "CXFW.ptc";
            }
            else
            {
                filepath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "CXFW.sfs";
            }
            if (!File.Exists(filepath))
            {
                if (Common.updateInfo.FWType == FWFileType.PTC)
                {
                    // PTC images are stored as CXFWLineNum text lines named CXFWLine0, CXFWLine1
                    // and so on, each trimmed and written followed by CR LF.
                    FileStream fs1 = new FileStream(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "CXFW.ptc", FileMode.Create);
                    StreamWriter sw1 = new StreamWriter(fs1);
                    ResourceSet resourceSet = new ResourceSet(Common.resfile);
                    long filesize = Convert.ToInt64(resourceSet.GetObject("CXFWLineNum"));
                    for (int i = 0; i < filesize; i++)
                    {
                        string tmp = resourceSet.GetObject("CXFWLine" + i).ToString().Trim();
                        sw1.Write(tmp);
                        sw1.Write("\x0D\x0A");
                    }

                    sw1.Close();
                    fs1.Close();
                    resourceSet.Close();
                }
                else
                {
                    // Other images are stored as byte sectors named CXFWSector0, CXFWSector1 and
                    // so on. Whole sectors are written until the running total reaches CXFileSize.
                    // Example: a size of 10000 with 4096-byte sectors writes sectors 0 to 2, 12288
                    // bytes.
                    FileStream fs1 = new FileStream(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "CXFW.sfs", FileMode.Create);
                    BinaryWriter bw1 = new BinaryWriter(fs1);
                    ResourceSet resourceSet = new ResourceSet(Common.resfile);
                    long filesize = Convert.ToInt64(resourceSet.GetObject("CXFileSize"));
                    long writesize = 0;
                    int index = 0;
                    while (writesize < filesize)
                    {
                        byte[] outputdata = (byte[])resourceSet.GetObject("CXFWSector" + (index++));
                        writesize = writesize + outputdata.Length;
                        bw1.Write(outputdata);
                    }


                    bw1.Close();
                    fs1.Close();
                    resourceSet.Close();
                }
            }
            // The normal-mode ID is tried first, then the recovery-mode ID. If neither device is
            // present, the run fails.
            result = false;
            if (device.IsExist(Convert.ToUInt32(Common.updateInfo.VID, 16), Convert.ToUInt32(Common.updateInfo.PID, 16)) == true)
            {
                result = device.UpdateCXFW(Common.updateInfo.VID, Common.updateInfo.PID, (bool)verifyonly, filepath);
            }
            else if (device.IsExist(Convert.ToUInt32(Common.updateInfo.ROMVID, 16), Convert.ToUInt32(Common.updateInfo.ROMPID, 16)) == true)
            {
                result = device.UpdateCXFW(Common.updateInfo.ROMVID, Common.updateInfo.ROMPID, (bool)verifyonly, filepath);
            }
        }

        /// <summary>
        /// Runs the CXFW write on a separate background thread and polls it about every
        /// millisecond, passing the device's progress counter to ReportProgress until the thread
        /// ends, then reports 100. The outcome itself is left in the result field for the
        /// completion handler.
        /// </summary>
        private void backgroundWorkerUpdateCXFW_DoWork(object sender, DoWorkEventArgs e)
        {
            lastprogress = 0;
            Thread programthread = new Thread(ProgramCXFW);//引用ProgramCXFW方法
            programthread.IsBackground = true;
            // The argument "VERIFYONLY" runs a verify pass and tags e.Result, so the completion
            // handler can tell the two kinds of run apart. Any other run first moves curstate to
            // STATE_UPDATEING, which the progress handler reads to scale the bar.
            if (e.Argument != null && e.Argument.ToString() == "VERIFYONLY")
            {
                programthread.Start(true);
                e.Result = "VERIFYONLY";
            }
            else
            {
                curstate = eState.STATE_UPDATEING;
                programthread.Start(false);
                e.Result = "";
            }
            while (programthread.IsAlive)
            {
                System.Threading.Thread.Sleep(1);
                int presult = device.GetCXFWupdateProgress();
                // A reading 100 or more above the previous one is reported as 0. For example, a
                // previous value of 0 and a new one of 100 report 0, and lastprogress stays 0.
                if (presult - lastprogress >= 100)
                {
                    presult = 0;
                }
                lastprogress = presult;
                backgroundWorkerUpdateCXFW.ReportProgress(presult);

            }
            backgroundWorkerUpdateCXFW.ReportProgress(100);
        }

        /// <summary>
        /// Maps the raw percentage onto the bar by stage. If the second chip also needs an update,
        /// the CXFW write covers 0 to 20% and the verify 20 to 40% (50 in verify gives 30), leaving
        /// 40 to 100 for backgroundWorkerProgram_ProgressChanged. Otherwise the write uses the full
        /// 0 to 100 and the verify 50 to 100 (50 gives 75). In any other state the bar shows 0.
        /// </summary>
        private void backgroundWorkerUpdateCXFW_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int p = 0;
            if (e.ProgressPercentage == 0)
            {
                labelUpdateInfor.Text = Properties.Resources.updatefw;
                labelUpdateInfor.ForeColor = Common.lightgray;
            }
            if (Common.updateInfo.UpdateSTM32 == true && Common.STM32FWNeedUpdate == true)
            {

                if (curstate == eState.STATE_UPDATEING)
                {
                    p = (int)(e.ProgressPercentage * 0.2);
                }
                else if (curstate == eState.STATE_VERIFY)
                {
                    p = (int)(e.ProgressPercentage * 0.2 + 20);

                }

            }
            else
            {
                if (curstate == eState.STATE_UPDATEING)
                {
                    if (Common.updateInfo.PID == "0549")
                    {
                        p = e.ProgressPercentage;
                    }
                    else
                    {
                        p = e.ProgressPercentage;
                    }
                }
                else if (curstate == eState.STATE_VERIFY)
                {
                    p = (int)(e.ProgressPercentage * 0.5 + 50);
                }
            }
            labelUpdateprogress.Text = p + "%";
            labelUpdateprogress.ForeColor = Common.lightgray;
            progressBarupdate.Value = p;
        }

        /// <summary>
        /// Decides what follows the CXFW thread, using the result field and the VERIFYONLY tag. A
        /// successful write only sets STATE_DEVRESET and starts nothing. The flow resumes when the
        /// device reappears and HandleDeviceListenerEvent runs the version check.
        /// </summary>
        private void backgroundWorkerUpdateCXFW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (result == true)
            {
                if (e.Result != null && e.Result.ToString() == "VERIFYONLY")
                {
                    // After a successful verify, the current versions are shown and the same
                    // choices as in the version check are made. STATE_CHECKFW offers Update only
                    // for the second chip, and STATE_VERIFY moves on to the second stage or the
                    // final page.
                    string present_ver_str = "";
                    if (Common.updateInfo.UpdateSTM32)
                    {
                        if (Common.updateInfo.ActSTM32FWVer != "")
                        {
                            present_ver_str = Common.updateInfo.ActSTM32FWVer + ".";
                        }
                        else
                        {
                            present_ver_str = "0.";
                        }
                    }
                    if (Common.updateInfo.ActFWVer != 0)
                    {
                        labelCurFWver.Text = Properties.Resources.devicever + present_ver_str + Common.updateInfo.ActFWVer.ToString("X4");
                    }
                    else if ((Common.updateInfo.UpdateSTM32 == true) && Common.updateInfo.ActSTM32FWVer != "")
                    {
                        labelCurFWver.Text = Properties.Resources.devicever + present_ver_str + "0";
                    }
                    else
                    {
                        labelCurFWver.Text = Properties.Resources.devicever;
                    }
                    System.Windows.Forms.Application.DoEvents();
                    labelCurFWver.Visible = true;
                    labeltargetver.Visible = true;
                    buttonUpdate.BackgroundImage = global::CyleRex.Properties.Resources.button_update_disabled;
                    buttonUpdate.Enabled = false;

                    if (curstate == eState.STATE_CHECKFW)
                    {
                        Common.CXFWNeedUpdate = false;
                        if (Common.updateInfo.UpdateSTM32 == true && Common.STM32FWNeedUpdate == true)
                        {
                            labelCurFWver.Visible = true;
                            labeltargetver.Visible = true;
                            Common.updateInfo.VerSame = false;
                            labeltargetver.ForeColor = Common.greendarktheme;
                            labelCurFWver.Visible = true;
                            labelPromptMessage.Visible = true;
                            labelUpdateInfor.Visible = false;
                            labelUpdateprogress.Visible = false;
                            progressBarupdate.Visible = false;
                            labelPromptMessage.ForeColor = Common.greendarktheme;
                            labelPromptMessage.Text = Properties.Resources.anupdaterequired;
                            buttonUpdate.BackgroundImage = global::CyleRex.Properties.Resources.button_update_normal;
                            buttonUpdate.Enabled = true;
                        }
                        else
                        {
                            labeltargetver.ForeColor = Common.lightgray;
                            labelPromptMessage.Visible = true;
                            labelPromptMessage.Text = Properties.Resources.noupdaterequired;
                            labelPromptMessage.ForeColor = Common.greendarktheme;
                        }
                    }

                    else if (curstate == eState.STATE_VERIFY)
                    {
                        if (Common.updateInfo.UpdateSTM32 == true && Common.STM32FWNeedUpdate == true)
                        {
                            curstate = eState.STATE_STM32UPDATING;
                            if (!backgroundWorkerenterfwumode.IsBusy)
                            {
                                backgroundWorkerenterfwumode.RunWorkerAsync();
                            }
                        }
                        else
                        {
                            labeltargetver.ForeColor = Common.lightgray;
                            labelCurFWver.Visible = true;
                            labeltargetver.Visible = true;

                            Common.NextPage = PageIndex.FormCongratulation;
                            Application.DoEvents();
                            Thread.Sleep(1000);
                            Close();
                        }
                    }

                }
                else
                {
                    curstate = eState.STATE_DEVRESET;
                }
            }
            else
            {
                // A failed verify marks the CXFW stage as needed and offers Update; a failed write
                // goes to processupdatefail.
                if (e.Result != null && e.Result.ToString() == "VERIFYONLY")
                {
                    Common.CXFWNeedUpdate = true;
                    labelCurFWver.Visible = true;
                    labeltargetver.Visible = true;
                    Common.updateInfo.VerSame = false;
                    labeltargetver.ForeColor = Common.greendarktheme;
                    labelCurFWver.Visible = true;
                    labelPromptMessage.Visible = true;
                    labelUpdateInfor.Visible = false;
                    labelUpdateprogress.Visible = false;
                    progressBarupdate.Visible = false;
                    labelPromptMessage.ForeColor = Common.greendarktheme;
                    labelPromptMessage.Text = Properties.Resources.anupdaterequired;
                    buttonUpdate.BackgroundImage = global::CyleRex.Properties.Resources.button_update_normal;
                    buttonUpdate.Enabled = true;
                }
                else
                {
                    processupdatefail();
                }
            }
        }

        /// <summary>
        /// Drag support for the borderless form. Every label and button shares these handlers, and
        /// e.X and e.Y are relative to the control under the mouse. Because the pressed control
        /// keeps receiving MouseMove while the button is held, the press and move positions share
        /// the same origin.
        /// </summary>
        private void FormUpdateFW_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (lastPoint.IsEmpty)
                {
                    lastPoint = new Point(e.X, e.Y);
                }
                else
                {
                    lastPoint.X = e.X;
                    lastPoint.Y = e.Y;
                }
            }
            catch (Exception msg)
            {
                MessageBox.Show(msg.Message);
            }
        }

        /// <summary>
        /// Moves the form by the pointer's offset from the press point. Example: pressed at (10,
        /// 10), a move to (15, 12) shifts the form 5 right and 2 down. The control moves with the
        /// form, so the next event measures from about (10, 10) again.
        /// </summary>
        private void FormUpdateFW_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Left += e.X - lastPoint.X;
                this.Top += e.Y - lastPoint.Y;
            }
        }

        private void FormUpdateFW_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing while in STATE_FAILED sets the next page to Close, whatever NextPage held
            // before.
            if (curstate == eState.STATE_FAILED)
            {
                Common.NextPage = PageIndex.Close;
            }
        }

        private void FormUpdateFW_Shown(object sender, EventArgs e)
        {
            // TopMost, set in the designer, only keeps the form in front for its first appearance
            // and is cleared once it has been shown.
            this.TopMost = false;
            // formratio scales the logo width by how far DPI scaling has grown the form from its
            // designed 730 pixels. The header font then shrinks one point at a time until the
            // header fits beside the logo with 50 pixels to spare. This relies on labelHeader
            // being AutoSize so that its Width follows the font. Example: at width 730 with a logo
            // of 200, the header must be at most 480 wide.
            float formratio = this.Width / 730f;

            while (labelHeader.Width > (this.Width - Common.logowidth * formratio - 50))
            {
                labelHeader.Font = new Font(labelHeader.Font.FontFamily, labelHeader.Font.Size - 1);
            }

            // Buttons are placed again from the outer Size, which equals the client size for a
            // form without a border; Cancel sits Common.wspacebutton to the left of Update on the
            // same row.
            buttonUpdate.Location = new Point(Size.Width - buttonUpdate.Width - 40, Size.Height - buttonUpdate.Height - Common.hspacebtnbottom);
            buttonCancel.Location = new Point(buttonUpdate.Location.X - Common.wspacebutton - buttonCancel.Width, buttonUpdate.Location.Y);
        }

        /// <summary>
        /// Clamps both arguments, so a start or length past the end returns whatever remains.
        /// Example: Mid("abcdef", 4, 5) keeps the start at 4, cuts the length to 2 and returns
        /// "ef"; a start of 9 becomes 6 and returns an empty string.
        /// </summary>
        private static string Mid(string strSource, int iStart, int iLength) //返回从指定位置起指定长度的子字符串
        {
            iStart = iStart > strSource.Length ? strSource.Length : iStart;
            return strSource.Substring(iStart, iStart + iLength > strSource.Length ? strSource.Length - iStart : iLength);
        }

        /// <summary>
        /// Fills every byte of the buffer with 0xFF.
        /// </summary>
        private static void DataDefault(byte[] data)
        {
            for (uint i = 0; i < data.Length; i++)
            {
                data[i] = 0xFF;
            }
        }

        /// <summary>
        /// Handles a failed step of either stage. The state records which stage failed: a state
        /// ordered before STATE_STM32ENDUPDATE becomes STATE_FAILED, any other becomes
        /// STATE_STM32FAILED. The version check later uses STATE_STM32FAILED to go straight back
        /// into the second stage.
        /// </summary>
        private void processupdatefail()
        {
            if (curstate < eState.STATE_STM32ENDUPDATE)
            {
                curstate = eState.STATE_FAILED;
            }
            else
            {
                curstate = eState.STATE_STM32FAILED;
            }

            devreconnect = false;

            // While the dialog is open, MessageBox runs a message loop. WndProc and
            // HandleDeviceListenerEvent therefore keep running, and a reconnect can set
            // devreconnect between presses of Retry.
            checkingretry = true;

            while (true)
            {
                var ret = MessageBox.Show(Properties.Resources.updatefail, labelHeader.Text, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                if (ret == DialogResult.Retry)
                {
                    // Retry restarts the update only after a reconnect has been seen. Without one,
                    // the loop ends if either connection flag is false and shows the dialog again
                    // otherwise.
                    if (devreconnect == true)
                    {
                        checkingretry = false;
                        buttonUpdate_Click(null, null);
                        return;
                    }
                }
                else
                {
                    // Cancel gives up: a red message stays on screen and Cancel is the only button
                    // left active.
                    labelUpdateInfor.Text = Properties.Resources.updatefailnoretry;
                    labelUpdateInfor.ForeColor = System.Drawing.Color.Red;
                    buttonCancel.BackgroundImage = global::CyleRex.Properties.Resources.button_cancel_normal;
                    buttonCancel.Visible = true;
                    buttonCancel.Enabled = true;
                    checkingretry = false;
                    return;
                }
                if (Common.deviceconnected == false || Common.romdevconnected == false)
                {
                    break;
                }
            }
            // Leaving the loop resets the progress display and the plug-in prompt and returns to
            // waiting for device events.
            checkingretry = false;
            progressBarupdate.Value = 0;
            labelUpdateprogress.Text = "0%";
            labelUpdateInfor.Text = "";
            labelpluginDevice.ForeColor = Common.greendarktheme;
        }

        /// <summary>
        /// Returns true only when both arrays have the same length and the same byte at every
        /// index.
        /// </summary>
        private bool ArrayCompare(byte[] array1, byte[] array2)
        {
            if (array1.Length != array2.Length)
            {
                return false;
            }
            for (int i = 0; i < array1.Length; i++)
            {
                if (array1[i] != array2[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Second stage, step 1: command 0x83. Result is 1 only when byte 2 of the reply is 1. Any
        /// other reply, or no device, leaves 0, which the completion handler sends to
        /// processupdatefail.
        /// </summary>
        private void backgroundWorkerenterfwumode_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = 0;
            byte[] retdata = new byte[37];
            if (STM32CmdSend(0x60, 0x83, 0, null, retdata))//enter FW-UPDATE mode
            {
                if (retdata[2] == 0x01)
                {
                    e.Result = 1;
                }
            }
        }

        private void backgroundWorkerenterfwumode_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Convert.ToInt32(e.Result) == 1)
            {
                if (!backgroundWorkerCheckDFU.IsBusy)
                {
                    backgroundWorkerCheckDFU.RunWorkerAsync();
                }
            }
            else
            {
                processupdatefail();
            }
        }

        private void backgroundWorkerCheckDFU_DoWork(object sender, DoWorkEventArgs e)
        {
            // Step 2, after a 200 ms pause: command 0x84. When byte 2 of the reply is 1, byte 3
            // picks the result: 1 gives 1 and anything else gives 2. No valid reply leaves 0.
            e.Result = 0;
            Thread.Sleep(200);
            byte[] retdata = new byte[37];
            if (STM32CmdSend(0x60, 0x84, 0, null, retdata))
            {
                if (retdata[2] == 0x01)
                {
                    if (retdata[3] == 0x01)//boot-local update mode
                    {
                        e.Result = 1;
                    }
                    else
                    {
                        e.Result = 2;
                    }
                }
            }
        }

        private void backgroundWorkerCheckDFU_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int retval = Convert.ToInt32(e.Result);
            // Both 1 and 0 go on to the start command; only 2, a valid reply whose byte 3 is not
            // 1, stops with a failure.
            if (retval == 1 || retval == 0)
            {
                if (!backgroundWorkerFWUStart.IsBusy)
                {
                    backgroundWorkerFWUStart.RunWorkerAsync();
                }
            }
            else if (retval == 2)
            {
                processupdatefail();
            }
        }

        private void backgroundWorkerFWUStart_DoWork(object sender, DoWorkEventArgs e)
        {
            // Step 3: command 0x85. A reply with 1 in byte 2 lets the packet transfer start;
            // otherwise processupdatefail runs.
            e.Result = 0;
            byte[] retdata = new byte[37];
            if (STM32CmdSend(0x60, 0x85, 0, null, retdata))
            {
                if (retdata[2] == 0x01)
                {
                    e.Result = 1;
                }
            }
        }

        private void backgroundWorkerFWUStart_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int retval = Convert.ToInt32(e.Result);
            if (retval == 1)
            {
                if (!backgroundWorkerProgram.IsBusy)
                {
                    backgroundWorkerProgram.RunWorkerAsync();
                }
            }
            else if (retval == 0)
            {
                processupdatefail();
            }
        }

        /// <summary>
        /// Step 4 streams the image file to the device in numbered packets over one HID handle,
        /// kept open for the whole transfer. A devhwid of 128 selects SecondSTM32.bin, as it
        /// selects SecondSTM32NewVer in the version check. Result is 0 when the device cannot be
        /// opened or a packet fails.
        /// </summary>
        private void backgroundWorkerProgram_DoWork(object sender, DoWorkEventArgs e)
        {
            IntPtr deviceHandle = IntPtr.Zero;
            {//HID device

                deviceHandle = HIDClass.OpenDevice(Common.updateInfo.VID, Common.updateInfo.PID, Common.updateInfo.OutputRptLen, Common.updateInfo.InputRptLen);

                if (deviceHandle == IntPtr.Zero)
                {//no find
                    e.Result = 0;
                    return;
                }
            }
            string filepath;
            if (Common.devhwid == 128)
            {
                filepath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "SecondSTM32.bin";
            }
            else
            {
                filepath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "STM32.bin";
            }
            FileStream FileNo = File.OpenRead(filepath);
            BinaryReader BR = new BinaryReader(FileNo);
            float p;
            e.Result = 1;
            // Common.FWCRC is zeroed before the first chunk. Each chunk then goes through
            // Common.CalculateCheckSum, and backgroundWorkerEndFWU_DoWork sends FWCRC once the
            // transfer ends.
            Common.FWCRC = 0;

            byte sequence = 0;
            while (BR.BaseStream.Position != BR.BaseStream.Length)
            {
                // Progress is taken before each chunk: position 10240 of a 20480-byte file reports
                // 50. 100 is reported only after the last chunk succeeds.
                p = ((float)BR.BaseStream.Position * 100 / BR.BaseStream.Length);
                backgroundWorkerProgram.ReportProgress((int)p);
                // The last chunk can be shorter than Common.PACKLEN, and byte 2 carries its actual
                // length. The payload occupies bytes 4 to 35, which leaves room for 32 bytes.
                byte[] data = BR.ReadBytes((int)Common.PACKLEN);

                int retry = 0;

                Common.CalculateCheckSum(data);
                byte[] dataBuffer = new byte[37]; //buff size
                Array.Clear(dataBuffer, 0, dataBuffer.Length);
                dataBuffer[0] = 0x60; //report-Id
                dataBuffer[1] = 0x86;
                dataBuffer[2] = (byte)(data.Length); //data length
                // The sequence byte wraps from 255 to 0, and the device must echo it for the
                // packet to count.
                dataBuffer[3] = sequence++;
                byte sentsequence = dataBuffer[3];
                Array.Copy(data, 0, dataBuffer, 4, data.Length);
                dataBuffer[36] = checksum(dataBuffer.Length, dataBuffer);
                // Each packet gets up to 10 sends. After each send the worker waits
                // SendAndGetDelay, then reads input report 0x61 up to 100 times, RetryDelay apart,
                // until a reply carries 0x86, status 1 and the same sequence number. Losing the
                // device, when the listener clears deviceconnected, ends both loops at once.
                while (retry < 10)
                {
                    if (Common.deviceconnected == false)
                    {
                        break;
                    }
                    HIDClass.HidD_SetOutputReport(deviceHandle, dataBuffer, dataBuffer.Length);

                    byte[] chkdata = new byte[37];
                    device.Delay(Common.updateInfo.SendAndGetDelay);
                    for (int i = 0; i < 100; i++)
                    {
                        if (Common.deviceconnected == false)
                        {
                            break;
                        }
                        Array.Clear(chkdata, 0, chkdata.Length);
                        chkdata[0] = 0x61;
                        HIDClass.HidD_GetInputReport(deviceHandle, chkdata, chkdata.Length);
                        if (chkdata[1] == 0x86 && chkdata[2] == 0x01 && chkdata[3] == sentsequence)
                        {
                            break;
                        }
                        device.Delay(Common.updateInfo.RetryDelay);
                    }
                    // The reply is checked again here because the inner loop also ends after 100
                    // reads or on disconnect.
                    if ((chkdata[1] == 0x86 && chkdata[2] == 0x01 && chkdata[3] == sentsequence))
                    {
                        break;
                    }

                    retry++;
                    device.Delay(Common.updateInfo.RetryDelay);
                }
                // If 10 sends go unacknowledged or the device is unplugged, the whole transfer is
                // aborted and the completion handler takes the failure path.
                if (retry >= 10 || Common.deviceconnected == false)
                {
                    e.Result = 0;
                    break;
                }

            }

            // The reader, the file and the HID handle are closed on both outcomes.
            BR.Close();
            FileNo.Close();
            HIDClass.CloseHandle(deviceHandle);
            if (Convert.ToInt32(e.Result) == 1)
            {
                backgroundWorkerProgram.ReportProgress(100);
            }
        }

        private void backgroundWorkerProgram_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A full transfer moves on to the end command; anything else runs processupdatefail.
            if (Convert.ToInt32(e.Result) == 1)
            {
                if (!backgroundWorkerEndFWU.IsBusy)
                {
                    backgroundWorkerEndFWU.RunWorkerAsync();
                }
            }
            else
            {
                processupdatefail();
            }
        }

        /// <summary>
        /// When the CXFW stage is also needed, this stage fills 40 to 100% of the bar as 40 + 0.6 ×
        /// p (50 gives 70), continuing after the range used by the CXFW progress handler. Otherwise
        /// it uses the full 0 to 100 range.
        /// </summary>
        private void backgroundWorkerProgram_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int p = 0;

            if (e.ProgressPercentage == 0)
            {
                labelUpdateInfor.Text = Properties.Resources.updatefw;
                labelUpdateInfor.ForeColor = Common.lightgray;
            }

            if (Common.CXFWNeedUpdate)
            {
                p = (int)(0.40 * 100 + 0.6 * e.ProgressPercentage);
            }
            else
            {
                p = e.ProgressPercentage;
            }

            progressBarupdate.Value = p;
            labelUpdateprogress.Text = p + "%";
            labelUpdateprogress.ForeColor = Common.lightgray;
        }

        /// <summary>
        /// Step 5: command 0x87 with a 2-byte payload holding the two lowest bytes of Common.FWCRC,
        /// higher byte first on a little-endian host. Example: a checksum of 0x1A2B is sent as
        /// 0x1A, then 0x2B. Success needs 1 in both byte 2 and byte 3 of the reply.
        /// </summary>
        private void backgroundWorkerEndFWU_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = 0;
            byte[] sentdata = new byte[0x23];
            byte[] crc = BitConverter.GetBytes(Common.FWCRC);
            sentdata[0] = crc[1];
            sentdata[1] = crc[0];
            byte[] retdata = new byte[37];
            if (STM32CmdSend(0x60, 0x87, 0x02, sentdata, retdata))
            {
                if (retdata[2] == 0x01 && retdata[3] == 0x01)
                {
                    e.Result = 1; // OK
                }
            }
        }

        /// <summary>
        /// After a 100 ms pause the state becomes STATE_STM32ENDUPDATE and the version check runs
        /// again. Its completion handler then decides from the new versions whether the form closes
        /// on the final page.
        /// </summary>
        private void backgroundWorkerEndFWU_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Convert.ToInt32(e.Result) == 1)
            {
                Thread.Sleep(100);
                curstate = eState.STATE_STM32ENDUPDATE;
                if (!backgroundWorkerCheckVer.IsBusy)
                {
                    backgroundWorkerCheckVer.RunWorkerAsync();
                }
            }
            else
            {
                processupdatefail();
            }
        }

        private void FormUpdateFW_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
    }
}
