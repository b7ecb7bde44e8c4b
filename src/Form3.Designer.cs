namespace SyomeiNatsuin
{
    partial class Form3
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form3));
            this.ArchiveLabelPanel = new System.Windows.Forms.Panel();
            this.stampLabel03 = new System.Windows.Forms.Label();
            this.Form3NamePrint = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.actionPanel = new System.Windows.Forms.Panel();
            this.closeButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.toolbarPanel = new System.Windows.Forms.Panel();
            this.saveButton = new System.Windows.Forms.Button();
            this.ShowStampPicture = new System.Windows.Forms.Button();
            this.setDefaultButton = new System.Windows.Forms.Button();
            this.archiveButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.messageLabel = new System.Windows.Forms.Label();
            this.Form3StampPanel10 = new System.Windows.Forms.Panel();
            this.Form3StampCheck10 = new System.Windows.Forms.CheckBox();
            this.Form3StampPicture10 = new System.Windows.Forms.PictureBox();
            this.Form3StampPanel09 = new System.Windows.Forms.Panel();
            this.Form3StampCheck09 = new System.Windows.Forms.CheckBox();
            this.Form3StampPicture09 = new System.Windows.Forms.PictureBox();
            this.Form3StampPanel08 = new System.Windows.Forms.Panel();
            this.Form3StampCheck08 = new System.Windows.Forms.CheckBox();
            this.Form3StampPicture08 = new System.Windows.Forms.PictureBox();
            this.Form3StampPanel07 = new System.Windows.Forms.Panel();
            this.Form3StampCheck07 = new System.Windows.Forms.CheckBox();
            this.Form3StampPicture07 = new System.Windows.Forms.PictureBox();
            this.Form3StampPanel06 = new System.Windows.Forms.Panel();
            this.Form3StampCheck06 = new System.Windows.Forms.CheckBox();
            this.Form3StampPicture06 = new System.Windows.Forms.PictureBox();
            this.Form3StampPanel05 = new System.Windows.Forms.Panel();
            this.Form3StampCheck05 = new System.Windows.Forms.CheckBox();
            this.Form3StampPicture05 = new System.Windows.Forms.PictureBox();
            this.Form3StampPanel04 = new System.Windows.Forms.Panel();
            this.Form3StampCheck04 = new System.Windows.Forms.CheckBox();
            this.Form3StampPicture04 = new System.Windows.Forms.PictureBox();
            this.Form3StampPanel03 = new System.Windows.Forms.Panel();
            this.Form3StampCheck03 = new System.Windows.Forms.CheckBox();
            this.Form3StampPicture03 = new System.Windows.Forms.PictureBox();
            this.Form3StampPanel02 = new System.Windows.Forms.Panel();
            this.Form3StampCheck02 = new System.Windows.Forms.CheckBox();
            this.Form3StampPicture02 = new System.Windows.Forms.PictureBox();
            this.Form3StampPanel01 = new System.Windows.Forms.Panel();
            this.Form3StampCheck01 = new System.Windows.Forms.CheckBox();
            this.Form3StampPicture01 = new System.Windows.Forms.PictureBox();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ArchiveLabelPanel.SuspendLayout();
            this.actionPanel.SuspendLayout();
            this.toolbarPanel.SuspendLayout();
            this.Form3StampPanel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture10)).BeginInit();
            this.Form3StampPanel09.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture09)).BeginInit();
            this.Form3StampPanel08.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture08)).BeginInit();
            this.Form3StampPanel07.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture07)).BeginInit();
            this.Form3StampPanel06.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture06)).BeginInit();
            this.Form3StampPanel05.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture05)).BeginInit();
            this.Form3StampPanel04.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture04)).BeginInit();
            this.Form3StampPanel03.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture03)).BeginInit();
            this.Form3StampPanel02.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture02)).BeginInit();
            this.Form3StampPanel01.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture01)).BeginInit();
            this.SuspendLayout();
            // 
            // ArchiveLabelPanel
            // 
            this.ArchiveLabelPanel.BackColor = System.Drawing.Color.RosyBrown;
            this.ArchiveLabelPanel.Controls.Add(this.messageLabel);
            this.ArchiveLabelPanel.Controls.Add(this.stampLabel03);
            this.ArchiveLabelPanel.Controls.Add(this.Form3NamePrint);
            this.ArchiveLabelPanel.Controls.Add(this.titleLabel);
            this.ArchiveLabelPanel.Controls.Add(this.actionPanel);
            this.ArchiveLabelPanel.Controls.Add(this.toolbarPanel);
            this.ArchiveLabelPanel.Location = new System.Drawing.Point(0, 0);
            this.ArchiveLabelPanel.Name = "ArchiveLabelPanel";
            this.ArchiveLabelPanel.Size = new System.Drawing.Size(1350, 103);
            this.ArchiveLabelPanel.TabIndex = 14;
            // 
            // stampLabel03
            // 
            this.stampLabel03.AutoSize = true;
            this.stampLabel03.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.stampLabel03.ForeColor = System.Drawing.Color.White;
            this.stampLabel03.Location = new System.Drawing.Point(18, 61);
            this.stampLabel03.Name = "stampLabel03";
            this.stampLabel03.Size = new System.Drawing.Size(168, 16);
            this.stampLabel03.TabIndex = 20;
            this.stampLabel03.Text = "現在の書判保管庫の書判名：";
            // 
            // Form3NamePrint
            // 
            this.Form3NamePrint.AutoSize = true;
            this.Form3NamePrint.BackColor = System.Drawing.Color.White;
            this.Form3NamePrint.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Form3NamePrint.Location = new System.Drawing.Point(39, 83);
            this.Form3NamePrint.Name = "Form3NamePrint";
            this.Form3NamePrint.Size = new System.Drawing.Size(123, 16);
            this.Form3NamePrint.TabIndex = 19;
            this.Form3NamePrint.Text = "書判名を表示する";
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.Color.Transparent;
            this.titleLabel.Font = new System.Drawing.Font("MS GOTHIC", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleLabel.ForeColor = System.Drawing.Color.White;
            this.titleLabel.Location = new System.Drawing.Point(16, 15);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(175, 40);
            this.titleLabel.TabIndex = 11;
            this.titleLabel.Text = "書 判 保 　管 庫";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // actionPanel
            // 
            this.actionPanel.BackColor = System.Drawing.Color.Transparent;
            this.actionPanel.Controls.Add(this.closeButton);
            this.actionPanel.Controls.Add(this.okButton);
            this.actionPanel.Location = new System.Drawing.Point(933, 0);
            this.actionPanel.Name = "actionPanel";
            this.actionPanel.Size = new System.Drawing.Size(110, 100);
            this.actionPanel.TabIndex = 17;
            // 
            // closeButton
            // 
            this.closeButton.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.closeButton.Location = new System.Drawing.Point(3, 56);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(91, 40);
            this.closeButton.TabIndex = 15;
            this.closeButton.Text = "書判使用";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.cancelPanelCommand_Click);
            // 
            // okButton
            // 
            this.okButton.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.okButton.Location = new System.Drawing.Point(3, 9);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(91, 40);
            this.okButton.TabIndex = 13;
            this.okButton.Text = "押印する";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.Archive2Open_Click);
            // 
            // toolbarPanel
            // 
            this.toolbarPanel.BackColor = System.Drawing.Color.Transparent;
            this.toolbarPanel.Controls.Add(this.saveButton);
            this.toolbarPanel.Controls.Add(this.ShowStampPicture);
            this.toolbarPanel.Controls.Add(this.setDefaultButton);
            this.toolbarPanel.Controls.Add(this.archiveButton);
            this.toolbarPanel.Controls.Add(this.cancelButton);
            this.toolbarPanel.Controls.Add(this.deleteButton);
            this.toolbarPanel.Location = new System.Drawing.Point(1046, 0);
            this.toolbarPanel.Name = "toolbarPanel";
            this.toolbarPanel.Size = new System.Drawing.Size(301, 100);
            this.toolbarPanel.TabIndex = 18;
            // 
            // saveButton
            // 
            this.saveButton.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.saveButton.Location = new System.Drawing.Point(6, 56);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(89, 40);
            this.saveButton.TabIndex = 18;
            this.saveButton.Text = "保存";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // ShowStampPicture
            // 
            this.ShowStampPicture.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ShowStampPicture.Location = new System.Drawing.Point(101, 56);
            this.ShowStampPicture.Name = "ShowStampPicture";
            this.ShowStampPicture.Size = new System.Drawing.Size(89, 40);
            this.ShowStampPicture.TabIndex = 17;
            this.ShowStampPicture.Text = "削除";
            this.ShowStampPicture.UseVisualStyleBackColor = true;
            this.ShowStampPicture.Click += new System.EventHandler(this.ShowStampPicture_Click);
            // 
            // setDefaultButton
            // 
            this.setDefaultButton.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.setDefaultButton.Location = new System.Drawing.Point(6, 9);
            this.setDefaultButton.Name = "setDefaultButton";
            this.setDefaultButton.Size = new System.Drawing.Size(89, 40);
            this.setDefaultButton.TabIndex = 15;
            this.setDefaultButton.Text = "本務";
            this.setDefaultButton.UseVisualStyleBackColor = true;
            this.setDefaultButton.Click += new System.EventHandler(this.DefaultNameSet_Click);
            // 
            // archiveButton
            // 
            this.archiveButton.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.archiveButton.Location = new System.Drawing.Point(101, 9);
            this.archiveButton.Name = "archiveButton";
            this.archiveButton.Size = new System.Drawing.Size(89, 40);
            this.archiveButton.TabIndex = 11;
            this.archiveButton.Text = "押　　印";
            this.archiveButton.UseVisualStyleBackColor = true;
            this.archiveButton.Click += new System.EventHandler(this.archiveButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cancelButton.Location = new System.Drawing.Point(196, 56);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(91, 40);
            this.cancelButton.TabIndex = 14;
            this.cancelButton.Text = "もどる";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.deleteButton.Location = new System.Drawing.Point(196, 9);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(91, 40);
            this.deleteButton.TabIndex = 12;
            this.deleteButton.Text = "削除";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form3StampBasket_MouseDown);
            // 
            // messageLabel
            // 
            this.messageLabel.BackColor = System.Drawing.Color.White;
            this.messageLabel.Font = new System.Drawing.Font("MS GOTHIC", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.messageLabel.Location = new System.Drawing.Point(278, 8);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(532, 88);
            this.messageLabel.TabIndex = 15;
            this.messageLabel.Text = "書判を記録した場所";
            // 
            // Form3StampPanel10
            // 
            this.Form3StampPanel10.BackColor = System.Drawing.Color.Gainsboro;
            this.Form3StampPanel10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Form3StampPanel10.Controls.Add(this.Form3StampCheck10);
            this.Form3StampPanel10.Controls.Add(this.Form3StampPicture10);
            this.Form3StampPanel10.Location = new System.Drawing.Point(1082, 377);
            this.Form3StampPanel10.Name = "Form3StampPanel10";
            this.Form3StampPanel10.Size = new System.Drawing.Size(256, 258);
            this.Form3StampPanel10.TabIndex = 28;
            this.Form3StampPanel10.Click += new System.EventHandler(this.base10_Click);
            // 
            // Form3StampCheck10
            // 
            this.Form3StampCheck10.AutoSize = true;
            this.Form3StampCheck10.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Form3StampCheck10.Location = new System.Drawing.Point(78, 233);
            this.Form3StampCheck10.Name = "Form3StampCheck10";
            this.Form3StampCheck10.Size = new System.Drawing.Size(106, 20);
            this.Form3StampCheck10.TabIndex = 1;
            this.Form3StampCheck10.Text = "書   判   枠";
            this.Form3StampCheck10.UseVisualStyleBackColor = true;
            this.Form3StampCheck10.CheckedChanged += new System.EventHandler(this.check10_CheckedChanged);
            // 
            // Form3StampPicture10
            // 
            this.Form3StampPicture10.Location = new System.Drawing.Point(0, 0);
            this.Form3StampPicture10.Name = "Form3StampPicture10";
            this.Form3StampPicture10.Size = new System.Drawing.Size(128, 128);
            this.Form3StampPicture10.TabIndex = 0;
            this.Form3StampPicture10.TabStop = false;
            this.Form3StampPicture10.Click += new System.EventHandler(this.Form3StampPicture10_Click);
            // 
            // Form3StampPanel09
            // 
            this.Form3StampPanel09.BackColor = System.Drawing.Color.Gainsboro;
            this.Form3StampPanel09.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Form3StampPanel09.Controls.Add(this.Form3StampCheck09);
            this.Form3StampPanel09.Controls.Add(this.Form3StampPicture09);
            this.Form3StampPanel09.Location = new System.Drawing.Point(815, 378);
            this.Form3StampPanel09.Name = "Form3StampPanel09";
            this.Form3StampPanel09.Size = new System.Drawing.Size(256, 258);
            this.Form3StampPanel09.TabIndex = 27;
            this.Form3StampPanel09.Click += new System.EventHandler(this.base09_Click);
            // 
            // Form3StampCheck09
            // 
            this.Form3StampCheck09.AutoSize = true;
            this.Form3StampCheck09.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Form3StampCheck09.Location = new System.Drawing.Point(71, 233);
            this.Form3StampCheck09.Name = "Form3StampCheck09";
            this.Form3StampCheck09.Size = new System.Drawing.Size(98, 20);
            this.Form3StampCheck09.TabIndex = 1;
            this.Form3StampCheck09.Text = "書判枠";
            this.Form3StampCheck09.UseVisualStyleBackColor = true;
            this.Form3StampCheck09.CheckedChanged += new System.EventHandler(this.check09_CheckedChanged);
            // 
            // Form3StampPicture09
            // 
            this.Form3StampPicture09.Location = new System.Drawing.Point(0, 0);
            this.Form3StampPicture09.Name = "Form3StampPicture09";
            this.Form3StampPicture09.Size = new System.Drawing.Size(128, 128);
            this.Form3StampPicture09.TabIndex = 0;
            this.Form3StampPicture09.TabStop = false;
            this.Form3StampPicture09.Click += new System.EventHandler(this.Form3StampPicture09_Click);
            // 
            // Form3StampPanel08
            // 
            this.Form3StampPanel08.BackColor = System.Drawing.Color.Gainsboro;
            this.Form3StampPanel08.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Form3StampPanel08.Controls.Add(this.Form3StampCheck08);
            this.Form3StampPanel08.Controls.Add(this.Form3StampPicture08);
            this.Form3StampPanel08.Location = new System.Drawing.Point(547, 379);
            this.Form3StampPanel08.Name = "Form3StampPanel08";
            this.Form3StampPanel08.Size = new System.Drawing.Size(256, 258);
            this.Form3StampPanel08.TabIndex = 26;
            this.Form3StampPanel08.Click += new System.EventHandler(this.base08_Click);
            // 
            // Form3StampCheck08
            // 
            this.Form3StampCheck08.AutoSize = true;
            this.Form3StampCheck08.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Form3StampCheck08.Location = new System.Drawing.Point(72, 233);
            this.Form3StampCheck08.Name = "Form3StampCheck08";
            this.Form3StampCheck08.Size = new System.Drawing.Size(98, 20);
            this.Form3StampCheck08.TabIndex = 1;
            this.Form3StampCheck08.Text = "書判枠";
            this.Form3StampCheck08.UseVisualStyleBackColor = true;
            this.Form3StampCheck08.CheckedChanged += new System.EventHandler(this.check08_CheckedChanged);
            // 
            // Form3StampPicture08
            // 
            this.Form3StampPicture08.BackColor = System.Drawing.Color.Gainsboro;
            this.Form3StampPicture08.Location = new System.Drawing.Point(0, 0);
            this.Form3StampPicture08.Name = "Form3StampPicture08";
            this.Form3StampPicture08.Size = new System.Drawing.Size(128, 128);
            this.Form3StampPicture08.TabIndex = 0;
            this.Form3StampPicture08.TabStop = false;
            this.Form3StampPicture08.Click += new System.EventHandler(this.Form3StampPicture08_Click);
            // 
            // Form3StampPanel07
            // 
            this.Form3StampPanel07.BackColor = System.Drawing.Color.Gainsboro;
            this.Form3StampPanel07.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Form3StampPanel07.Controls.Add(this.Form3StampCheck07);
            this.Form3StampPanel07.Controls.Add(this.Form3StampPicture07);
            this.Form3StampPanel07.Location = new System.Drawing.Point(280, 378);
            this.Form3StampPanel07.Name = "Form3StampPanel07";
            this.Form3StampPanel07.Size = new System.Drawing.Size(256, 258);
            this.Form3StampPanel07.TabIndex = 25;
            this.Form3StampPanel07.Click += new System.EventHandler(this.base07_Click);
            // 
            // Form3StampCheck07
            // 
            this.Form3StampCheck07.AutoSize = true;
            this.Form3StampCheck07.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Form3StampCheck07.Location = new System.Drawing.Point(65, 233);
            this.Form3StampCheck07.Name = "Form3StampCheck07";
            this.Form3StampCheck07.Size = new System.Drawing.Size(98, 20);
            this.Form3StampCheck07.TabIndex = 1;
            this.Form3StampCheck07.Text = "書判枠";
            this.Form3StampCheck07.UseVisualStyleBackColor = true;
            this.Form3StampCheck07.CheckedChanged += new System.EventHandler(this.check07_CheckedChanged);
            // 
            // Form3StampPicture07
            // 
            this.Form3StampPicture07.Location = new System.Drawing.Point(0, 0);
            this.Form3StampPicture07.Name = "Form3StampPicture07";
            this.Form3StampPicture07.Size = new System.Drawing.Size(128, 128);
            this.Form3StampPicture07.TabIndex = 0;
            this.Form3StampPicture07.TabStop = false;
            this.Form3StampPicture07.Click += new System.EventHandler(this.Form3StampPicture07_Click);
            // 
            // Form3StampPanel06
            // 
            this.Form3StampPanel06.BackColor = System.Drawing.Color.Gainsboro;
            this.Form3StampPanel06.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Form3StampPanel06.Controls.Add(this.Form3StampCheck06);
            this.Form3StampPanel06.Controls.Add(this.Form3StampPicture06);
            this.Form3StampPanel06.Location = new System.Drawing.Point(12, 376);
            this.Form3StampPanel06.Name = "Form3StampPanel06";
            this.Form3StampPanel06.Size = new System.Drawing.Size(256, 258);
            this.Form3StampPanel06.TabIndex = 24;
            this.Form3StampPanel06.Click += new System.EventHandler(this.base06_Click);
            // 
            // Form3StampCheck06
            // 
            this.Form3StampCheck06.AutoSize = true;
            this.Form3StampCheck06.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Form3StampCheck06.Location = new System.Drawing.Point(62, 233);
            this.Form3StampCheck06.Name = "Form3StampCheck06";
            this.Form3StampCheck06.Size = new System.Drawing.Size(98, 20);
            this.Form3StampCheck06.TabIndex = 1;
            this.Form3StampCheck06.Text = "書判枠";
            this.Form3StampCheck06.UseVisualStyleBackColor = true;
            this.Form3StampCheck06.CheckedChanged += new System.EventHandler(this.check06_CheckedChanged);
            // 
            // Form3StampPicture06
            // 
            this.Form3StampPicture06.Location = new System.Drawing.Point(0, 0);
            this.Form3StampPicture06.Name = "Form3StampPicture06";
            this.Form3StampPicture06.Size = new System.Drawing.Size(128, 128);
            this.Form3StampPicture06.TabIndex = 0;
            this.Form3StampPicture06.TabStop = false;
            this.Form3StampPicture06.Click += new System.EventHandler(this.Form3StampPicture06_Click);
            // 
            // Form3StampPanel05
            // 
            this.Form3StampPanel05.BackColor = System.Drawing.Color.Gainsboro;
            this.Form3StampPanel05.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Form3StampPanel05.Controls.Add(this.Form3StampCheck05);
            this.Form3StampPanel05.Controls.Add(this.Form3StampPicture05);
            this.Form3StampPanel05.Location = new System.Drawing.Point(1082, 115);
            this.Form3StampPanel05.Name = "Form3StampPanel05";
            this.Form3StampPanel05.Size = new System.Drawing.Size(256, 256);
            this.Form3StampPanel05.TabIndex = 23;
            this.Form3StampPanel05.Click += new System.EventHandler(this.base05_Click);
            // 
            // Form3StampCheck05
            // 
            this.Form3StampCheck05.AutoSize = true;
            this.Form3StampCheck05.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Form3StampCheck05.Location = new System.Drawing.Point(78, 233);
            this.Form3StampCheck05.Name = "Form3StampCheck05";
            this.Form3StampCheck05.Size = new System.Drawing.Size(98, 20);
            this.Form3StampCheck05.TabIndex = 1;
            this.Form3StampCheck05.Text = "書判枠";
            this.Form3StampCheck05.UseVisualStyleBackColor = true;
            this.Form3StampCheck05.CheckedChanged += new System.EventHandler(this.check05_CheckedChanged);
            // 
            // Form3StampPicture05
            // 
            this.Form3StampPicture05.Location = new System.Drawing.Point(0, 0);
            this.Form3StampPicture05.Name = "Form3StampPicture05";
            this.Form3StampPicture05.Size = new System.Drawing.Size(128, 128);
            this.Form3StampPicture05.TabIndex = 0;
            this.Form3StampPicture05.TabStop = false;
            this.Form3StampPicture05.Click += new System.EventHandler(this.Form3StampPicture05_Click);
            // 
            // Form3StampPanel04
            // 
            this.Form3StampPanel04.BackColor = System.Drawing.Color.Gainsboro;
            this.Form3StampPanel04.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Form3StampPanel04.Controls.Add(this.Form3StampCheck04);
            this.Form3StampPanel04.Controls.Add(this.Form3StampPicture04);
            this.Form3StampPanel04.Location = new System.Drawing.Point(815, 116);
            this.Form3StampPanel04.Name = "Form3StampPanel04";
            this.Form3StampPanel04.Size = new System.Drawing.Size(256, 256);
            this.Form3StampPanel04.TabIndex = 22;
            this.Form3StampPanel04.Click += new System.EventHandler(this.base04_Click);
            // 
            // Form3StampCheck04
            // 
            this.Form3StampCheck04.AutoSize = true;
            this.Form3StampCheck04.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Form3StampCheck04.Location = new System.Drawing.Point(71, 233);
            this.Form3StampCheck04.Name = "Form3StampCheck04";
            this.Form3StampCheck04.Size = new System.Drawing.Size(98, 20);
            this.Form3StampCheck04.TabIndex = 1;
            this.Form3StampCheck04.Text = "書判枠";
            this.Form3StampCheck04.UseVisualStyleBackColor = true;
            this.Form3StampCheck04.CheckedChanged += new System.EventHandler(this.check04_CheckedChanged);
            // 
            // Form3StampPicture04
            // 
            this.Form3StampPicture04.Location = new System.Drawing.Point(0, 0);
            this.Form3StampPicture04.Name = "Form3StampPicture04";
            this.Form3StampPicture04.Size = new System.Drawing.Size(128, 128);
            this.Form3StampPicture04.TabIndex = 0;
            this.Form3StampPicture04.TabStop = false;
            this.Form3StampPicture04.Click += new System.EventHandler(this.Form3StampPicture04_Click);
            // 
            // Form3StampPanel03
            // 
            this.Form3StampPanel03.BackColor = System.Drawing.Color.Gainsboro;
            this.Form3StampPanel03.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Form3StampPanel03.Controls.Add(this.Form3StampCheck03);
            this.Form3StampPanel03.Controls.Add(this.Form3StampPicture03);
            this.Form3StampPanel03.Location = new System.Drawing.Point(547, 117);
            this.Form3StampPanel03.Name = "Form3StampPanel03";
            this.Form3StampPanel03.Size = new System.Drawing.Size(256, 256);
            this.Form3StampPanel03.TabIndex = 21;
            this.Form3StampPanel03.Click += new System.EventHandler(this.base03_Click);
            // 
            // Form3StampCheck03
            // 
            this.Form3StampCheck03.AutoSize = true;
            this.Form3StampCheck03.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Form3StampCheck03.Location = new System.Drawing.Point(72, 233);
            this.Form3StampCheck03.Name = "Form3StampCheck03";
            this.Form3StampCheck03.Size = new System.Drawing.Size(98, 20);
            this.Form3StampCheck03.TabIndex = 1;
            this.Form3StampCheck03.Text = "書判枠";
            this.Form3StampCheck03.UseVisualStyleBackColor = true;
            this.Form3StampCheck03.CheckedChanged += new System.EventHandler(this.check03_CheckedChanged);
            // 
            // Form3StampPicture03
            // 
            this.Form3StampPicture03.Location = new System.Drawing.Point(0, 0);
            this.Form3StampPicture03.Name = "Form3StampPicture03";
            this.Form3StampPicture03.Size = new System.Drawing.Size(128, 128);
            this.Form3StampPicture03.TabIndex = 0;
            this.Form3StampPicture03.TabStop = false;
            this.Form3StampPicture03.Click += new System.EventHandler(this.Form3StampPicture03_Click);
            // 
            // Form3StampPanel02
            // 
            this.Form3StampPanel02.BackColor = System.Drawing.Color.Gainsboro;
            this.Form3StampPanel02.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Form3StampPanel02.Controls.Add(this.Form3StampCheck02);
            this.Form3StampPanel02.Controls.Add(this.Form3StampPicture02);
            this.Form3StampPanel02.Location = new System.Drawing.Point(280, 116);
            this.Form3StampPanel02.Name = "Form3StampPanel02";
            this.Form3StampPanel02.Size = new System.Drawing.Size(256, 256);
            this.Form3StampPanel02.TabIndex = 20;
            this.Form3StampPanel02.Click += new System.EventHandler(this.base02_Click);
            // 
            // Form3StampCheck02
            // 
            this.Form3StampCheck02.AutoSize = true;
            this.Form3StampCheck02.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Form3StampCheck02.Location = new System.Drawing.Point(65, 233);
            this.Form3StampCheck02.Name = "Form3StampCheck02";
            this.Form3StampCheck02.Size = new System.Drawing.Size(98, 20);
            this.Form3StampCheck02.TabIndex = 1;
            this.Form3StampCheck02.Text = "書判枠";
            this.Form3StampCheck02.UseVisualStyleBackColor = true;
            this.Form3StampCheck02.CheckedChanged += new System.EventHandler(this.check02_CheckedChanged);
            // 
            // Form3StampPicture02
            // 
            this.Form3StampPicture02.Location = new System.Drawing.Point(0, 0);
            this.Form3StampPicture02.Name = "Form3StampPicture02";
            this.Form3StampPicture02.Size = new System.Drawing.Size(128, 128);
            this.Form3StampPicture02.TabIndex = 0;
            this.Form3StampPicture02.TabStop = false;
            this.Form3StampPicture02.Click += new System.EventHandler(this.Form3StampPicture02_Click);
            // 
            // Form3StampPanel01
            // 
            this.Form3StampPanel01.BackColor = System.Drawing.Color.Gainsboro;
            this.Form3StampPanel01.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Form3StampPanel01.Controls.Add(this.Form3StampCheck01);
            this.Form3StampPanel01.Controls.Add(this.Form3StampPicture01);
            this.Form3StampPanel01.Location = new System.Drawing.Point(12, 114);
            this.Form3StampPanel01.Name = "Form3StampPanel01";
            this.Form3StampPanel01.Size = new System.Drawing.Size(256, 256);
            this.Form3StampPanel01.TabIndex = 19;
            this.Form3StampPanel01.Click += new System.EventHandler(this.base01_Click);
            // 
            // Form3StampCheck01
            // 
            this.Form3StampCheck01.AutoSize = true;
            this.Form3StampCheck01.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Form3StampCheck01.Location = new System.Drawing.Point(62, 233);
            this.Form3StampCheck01.Name = "Form3StampCheck01";
            this.Form3StampCheck01.Size = new System.Drawing.Size(98, 20);
            this.Form3StampCheck01.TabIndex = 1;
            this.Form3StampCheck01.Text = "書判枠";
            this.Form3StampCheck01.UseVisualStyleBackColor = true;
            this.Form3StampCheck01.CheckedChanged += new System.EventHandler(this.check01_CheckedChanged);
            // 
            // Form3StampPicture01
            // 
            this.Form3StampPicture01.Location = new System.Drawing.Point(0, 0);
            this.Form3StampPicture01.Name = "Form3StampPicture01";
            this.Form3StampPicture01.Size = new System.Drawing.Size(128, 128);
            this.Form3StampPicture01.TabIndex = 0;
            this.Form3StampPicture01.TabStop = false;
            this.Form3StampPicture01.Click += new System.EventHandler(this.Form3StampPicture01_Click);
            // 
            // ToolTip1
            // 
            this.ToolTip1.IsBalloon = true;
            // 
            // Form3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AntiqueWhite;
            this.ClientSize = new System.Drawing.Size(1350, 646);
            this.Controls.Add(this.Form3StampPanel10);
            this.Controls.Add(this.Form3StampPanel09);
            this.Controls.Add(this.Form3StampPanel08);
            this.Controls.Add(this.Form3StampPanel07);
            this.Controls.Add(this.Form3StampPanel06);
            this.Controls.Add(this.Form3StampPanel05);
            this.Controls.Add(this.Form3StampPanel04);
            this.Controls.Add(this.Form3StampPanel03);
            this.Controls.Add(this.Form3StampPanel02);
            this.Controls.Add(this.Form3StampPanel01);
            this.Controls.Add(this.ArchiveLabelPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form3";
            this.Text = "休寛";
            this.Load += new System.EventHandler(this.Form3_Load);
            this.ArchiveLabelPanel.ResumeLayout(false);
            this.ArchiveLabelPanel.PerformLayout();
            this.actionPanel.ResumeLayout(false);
            this.toolbarPanel.ResumeLayout(false);
            this.Form3StampPanel10.ResumeLayout(false);
            this.Form3StampPanel10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture10)).EndInit();
            this.Form3StampPanel09.ResumeLayout(false);
            this.Form3StampPanel09.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture09)).EndInit();
            this.Form3StampPanel08.ResumeLayout(false);
            this.Form3StampPanel08.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture08)).EndInit();
            this.Form3StampPanel07.ResumeLayout(false);
            this.Form3StampPanel07.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture07)).EndInit();
            this.Form3StampPanel06.ResumeLayout(false);
            this.Form3StampPanel06.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture06)).EndInit();
            this.Form3StampPanel05.ResumeLayout(false);
            this.Form3StampPanel05.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture05)).EndInit();
            this.Form3StampPanel04.ResumeLayout(false);
            this.Form3StampPanel04.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture04)).EndInit();
            this.Form3StampPanel03.ResumeLayout(false);
            this.Form3StampPanel03.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture03)).EndInit();
            this.Form3StampPanel02.ResumeLayout(false);
            this.Form3StampPanel02.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture02)).EndInit();
            this.Form3StampPanel01.ResumeLayout(false);
            this.Form3StampPanel01.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Form3StampPicture01)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel ArchiveLabelPanel;
        internal System.Windows.Forms.Label titleLabel;
        internal System.Windows.Forms.Panel actionPanel;
        internal System.Windows.Forms.Button closeButton;
        internal System.Windows.Forms.Button okButton;
        internal System.Windows.Forms.Panel toolbarPanel;
        private System.Windows.Forms.Button ShowStampPicture;
        internal System.Windows.Forms.Button setDefaultButton;
        internal System.Windows.Forms.Button archiveButton;
        internal System.Windows.Forms.Button cancelButton;
        internal System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Panel Form3StampPanel10;
        private System.Windows.Forms.CheckBox Form3StampCheck10;
        private System.Windows.Forms.PictureBox Form3StampPicture10;
        private System.Windows.Forms.Panel Form3StampPanel09;
        private System.Windows.Forms.CheckBox Form3StampCheck09;
        private System.Windows.Forms.PictureBox Form3StampPicture09;
        private System.Windows.Forms.Panel Form3StampPanel08;
        private System.Windows.Forms.CheckBox Form3StampCheck08;
        private System.Windows.Forms.PictureBox Form3StampPicture08;
        private System.Windows.Forms.Panel Form3StampPanel07;
        private System.Windows.Forms.CheckBox Form3StampCheck07;
        private System.Windows.Forms.PictureBox Form3StampPicture07;
        private System.Windows.Forms.Panel Form3StampPanel06;
        private System.Windows.Forms.CheckBox Form3StampCheck06;
        private System.Windows.Forms.PictureBox Form3StampPicture06;
        private System.Windows.Forms.Panel Form3StampPanel05;
        private System.Windows.Forms.CheckBox Form3StampCheck05;
        private System.Windows.Forms.PictureBox Form3StampPicture05;
        private System.Windows.Forms.Panel Form3StampPanel04;
        private System.Windows.Forms.CheckBox Form3StampCheck04;
        private System.Windows.Forms.PictureBox Form3StampPicture04;
        private System.Windows.Forms.Panel Form3StampPanel03;
        private System.Windows.Forms.CheckBox Form3StampCheck03;
        private System.Windows.Forms.PictureBox Form3StampPicture03;
        private System.Windows.Forms.Panel Form3StampPanel02;
        private System.Windows.Forms.CheckBox Form3StampCheck02;
        private System.Windows.Forms.PictureBox Form3StampPicture02;
        private System.Windows.Forms.Panel Form3StampPanel01;
        private System.Windows.Forms.CheckBox Form3StampCheck01;
        private System.Windows.Forms.PictureBox Form3StampPicture01;
        internal System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Label Form3NamePrint;
        private System.Windows.Forms.Label stampLabel03;
        private System.Windows.Forms.ToolTip ToolTip1;
    }
}
