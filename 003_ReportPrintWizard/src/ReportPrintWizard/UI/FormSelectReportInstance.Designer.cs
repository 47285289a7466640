using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ReportPrintWizard.WizardSequence;

namespace ReportPrintWizard.UI
{
    partial class FormSelectReportInstance
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelectReportInstance));
            this.panelButton = new System.Windows.Forms.Panel();
            this.labelExpirationDate = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonPrev = new System.Windows.Forms.Button();
            this.contextMenuStripListViewHeader = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripTextBoxFilter = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSelectClear = new System.Windows.Forms.ToolStripMenuItem();
            this.columnHeaderInstanceName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderComputerName = new System.Windows.Forms.ColumnHeader();
            this.listViewSelectInstance = new System.Windows.Forms.ListView();
            this.columnHeaderInstanceType = new System.Windows.Forms.ColumnHeader();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelNote1 = new System.Windows.Forms.Label();
            this.pictureBoxMainIcon = new System.Windows.Forms.PictureBox();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelButton.SuspendLayout();
            this.contextMenuStripListViewHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMainIcon)).BeginInit();
            this.panelMain.SuspendLayout();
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
            // contextMenuStripListViewHeader
            // 
            this.contextMenuStripListViewHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTextBoxFilter,
            this.toolStripSeparator1,
            this.toolStripMenuItemSelectAll,
            this.toolStripMenuItemSelectClear});
            this.contextMenuStripListViewHeader.Name = "contextMenuStripListViewHeader";
            this.contextMenuStripListViewHeader.Size = new System.Drawing.Size(301, 79);
            this.contextMenuStripListViewHeader.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.contextMenuStripListViewHeader_Closing);
            this.contextMenuStripListViewHeader.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripListViewHeader_ItemClicked);
            // 
            // toolStripTextBoxFilter
            // 
            this.toolStripTextBoxFilter.Name = "toolStripTextBoxFilter";
            this.toolStripTextBoxFilter.Size = new System.Drawing.Size(240, 23);
            this.toolStripTextBoxFilter.Text = "<テキストフィルタリング>";
            this.toolStripTextBoxFilter.ToolTipText = "指定した文字列を含む行のみを表示します。";
            this.toolStripTextBoxFilter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripTextBoxFilter_KeyPress);
            this.toolStripTextBoxFilter.Click += new System.EventHandler(this.toolStripTextBoxFilter_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(297, 6);
            // 
            // toolStripMenuItemSelectAll
            // 
            this.toolStripMenuItemSelectAll.Name = "toolStripMenuItemSelectAll";
            this.toolStripMenuItemSelectAll.Size = new System.Drawing.Size(300, 22);
            this.toolStripMenuItemSelectAll.Text = "全選択(&A)";
            this.toolStripMenuItemSelectAll.ToolTipText = "すべての項目をチェックします。";
            // 
            // toolStripMenuItemSelectClear
            // 
            this.toolStripMenuItemSelectClear.Name = "toolStripMenuItemSelectClear";
            this.toolStripMenuItemSelectClear.Size = new System.Drawing.Size(300, 22);
            this.toolStripMenuItemSelectClear.Text = "全解除(&C)";
            this.toolStripMenuItemSelectClear.ToolTipText = "すべての項目のチェックを外します。";
            // 
            // columnHeaderInstanceName
            // 
            this.columnHeaderInstanceName.Text = "インスタンスID";
            this.columnHeaderInstanceName.Width = 140;
            // 
            // columnHeaderComputerName
            // 
            this.columnHeaderComputerName.Text = "監視元コンピューター名";
            this.columnHeaderComputerName.Width = 140;
            // 
            // listViewSelectInstance
            // 
            this.listViewSelectInstance.CheckBoxes = true;
            this.listViewSelectInstance.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderInstanceName,
            this.columnHeaderComputerName,
            this.columnHeaderInstanceType});
            this.listViewSelectInstance.FullRowSelect = true;
            this.listViewSelectInstance.GridLines = true;
            this.listViewSelectInstance.Location = new System.Drawing.Point(-2, 77);
            this.listViewSelectInstance.MultiSelect = false;
            this.listViewSelectInstance.Name = "listViewSelectInstance";
            this.listViewSelectInstance.ShowItemToolTips = true;
            this.listViewSelectInstance.Size = new System.Drawing.Size(696, 249);
            this.listViewSelectInstance.TabIndex = 51;
            this.listViewSelectInstance.UseCompatibleStateImageBehavior = false;
            this.listViewSelectInstance.View = System.Windows.Forms.View.Details;
            this.listViewSelectInstance.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewSelectInstance_ItemChecked);
            // 
            // columnHeaderInstanceType
            // 
            this.columnHeaderInstanceType.Text = "インスタンス種別";
            this.columnHeaderInstanceType.Width = 240;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelTitle.Location = new System.Drawing.Point(11, 8);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(260, 19);
            this.labelTitle.TabIndex = 2;
            this.labelTitle.Text = "レポート作成インスタンスの指定";
            // 
            // labelNote1
            // 
            this.labelNote1.Location = new System.Drawing.Point(29, 31);
            this.labelNote1.Name = "labelNote1";
            this.labelNote1.Size = new System.Drawing.Size(480, 36);
            this.labelNote1.TabIndex = 4;
            this.labelNote1.Text = "レポートを作成するインスタンスを指定してください。\r\n\r\nサーバーのスペックにもよりますが、レポートの作成には１インスタンスにつき5分程度か" +
    "かります。";
            // 
            // pictureBoxMainIcon
            // 
            this.pictureBoxMainIcon.BackColor = System.Drawing.Color.White;
            this.pictureBoxMainIcon.Image = global::ReportPrintWizard.Properties.Resources.MainIcon;
            this.pictureBoxMainIcon.Location = new System.Drawing.Point(624, 3);
            this.pictureBoxMainIcon.Name = "pictureBoxMainIcon";
            this.pictureBoxMainIcon.Size = new System.Drawing.Size(64, 64);
            this.pictureBoxMainIcon.TabIndex = 205;
            this.pictureBoxMainIcon.TabStop = false;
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
            // FormSelectReportInstance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 373);
            this.Controls.Add(this.panelButton);
            this.Controls.Add(this.listViewSelectInstance);
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormSelectReportInstance";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "BOM 8.0 レポート出力ウィザード";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSelectReportInstance_FormClosing);
            this.Load += new System.EventHandler(this.FormSelectReportInstance_Load);
            this.Shown += new System.EventHandler(this.FormSelectReportInstance_Shown);
            this.panelButton.ResumeLayout(false);
            this.panelButton.PerformLayout();
            this.contextMenuStripListViewHeader.ResumeLayout(false);
            this.contextMenuStripListViewHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMainIcon)).EndInit();
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ContextMenuStrip contextMenuStripListViewHeader;
        private ColumnHeader columnHeaderInstanceName;
        private ColumnHeader columnHeaderComputerName;
        private ListView listViewSelectInstance;
        private Label labelTitle;
        private Label labelNote1;
        private PictureBox pictureBoxMainIcon;
        private Panel panelMain;
        private Panel panelButton;
        private Label labelExpirationDate;
        private Label labelVersion;
        private Button buttonCancel;
        private Button buttonNext;
        private Button buttonPrev;
        private ToolStripTextBox toolStripTextBoxFilter;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItemSelectAll;
        private ToolStripMenuItem toolStripMenuItemSelectClear;
        private ColumnHeader columnHeaderInstanceType;
    }
}
