namespace ReportPrintWizard.UI
{
    partial class FormOutputExecute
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOutputExecute));
            this.panelButton = new System.Windows.Forms.Panel();
            this.labelExpirationDate = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.buttonAbort = new System.Windows.Forms.Button();
            this.buttonEnd = new System.Windows.Forms.Button();
            this.richTextBoxProgressLog = new System.Windows.Forms.RichTextBox();
            this.pictureBoxProgressAnimation = new System.Windows.Forms.PictureBox();
            this.checkBoxProgressOpenExplorer = new System.Windows.Forms.CheckBox();
            this.progressBarProgress = new System.Windows.Forms.ProgressBar();
            this.labelProgress = new System.Windows.Forms.Label();
            this.panelButton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProgressAnimation)).BeginInit();
            this.SuspendLayout();
            // 
            // panelButton
            // 
            this.panelButton.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelButton.Controls.Add(this.labelExpirationDate);
            this.panelButton.Controls.Add(this.labelVersion);
            this.panelButton.Controls.Add(this.buttonAbort);
            this.panelButton.Controls.Add(this.buttonEnd);
            this.panelButton.Location = new System.Drawing.Point(-1, 332);
            this.panelButton.Name = "panelButton";
            this.panelButton.Size = new System.Drawing.Size(699, 44);
            this.panelButton.TabIndex = 4;
            // 
            // labelExpirationDate
            // 
            this.labelExpirationDate.AutoSize = true;
            this.labelExpirationDate.Location = new System.Drawing.Point(13, 21);
            this.labelExpirationDate.Name = "labelExpirationDate";
            this.labelExpirationDate.Size = new System.Drawing.Size(123, 12);
            this.labelExpirationDate.TabIndex = 101;
            this.labelExpirationDate.Text = "有効期限 yyyy/MM/dd";
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(13, 10);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(126, 12);
            this.labelVersion.TabIndex = 3;
            this.labelVersion.Text = "Version 5.0.2.0 (評価版)";
            // 
            // buttonAbort
            // 
            this.buttonAbort.Location = new System.Drawing.Point(576, 10);
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.Size = new System.Drawing.Size(100, 20);
            this.buttonAbort.TabIndex = 100;
            this.buttonAbort.Text = "中断";
            this.buttonAbort.UseVisualStyleBackColor = true;
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
            // 
            // buttonEnd
            // 
            this.buttonEnd.Enabled = false;
            this.buttonEnd.Location = new System.Drawing.Point(456, 10);
            this.buttonEnd.Name = "buttonEnd";
            this.buttonEnd.Size = new System.Drawing.Size(100, 20);
            this.buttonEnd.TabIndex = 90;
            this.buttonEnd.Text = "終了(&X)";
            this.buttonEnd.UseVisualStyleBackColor = true;
            this.buttonEnd.Click += new System.EventHandler(this.buttonEnd_Click);
            // 
            // richTextBoxProgressLog
            // 
            this.richTextBoxProgressLog.Location = new System.Drawing.Point(3, 84);
            this.richTextBoxProgressLog.Name = "richTextBoxProgressLog";
            this.richTextBoxProgressLog.ReadOnly = true;
            this.richTextBoxProgressLog.Size = new System.Drawing.Size(530, 200);
            this.richTextBoxProgressLog.TabIndex = 513;
            this.richTextBoxProgressLog.Text = "";
            // 
            // pictureBoxProgressAnimation
            // 
            this.pictureBoxProgressAnimation.Image = global::ReportPrintWizard.Properties.Resources.ProgressAnimation;
            this.pictureBoxProgressAnimation.Location = new System.Drawing.Point(539, 84);
            this.pictureBoxProgressAnimation.Name = "pictureBoxProgressAnimation";
            this.pictureBoxProgressAnimation.Size = new System.Drawing.Size(150, 200);
            this.pictureBoxProgressAnimation.TabIndex = 512;
            this.pictureBoxProgressAnimation.TabStop = false;
            // 
            // checkBoxProgressOpenExplorer
            // 
            this.checkBoxProgressOpenExplorer.AutoSize = true;
            this.checkBoxProgressOpenExplorer.Checked = true;
            this.checkBoxProgressOpenExplorer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxProgressOpenExplorer.Location = new System.Drawing.Point(6, 301);
            this.checkBoxProgressOpenExplorer.Name = "checkBoxProgressOpenExplorer";
            this.checkBoxProgressOpenExplorer.Size = new System.Drawing.Size(120, 16);
            this.checkBoxProgressOpenExplorer.TabIndex = 514;
            this.checkBoxProgressOpenExplorer.Text = "出力フォルダーを開く";
            this.checkBoxProgressOpenExplorer.UseVisualStyleBackColor = true;
            this.checkBoxProgressOpenExplorer.Visible = false;
            // 
            // progressBarProgress
            // 
            this.progressBarProgress.Location = new System.Drawing.Point(3, 45);
            this.progressBarProgress.Name = "progressBarProgress";
            this.progressBarProgress.Size = new System.Drawing.Size(686, 24);
            this.progressBarProgress.TabIndex = 515;
            // 
            // labelProgress
            // 
            this.labelProgress.AutoSize = true;
            this.labelProgress.Location = new System.Drawing.Point(5, 16);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(84, 12);
            this.labelProgress.TabIndex = 516;
            this.labelProgress.Text = "処理しています。";
            // 
            // FormOutputExecute
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 373);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.progressBarProgress);
            this.Controls.Add(this.checkBoxProgressOpenExplorer);
            this.Controls.Add(this.richTextBoxProgressLog);
            this.Controls.Add(this.pictureBoxProgressAnimation);
            this.Controls.Add(this.panelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormOutputExecute";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "BOM 8.0 レポート出力ウィザード";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormOutputExecute_FormClosing);
            this.Shown += new System.EventHandler(this.FormOutputExecute_Shown);
            this.panelButton.ResumeLayout(false);
            this.panelButton.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProgressAnimation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panelButton;
        private System.Windows.Forms.Label labelExpirationDate;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Button buttonAbort;
        private System.Windows.Forms.Button buttonEnd;
        private System.Windows.Forms.RichTextBox richTextBoxProgressLog;
        private System.Windows.Forms.PictureBox pictureBoxProgressAnimation;
        private System.Windows.Forms.CheckBox checkBoxProgressOpenExplorer;
        private System.Windows.Forms.ProgressBar progressBarProgress;
        private System.Windows.Forms.Label labelProgress;
    }
}
