namespace ReportSetting.UI
{
    partial class FormChkLicense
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
            this.buttonClear = new System.Windows.Forms.Button();
            this.labelLicenseKey = new System.Windows.Forms.Label();
            this.textBoxLicense1 = new System.Windows.Forms.TextBox();
            this.textBoxLicense2 = new System.Windows.Forms.TextBox();
            this.textBoxLicense3 = new System.Windows.Forms.TextBox();
            this.textBoxLicense4 = new System.Windows.Forms.TextBox();
            this.textBoxLicense5 = new System.Windows.Forms.TextBox();
            this.panelMain.SuspendLayout();
            this.panelButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelNote1
            // 
            this.labelNote1.Location = new System.Drawing.Point(29, 31);
            this.labelNote1.Name = "labelNote1";
            this.labelNote1.Size = new System.Drawing.Size(580, 36);
            this.labelNote1.TabIndex = 4;
            this.labelNote1.Text = "レポートオプションの正規ライセンスキーを入力してください。\r\nライセンスキーの入力を省略して[次へ]をクリックした場合、評価版(30日間有効)として動作します。\r\nこの画面は製品版ライセンスキーを入力すると表示されなくなります。";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelTitle.Location = new System.Drawing.Point(11, 8);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(226, 19);
            this.labelTitle.TabIndex = 2;
            this.labelTitle.Text = "ライセンス認証";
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
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(489, 138);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(64, 20);
            this.buttonClear.TabIndex = 59;
            this.buttonClear.Text = "クリア(&C)";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // labelLicenseKey
            // 
            this.labelLicenseKey.AutoSize = true;
            this.labelLicenseKey.Location = new System.Drawing.Point(139, 124);
            this.labelLicenseKey.Name = "labelLicenseKey";
            this.labelLicenseKey.TabIndex = 53;
            this.labelLicenseKey.Text = "ライセンスキー(&L)";
            // 
            // textBoxLicense1
            // 
            this.textBoxLicense1.Location = new System.Drawing.Point(139, 138);
            this.textBoxLicense1.Name = "textBoxLicense1";
            this.textBoxLicense1.Size = new System.Drawing.Size(64, 19);
            this.textBoxLicense1.TabIndex = 54;
            this.textBoxLicense1.MaxLength = 25;
            this.textBoxLicense1.TextChanged += new System.EventHandler(this.textBoxLicense1_TextChanged);
            // 
            // textBoxLicense2
            // 
            this.textBoxLicense2.Location = new System.Drawing.Point(209, 138);
            this.textBoxLicense2.Name = "textBoxLicense2";
            this.textBoxLicense2.Size = new System.Drawing.Size(64, 19);
            this.textBoxLicense2.TabIndex = 55;
            this.textBoxLicense2.MaxLength = 5;
            this.textBoxLicense2.TextChanged += new System.EventHandler(this.textBoxLicense2_TextChanged);
            // 
            // textBoxLicense3
            // 
            this.textBoxLicense3.Location = new System.Drawing.Point(279, 138);
            this.textBoxLicense3.Name = "textBoxLicense3";
            this.textBoxLicense3.Size = new System.Drawing.Size(64, 19);
            this.textBoxLicense3.TabIndex = 56;
            this.textBoxLicense3.MaxLength = 5;
            this.textBoxLicense3.TextChanged += new System.EventHandler(this.textBoxLicense3_TextChanged);
            // 
            // textBoxLicense4
            // 
            this.textBoxLicense4.Location = new System.Drawing.Point(349, 138);
            this.textBoxLicense4.Name = "textBoxLicense4";
            this.textBoxLicense4.Size = new System.Drawing.Size(64, 19);
            this.textBoxLicense4.TabIndex = 57;
            this.textBoxLicense4.MaxLength = 5;
            this.textBoxLicense4.TextChanged += new System.EventHandler(this.textBoxLicense4_TextChanged);
            // 
            // textBoxLicense5
            // 
            this.textBoxLicense5.Location = new System.Drawing.Point(419, 138);
            this.textBoxLicense5.Name = "textBoxLicense5";
            this.textBoxLicense5.Size = new System.Drawing.Size(64, 19);
            this.textBoxLicense5.TabIndex = 58;
            this.textBoxLicense5.MaxLength = 5;
            this.textBoxLicense5.TextChanged += new System.EventHandler(this.textBoxLicense5_TextChanged);
            // 
            // FormChkLicense
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 373);
            this.Controls.Add(this.labelLicenseKey);
            this.Controls.Add(this.textBoxLicense1);
            this.Controls.Add(this.textBoxLicense2);
            this.Controls.Add(this.textBoxLicense3);
            this.Controls.Add(this.textBoxLicense4);
            this.Controls.Add(this.textBoxLicense5);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FormChkLicense";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "レポート設定ウィザード";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormChkLicense_FormClosing);
            this.Shown += new System.EventHandler(this.FormChkLicense_Shown);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.panelButton.ResumeLayout(false);
            this.panelButton.PerformLayout();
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
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Label labelLicenseKey;
        private System.Windows.Forms.TextBox textBoxLicense1;
        private System.Windows.Forms.TextBox textBoxLicense2;
        private System.Windows.Forms.TextBox textBoxLicense3;
        private System.Windows.Forms.TextBox textBoxLicense4;
        private System.Windows.Forms.TextBox textBoxLicense5;
    }
}
