namespace CyleRex
{
    partial class FormCongratulation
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
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelCongratulations = new System.Windows.Forms.Label();
            this.labelNewVer = new System.Windows.Forms.Label();
            this.buttonClose = new CustomerFirmwareUpdater.MyButton();
            this.SuspendLayout();
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.BackColor = System.Drawing.Color.Transparent;
            this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F);
            this.labelHeader.Location = new System.Drawing.Point(35, 32);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(368, 22);
            this.labelHeader.TabIndex = 0;
            // 
            // labelCongratulations
            // 
            this.labelCongratulations.BackColor = System.Drawing.Color.Transparent;
            this.labelCongratulations.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
            this.labelCongratulations.Location = new System.Drawing.Point(3, 260);
            this.labelCongratulations.Name = "labelCongratulations";
            this.labelCongratulations.Size = new System.Drawing.Size(724, 34);
            this.labelCongratulations.TabIndex = 1;
            this.labelCongratulations.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelNewVer
            // 
            this.labelNewVer.BackColor = System.Drawing.Color.Transparent;
            this.labelNewVer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.labelNewVer.Location = new System.Drawing.Point(3, 300);
            this.labelNewVer.Name = "labelNewVer";
            this.labelNewVer.Size = new System.Drawing.Size(724, 30);
            this.labelNewVer.TabIndex = 2;
            this.labelNewVer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonClose
            // 
            this.buttonClose.BackColor = System.Drawing.Color.Transparent;
            this.buttonClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonClose.EnabledSet = true;
            this.buttonClose.FlatAppearance.BorderSize = 0;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.buttonClose.ForeColor = System.Drawing.Color.White;
            this.buttonClose.Location = new System.Drawing.Point(600, 517);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(0);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(90, 27);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.TabStop = false;
            this.buttonClose.UseVisualStyleBackColor = false;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormCongratulation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::CyleRex.Properties.Resources.fwupdaterBackground;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(730, 574);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.labelNewVer);
            this.Controls.Add(this.labelCongratulations);
            this.Controls.Add(this.labelHeader);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormCongratulation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FormCongratulation_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Label labelCongratulations;
        private System.Windows.Forms.Label labelNewVer;
        private CustomerFirmwareUpdater.MyButton buttonClose;
    }
}
