namespace ReportPrintWizard.UI
{
    public partial class FormSelectReportSheets
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportPrintWizard.UI.FormSelectReportSheets));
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
            this.treeViewFeature = new System.Windows.Forms.TreeView();
            this.checkBoxAggregateDesign = new System.Windows.Forms.CheckBox();
            this.listViewDesigns = new System.Windows.Forms.ListView();
            this.columnOutputNo = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnDesignName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonDesignUp = new System.Windows.Forms.Button();
            this.buttonDesignDown = new System.Windows.Forms.Button();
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
            this.panelButton.Size = new System.Drawing.Size(695, 44);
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
            this.buttonCancel.Location = new System.Drawing.Point( 576 , 10 );
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size( 100 , 20 );
            this.buttonCancel.TabIndex = 100;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point( 456 , 10 );
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size( 100 , 20 );
            this.buttonNext.TabIndex = 90;
            this.buttonNext.Text = "次へ(&N) >";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonPrev
            // 
            this.buttonPrev.Location = new System.Drawing.Point( 356 , 10 );
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.Size = new System.Drawing.Size( 100 , 20 );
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
            this.panelMain.Size = new System.Drawing.Size(695, 80);
            this.panelMain.TabIndex = 6;
            // 
            // pictureBoxMainIcon
            // 
            this.pictureBoxMainIcon.BackColor = System.Drawing.Color.White;
            this.pictureBoxMainIcon.Image = global::ReportPrintWizard.Properties.Resources.MainIcon;
            this.pictureBoxMainIcon.Location = new System.Drawing.Point(624, 3);
            this.pictureBoxMainIcon.Name = "pictureBoxMainIcon";
            this.pictureBoxMainIcon.Size = new System.Drawing.Size(64, 64);
            this.pictureBoxMainIcon.TabIndex = 318;
            this.pictureBoxMainIcon.TabStop = false;
            // 
            // labelNote1
            // 
            this.labelNote1.Location = new System.Drawing.Point(29, 29);
            this.labelNote1.Name = "labelNote1";
            this.labelNote1.Size = new System.Drawing.Size(480, 36);
            this.labelNote1.TabIndex = 4;
            this.labelNote1.Text = "レポートで出力するデザインを選択してください。";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelTitle.Location = new System.Drawing.Point(11, 8);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(193, 19);
            this.labelTitle.TabIndex = 2;
            this.labelTitle.Text = "レポートデザインの指定";
            // 
            // treeViewFeature
            // 
            this.treeViewFeature.CheckBoxes = true;
            this.treeViewFeature.Location = new System.Drawing.Point(1, 83);
            this.treeViewFeature.Name = "treeViewFeature";
            this.treeViewFeature.Size = new System.Drawing.Size(344, 212);
            this.treeViewFeature.TabIndex = 51;
            this.treeViewFeature.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewFeature_AfterCheck);
            // 
            // checkBoxAggregateDesign
            // 
            this.checkBoxAggregateDesign.AutoSize = true;
            this.checkBoxAggregateDesign.Location = new System.Drawing.Point(6, 304);
            this.checkBoxAggregateDesign.Name = "checkBoxAggregateDesign";
            this.checkBoxAggregateDesign.Size = new System.Drawing.Size(288, 16);
            this.checkBoxAggregateDesign.TabIndex = 52;
            this.checkBoxAggregateDesign.Text = "選択したデザインをひとつのファイルにまとめて出力する(&A)";
            this.checkBoxAggregateDesign.UseVisualStyleBackColor = true;
            this.checkBoxAggregateDesign.CheckedChanged += new System.EventHandler(this.checkBoxAggregateDesign_CheckedChanged);
            // 
            // listViewDesigns
            // 
            this.listViewDesigns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnOutputNo,
            this.columnDesignName});
            this.listViewDesigns.FullRowSelect = true;
            this.listViewDesigns.GridLines = true;
            this.listViewDesigns.Location = new System.Drawing.Point(357, 83);
            this.listViewDesigns.MultiSelect = false;
            this.listViewDesigns.Name = "listViewDesigns";
            this.listViewDesigns.ShowItemToolTips = true;
            this.listViewDesigns.Size = new System.Drawing.Size(337, 212);
            this.listViewDesigns.TabIndex = 53;
            this.listViewDesigns.UseCompatibleStateImageBehavior = false;
            this.listViewDesigns.View = System.Windows.Forms.View.Details;
            // 
            // columnOutputNo
            // 
            this.columnOutputNo.Text = "No";
            this.columnOutputNo.Width = 40;
            // 
            // columnDesignName
            // 
            this.columnDesignName.Text = "デザインファイル名";
            this.columnDesignName.Width = 247;
            // 
            // buttonDesignUp
            // 
            this.buttonDesignUp.Location = new System.Drawing.Point( 356 , 304 );
            this.buttonDesignUp.Name = "buttonDesignUp";
            this.buttonDesignUp.Size = new System.Drawing.Size( 100 , 20 );
            this.buttonDesignUp.TabIndex = 54;
            this.buttonDesignUp.Text = "上へ(&U)";
            this.buttonDesignUp.UseVisualStyleBackColor = true;
            this.buttonDesignUp.Click += new System.EventHandler(this.buttonDesignUp_Click);
            // 
            // buttonDesignDown
            // 
            this.buttonDesignDown.Location = new System.Drawing.Point( 474 , 304 );
            this.buttonDesignDown.Name = "buttonDesignDown";
            this.buttonDesignDown.Size = new System.Drawing.Size( 100 , 20 );
            this.buttonDesignDown.TabIndex = 55;
            this.buttonDesignDown.Text = "下へ(&D)";
            this.buttonDesignDown.UseVisualStyleBackColor = true;
            this.buttonDesignDown.Click += new System.EventHandler(this.buttonDesignDown_Click);
            // 
            // FormSelectReportSheets
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 373);
            this.Controls.Add(this.buttonDesignDown);
            this.Controls.Add(this.buttonDesignUp);
            this.Controls.Add(this.listViewDesigns);
            this.Controls.Add(this.checkBoxAggregateDesign);
            this.Controls.Add(this.treeViewFeature);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormSelectReportSheets";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "BOM 8.0 レポート出力ウィザード";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSelectReportSheets_FormClosing);
            this.Shown += new System.EventHandler(this.FormSelectReportSheets_Shown);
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
        private System.Windows.Forms.TreeView treeViewFeature;
        private System.Windows.Forms.CheckBox checkBoxAggregateDesign;
        private System.Windows.Forms.ListView listViewDesigns;
        private System.Windows.Forms.ColumnHeader columnOutputNo;
        private System.Windows.Forms.ColumnHeader columnDesignName;
        private System.Windows.Forms.Button buttonDesignUp;
        private System.Windows.Forms.Button buttonDesignDown;
    }
}
