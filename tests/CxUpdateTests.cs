using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static CyleRex.Tests.Harness;

namespace CyleRex.Tests
{
    public class CxUpdateTests
    {
        [Fact]
        public void OneUpdateWritesTheCxChipThenTheStm32AndEndsOnTheCongratulationsPage()
        {
            OnUiThread(() =>
            {
                Start();
                Device("normal", "0105", "1.01.00");
                using (FormUpdateFW form = ShowUpdater())
                {
                    Click(form, "buttonUpdate");
                    Pump(() => form.IsDisposed, 40);
                }
                Assert.Equal(PageIndex.FormCongratulation, Common.NextPage);
                Assert.Contains("cxver=0107", State());
                Assert.Contains("stm32ver=1.02.00", State());
                Assert.True(File.Exists(Dir + "CXFW.ptc"));

                using (FormCongratulation form = new FormCongratulation())
                {
                    form.Show();
                    Assert.Equal(Properties.Resources.congratulations, Control(form, "labelCongratulations").Text);
                    Click(form, "buttonClose");
                    Pump(() => form.IsDisposed, 5);
                }
                Assert.Equal(PageIndex.Close, Common.NextPage);
            });
        }

        [Fact]
        public void UnplugHidesTheVersionsAndReplugChecksThemAgain()
        {
            OnUiThread(() =>
            {
                Start();
                Device("normal");
                using (FormUpdateFW form = ShowUpdater())
                {
                    Device("none");
                    Pump(() => !Control(form, "labelCurFWver").Visible, 5);
                    Assert.Equal(Common.greendarktheme, Control(form, "labelpluginDevice").ForeColor);
                    Assert.False(Control(form, "buttonUpdate").Enabled);

                    Device("normal");
                    Pump(() => Control(form, "labelCurFWver").Visible, 10);
                    Assert.Equal("Device Version: 1.01.00.0105", Control(form, "labelCurFWver").Text);
                    Assert.True(Control(form, "buttonUpdate").Enabled);
                }
            });
        }

        [Fact]
        public void RecoveryDeviceIsUpdatedThroughItsRomIdsAndComesBackNormal()
        {
            OnUiThread(() =>
            {
                Start();
                Common.updateInfo.UpdateSTM32 = false;
                Device("rom", "0105");
                using (FormUpdateFW form = ShowUpdater())
                {
                    Assert.Equal(Properties.Resources.anupdaterequired, Control(form, "labelPromptMessage").Text);
                    Click(form, "buttonUpdate");
                    Pump(() => form.IsDisposed, 30);
                }
                Assert.Equal(PageIndex.FormCongratulation, Common.NextPage);
                Assert.Contains("mode=normal", State());
                Assert.Contains("cxver=0107", State());
            });
        }

        [Fact]
        public void RunWithNeitherDeviceFailsAfterAnEarlierSuccess()
        {
            OnUiThread(() =>
            {
                Start();
                Device("normal", "0107");
                using (FormUpdateFW form = new FormUpdateFW())
                {
                    FieldInfo result = typeof(FormUpdateFW).GetField("result", BindingFlags.NonPublic | BindingFlags.Instance);
                    form.ProgramCXFW(true);
                    Assert.True((bool)result.GetValue(form));
                    Device("none");
                    form.ProgramCXFW(true);
                    Assert.False((bool)result.GetValue(form));
                }
            });
        }

        [Fact]
        public void SfsFirmwareIsAssembledFromWholeSectorsUpToCXFileSize()
        {
            string resfile = Common.resfile;
            byte[][] sectors = Enumerable.Range(0, 4).Select(i => Enumerable.Range(0, 32).Select(b => (byte)(i * 32 + b + 1)).ToArray()).ToArray();
            using (ResourceWriter writer = new ResourceWriter(Dir + "sfs.resources"))
            {
                writer.AddResource("CXFileSize", "70");
                for (int i = 0; i < sectors.Length; i++)
                {
                    writer.AddResource("CXFWSector" + i, sectors[i]);
                }
            }
            try
            {
                OnUiThread(() =>
                {
                    Start();
                    Common.updateInfo.FWType = FWFileType.SFS;
                    Common.resfile = Dir + "sfs.resources";
                    Device("normal", "0107");
                    using (FormUpdateFW form = new FormUpdateFW())
                    {
                        form.ProgramCXFW(true);
                    }
                });
            }
            finally
            {
                Common.resfile = resfile;
            }
            Assert.Equal(sectors.Take(3).SelectMany(s => s).ToArray(), File.ReadAllBytes(Dir + "CXFW.sfs"));
        }

        [Fact]
        public void ListenerRaisesOnlyForTheKeptDeviceWhateverTheCase()
        {
            DeviceListener listener = new DeviceListener();
            Common.VidPid headset = new Common.VidPid("1A2B", "0527", false);
            listener.AddDevice(headset);
            List<DeviceListenerEvent> raised = new List<DeviceListenerEvent>();
            listener.RaiseDeviceEvent += (s, e) => raised.Add(e);

            Deliver(listener, 0x8000, @"\\?\HID#VID_1A2B&PID_0999#1");
            Deliver(listener, 0x8000, @"\\?\HID#VID_3C4D&PID_0527#1");
            Assert.Empty(raised);

            Deliver(listener, 0x8004, @"\\?\hid#vid_1a2b&pid_0527#1");
            Assert.Single(raised);
            Assert.Same(headset, raised[0].GetVidPid());
            Assert.False(raised[0].IsConnected());
        }

        /// <summary>Hands the listener a WM_DEVICECHANGE with a device-interface broadcast for name.</summary>
        static void Deliver(DeviceListener listener, int evt, string name)
        {
            byte[] text = Encoding.Unicode.GetBytes(name + "\0");
            IntPtr broadcast = Marshal.AllocHGlobal(28 + text.Length);
            Marshal.WriteInt32(broadcast, 28 + text.Length);
            Marshal.WriteInt32(broadcast, 4, 5);
            Marshal.Copy(text, 0, IntPtr.Add(broadcast, 28), text.Length);
            Message m = Message.Create(IntPtr.Zero, 0x0219, new IntPtr(evt), broadcast);
            listener.Process(ref m);
            Marshal.FreeHGlobal(broadcast);
        }
    }
}
