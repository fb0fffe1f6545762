using System;
using System.Windows.Forms;

namespace CyleRex
{
    public partial class FormCongratulation : Form
    {
        public FormCongratulation()
        {
            InitializeComponent();
        }

        private void FormCongratulation_Load(object sender, EventArgs e)
        {
            labelHeader.Text = string.Format(Properties.Resources.Title.ToUpper(), Common.updateInfo.ProductName.ToUpper());
            labelHeader.ForeColor = Common.greendarktheme;
            this.Text = labelHeader.Text;
            labelCongratulations.Text = Properties.Resources.congratulations;
            labelCongratulations.ForeColor = Common.greendarktheme;
            labelNewVer.Text = Properties.Resources.devicewithnewver;
            labelNewVer.ForeColor = Common.lightgray;
            buttonClose.Text = Properties.Resources.close;
            buttonClose.BackgroundImage = global::CyleRex.Properties.Resources.button_update_normal;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Common.NextPage = PageIndex.Close;
            Close();
        }
    }
}
