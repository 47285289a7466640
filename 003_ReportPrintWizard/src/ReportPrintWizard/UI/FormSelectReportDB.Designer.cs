namespace ReportPrintWizard.UI
{
    partial class FormSelectReportDB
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

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelectReportDB));
            this.panelMain = new System.Windows.Forms.Panel();
            this.pictureBoxMainIcon = new System.Windows.Forms.PictureBox();
            this.labelNote1 = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panelButton = new System.Windows.Forms.Panel();
            this.labelExpirationDate = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonPrev = new System.Windows.Forms.Button();
            this.groupBoxReport = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxDBName = new System.Windows.Forms.TextBox();
            this.checkBoxUseSQLAuth = new System.Windows.Forms.CheckBox();
            this.groupBoxUseSQLAuth = new System.Windows.Forms.GroupBox();
            this.textBoxUser = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxPassword = new System.Windows.Forms.CheckBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxServer = new System.Windows.Forms.TextBox();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMainIcon)).BeginInit();
            this.panelButton.SuspendLayout();
            this.groupBoxReport.SuspendLayout();
            this.groupBoxUseSQLAuth.SuspendLayout();
            this.SuspendLayout();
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
            this.panelMain.TabIndex = 7;
            // 
            // pictureBoxMainIcon
            // 
            this.pictureBoxMainIcon.BackColor = System.Drawing.Color.White;
            this.pictureBoxMainIcon.Image = global::ReportPrintWizard.Properties.Resources.MainIcon;
            this.pictureBoxMainIcon.Location = new System.Drawing.Point(625, 3);
            this.pictureBoxMainIcon.Name = "pictureBoxMainIcon";
            this.pictureBoxMainIcon.Size = new System.Drawing.Size(64, 64);
            this.pictureBoxMainIcon.TabIndex = 507;
            this.pictureBoxMainIcon.TabStop = false;
            // 
            // labelNote1
            // 
            this.labelNote1.Location = new System.Drawing.Point(29, 31);
            this.labelNote1.Name = "labelNote1";
            this.labelNote1.Size = new System.Drawing.Size(480, 36);
            this.labelNote1.TabIndex = 4;
            this.labelNote1.Text = "帳票の出力データを取得するデータベースを設定してください。\r\n[次へ]をクリックするとデータベースに接続します。";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelTitle.Location = new System.Drawing.Point(11, 8);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(226, 19);
            this.labelTitle.TabIndex = 2;
            this.labelTitle.Text = "帳票専用設定データベースの設定";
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
            this.panelButton.TabIndex = 33;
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
            // groupBoxReport
            // 
            this.groupBoxReport.Controls.Add(this.label5);
            this.groupBoxReport.Controls.Add(this.textBoxDBName);
            this.groupBoxReport.Controls.Add(this.checkBoxUseSQLAuth);
            this.groupBoxReport.Controls.Add(this.groupBoxUseSQLAuth);
            this.groupBoxReport.Controls.Add(this.label4);
            this.groupBoxReport.Controls.Add(this.textBoxServer);
            this.groupBoxReport.Location = new System.Drawing.Point(16, 95);
            this.groupBoxReport.Name = "groupBoxReport";
            this.groupBoxReport.Size = new System.Drawing.Size(647, 231);
            this.groupBoxReport.TabIndex = 0;
            this.groupBoxReport.TabStop = false;
            this.groupBoxReport.Text = "帳票専用設定データベース";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(120, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 12);
            this.label4.TabIndex = 41;
            this.label4.Text = "サーバー名(&S):";
            // 
            // textBoxServer
            // 
            this.textBoxServer.Location = new System.Drawing.Point(205, 19);
            this.textBoxServer.Name = "textBoxServer";
            this.textBoxServer.Size = new System.Drawing.Size(256, 19);
            this.textBoxServer.TabIndex = 42;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(103, 51);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(91, 12);
            this.label5.TabIndex = 44;
            this.label5.Text = "データベース名(&T):";
            // 
            // textBoxDBName
            // 
            this.textBoxDBName.Location = new System.Drawing.Point(205, 48);
            this.textBoxDBName.Name = "textBoxDBName";
            this.textBoxDBName.Size = new System.Drawing.Size(256, 19);
            this.textBoxDBName.TabIndex = 45;
            // 
            // checkBoxUseSQLAuth
            // 
            this.checkBoxUseSQLAuth.AutoSize = true;
            this.checkBoxUseSQLAuth.Checked = true;
            this.checkBoxUseSQLAuth.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUseSQLAuth.Location = new System.Drawing.Point(81, 80);
            this.checkBoxUseSQLAuth.Name = "checkBoxUseSQLAuth";
            this.checkBoxUseSQLAuth.Size = new System.Drawing.Size(175, 16);
            this.checkBoxUseSQLAuth.TabIndex = 46;
            this.checkBoxUseSQLAuth.Text = "SQL Server認証を使用する(&W)";
            this.checkBoxUseSQLAuth.UseVisualStyleBackColor = true;
            this.checkBoxUseSQLAuth.CheckedChanged += new System.EventHandler(this.checkBoxUseSQLAuth_CheckedChanged);
            // 
            // groupBoxUseSQLAuth
            // 
            this.groupBoxUseSQLAuth.Controls.Add(this.textBoxUser);
            this.groupBoxUseSQLAuth.Controls.Add(this.label1);
            this.groupBoxUseSQLAuth.Controls.Add(this.checkBoxPassword);
            this.groupBoxUseSQLAuth.Controls.Add(this.textBoxPassword);
            this.groupBoxUseSQLAuth.Controls.Add(this.label2);
            this.groupBoxUseSQLAuth.Location = new System.Drawing.Point(81, 80);
            this.groupBoxUseSQLAuth.Name = "groupBoxUseSQLAuth";
            this.groupBoxUseSQLAuth.Size = new System.Drawing.Size(484, 107);
            this.groupBoxUseSQLAuth.TabIndex = 47;
            this.groupBoxUseSQLAuth.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(40, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 12);
            this.label1.TabIndex = 47;
            this.label1.Text = "ユーザー名(&U):";
            // 
            // textBoxUser
            // 
            this.textBoxUser.Location = new System.Drawing.Point(124, 29);
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxUser.Size = new System.Drawing.Size(256, 19);
            this.textBoxUser.TabIndex = 48;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(46, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 12);
            this.label2.TabIndex = 49;
            this.label2.Text = "パスワード(&P):";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(124, 54);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(256, 19);
            this.textBoxPassword.TabIndex = 50;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // checkBoxPassword
            // 
            this.checkBoxPassword.AutoSize = true;
            this.checkBoxPassword.Location = new System.Drawing.Point(124, 79);
            this.checkBoxPassword.Name = "checkBoxPassword";
            this.checkBoxPassword.Size = new System.Drawing.Size(246, 16);
            this.checkBoxPassword.TabIndex = 51;
            this.checkBoxPassword.Text = "入力したパスワードを暗号化せずに保存する(&A)";
            this.checkBoxPassword.UseVisualStyleBackColor = true;
            // 
            // FormSelectReportDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 373);
            this.Controls.Add(this.panelButton);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.groupBoxReport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormSelectReportDB";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "レポート出力ウィザード";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSelectReportDB_FormClosing);
            this.Shown += new System.EventHandler(this.FormSelectReportDB_Shown);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMainIcon)).EndInit();
            this.panelButton.ResumeLayout(false);
            this.panelButton.PerformLayout();
            this.groupBoxReport.ResumeLayout(false);
            this.groupBoxReport.PerformLayout();
            this.groupBoxUseSQLAuth.ResumeLayout(false);
            this.groupBoxUseSQLAuth.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.PictureBox pictureBoxMainIcon;
        private System.Windows.Forms.Label labelNote1;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Panel panelButton;
        private System.Windows.Forms.Label labelExpirationDate;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonPrev;
        private System.Windows.Forms.GroupBox groupBoxReport;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxServer;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxDBName;
        private System.Windows.Forms.CheckBox checkBoxUseSQLAuth;
        private System.Windows.Forms.GroupBox groupBoxUseSQLAuth;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxUser;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.CheckBox checkBoxPassword;
    }
}
