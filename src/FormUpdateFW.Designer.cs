namespace CyleRex
{
    partial class FormUpdateFW
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUpdateFW));
            this.labeltargetver = new System.Windows.Forms.Label();
            this.labelCurFWver = new System.Windows.Forms.Label();
            this.labelPromptMessage = new System.Windows.Forms.Label();
            this.labelUpdateprogress = new System.Windows.Forms.Label();
            this.labelUpdateInfor = new System.Windows.Forms.Label();
            this.labelpluginDevice = new System.Windows.Forms.Label();
            this.labelHeader = new System.Windows.Forms.Label();
            this.progressBarupdate = new CustomProgressBar.CustomProgressBar();
            this.backgroundWorkerCheckVer = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerUpdateCXFW = new System.ComponentModel.BackgroundWorker();
            this.labelremovethenconn = new System.Windows.Forms.Label();
            this.backgroundWorkerenterfwumode = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerCheckDFU = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerFWUStart = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerProgram = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerEndFWU = new System.ComponentModel.BackgroundWorker();
            this.buttonUpdate = new CustomerFirmwareUpdater.MyButton();
            this.buttonCancel = new CustomerFirmwareUpdater.MyButton();
            this.SuspendLayout();
            // 
            // labeltargetver
            // 
            this.labeltargetver.AutoSize = true;
            this.labeltargetver.BackColor = System.Drawing.Color.Transparent;
            this.labeltargetver.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.labeltargetver.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labeltargetver.Location = new System.Drawing.Point(37, 510);
            this.labeltargetver.Name = "labeltargetver";
            this.labeltargetver.Size = new System.Drawing.Size(116, 20);
            this.labeltargetver.TabIndex = 28;
            this.labeltargetver.Text = "Latest Version:";
            this.labeltargetver.Visible = false;
            this.labeltargetver.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseDown);
            this.labeltargetver.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseMove);
            // 
            // labelCurFWver
            // 
            this.labelCurFWver.AutoSize = true;
            this.labelCurFWver.BackColor = System.Drawing.Color.Transparent;
            this.labelCurFWver.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.labelCurFWver.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCurFWver.Location = new System.Drawing.Point(37, 480);
            this.labelCurFWver.Name = "labelCurFWver";
            this.labelCurFWver.Size = new System.Drawing.Size(119, 20);
            this.labelCurFWver.TabIndex = 27;
            this.labelCurFWver.Text = "Device Version:";
            this.labelCurFWver.Visible = false;
            this.labelCurFWver.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseDown);
            this.labelCurFWver.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseMove);
            // 
            // labelPromptMessage
            // 
            this.labelPromptMessage.BackColor = System.Drawing.Color.Transparent;
            this.labelPromptMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.labelPromptMessage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelPromptMessage.Location = new System.Drawing.Point(3, 319);
            this.labelPromptMessage.Name = "labelPromptMessage";
            this.labelPromptMessage.Size = new System.Drawing.Size(724, 30);
            this.labelPromptMessage.TabIndex = 26;
            this.labelPromptMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPromptMessage.Visible = false;
            this.labelPromptMessage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseDown);
            this.labelPromptMessage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseMove);
            // 
            // labelUpdateprogress
            // 
            this.labelUpdateprogress.BackColor = System.Drawing.Color.Transparent;
            this.labelUpdateprogress.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.labelUpdateprogress.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelUpdateprogress.Location = new System.Drawing.Point(622, 360);
            this.labelUpdateprogress.Name = "labelUpdateprogress";
            this.labelUpdateprogress.Size = new System.Drawing.Size(69, 18);
            this.labelUpdateprogress.TabIndex = 25;
            this.labelUpdateprogress.Text = "0%";
            this.labelUpdateprogress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelUpdateprogress.Visible = false;
            this.labelUpdateprogress.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseDown);
            this.labelUpdateprogress.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseMove);
            // 
            // labelUpdateInfor
            // 
            this.labelUpdateInfor.BackColor = System.Drawing.Color.Transparent;
            this.labelUpdateInfor.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.labelUpdateInfor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelUpdateInfor.Location = new System.Drawing.Point(40, 360);
            this.labelUpdateInfor.Name = "labelUpdateInfor";
            this.labelUpdateInfor.Size = new System.Drawing.Size(295, 18);
            this.labelUpdateInfor.TabIndex = 24;
            this.labelUpdateInfor.Visible = false;
            this.labelUpdateInfor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseDown);
            this.labelUpdateInfor.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseMove);
            // 
            // labelpluginDevice
            // 
            this.labelpluginDevice.BackColor = System.Drawing.Color.Transparent;
            this.labelpluginDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelpluginDevice.ForeColor = System.Drawing.Color.White;
            this.labelpluginDevice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelpluginDevice.Location = new System.Drawing.Point(290, 125);
            this.labelpluginDevice.Name = "labelpluginDevice";
            this.labelpluginDevice.Size = new System.Drawing.Size(378, 72);
            this.labelpluginDevice.TabIndex = 23;
            this.labelpluginDevice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelpluginDevice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseDown);
            this.labelpluginDevice.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseMove);
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.BackColor = System.Drawing.Color.Transparent;
            this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F);
            this.labelHeader.ForeColor = System.Drawing.Color.Lime;
            this.labelHeader.ImageKey = "(none)";
            this.labelHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelHeader.Location = new System.Drawing.Point(35, 32);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(368, 22);
            this.labelHeader.TabIndex = 22;
            this.labelHeader.Text = "IXTELIN MANO'WAR FIRMWARE UPDATER";
            this.labelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseDown);
            this.labelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseMove);
            // 
            // progressBarupdate
            // 
            this.progressBarupdate.BackColor = System.Drawing.Color.Transparent;
            this.progressBarupdate.Location = new System.Drawing.Point(40, 389);
            this.progressBarupdate.Margin = new System.Windows.Forms.Padding(0);
            this.progressBarupdate.Maximum = 100;
            this.progressBarupdate.Minimum = 0;
            this.progressBarupdate.Name = "progressBarupdate";
            this.progressBarupdate.PercentageVisible = false;
            this.progressBarupdate.ProgressBarBorderColor = System.Drawing.Color.Transparent;
            this.progressBarupdate.ProgressBarColor = System.Drawing.Color.FromArgb(68, 214, 44);
            this.progressBarupdate.ProgressFont = new System.Drawing.Font("Arial", 10F);
            this.progressBarupdate.Size = new System.Drawing.Size(651, 6);
            this.progressBarupdate.TabIndex = 31;
            this.progressBarupdate.Value = 0;
            this.progressBarupdate.Visible = false;
            this.progressBarupdate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseDown);
            this.progressBarupdate.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseMove);
            // 
            // backgroundWorkerCheckVer
            // 
            this.backgroundWorkerCheckVer.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCheckVer_DoWork);
            this.backgroundWorkerCheckVer.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerCheckVer_RunWorkerCompleted);
            // 
            // backgroundWorkerUpdateCXFW
            // 
            this.backgroundWorkerUpdateCXFW.WorkerReportsProgress = true;
            this.backgroundWorkerUpdateCXFW.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerUpdateCXFW_DoWork);
            this.backgroundWorkerUpdateCXFW.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerUpdateCXFW_ProgressChanged);
            this.backgroundWorkerUpdateCXFW.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerUpdateCXFW_RunWorkerCompleted);
            // 
            // labelremovethenconn
            // 
            this.labelremovethenconn.BackColor = System.Drawing.Color.Transparent;
            this.labelremovethenconn.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelremovethenconn.ForeColor = System.Drawing.Color.White;
            this.labelremovethenconn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelremovethenconn.Location = new System.Drawing.Point(290, 290);
            this.labelremovethenconn.Name = "labelremovethenconn";
            this.labelremovethenconn.Size = new System.Drawing.Size(378, 72);
            this.labelremovethenconn.TabIndex = 32;
            this.labelremovethenconn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelremovethenconn.Visible = false;
            // 
            // backgroundWorkerenterfwumode
            // 
            this.backgroundWorkerenterfwumode.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerenterfwumode_DoWork);
            this.backgroundWorkerenterfwumode.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerenterfwumode_RunWorkerCompleted);
            // 
            // backgroundWorkerCheckDFU
            // 
            this.backgroundWorkerCheckDFU.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCheckDFU_DoWork);
            this.backgroundWorkerCheckDFU.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerCheckDFU_RunWorkerCompleted);
            // 
            // backgroundWorkerFWUStart
            // 
            this.backgroundWorkerFWUStart.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerFWUStart_DoWork);
            this.backgroundWorkerFWUStart.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerFWUStart_RunWorkerCompleted);
            // 
            // backgroundWorkerProgram
            // 
            this.backgroundWorkerProgram.WorkerReportsProgress = true;
            this.backgroundWorkerProgram.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerProgram_DoWork);
            this.backgroundWorkerProgram.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerProgram_ProgressChanged);
            this.backgroundWorkerProgram.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerProgram_RunWorkerCompleted);
            // 
            // backgroundWorkerEndFWU
            // 
            this.backgroundWorkerEndFWU.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEndFWU_DoWork);
            this.backgroundWorkerEndFWU.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEndFWU_RunWorkerCompleted);
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.AutoSize = true;
            this.buttonUpdate.BackColor = System.Drawing.Color.Transparent;
            this.buttonUpdate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonUpdate.BackgroundImage")));
            this.buttonUpdate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonUpdate.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonUpdate.Enabled = false;
            this.buttonUpdate.EnabledSet = true;
            this.buttonUpdate.FlatAppearance.BorderSize = 0;
            this.buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonUpdate.ForeColor = System.Drawing.Color.White;
            this.buttonUpdate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonUpdate.Location = new System.Drawing.Point(608, 507);
            this.buttonUpdate.Margin = new System.Windows.Forms.Padding(0);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(90, 27);
            this.buttonUpdate.TabIndex = 30;
            this.buttonUpdate.TabStop = false;
            this.buttonUpdate.Text = "UPDATE";
            this.buttonUpdate.UseVisualStyleBackColor = false;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            this.buttonUpdate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseDown);
            this.buttonUpdate.MouseEnter += new System.EventHandler(this.buttonUpdate_MouseEnter);
            this.buttonUpdate.MouseLeave += new System.EventHandler(this.buttonUpdate_MouseLeave);
            this.buttonUpdate.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseMove);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
            this.buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonCancel.Enabled = false;
            this.buttonCancel.EnabledSet = true;
            this.buttonCancel.FlatAppearance.BorderSize = 0;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.ForeColor = System.Drawing.Color.White;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(479, 507);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 27);
            this.buttonCancel.TabIndex = 29;
            this.buttonCancel.TabStop = false;
            this.buttonCancel.Text = "CANCEL";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseDown);
            this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            this.buttonCancel.MouseLeave += new System.EventHandler(this.buttonCancel_MouseLeave);
            this.buttonCancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseMove);
            // 
            // FormUpdateFW
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackgroundImage = global::CyleRex.Properties.Resources.removethenconn;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(730, 574);
            this.Controls.Add(this.labelremovethenconn);
            this.Controls.Add(this.progressBarupdate);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labeltargetver);
            this.Controls.Add(this.labelCurFWver);
            this.Controls.Add(this.labelPromptMessage);
            this.Controls.Add(this.labelUpdateprogress);
            this.Controls.Add(this.labelUpdateInfor);
            this.Controls.Add(this.labelpluginDevice);
            this.Controls.Add(this.labelHeader);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormUpdateFW";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormUpdateFW_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormUpdateFW_FormClosed);
            this.Load += new System.EventHandler(this.FormUpdateFW_Load);
            this.Shown += new System.EventHandler(this.FormUpdateFW_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormUpdateFW_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label labeltargetver;
        private System.Windows.Forms.Label labelCurFWver;
        private System.Windows.Forms.Label labelPromptMessage;
        private System.Windows.Forms.Label labelUpdateprogress;
        private System.Windows.Forms.Label labelUpdateInfor;
        private System.Windows.Forms.Label labelpluginDevice;
        private System.Windows.Forms.Label labelHeader;
        private CustomerFirmwareUpdater.MyButton buttonUpdate;
        private CustomerFirmwareUpdater.MyButton buttonCancel;
        private CustomProgressBar.CustomProgressBar progressBarupdate;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCheckVer;
        private System.ComponentModel.BackgroundWorker backgroundWorkerUpdateCXFW;
        private System.Windows.Forms.Label labelremovethenconn;
        private System.ComponentModel.BackgroundWorker backgroundWorkerenterfwumode;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCheckDFU;
        private System.ComponentModel.BackgroundWorker backgroundWorkerFWUStart;
        private System.ComponentModel.BackgroundWorker backgroundWorkerProgram;
        private System.ComponentModel.BackgroundWorker backgroundWorkerEndFWU;
    }
}
