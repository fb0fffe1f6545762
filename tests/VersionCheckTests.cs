/*
 * Checks how the updater form reads device versions and decides whether an update is required, and
 * covers two helpers: the report checksum and CX firmware version parsing. Form tests reset the
 * harness, describe the simulated device and open the updater. They then inspect label text,
 * colors, the Update button and the Common need-update flags. The shown version joins the STM32
 * and CX versions, so STM32 1.01.00 with CX 0105 reads 1.01.00.0105.
 */
using System.Windows.Forms;
using Xunit;
using static CyleRex.Tests.Harness;

namespace CyleRex.Tests
{
    public class VersionCheckTests
    {
        [Fact]
        public void OldDeviceNeedsAnUpdateAndACurrentOneDoesNot()
        {
            OnUiThread(() =>
            {
                Start();
                // CX 0105 is older than the target 0107, so the update prompt shows and Update is
                // enabled.
                Device("normal", "0105", "1.01.00");
                using (FormUpdateFW form = ShowUpdater())
                {
                    Assert.Equal("CYLEREX HEADSET FIRMWARE UPDATER", form.Text);
                    Assert.Equal("Device Version: 1.01.00.0105", Control(form, "labelCurFWver").Text);
                    Assert.Equal("Latest Version: 1.02.00.0107", Control(form, "labeltargetver").Text);
                    Assert.Equal(Properties.Resources.anupdaterequired, Control(form, "labelPromptMessage").Text);
                    Assert.True(Control(form, "buttonUpdate").Enabled);
                }

                Start();
                // Both parts match the target 1.02.00.0107, so nothing needs updating and Update
                // stays disabled.
                Device("normal", "0107", "1.02.00");
                using (FormUpdateFW form = ShowUpdater())
                {
                    Assert.Equal("Device Version: 1.02.00.0107", Control(form, "labelCurFWver").Text);
                    Assert.Equal(Properties.Resources.noupdaterequired, Control(form, "labelPromptMessage").Text);
                    Assert.False(Control(form, "buttonUpdate").Enabled);
                    Assert.False(Common.CXFWNeedUpdate);
                }
            });
        }

        [Fact]
        public void SecondHardwareComparesWithTheSecondStm32Version()
        {
            OnUiThread(() =>
            {
                Start();
                // CX 0107 is current, but hardware id 128 targets STM32 1.12.00, so the STM32 flag
                // alone enables Update.
                Device("normal", "0107", "1.02.00", hwid: 128);
                using (FormUpdateFW form = ShowUpdater())
                {
                    Assert.Equal("Latest Version: 1.12.00.0107", Control(form, "labeltargetver").Text);
                    Assert.True(Common.STM32FWNeedUpdate);
                    Assert.True(Control(form, "buttonUpdate").Enabled);
                }
            });
        }

        [Fact]
        public void Stm32VersionsCompareByNumberNotByText()
        {
            OnUiThread(() =>
            {
                Start();
                // Compared as text, 9.00.00 would sort after 10.00.00, yet the update must still
                // be required, so the parts are compared as numbers.
                Common.updateInfo.STM32NewVer = "10.00.00";
                Device("normal", "0107", "9.00.00");
                using (FormUpdateFW form = ShowUpdater())
                {
                    Assert.True(Common.STM32FWNeedUpdate);
                    Assert.Equal(Properties.Resources.anupdaterequired, Control(form, "labelPromptMessage").Text);
                }
            });
        }

        [Fact]
        public void UnpluggedDeviceShowsThePromptAndNoVersions()
        {
            OnUiThread(() =>
            {
                Start();
                Device("none");
                using (FormUpdateFW form = ShowUpdater())
                {
                    // Processes pending messages so the no-device state is applied before the
                    // labels are read.
                    Application.DoEvents();
                    Assert.Equal(Properties.Resources.pluginheadset, Control(form, "labelpluginDevice").Text);
                    Assert.Equal(Common.greendarktheme, Control(form, "labelpluginDevice").ForeColor);
                    Assert.False(Control(form, "labelCurFWver").Visible);
                    Assert.False(Control(form, "buttonUpdate").Enabled);
                }
            });
        }

        [Fact]
        public void ReportChecksumMakesBytesOneToThirtySixSumToZero()
        {
            // Builds a 37-byte report whose filler bytes wrap modulo 256; for example, i = 7 gives
            // 259, which is stored as 3.
            byte[] report = new byte[37];
            report[0] = 0x60;
            report[1] = 0x86;
            for (int i = 2; i < 36; i++)
            {
                report[i] = (byte)(i * 37);
            }
            OnUiThread(() =>
            {
                Start();
                using (FormUpdateFW form = new FormUpdateFW())
                {
                    // checksum fills the last byte, and the sum below leaves out byte 0, so only
                    // bytes 1 to 36 must total zero modulo 256.
                    report[36] = form.checksum(report.Length, report);
                }
            });
            int sum = 0;
            for (int i = 1; i < 37; i++)
            {
                sum += report[i];
            }
            Assert.Equal(0, sum & 0xFF);
        }

        [Fact]
        public void CxVersionKeepsOnlyTheLowByteForTheExactPid0520()
        {
            // The simulated device reports CX version 0312 with product id 0520.
            Device("normal", "0312", pid: "0520");
            DeviceInterface device = new DeviceInterface();
            Assert.Equal(0x0012, device.GetCXFirmwareVer("1A2B", "0520", 1, 37, 37, 37));
            // The same id written as 520 is not an exact match, so the full 0x0312 is returned
            // instead of the low byte 0x12.
            Assert.Equal(0x0312, device.GetCXFirmwareVer("1A2B", "520", 1, 37, 37, 37));
        }
    }
}
