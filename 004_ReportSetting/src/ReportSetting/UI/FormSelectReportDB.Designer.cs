namespace ReportSetting.UI
{
    partial class FormSelectReportDB
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定します。それ以外の場合は false です。</param>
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
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.labelNote1 = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panelMain = new System.Windows.Forms.Panel();
            this.labelExpirationDate = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonPrev = new System.Windows.Forms.Button();
            this.panelButton = new System.Windows.Forms.Panel();
            this.labelServer = new System.Windows.Forms.Label();
            this.textBoxServer = new System.Windows.Forms.TextBox();
            this.labelDBName = new System.Windows.Forms.Label();
            this.textBoxDBName = new System.Windows.Forms.TextBox();
            this.labelUser = new System.Windows.Forms.Label();
            this.textBoxUser = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.checkBoxPassword = new System.Windows.Forms.CheckBox();
            this.groupBoxDB = new System.Windows.Forms.GroupBox();
            this.labelSaveUnit = new System.Windows.Forms.Label();
            this.numericUpDownSaveUnit = new System.Windows.Forms.NumericUpDown();
            this.labelCollectUnit = new System.Windows.Forms.Label();
            this.panelMain.SuspendLayout();
            this.panelButton.SuspendLayout();
            this.groupBoxDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSaveUnit)).BeginInit();
            this.SuspendLayout();
            // 
            // labelNote1
            // 
            this.labelNote1.Location = new System.Drawing.Point(29, 31);
            this.labelNote1.Name = "labelNote1";
            this.labelNote1.Size = new System.Drawing.Size(580, 36);
            this.labelNote1.TabIndex = 4;
            this.labelNote1.Text = "データを蓄積するレポートデータベースと、保存する終了済みターム数を設定してください。\r\n[次へ]をクリックするとレポートデータベースへの接続を確認します。";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelTitle.Location = new System.Drawing.Point(11, 8);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(226, 19);
            this.labelTitle.TabIndex = 2;
            this.labelTitle.Text = "レポートデータベースの設定";
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelMain.Controls.Add(this.labelNote1);
            this.panelMain.Controls.Add(this.labelTitle);
            this.panelMain.Location = new System.Drawing.Point(-1, -1);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(696, 80);
            this.panelMain.TabIndex = 7;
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
            this.labelVersion.Text = "Version";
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
            // labelServer
            // 
            this.labelServer.AutoSize = true;
            this.labelServer.Location = new System.Drawing.Point(120, 22);
            this.labelServer.Name = "labelServer";
            this.labelServer.TabIndex = 41;
            this.labelServer.Text = "サーバー名(&S):";
            // 
            // textBoxServer
            // 
            this.textBoxServer.Location = new System.Drawing.Point(205, 19);
            this.textBoxServer.Name = "textBoxServer";
            this.textBoxServer.Size = new System.Drawing.Size(256, 19);
            this.textBoxServer.TabIndex = 42;
            // 
            // labelDBName
            // 
            this.labelDBName.AutoSize = true;
            this.labelDBName.Location = new System.Drawing.Point(103, 51);
            this.labelDBName.Name = "labelDBName";
            this.labelDBName.TabIndex = 43;
            this.labelDBName.Text = "データベース名(&T):";
            // 
            // textBoxDBName
            // 
            this.textBoxDBName.Location = new System.Drawing.Point(205, 48);
            this.textBoxDBName.Name = "textBoxDBName";
            this.textBoxDBName.Size = new System.Drawing.Size(256, 19);
            this.textBoxDBName.TabIndex = 44;
            // 
            // labelUser
            // 
            this.labelUser.AutoSize = true;
            this.labelUser.Location = new System.Drawing.Point(120, 80);
            this.labelUser.Name = "labelUser";
            this.labelUser.TabIndex = 45;
            this.labelUser.Text = "ユーザー名(&U):";
            // 
            // textBoxUser
            // 
            this.textBoxUser.Location = new System.Drawing.Point(205, 77);
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxUser.Size = new System.Drawing.Size(256, 19);
            this.textBoxUser.TabIndex = 46;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(126, 109);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.TabIndex = 47;
            this.labelPassword.Text = "パスワード(&P):";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(205, 106);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(256, 19);
            this.textBoxPassword.TabIndex = 48;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // checkBoxPassword
            // 
            this.checkBoxPassword.AutoSize = true;
            this.checkBoxPassword.Location = new System.Drawing.Point(205, 131);
            this.checkBoxPassword.Name = "checkBoxPassword";
            this.checkBoxPassword.TabIndex = 49;
            this.checkBoxPassword.Text = "入力したパスワードを暗号化せずに保存する(&A)";
            this.checkBoxPassword.UseVisualStyleBackColor = true;
            // 
            // groupBoxDB
            // 
            this.groupBoxDB.Controls.Add(this.labelServer);
            this.groupBoxDB.Controls.Add(this.textBoxServer);
            this.groupBoxDB.Controls.Add(this.labelDBName);
            this.groupBoxDB.Controls.Add(this.textBoxDBName);
            this.groupBoxDB.Controls.Add(this.labelUser);
            this.groupBoxDB.Controls.Add(this.textBoxUser);
            this.groupBoxDB.Controls.Add(this.labelPassword);
            this.groupBoxDB.Controls.Add(this.textBoxPassword);
            this.groupBoxDB.Controls.Add(this.checkBoxPassword);
            this.groupBoxDB.Location = new System.Drawing.Point(16, 88);
            this.groupBoxDB.Name = "groupBoxDB";
            this.groupBoxDB.Size = new System.Drawing.Size(647, 156);
            this.groupBoxDB.TabIndex = 40;
            this.groupBoxDB.TabStop = false;
            this.groupBoxDB.Text = "レポートデータベース";
            // 
            // labelSaveUnit
            // 
            this.labelSaveUnit.AutoSize = true;
            this.labelSaveUnit.Location = new System.Drawing.Point(103, 262);
            this.labelSaveUnit.Name = "labelSaveUnit";
            this.labelSaveUnit.TabIndex = 60;
            this.labelSaveUnit.Text = "保存するターム数(&K):";
            // 
            // numericUpDownSaveUnit
            // 
            this.numericUpDownSaveUnit.Location = new System.Drawing.Point(233, 258);
            this.numericUpDownSaveUnit.Name = "numericUpDownSaveUnit";
            this.numericUpDownSaveUnit.Maximum = new decimal(new int[] { 120, 0, 0, 0});
            this.numericUpDownSaveUnit.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.numericUpDownSaveUnit.Size = new System.Drawing.Size(60, 19);
            this.numericUpDownSaveUnit.TabIndex = 61;
            this.numericUpDownSaveUnit.Value = new decimal(new int[] { 1, 0, 0, 0});
            // 
            // labelCollectUnit
            // 
            this.labelCollectUnit.AutoSize = true;
            this.labelCollectUnit.Location = new System.Drawing.Point(299, 262);
            this.labelCollectUnit.Name = "labelCollectUnit";
            this.labelCollectUnit.TabIndex = 62;
            this.labelCollectUnit.Text = "ターム (1ターム = 1ヶ月)";
            // 
            // FormSelectReportDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 373);
            this.Controls.Add(this.groupBoxDB);
            this.Controls.Add(this.labelSaveUnit);
            this.Controls.Add(this.numericUpDownSaveUnit);
            this.Controls.Add(this.labelCollectUnit);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FormSelectReportDB";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "レポート設定ウィザード";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSelectReportDB_FormClosing);
            this.Shown += new System.EventHandler(this.FormSelectReportDB_Shown);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.panelButton.ResumeLayout(false);
            this.panelButton.PerformLayout();
            this.groupBoxDB.ResumeLayout(false);
            this.groupBoxDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSaveUnit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelNote1;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Label labelExpirationDate;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonPrev;
        private System.Windows.Forms.Panel panelButton;
        private System.Windows.Forms.Label labelServer;
        private System.Windows.Forms.TextBox textBoxServer;
        private System.Windows.Forms.Label labelDBName;
        private System.Windows.Forms.TextBox textBoxDBName;
        private System.Windows.Forms.Label labelUser;
        private System.Windows.Forms.TextBox textBoxUser;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.CheckBox checkBoxPassword;
        private System.Windows.Forms.GroupBox groupBoxDB;
        private System.Windows.Forms.Label labelSaveUnit;
        private System.Windows.Forms.NumericUpDown numericUpDownSaveUnit;
        private System.Windows.Forms.Label labelCollectUnit;
    }
}
