namespace FenmeRex
{
    partial class FenmeRex
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(FenmeRex));
            this.label1 = new System.Windows.Forms.Label();
            this.combConnection = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbSavePath = new System.Windows.Forms.TextBox();
            this.combTemplate = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btGo = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.btBrowse = new System.Windows.Forms.Button();
            this.buConnect = new System.Windows.Forms.Button();
            this.lkAll = new System.Windows.Forms.LinkLabel();
            this.lkClearAll = new System.Windows.Forms.LinkLabel();
            this.chkTableList = new System.Windows.Forms.CheckedListBox();
            this.combDataBaseType = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "DataBase Select:";
            // 
            // combConnection
            // 
            this.combConnection.FormattingEnabled = true;
            this.combConnection.Location = new System.Drawing.Point(117, 38);
            this.combConnection.Name = "combConnection";
            this.combConnection.Size = new System.Drawing.Size(325, 20);
            this.combConnection.TabIndex = 2;
            this.combConnection.SelectedValueChanged += new System.EventHandler(this.combConnection_SelectedValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "Connection:";
            // 
            // tbSavePath
            // 
            this.tbSavePath.Location = new System.Drawing.Point(117, 251);
            this.tbSavePath.Name = "tbSavePath";
            this.tbSavePath.Size = new System.Drawing.Size(313, 21);
            this.tbSavePath.TabIndex = 10;
            // 
            // combTemplate
            // 
            this.combTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combTemplate.FormattingEnabled = true;
            this.combTemplate.Location = new System.Drawing.Point(117, 280);
            this.combTemplate.Name = "combTemplate";
            this.combTemplate.Size = new System.Drawing.Size(227, 20);
            this.combTemplate.TabIndex = 11;
            this.combTemplate.SelectionChangeCommitted += new System.EventHandler(this.combTemplate_SelectionChangeCommitted);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "Table List:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 255);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "Save Path:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 280);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(101, 12);
            this.label5.TabIndex = 14;
            this.label5.Text = "Template Select:";
            // 
            // btGo
            // 
            this.btGo.Location = new System.Drawing.Point(117, 306);
            this.btGo.Name = "btGo";
            this.btGo.Size = new System.Drawing.Size(75, 23);
            this.btGo.TabIndex = 15;
            this.btGo.Text = "Go";
            this.btGo.UseVisualStyleBackColor = true;
            this.btGo.Click += new System.EventHandler(this.btGo_Click);
            // 
            // btBrowse
            // 
            this.btBrowse.Location = new System.Drawing.Point(436, 250);
            this.btBrowse.Name = "btBrowse";
            this.btBrowse.Size = new System.Drawing.Size(75, 23);
            this.btBrowse.TabIndex = 17;
            this.btBrowse.Text = "Browse";
            this.btBrowse.UseVisualStyleBackColor = true;
            this.btBrowse.Click += new System.EventHandler(this.btBrowse_Click);
            // 
            // buConnect
            // 
            this.buConnect.Enabled = false;
            this.buConnect.Location = new System.Drawing.Point(449, 37);
            this.buConnect.Name = "buConnect";
            this.buConnect.Size = new System.Drawing.Size(62, 23);
            this.buConnect.TabIndex = 18;
            this.buConnect.Text = "Connect";
            this.buConnect.UseVisualStyleBackColor = true;
            this.buConnect.Click += new System.EventHandler(this.buConnect_Click);
            // 
            // lkAll
            // 
            this.lkAll.AutoSize = true;
            this.lkAll.Location = new System.Drawing.Point(117, 64);
            this.lkAll.Name = "lkAll";
            this.lkAll.Size = new System.Drawing.Size(23, 12);
            this.lkAll.TabIndex = 19;
            this.lkAll.TabStop = true;
            this.lkAll.Text = "All";
            this.lkAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkAll_LinkClicked);
            // 
            // lkClearAll
            // 
            this.lkClearAll.AutoSize = true;
            this.lkClearAll.Location = new System.Drawing.Point(141, 64);
            this.lkClearAll.Name = "lkClearAll";
            this.lkClearAll.Size = new System.Drawing.Size(35, 12);
            this.lkClearAll.TabIndex = 20;
            this.lkClearAll.TabStop = true;
            this.lkClearAll.Text = "Clear";
            this.lkClearAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkClearAll_LinkClicked);
            // 
            // chkTableList
            // 
            this.chkTableList.CheckOnClick = true;
            this.chkTableList.FormattingEnabled = true;
            this.chkTableList.Location = new System.Drawing.Point(117, 79);
            this.chkTableList.Name = "chkTableList";
            this.chkTableList.Size = new System.Drawing.Size(394, 164);
            this.chkTableList.TabIndex = 21;
            this.chkTableList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chkTableList_ItemCheck);
            // 
            // combDataBaseType
            // 
            this.combDataBaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combDataBaseType.FormattingEnabled = true;
            this.combDataBaseType.Location = new System.Drawing.Point(117, 12);
            this.combDataBaseType.Name = "combDataBaseType";
            this.combDataBaseType.Size = new System.Drawing.Size(121, 20);
            this.combDataBaseType.TabIndex = 22;
            this.combDataBaseType.SelectedValueChanged += new System.EventHandler(this.combDataBaseType_SelectedValueChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(350, 280);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(161, 42);
            this.pictureBox1.TabIndex = 23;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("Verdana", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel1.Location = new System.Drawing.Point(465, 11);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(46, 17);
            this.linkLabel1.TabIndex = 24;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Help?";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // FenmeRex
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 337);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.combDataBaseType);
            this.Controls.Add(this.chkTableList);
            this.Controls.Add(this.lkClearAll);
            this.Controls.Add(this.lkAll);
            this.Controls.Add(this.buConnect);
            this.Controls.Add(this.btBrowse);
            this.Controls.Add(this.btGo);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.combTemplate);
            this.Controls.Add(this.tbSavePath);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.combConnection);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FenmeRex";
            this.Text = "FenmeRex v1.3.0";
            this.Load += new System.EventHandler(this.FenmeRex_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox combConnection;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbSavePath;
        private System.Windows.Forms.ComboBox combTemplate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btGo;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Button btBrowse;
        private System.Windows.Forms.Button buConnect;
        private System.Windows.Forms.LinkLabel lkAll;
        private System.Windows.Forms.LinkLabel lkClearAll;
        private System.Windows.Forms.CheckedListBox chkTableList;
        private System.Windows.Forms.ComboBox combDataBaseType;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.LinkLabel linkLabel1;
    }
}
