namespace ReportPrintWizard.UI
{
    partial class FormSelectReportOutputInfo
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コードエディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelectReportOutputInfo));
            this.panelButton = new System.Windows.Forms.Panel();
            this.labelExpirationDate = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonPrev = new System.Windows.Forms.Button();
            this.panelMain = new System.Windows.Forms.Panel();
            this.pictureBoxMainIcon = new System.Windows.Forms.PictureBox();
            this.labelNote1 = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelOutputMonth = new System.Windows.Forms.Label();
            this.labelOutputPeriod = new System.Windows.Forms.Label();
            this.labelOutputPeriodMiddle = new System.Windows.Forms.Label();
            this.comboBoxTermYears = new System.Windows.Forms.ComboBox();
            this.comboBoxTermStart = new System.Windows.Forms.ComboBox();
            this.comboBoxPeriodOutputType = new System.Windows.Forms.ComboBox();
            this.labelPeriodOutputType = new System.Windows.Forms.Label();
            this.buttonBrowseFolder = new System.Windows.Forms.Button();
            this.textBoxOutputFolder = new System.Windows.Forms.TextBox();
            this.labelOutputDirectory = new System.Windows.Forms.Label();
            this.labelNote2 = new System.Windows.Forms.Label();
            this.labelTermEnd = new System.Windows.Forms.Label();
            this.panelButton.SuspendLayout();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMainIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // panelButton
            // 
            this.panelButton.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelButton.Controls.Add(this.labelExpirationDate);
            this.panelButton.Controls.Add(this.labelVersion);
            this.panelButton.Controls.Add(this.buttonCancel);
            this.panelButton.Controls.Add(this.buttonNext);
            this.panelButton.Controls.Add(this.buttonPrev);
            this.panelButton.Location = new System.Drawing.Point(-1, 332);
            this.panelButton.Name = "panelButton";
            this.panelButton.Size = new System.Drawing.Size(696, 44);
            this.panelButton.TabIndex = 5;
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
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(576, 10);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 20);
            this.buttonCancel.TabIndex = 100;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(456, 10);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(100, 20);
            this.buttonNext.TabIndex = 90;
            this.buttonNext.Text = "次へ(&N) >";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonPrev
            // 
            this.buttonPrev.Location = new System.Drawing.Point(356, 10);
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.Size = new System.Drawing.Size(100, 20);
            this.buttonPrev.TabIndex = 80;
            this.buttonPrev.Text = "< 戻る(&B)";
            this.buttonPrev.UseVisualStyleBackColor = true;
            this.buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelMain.Controls.Add(this.pictureBoxMainIcon);
            this.panelMain.Controls.Add(this.labelNote1);
            this.panelMain.Controls.Add(this.labelTitle);
            this.panelMain.Location = new System.Drawing.Point(-1, -1);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(696, 80);
            this.panelMain.TabIndex = 6;
            // 
            // pictureBoxMainIcon
            // 
            this.pictureBoxMainIcon.BackColor = System.Drawing.Color.White;
            this.pictureBoxMainIcon.Image = global::ReportPrintWizard.Properties.Resources.MainIcon;
            this.pictureBoxMainIcon.Location = new System.Drawing.Point(624, 3);
            this.pictureBoxMainIcon.Name = "pictureBoxMainIcon";
            this.pictureBoxMainIcon.Size = new System.Drawing.Size(64, 64);
            this.pictureBoxMainIcon.TabIndex = 121;
            this.pictureBoxMainIcon.TabStop = false;
            // 
            // labelNote1
            // 
            this.labelNote1.Location = new System.Drawing.Point(29, 31);
            this.labelNote1.Name = "labelNote1";
            this.labelNote1.Size = new System.Drawing.Size(480, 36);
            this.labelNote1.TabIndex = 4;
            this.labelNote1.Text = "レポートの出力期間と出力形態、出力フォルダーを指定してください。";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelTitle.Location = new System.Drawing.Point(11, 8);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(209, 19);
            this.labelTitle.TabIndex = 2;
            this.labelTitle.Text = "レポート出力期間の指定";
            // 
            // labelOutputMonth
            // 
            this.labelOutputMonth.AutoSize = true;
            this.labelOutputMonth.Location = new System.Drawing.Point(73, 122);
            this.labelOutputMonth.Name = "labelOutputMonth";
            this.labelOutputMonth.Size = new System.Drawing.Size(41, 12);
            this.labelOutputMonth.TabIndex = 116;
            this.labelOutputMonth.Text = "出力年";
            // 
            // labelOutputPeriod
            // 
            this.labelOutputPeriod.AutoSize = true;
            this.labelOutputPeriod.Location = new System.Drawing.Point(73, 146);
            this.labelOutputPeriod.Name = "labelOutputPeriod";
            this.labelOutputPeriod.Size = new System.Drawing.Size(53, 12);
            this.labelOutputPeriod.TabIndex = 118;
            this.labelOutputPeriod.Text = "出力期間";
            // 
            // labelOutputPeriodMiddle
            // 
            this.labelOutputPeriodMiddle.AutoSize = true;
            this.labelOutputPeriodMiddle.Location = new System.Drawing.Point(255, 146);
            this.labelOutputPeriodMiddle.Name = "labelOutputPeriodMiddle";
            this.labelOutputPeriodMiddle.Size = new System.Drawing.Size(17, 12);
            this.labelOutputPeriodMiddle.TabIndex = 119;
            this.labelOutputPeriodMiddle.Text = "～";
            // 
            // comboBoxTermYears
            // 
            this.comboBoxTermYears.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTermYears.FormatString = "0000年";
            this.comboBoxTermYears.FormattingEnabled = true;
            this.comboBoxTermYears.Location = new System.Drawing.Point(146, 118);
            this.comboBoxTermYears.Name = "comboBoxTermYears";
            this.comboBoxTermYears.Size = new System.Drawing.Size(82, 20);
            this.comboBoxTermYears.TabIndex = 120;
            this.comboBoxTermYears.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTermYears_SelectionChangeCommitted);
            // 
            // comboBoxTermStart
            // 
            this.comboBoxTermStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTermStart.FormattingEnabled = true;
            this.comboBoxTermStart.Location = new System.Drawing.Point(146, 142);
            this.comboBoxTermStart.MaxDropDownItems = 12;
            this.comboBoxTermStart.Name = "comboBoxTermStart";
            this.comboBoxTermStart.Size = new System.Drawing.Size(82, 20);
            this.comboBoxTermStart.TabIndex = 121;
            this.comboBoxTermStart.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTermStart_SelectionChangeCommitted);
            // 
            // comboBoxPeriodOutputType
            // 
            this.comboBoxPeriodOutputType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPeriodOutputType.FormattingEnabled = true;
            this.comboBoxPeriodOutputType.Items.AddRange(new object[] {
            global::ReportPrintWizard.Properties.Resources.Type_OutputTypeMHTML,
            global::ReportPrintWizard.Properties.Resources.Type_OutputTypeEXCELX,
            global::ReportPrintWizard.Properties.Resources.Type_OutputTypePDF});
            this.comboBoxPeriodOutputType.Location = new System.Drawing.Point(146, 166);
            this.comboBoxPeriodOutputType.Name = "comboBoxPeriodOutputType";
            this.comboBoxPeriodOutputType.Size = new System.Drawing.Size(291, 20);
            this.comboBoxPeriodOutputType.TabIndex = 124;
            this.comboBoxPeriodOutputType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPeriodOutputType_SelectionChangeCommitted);
            // 
            // labelPeriodOutputType
            // 
            this.labelPeriodOutputType.AutoSize = true;
            this.labelPeriodOutputType.Location = new System.Drawing.Point(73, 172);
            this.labelPeriodOutputType.Name = "labelPeriodOutputType";
            this.labelPeriodOutputType.Size = new System.Drawing.Size(53, 12);
            this.labelPeriodOutputType.TabIndex = 123;
            this.labelPeriodOutputType.Text = "出力形態";
            // 
            // buttonBrowseFolder
            // 
            this.buttonBrowseFolder.Location = new System.Drawing.Point(586, 191);
            this.buttonBrowseFolder.Name = "buttonBrowseFolder";
            this.buttonBrowseFolder.Size = new System.Drawing.Size(53, 20);
            this.buttonBrowseFolder.TabIndex = 127;
            this.buttonBrowseFolder.Text = "参照(&R)";
            this.buttonBrowseFolder.UseVisualStyleBackColor = true;
            this.buttonBrowseFolder.Click += new System.EventHandler(this.buttonBrowseFolder_Click);
            // 
            // textBoxOutputFolder
            // 
            this.textBoxOutputFolder.Location = new System.Drawing.Point(146, 191);
            this.textBoxOutputFolder.Name = "textBoxOutputFolder";
            this.textBoxOutputFolder.Size = new System.Drawing.Size(434, 19);
            this.textBoxOutputFolder.TabIndex = 126;
            // 
            // labelOutputDirectory
            // 
            this.labelOutputDirectory.AutoSize = true;
            this.labelOutputDirectory.Location = new System.Drawing.Point(73, 194);
            this.labelOutputDirectory.Name = "labelOutputDirectory";
            this.labelOutputDirectory.Size = new System.Drawing.Size(74, 12);
            this.labelOutputDirectory.TabIndex = 125;
            this.labelOutputDirectory.Text = "出力フォルダー";
            // 
            // labelNote2
            // 
            this.labelNote2.AutoSize = true;
            this.labelNote2.Location = new System.Drawing.Point(145, 213);
            this.labelNote2.Name = "labelNote2";
            this.labelNote2.Size = new System.Drawing.Size(442, 12);
            this.labelNote2.TabIndex = 128;
            this.labelNote2.Text = "レポートは出力フォルダーに「コンピューター名_出力月」のファイル名フォーマットで出力されます。";
            // 
            // labelTermEnd
            // 
            this.labelTermEnd.BackColor = System.Drawing.SystemColors.Window;
            this.labelTermEnd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelTermEnd.Location = new System.Drawing.Point(290, 142);
            this.labelTermEnd.Name = "labelTermEnd";
            this.labelTermEnd.Size = new System.Drawing.Size(82, 20);
            this.labelTermEnd.TabIndex = 122;
            this.labelTermEnd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormSelectReportOutputInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 373);
            this.Controls.Add(this.labelTermEnd);
            this.Controls.Add(this.labelNote2);
            this.Controls.Add(this.buttonBrowseFolder);
            this.Controls.Add(this.textBoxOutputFolder);
            this.Controls.Add(this.labelOutputDirectory);
            this.Controls.Add(this.comboBoxPeriodOutputType);
            this.Controls.Add(this.labelPeriodOutputType);
            this.Controls.Add(this.comboBoxTermStart);
            this.Controls.Add(this.comboBoxTermYears);
            this.Controls.Add(this.labelOutputPeriod);
            this.Controls.Add(this.labelOutputPeriodMiddle);
            this.Controls.Add(this.labelOutputMonth);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormSelectReportOutputInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "BOM 8.0 レポート出力ウィザード";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSelectReportOutputInfo_FormClosing);
            this.Shown += new System.EventHandler(this.FormSelectReportOutputInfo_Shown);
            this.panelButton.ResumeLayout(false);
            this.panelButton.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMainIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Panel panelButton;
        private System.Windows.Forms.Label labelExpirationDate;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonPrev;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.PictureBox pictureBoxMainIcon;
        private System.Windows.Forms.Label labelNote1;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelOutputMonth;
        private System.Windows.Forms.Label labelOutputPeriod;
        private System.Windows.Forms.Label labelOutputPeriodMiddle;
        private System.Windows.Forms.ComboBox comboBoxTermYears;
        private System.Windows.Forms.ComboBox comboBoxTermStart;
        private System.Windows.Forms.ComboBox comboBoxPeriodOutputType;
        private System.Windows.Forms.Label labelPeriodOutputType;
        private System.Windows.Forms.Button buttonBrowseFolder;
        private System.Windows.Forms.TextBox textBoxOutputFolder;
        private System.Windows.Forms.Label labelOutputDirectory;
        private System.Windows.Forms.Label labelNote2;
        private System.Windows.Forms.Label labelTermEnd;
    }
}
