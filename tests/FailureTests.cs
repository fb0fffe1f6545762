using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using static CyleRex.Tests.Harness;

namespace CyleRex.Tests
{
    public class FailureTests
    {
        [Fact]
        public void UnreadableVersionAsksAgainCancelLeavesCancelAndRetryReadsIt()
        {
            OnUiThread(() =>
            {
                Start();
                Device("normal", "0000");
                FormUpdateFW form = new FormUpdateFW();
                Answer(DialogResult.Cancel);
                form.Show();
                Pump(() => Control(form, "labelUpdateInfor").Text == Properties.Resources.checkverfail, 20);
                Assert.Equal(Color.Red, Control(form, "labelUpdateInfor").ForeColor);
                Assert.True(Control(form, "buttonCancel").Enabled);

                Answer(DialogResult.Retry, () => Device("normal", "0105"));
                Device("none");
                Device("normal", "0000");
                Pump(() => Control(form, "labelCurFWver").Visible, 25);
                Assert.Equal("Device Version: 1.01.00.0105", Control(form, "labelCurFWver").Text);
                form.Dispose();
            });
        }

        [Fact]
        public void UnplugDuringTheWriteFailsAndRetryAfterReplugFinishesTheUpdate()
        {
            OnUiThread(() =>
            {
                Start();
                Common.updateInfo.UpdateSTM32 = false;
                Device("normal", "0105");
                using (FormUpdateFW form = ShowUpdater())
                {
                    Func<bool> asked = Answer(DialogResult.Retry, () => Device("normal", "0105"),
                        () => Control(form, "labelPromptMessage").Text == Properties.Resources.anupdaterequired);
                    Click(form, "buttonUpdate");
                    Pump(() => ((CustomProgressBar.CustomProgressBar)Control(form, "progressBarupdate")).Value > 10, 10);
                    Device("none");
                    Pump(() => form.IsDisposed, 40);
                    Assert.True(asked());
                }
                Assert.Equal(PageIndex.FormCongratulation, Common.NextPage);
                Assert.Contains("cxver=0107", State());
            });
        }
    }
}
