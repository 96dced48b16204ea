namespace _840HXL_Controller
{
    public partial class FrmUserResolutionConf
    {
        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.rbStandard = new System.Windows.Forms.RadioButton();
            this.lstResolutions = new System.Windows.Forms.ListBox();
            this.rbAdvanced = new System.Windows.Forms.RadioButton();
            this.lblPixelClock = new System.Windows.Forms.Label();
            this.txtPixelClock = new System.Windows.Forms.TextBox();
            this.lblHActive = new System.Windows.Forms.Label();
            this.txtHActive = new System.Windows.Forms.TextBox();
            this.lblHBlanking = new System.Windows.Forms.Label();
            this.txtHBlanking = new System.Windows.Forms.TextBox();
            this.lblHSyncOffset = new System.Windows.Forms.Label();
            this.txtHSyncOffset = new System.Windows.Forms.TextBox();
            this.lblHSyncWidth = new System.Windows.Forms.Label();
            this.txtHSyncWidth = new System.Windows.Forms.TextBox();
            this.lblVActive = new System.Windows.Forms.Label();
            this.txtVActive = new System.Windows.Forms.TextBox();
            this.lblVBlanking = new System.Windows.Forms.Label();
            this.txtVBlanking = new System.Windows.Forms.TextBox();
            this.lblVSyncOffset = new System.Windows.Forms.Label();
            this.txtVSyncOffset = new System.Windows.Forms.TextBox();
            this.lblVSyncWidth = new System.Windows.Forms.Label();
            this.txtVSyncWidth = new System.Windows.Forms.TextBox();
            this.chkInterlaced = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(50, 20);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(65, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(170, 20);
            this.txtName.TabIndex = 1;
            // 
            // rbStandard
            // 
            this.rbStandard.Checked = true;
            this.rbStandard.Location = new System.Drawing.Point(12, 45);
            this.rbStandard.Name = "rbStandard";
            this.rbStandard.Size = new System.Drawing.Size(200, 20);
            this.rbStandard.TabIndex = 2;
            this.rbStandard.TabStop = true;
            this.rbStandard.Text = "Standard resolution";
            // 
            // lstResolutions
            // 
            this.lstResolutions.Location = new System.Drawing.Point(12, 70);
            this.lstResolutions.Name = "lstResolutions";
            this.lstResolutions.Size = new System.Drawing.Size(223, 212);
            this.lstResolutions.TabIndex = 3;
            this.lstResolutions.SelectedIndexChanged += new System.EventHandler(this.lstResolutions_SelectedIndexChanged);
            // 
            // rbAdvanced
            // 
            this.rbAdvanced.Location = new System.Drawing.Point(250, 45);
            this.rbAdvanced.Name = "rbAdvanced";
            this.rbAdvanced.Size = new System.Drawing.Size(200, 20);
            this.rbAdvanced.TabIndex = 4;
            this.rbAdvanced.Text = "Advanced (detailed timing)";
            // 
            // lblPixelClock
            // 
            this.lblPixelClock.Location = new System.Drawing.Point(250, 75);
            this.lblPixelClock.Name = "lblPixelClock";
            this.lblPixelClock.Size = new System.Drawing.Size(100, 20);
            this.lblPixelClock.TabIndex = 6;
            this.lblPixelClock.Text = "Pixel clock (kHz)";
            // 
            // txtPixelClock
            // 
            this.txtPixelClock.Location = new System.Drawing.Point(350, 72);
            this.txtPixelClock.Name = "txtPixelClock";
            this.txtPixelClock.Size = new System.Drawing.Size(65, 20);
            this.txtPixelClock.TabIndex = 7;
            // 
            // lblHActive
            // 
            this.lblHActive.Location = new System.Drawing.Point(250, 102);
            this.lblHActive.Name = "lblHActive";
            this.lblHActive.Size = new System.Drawing.Size(100, 20);
            this.lblHActive.TabIndex = 8;
            this.lblHActive.Text = "H active";
            // 
            // txtHActive
            // 
            this.txtHActive.Location = new System.Drawing.Point(350, 99);
            this.txtHActive.Name = "txtHActive";
            this.txtHActive.Size = new System.Drawing.Size(65, 20);
            this.txtHActive.TabIndex = 9;
            // 
            // lblHBlanking
            // 
            this.lblHBlanking.Location = new System.Drawing.Point(250, 129);
            this.lblHBlanking.Name = "lblHBlanking";
            this.lblHBlanking.Size = new System.Drawing.Size(100, 20);
            this.lblHBlanking.TabIndex = 10;
            this.lblHBlanking.Text = "H blanking";
            // 
            // txtHBlanking
            // 
            this.txtHBlanking.Location = new System.Drawing.Point(350, 126);
            this.txtHBlanking.Name = "txtHBlanking";
            this.txtHBlanking.Size = new System.Drawing.Size(65, 20);
            this.txtHBlanking.TabIndex = 11;
            // 
            // lblHSyncOffset
            // 
            this.lblHSyncOffset.Location = new System.Drawing.Point(250, 156);
            this.lblHSyncOffset.Name = "lblHSyncOffset";
            this.lblHSyncOffset.Size = new System.Drawing.Size(100, 20);
            this.lblHSyncOffset.TabIndex = 12;
            this.lblHSyncOffset.Text = "H sync offset";
            // 
            // txtHSyncOffset
            // 
            this.txtHSyncOffset.Location = new System.Drawing.Point(350, 153);
            this.txtHSyncOffset.Name = "txtHSyncOffset";
            this.txtHSyncOffset.Size = new System.Drawing.Size(65, 20);
            this.txtHSyncOffset.TabIndex = 13;
            // 
            // lblHSyncWidth
            // 
            this.lblHSyncWidth.Location = new System.Drawing.Point(250, 183);
            this.lblHSyncWidth.Name = "lblHSyncWidth";
            this.lblHSyncWidth.Size = new System.Drawing.Size(100, 20);
            this.lblHSyncWidth.TabIndex = 14;
            this.lblHSyncWidth.Text = "H sync width";
            // 
            // txtHSyncWidth
            // 
            this.txtHSyncWidth.Location = new System.Drawing.Point(350, 180);
            this.txtHSyncWidth.Name = "txtHSyncWidth";
            this.txtHSyncWidth.Size = new System.Drawing.Size(65, 20);
            this.txtHSyncWidth.TabIndex = 15;
            // 
            // lblVActive
            // 
            this.lblVActive.Location = new System.Drawing.Point(425, 75);
            this.lblVActive.Name = "lblVActive";
            this.lblVActive.Size = new System.Drawing.Size(100, 20);
            this.lblVActive.TabIndex = 16;
            this.lblVActive.Text = "V active";
            // 
            // txtVActive
            // 
            this.txtVActive.Location = new System.Drawing.Point(525, 72);
            this.txtVActive.Name = "txtVActive";
            this.txtVActive.Size = new System.Drawing.Size(65, 20);
            this.txtVActive.TabIndex = 17;
            // 
            // lblVBlanking
            // 
            this.lblVBlanking.Location = new System.Drawing.Point(425, 102);
            this.lblVBlanking.Name = "lblVBlanking";
            this.lblVBlanking.Size = new System.Drawing.Size(100, 20);
            this.lblVBlanking.TabIndex = 18;
            this.lblVBlanking.Text = "V blanking";
            // 
            // txtVBlanking
            // 
            this.txtVBlanking.Location = new System.Drawing.Point(525, 99);
            this.txtVBlanking.Name = "txtVBlanking";
            this.txtVBlanking.Size = new System.Drawing.Size(65, 20);
            this.txtVBlanking.TabIndex = 19;
            // 
            // lblVSyncOffset
            // 
            this.lblVSyncOffset.Location = new System.Drawing.Point(425, 129);
            this.lblVSyncOffset.Name = "lblVSyncOffset";
            this.lblVSyncOffset.Size = new System.Drawing.Size(100, 20);
            this.lblVSyncOffset.TabIndex = 20;
            this.lblVSyncOffset.Text = "V sync offset";
            // 
            // txtVSyncOffset
            // 
            this.txtVSyncOffset.Location = new System.Drawing.Point(525, 126);
            this.txtVSyncOffset.Name = "txtVSyncOffset";
            this.txtVSyncOffset.Size = new System.Drawing.Size(65, 20);
            this.txtVSyncOffset.TabIndex = 21;
            // 
            // lblVSyncWidth
            // 
            this.lblVSyncWidth.Location = new System.Drawing.Point(425, 156);
            this.lblVSyncWidth.Name = "lblVSyncWidth";
            this.lblVSyncWidth.Size = new System.Drawing.Size(100, 20);
            this.lblVSyncWidth.TabIndex = 22;
            this.lblVSyncWidth.Text = "V sync width";
            // 
            // txtVSyncWidth
            // 
            this.txtVSyncWidth.Location = new System.Drawing.Point(525, 153);
            this.txtVSyncWidth.Name = "txtVSyncWidth";
            this.txtVSyncWidth.Size = new System.Drawing.Size(65, 20);
            this.txtVSyncWidth.TabIndex = 23;
            // 
            // chkInterlaced
            // 
            this.chkInterlaced.Location = new System.Drawing.Point(425, 180);
            this.chkInterlaced.Name = "chkInterlaced";
            this.chkInterlaced.Size = new System.Drawing.Size(100, 20);
            this.chkInterlaced.TabIndex = 24;
            this.chkInterlaced.Text = "Interlaced";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(435, 262);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 25;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(516, 262);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 26;
            this.btnCancel.Text = "Cancel";
            // 
            // FrmUserResolutionConf
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(604, 299);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.rbStandard);
            this.Controls.Add(this.lstResolutions);
            this.Controls.Add(this.rbAdvanced);
            this.Controls.Add(this.lblPixelClock);
            this.Controls.Add(this.txtPixelClock);
            this.Controls.Add(this.lblHActive);
            this.Controls.Add(this.txtHActive);
            this.Controls.Add(this.lblHBlanking);
            this.Controls.Add(this.txtHBlanking);
            this.Controls.Add(this.lblHSyncOffset);
            this.Controls.Add(this.txtHSyncOffset);
            this.Controls.Add(this.lblHSyncWidth);
            this.Controls.Add(this.txtHSyncWidth);
            this.Controls.Add(this.lblVActive);
            this.Controls.Add(this.txtVActive);
            this.Controls.Add(this.lblVBlanking);
            this.Controls.Add(this.txtVBlanking);
            this.Controls.Add(this.lblVSyncOffset);
            this.Controls.Add(this.txtVSyncOffset);
            this.Controls.Add(this.lblVSyncWidth);
            this.Controls.Add(this.txtVSyncWidth);
            this.Controls.Add(this.chkInterlaced);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmUserResolutionConf";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.RadioButton rbStandard;
        private System.Windows.Forms.ListBox lstResolutions;
        private System.Windows.Forms.RadioButton rbAdvanced;
        private System.Windows.Forms.Label lblPixelClock;
        private System.Windows.Forms.TextBox txtPixelClock;
        private System.Windows.Forms.Label lblHActive;
        private System.Windows.Forms.TextBox txtHActive;
        private System.Windows.Forms.Label lblHBlanking;
        private System.Windows.Forms.TextBox txtHBlanking;
        private System.Windows.Forms.Label lblHSyncOffset;
        private System.Windows.Forms.TextBox txtHSyncOffset;
        private System.Windows.Forms.Label lblHSyncWidth;
        private System.Windows.Forms.TextBox txtHSyncWidth;
        private System.Windows.Forms.Label lblVActive;
        private System.Windows.Forms.TextBox txtVActive;
        private System.Windows.Forms.Label lblVBlanking;
        private System.Windows.Forms.TextBox txtVBlanking;
        private System.Windows.Forms.Label lblVSyncOffset;
        private System.Windows.Forms.TextBox txtVSyncOffset;
        private System.Windows.Forms.Label lblVSyncWidth;
        private System.Windows.Forms.TextBox txtVSyncWidth;
        private System.Windows.Forms.CheckBox chkInterlaced;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
