namespace SyveRen
{
    partial class EditCodecs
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
            this.listViewCodecs = new System.Windows.Forms.ListView();
            this.columnHeaderNameCodec = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCodecs = new System.Windows.Forms.ColumnHeader();
            this.textCodecName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.listViewCodecsNo = new System.Windows.Forms.ListView();
            this.listViewCodecsYes = new System.Windows.Forms.ListView();
            this.buttonAddCodec = new System.Windows.Forms.Button();
            this.buttonSubCodec = new System.Windows.Forms.Button();
            this.checkBoxFaxG711 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonDel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCanc = new System.Windows.Forms.Button();
            this.comboBoxFrame = new System.Windows.Forms.ComboBox();
            this.labelCodec = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // listViewCodecs
            // 
            this.listViewCodecs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderNameCodec,
            this.columnHeaderCodecs});
            this.listViewCodecs.FullRowSelect = true;
            this.listViewCodecs.GridLines = true;
            this.listViewCodecs.HideSelection = false;
            this.listViewCodecs.Location = new System.Drawing.Point(22, 12);
            this.listViewCodecs.MultiSelect = false;
            this.listViewCodecs.Name = "listViewCodecs";
            this.listViewCodecs.Size = new System.Drawing.Size(523, 284);
            this.listViewCodecs.TabIndex = 0;
            this.listViewCodecs.UseCompatibleStateImageBehavior = false;
            this.listViewCodecs.View = System.Windows.Forms.View.Details;
            this.listViewCodecs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewCodecs_KeyDown);
            this.listViewCodecs.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewCodecs_ItemSelectionChanged);
            // 
            // columnHeaderNameCodec
            // 
            this.columnHeaderNameCodec.Text = "Наименование класса";
            this.columnHeaderNameCodec.Width = 200;
            // 
            // columnHeaderCodecs
            // 
            this.columnHeaderCodecs.Text = "Список кодеков";
            this.columnHeaderCodecs.Width = 317;
            // 
            // textCodecName
            // 
            this.textCodecName.Enabled = false;
            this.textCodecName.Location = new System.Drawing.Point(581, 14);
            this.textCodecName.Name = "textCodecName";
            this.textCodecName.Size = new System.Drawing.Size(287, 22);
            this.textCodecName.TabIndex = 1;
            this.textCodecName.TextChanged += new System.EventHandler(this.textCodecName_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(576, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 17);
            this.label1.TabIndex = 2;
            // 
            // listViewCodecsNo
            // 
            this.listViewCodecsNo.Enabled = false;
            this.listViewCodecsNo.Location = new System.Drawing.Point(581, 61);
            this.listViewCodecsNo.MultiSelect = false;
            this.listViewCodecsNo.Name = "listViewCodecsNo";
            this.listViewCodecsNo.Size = new System.Drawing.Size(100, 146);
            this.listViewCodecsNo.TabIndex = 3;
            this.listViewCodecsNo.UseCompatibleStateImageBehavior = false;
            this.listViewCodecsNo.View = System.Windows.Forms.View.List;
            this.listViewCodecsNo.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewCodecsNo_MouseDoubleClick);
            this.listViewCodecsNo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewCodecsNo_MouseClick);
            this.listViewCodecsNo.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewCodecsNo_ItemSelectionChanged);
            // 
            // listViewCodecsYes
            // 
            this.listViewCodecsYes.BackColor = System.Drawing.SystemColors.Window;
            this.listViewCodecsYes.Enabled = false;
            this.listViewCodecsYes.HideSelection = false;
            this.listViewCodecsYes.Location = new System.Drawing.Point(768, 61);
            this.listViewCodecsYes.MultiSelect = false;
            this.listViewCodecsYes.Name = "listViewCodecsYes";
            this.listViewCodecsYes.Size = new System.Drawing.Size(100, 146);
            this.listViewCodecsYes.TabIndex = 4;
            this.listViewCodecsYes.UseCompatibleStateImageBehavior = false;
            this.listViewCodecsYes.View = System.Windows.Forms.View.List;
            this.listViewCodecsYes.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewCodecsYes_MouseDoubleClick);
            this.listViewCodecsYes.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewCodecsYes_ItemSelectionChanged);
            // 
            // buttonAddCodec
            // 
            this.buttonAddCodec.Enabled = false;
            this.buttonAddCodec.Location = new System.Drawing.Point(705, 74);
            this.buttonAddCodec.Name = "buttonAddCodec";
            this.buttonAddCodec.Size = new System.Drawing.Size(40, 25);
            this.buttonAddCodec.TabIndex = 5;
            this.buttonAddCodec.Text = ">>";
            this.buttonAddCodec.UseVisualStyleBackColor = true;
            this.buttonAddCodec.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewCodecsNo_MouseDoubleClick);
            // 
            // buttonSubCodec
            // 
            this.buttonSubCodec.Enabled = false;
            this.buttonSubCodec.Location = new System.Drawing.Point(705, 120);
            this.buttonSubCodec.Name = "buttonSubCodec";
            this.buttonSubCodec.Size = new System.Drawing.Size(40, 25);
            this.buttonSubCodec.TabIndex = 6;
            this.buttonSubCodec.Text = "<<";
            this.buttonSubCodec.UseVisualStyleBackColor = true;
            this.buttonSubCodec.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewCodecsYes_MouseDoubleClick);
            // 
            // checkBoxFaxG711
            // 
            this.checkBoxFaxG711.AutoSize = true;
            this.checkBoxFaxG711.Enabled = false;
            this.checkBoxFaxG711.Location = new System.Drawing.Point(718, 167);
            this.checkBoxFaxG711.Name = "checkBoxFaxG711";
            this.checkBoxFaxG711.Size = new System.Drawing.Size(18, 17);
            this.checkBoxFaxG711.TabIndex = 7;
            this.checkBoxFaxG711.UseVisualStyleBackColor = true;
            this.checkBoxFaxG711.CheckedChanged += new System.EventHandler(this.checkBoxFaxG711_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(693, 190);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 17);
            this.label2.TabIndex = 8;
            this.label2.Text = "Fax G711";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(49, 324);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(160, 32);
            this.buttonAdd.TabIndex = 9;
            this.buttonAdd.Text = "Добавить";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDel
            // 
            this.buttonDel.Location = new System.Drawing.Point(258, 324);
            this.buttonDel.Name = "buttonDel";
            this.buttonDel.Size = new System.Drawing.Size(160, 32);
            this.buttonDel.TabIndex = 10;
            this.buttonDel.Text = "Удалить";
            this.buttonDel.UseVisualStyleBackColor = true;
            this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(467, 324);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(160, 32);
            this.buttonOK.TabIndex = 11;
            this.buttonOK.Text = "Сохранить";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCanc
            // 
            this.buttonCanc.Location = new System.Drawing.Point(673, 324);
            this.buttonCanc.Name = "buttonCanc";
            this.buttonCanc.Size = new System.Drawing.Size(160, 32);
            this.buttonCanc.TabIndex = 12;
            this.buttonCanc.Text = "Отмена";
            this.buttonCanc.UseVisualStyleBackColor = true;
            this.buttonCanc.Click += new System.EventHandler(this.buttonCanc_Click);
            // 
            // comboBoxFrame
            // 
            this.comboBoxFrame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFrame.Enabled = false;
            this.comboBoxFrame.FormattingEnabled = true;
            this.comboBoxFrame.Location = new System.Drawing.Point(801, 245);
            this.comboBoxFrame.Name = "comboBoxFrame";
            this.comboBoxFrame.Size = new System.Drawing.Size(55, 24);
            this.comboBoxFrame.TabIndex = 13;
            this.comboBoxFrame.Visible = false;
            this.comboBoxFrame.SelectedIndexChanged += new System.EventHandler(this.comboBoxFrame_SelectedIndexChanged);
            // 
            // labelCodec
            // 
            this.labelCodec.AutoSize = true;
            this.labelCodec.Location = new System.Drawing.Point(578, 248);
            this.labelCodec.Name = "labelCodec";
            this.labelCodec.Size = new System.Drawing.Size(16, 17);
            this.labelCodec.TabIndex = 14;
            this.labelCodec.Text = "  ";
            // 
            // EditCodecs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(889, 389);
            this.Controls.Add(this.labelCodec);
            this.Controls.Add(this.comboBoxFrame);
            this.Controls.Add(this.buttonCanc);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonDel);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.checkBoxFaxG711);
            this.Controls.Add(this.buttonSubCodec);
            this.Controls.Add(this.buttonAddCodec);
            this.Controls.Add(this.listViewCodecsYes);
            this.Controls.Add(this.listViewCodecsNo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textCodecName);
            this.Controls.Add(this.listViewCodecs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditCodecs";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Редактирование списка кодеков";
            this.Load += new System.EventHandler(this.EditCodecs_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView listViewCodecs;
        private System.Windows.Forms.ColumnHeader columnHeaderNameCodec;
        private System.Windows.Forms.ColumnHeader columnHeaderCodecs;
        private System.Windows.Forms.TextBox textCodecName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView listViewCodecsNo;
        private System.Windows.Forms.ListView listViewCodecsYes;
        private System.Windows.Forms.Button buttonAddCodec;
        private System.Windows.Forms.Button buttonSubCodec;
        private System.Windows.Forms.CheckBox checkBoxFaxG711;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonDel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCanc;
        private System.Windows.Forms.ComboBox comboBoxFrame;
        private System.Windows.Forms.Label labelCodec;
    }
}
