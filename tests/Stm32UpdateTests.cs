/*
 * Drives the firmware updater form on a UI thread against a simulated device and checks the STM32
 * update path from start to finish. Each form test resets state with Start and describes the
 * attached device with Device. It then opens the updater, clicks buttons or starts its workers,
 * and pumps messages until a condition holds. Results are read from Common.NextPage and from the
 * device state text that State returns. The CRC test needs no form and works only on Common.FWCRC,
 * which keeps its value between CalculateCheckSum calls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static CyleRex.Tests.Harness;

namespace CyleRex.Tests
{
    public class Stm32UpdateTests
    {
        /// <summary>
        /// Hardware id 0 ends at 1.02.00 and id 128 ends at 1.12.00, so the id picks which STM32
        /// image and target version apply.
        /// </summary>
        [Theory]
        [InlineData(0, "stm32ver=1.02.00")]
        [InlineData(128, "stm32ver=1.12.00")]
        public void Stm32IsSentItsImageAndTheRunEndsOnTheCongratulationsPage(int hwid, string updated)
        {
            OnUiThread(() =>
            {
                Start();
                Device("normal", "0107", "1.01.00", hwid);
                using (FormUpdateFW form = ShowUpdater())
                {
                    Click(form, "buttonUpdate");
                    // Success shows when the form disposes itself, and that sets the next page
                    // checked below.
                    Pump(() => form.IsDisposed, 30);
                }
                Assert.Equal(PageIndex.FormCongratulation, Common.NextPage);
                Assert.Contains(updated, State());
            });
        }

        [Fact]
        public void UnplugDuringTheTransferFailsWithoutReporting100Percent()
        {
            OnUiThread(() =>
            {
                Start();
                Device("normal", "0107", "1.01.00");
                using (FormUpdateFW form = ShowUpdater())
                {
                    // Slow sends leave time to unplug between chunks.
                    Common.updateInfo.SendAndGetDelay = 200;
                    CustomProgressBar.CustomProgressBar bar = (CustomProgressBar.CustomProgressBar)Control(form, "progressBarupdate");
                    int shown = -1;
                    // The failure dialog is answered with Cancel, and the bar value at that moment
                    // is recorded, so the range check sees what was shown when the error appeared.
                    Func<bool> asked = Answer(DialogResult.Cancel, () => shown = bar.Value);
                    Click(form, "buttonUpdate");
                    Pump(() => bar.Value >= 10, 10);
                    // Removing the device once the bar shows at least 10 percent makes the
                    // transfer fail partway, and the stored version must stay 1.01.00.
                    Device("none");
                    Pump(() => Control(form, "labelUpdateInfor").Text == Properties.Resources.updatefailnoretry, 20);
                    Assert.True(asked());
                    Assert.InRange(shown, 10, 99);
                    Assert.Contains("stm32ver=1.01.00", State());
                }
            });
        }

        [Fact]
        public void FirmwareCrcIsXmodemFoldedChunkByChunk()
        {
            // FWCRC accumulates across calls, so it must be zeroed first; 0x31C3 is the standard
            // CRC-16/XMODEM check value for the ASCII digits 1 to 9.
            Common.FWCRC = 0;
            Common.CalculateCheckSum(Encoding.ASCII.GetBytes("123456789"));
            Assert.Equal(0x31C3, Common.FWCRC);

            // Splitting the input into 1234 and 56789 must give the same value, which shows that
            // each call continues from the previous register.
            Common.FWCRC = 0;
            Common.CalculateCheckSum(Encoding.ASCII.GetBytes("1234"));
            Common.CalculateCheckSum(Encoding.ASCII.GetBytes("56789"));
            Assert.Equal(0x31C3, Common.FWCRC);
        }

        [Fact]
        public void EndWithAWrongCrcFailsAndCancelLeavesOnlyClose()
        {
            OnUiThread(() =>
            {
                Start();
                Device("normal", "0107", "1.01.00");
                using (FormUpdateFW form = ShowUpdater())
                {
                    // Sets a CRC that will not match and starts the end-of-update worker directly
                    // through reflection, so no transfer runs first.
                    Common.FWCRC = 0x1234;
                    BackgroundWorker end = (BackgroundWorker)typeof(FormUpdateFW)
                        .GetField("backgroundWorkerEndFWU", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    Func<bool> asked = Answer(DialogResult.Cancel);
                    end.RunWorkerAsync();
                    Pump(() => Control(form, "labelUpdateInfor").Text == Properties.Resources.updatefailnoretry, 10);
                    Assert.True(asked());
                    Assert.Equal(Color.Red, Control(form, "labelUpdateInfor").ForeColor);
                    Assert.Contains("stm32ver=1.01.00", State());

                    // After the failed end step, Cancel routes to the Close page rather than to
                    // congratulations.
                    Click(form, "buttonCancel");
                    Pump(() => form.IsDisposed, 5);
                }
                Assert.Equal(PageIndex.Close, Common.NextPage);
            });
        }
    }
}
