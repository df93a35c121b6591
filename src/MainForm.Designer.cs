using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Sockets;

namespace SyveRen
{
    public partial class MainForm
        : Form
    {

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.tabPageCDR = new System.Windows.Forms.TabPage();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonSub = new System.Windows.Forms.Button();
            this.listViewSelNo = new System.Windows.Forms.ListView();
            this.columnHeader50 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.listViewSelYes = new System.Windows.Forms.ListView();
            this.columnHeader49 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.textBoxCond = new System.Windows.Forms.TextBox();
            this.textBoxSelect = new System.Windows.Forms.TextBox();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.dataGridViewCDR = new System.Windows.Forms.DataGridView();
            this.buttonCDRexp = new System.Windows.Forms.Button();
            this.buttonCDRfind = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.SELECT = new System.Windows.Forms.Label();
            this.dateTimePickerCDREnd = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerCDRBeg = new System.Windows.Forms.DateTimePicker();
            this.label11 = new System.Windows.Forms.Label();
            this.tabPageIntRoutes = new System.Windows.Forms.TabPage();
            this.tabPageInRoutes = new System.Windows.Forms.TabPage();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.listViewInPhones = new System.Windows.Forms.ListView();
            this.columnHeaderInPhone = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderInGw = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonCalendar = new System.Windows.Forms.Button();
            this.listViewInRoute = new System.Windows.Forms.ListView();
            this.columnHeaderInAni = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderInUser = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderInForward = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonAddInRoute = new System.Windows.Forms.Button();
            this.buttonEditInRoute = new System.Windows.Forms.Button();
            this.buttonDelInRoute = new System.Windows.Forms.Button();
            this.buttonDelIntRoutes = new System.Windows.Forms.Button();
            this.buttonEditIntRoutes = new System.Windows.Forms.Button();
            this.buttonAddIntRoutes = new System.Windows.Forms.Button();
            this.listViewIntRoutes = new System.Windows.Forms.ListView();
            this.columnHeader41 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader42 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader43 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.tabPageWav = new System.Windows.Forms.TabPage();
            this.buttonDelWav = new System.Windows.Forms.Button();
            this.buttonEditWav = new System.Windows.Forms.Button();
            this.buttonAddWav = new System.Windows.Forms.Button();
            this.listViewWav = new System.Windows.Forms.ListView();
            this.columnHeader38 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader39 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader40 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.tabPageIntercept = new System.Windows.Forms.TabPage();
            this.splitContainer6 = new System.Windows.Forms.SplitContainer();
            this.listViewIntercept = new System.Windows.Forms.ListView();
            this.columnHeader29 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonEditGrInter = new System.Windows.Forms.Button();
            this.buttonDelGrInter = new System.Windows.Forms.Button();
            this.buttonAddGrInter = new System.Windows.Forms.Button();
            this.buttonAddInter = new System.Windows.Forms.Button();
            this.buttonSubInter = new System.Windows.Forms.Button();
            this.listViewUserInter = new System.Windows.Forms.ListView();
            this.columnHeader27 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.listViewDeptInter = new System.Windows.Forms.ListView();
            this.columnHeader23 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.tabPageGroupCall = new System.Windows.Forms.TabPage();
            this.splitContainer5 = new System.Windows.Forms.SplitContainer();
            this.listViewGrPhones = new System.Windows.Forms.ListView();
            this.columnHeader24 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonEditGrPhone = new System.Windows.Forms.Button();
            this.buttonDelGrPhone = new System.Windows.Forms.Button();
            this.buttonAddGrPhone = new System.Windows.Forms.Button();
            this.listViewGrPhUser = new System.Windows.Forms.ListView();
            this.columnHeader22 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader25 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader26 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonAddGrUser = new System.Windows.Forms.Button();
            this.buttonEditGrUser = new System.Windows.Forms.Button();
            this.buttonDelGrUser = new System.Windows.Forms.Button();
            this.tabPageUser = new System.Windows.Forms.TabPage();
            this.buttonRefreshUsers = new System.Windows.Forms.Button();
            this.buttonDelUser = new System.Windows.Forms.Button();
            this.buttonEditUser = new System.Windows.Forms.Button();
            this.buttonAddUser = new System.Windows.Forms.Button();
            this.listViewUsers = new System.Windows.Forms.ListView();
            this.columnHeader16 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader17 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader18 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader19 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader20 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader21 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader33 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.tabIntGateway = new System.Windows.Forms.TabPage();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.listViewIntGateway = new System.Windows.Forms.ListView();
            this.columnHeader10 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader11 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader12 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader13 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonEditIntGw = new System.Windows.Forms.Button();
            this.buttonAddIntGw = new System.Windows.Forms.Button();
            this.buttonDelIntGw = new System.Windows.Forms.Button();
            this.listViewLines = new System.Windows.Forms.ListView();
            this.columnHeader14 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader15 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonRelLine = new System.Windows.Forms.Button();
            this.buttonDelLine = new System.Windows.Forms.Button();
            this.buttonAddLine = new System.Windows.Forms.Button();
            this.buttonEditLine = new System.Windows.Forms.Button();
            this.tabRoutePlan = new System.Windows.Forms.TabPage();
            this.buttonDelRoutePlan = new System.Windows.Forms.Button();
            this.buttonEditRoutePlan = new System.Windows.Forms.Button();
            this.buttonAddRoutePlan = new System.Windows.Forms.Button();
            this.listViewRoutePlan = new System.Windows.Forms.ListView();
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader9 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader6 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader7 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader8 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.tabDepartment = new System.Windows.Forms.TabPage();
            this.buttonDelRight = new System.Windows.Forms.Button();
            this.buttonEditRight = new System.Windows.Forms.Button();
            this.listViewRight = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonAddRight = new System.Windows.Forms.Button();
            this.tabPageANI = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listViewAniTransform = new System.Windows.Forms.ListView();
            this.columnHeader34 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonDelAniTr = new System.Windows.Forms.Button();
            this.buttonAddAniTr = new System.Windows.Forms.Button();
            this.buttonEditAniTr = new System.Windows.Forms.Button();
            this.listViewAniRules = new System.Windows.Forms.ListView();
            this.columnHeader28 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader30 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader31 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonDelAniRul = new System.Windows.Forms.Button();
            this.buttonEditAniRul = new System.Windows.Forms.Button();
            this.buttonAddAniRul = new System.Windows.Forms.Button();
            this.tabExtGateway = new System.Windows.Forms.TabPage();
            this.buttonDelExtGw = new System.Windows.Forms.Button();
            this.buttonEditExtGw = new System.Windows.Forms.Button();
            this.buttonAddExtGw = new System.Windows.Forms.Button();
            this.listViewExtGateways = new System.Windows.Forms.ListView();
            this.columnHeaderGwName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderDns = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderPort = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderProto = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderCodec = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageConf = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.listViewConfPhones = new System.Windows.Forms.ListView();
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader35 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader36 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader37 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonEditConfPh = new System.Windows.Forms.Button();
            this.buttonDelConfPh = new System.Windows.Forms.Button();
            this.buttonAddConfPh = new System.Windows.Forms.Button();
            this.listViewUserConf = new System.Windows.Forms.ListView();
            this.columnHeader32 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonAddUserConf = new System.Windows.Forms.Button();
            this.buttonEditUserConf = new System.Windows.Forms.Button();
            this.buttonDelUserConf = new System.Windows.Forms.Button();
            this.tabPageCDR.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCDR)).BeginInit();
            this.tabPageIntRoutes.SuspendLayout();
            this.tabPageWav.SuspendLayout();
            this.tabPageIntercept.SuspendLayout();
            this.splitContainer6.Panel1.SuspendLayout();
            this.splitContainer6.Panel2.SuspendLayout();
            this.splitContainer6.SuspendLayout();
            this.tabPageGroupCall.SuspendLayout();
            this.tabPageInRoutes.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.splitContainer5.Panel1.SuspendLayout();
            this.splitContainer5.Panel2.SuspendLayout();
            this.splitContainer5.SuspendLayout();
            this.tabPageUser.SuspendLayout();
            this.tabIntGateway.SuspendLayout();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.tabRoutePlan.SuspendLayout();
            this.tabDepartment.SuspendLayout();
            this.tabPageANI.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabExtGateway.SuspendLayout();
            this.tabControlMain.SuspendLayout();
            this.tabPageConf.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPageCDR
            // 
            this.tabPageCDR.Controls.Add(this.buttonAdd);
            this.tabPageCDR.Controls.Add(this.buttonSub);
            this.tabPageCDR.Controls.Add(this.listViewSelNo);
            this.tabPageCDR.Controls.Add(this.listViewSelYes);
            this.tabPageCDR.Controls.Add(this.textBoxCond);
            this.tabPageCDR.Controls.Add(this.textBoxSelect);
            this.tabPageCDR.Controls.Add(this.buttonSelect);
            this.tabPageCDR.Controls.Add(this.dataGridViewCDR);
            this.tabPageCDR.Controls.Add(this.buttonCDRexp);
            this.tabPageCDR.Controls.Add(this.buttonCDRfind);
            this.tabPageCDR.Controls.Add(this.label16);
            this.tabPageCDR.Controls.Add(this.label14);
            this.tabPageCDR.Controls.Add(this.SELECT);
            this.tabPageCDR.Controls.Add(this.dateTimePickerCDREnd);
            this.tabPageCDR.Controls.Add(this.dateTimePickerCDRBeg);
            this.tabPageCDR.Controls.Add(this.label11);
            this.tabPageCDR.Location = new System.Drawing.Point(4, 40);
            this.tabPageCDR.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageCDR.Name = "tabPageCDR";
            this.tabPageCDR.Size = new System.Drawing.Size(766, 352);
            this.tabPageCDR.TabIndex = 16;
            this.tabPageCDR.Text = "CDR";
            this.tabPageCDR.UseVisualStyleBackColor = true;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonAdd.Location = new System.Drawing.Point(338, 174);
            this.buttonAdd.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(56, 41);
            this.buttonAdd.TabIndex = 17;
            this.buttonAdd.Text = "<<";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonSub
            // 
            this.buttonSub.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonSub.Location = new System.Drawing.Point(338, 110);
            this.buttonSub.Margin = new System.Windows.Forms.Padding(2);
            this.buttonSub.Name = "buttonSub";
            this.buttonSub.Size = new System.Drawing.Size(56, 41);
            this.buttonSub.TabIndex = 16;
            this.buttonSub.Text = ">>";
            this.buttonSub.UseVisualStyleBackColor = true;
            this.buttonSub.Click += new System.EventHandler(this.buttonSub_Click);
            // 
            // listViewSelNo
            // 
            this.listViewSelNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.listViewSelNo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader50});
            this.listViewSelNo.FullRowSelect = true;
            this.listViewSelNo.GridLines = true;
            this.listViewSelNo.HideSelection = false;
            this.listViewSelNo.Location = new System.Drawing.Point(436, 76);
            this.listViewSelNo.Margin = new System.Windows.Forms.Padding(2);
            this.listViewSelNo.MultiSelect = false;
            this.listViewSelNo.Name = "listViewSelNo";
            this.listViewSelNo.Size = new System.Drawing.Size(240, 273);
            this.listViewSelNo.TabIndex = 15;
            this.listViewSelNo.UseCompatibleStateImageBehavior = false;
            this.listViewSelNo.View = System.Windows.Forms.View.Details;
            this.listViewSelNo.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewSelNo_MouseDoubleClick);
            // 
            // columnHeader50
            // 
            this.columnHeader50.Text = "Возможное поле";
            this.columnHeader50.Width = 230;
            // 
            // listViewSelYes
            // 
            this.listViewSelYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.listViewSelYes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader49});
            this.listViewSelYes.FullRowSelect = true;
            this.listViewSelYes.GridLines = true;
            this.listViewSelYes.HideSelection = false;
            this.listViewSelYes.Location = new System.Drawing.Point(60, 76);
            this.listViewSelYes.Margin = new System.Windows.Forms.Padding(2);
            this.listViewSelYes.MultiSelect = false;
            this.listViewSelYes.Name = "listViewSelYes";
            this.listViewSelYes.Size = new System.Drawing.Size(240, 273);
            this.listViewSelYes.TabIndex = 14;
            this.listViewSelYes.UseCompatibleStateImageBehavior = false;
            this.listViewSelYes.View = System.Windows.Forms.View.Details;
            this.listViewSelYes.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewSelYes_MouseDoubleClick);
            // 
            // columnHeader49
            // 
            this.columnHeader49.Text = "Выбранное поле";
            this.columnHeader49.Width = 230;
            // 
            // textBoxCond
            // 
            this.textBoxCond.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCond.Location = new System.Drawing.Point(149, 53);
            this.textBoxCond.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxCond.Name = "textBoxCond";
            this.textBoxCond.Size = new System.Drawing.Size(513, 20);
            this.textBoxCond.TabIndex = 8;
            // 
            // textBoxSelect
            // 
            this.textBoxSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSelect.Location = new System.Drawing.Point(60, 7);
            this.textBoxSelect.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxSelect.Name = "textBoxSelect";
            this.textBoxSelect.Size = new System.Drawing.Size(602, 20);
            this.textBoxSelect.TabIndex = 4;
            // 
            // buttonSelect
            // 
            this.buttonSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelect.Location = new System.Drawing.Point(666, 5);
            this.buttonSelect.Margin = new System.Windows.Forms.Padding(2);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(98, 22);
            this.buttonSelect.TabIndex = 13;
            this.buttonSelect.Text = "Сформировать";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // dataGridViewCDR
            // 
            this.dataGridViewCDR.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // Read-only, so no row for new records: Mono would add one and fail to size the bound columns for it.
            this.dataGridViewCDR.AllowUserToAddRows = false;
            this.dataGridViewCDR.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dataGridViewCDR.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCDR.Location = new System.Drawing.Point(2, 76);
            this.dataGridViewCDR.Margin = new System.Windows.Forms.Padding(2);
            this.dataGridViewCDR.Name = "dataGridViewCDR";
            this.dataGridViewCDR.ReadOnly = true;
            this.dataGridViewCDR.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dataGridViewCDR.RowTemplate.Height = 24;
            this.dataGridViewCDR.RowTemplate.ReadOnly = true;
            this.dataGridViewCDR.Size = new System.Drawing.Size(762, 286);
            this.dataGridViewCDR.TabIndex = 12;
            this.dataGridViewCDR.DoubleClick += new System.EventHandler(this.dataGridViewCDR_DoubleClick);
            // 
            // buttonCDRexp
            // 
            this.buttonCDRexp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCDRexp.Location = new System.Drawing.Point(666, 51);
            this.buttonCDRexp.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCDRexp.Name = "buttonCDRexp";
            this.buttonCDRexp.Size = new System.Drawing.Size(98, 22);
            this.buttonCDRexp.TabIndex = 11;
            this.buttonCDRexp.Text = "Вывод в файл";
            this.buttonCDRexp.UseVisualStyleBackColor = true;
            this.buttonCDRexp.Click += new System.EventHandler(this.buttonCDRfind_Click);
            // 
            // buttonCDRfind
            // 
            this.buttonCDRfind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCDRfind.Location = new System.Drawing.Point(666, 28);
            this.buttonCDRfind.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCDRfind.Name = "buttonCDRfind";
            this.buttonCDRfind.Size = new System.Drawing.Size(98, 22);
            this.buttonCDRfind.TabIndex = 10;
            this.buttonCDRfind.Text = "Вывод на экран";
            this.buttonCDRfind.UseVisualStyleBackColor = true;
            this.buttonCDRfind.Click += new System.EventHandler(this.buttonCDRfind_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(10, 55);
            this.label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(139, 13);
            this.label16.TabIndex = 9;
            this.label16.Text = "Дополнительные условия";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(349, 34);
            this.label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(22, 13);
            this.label14.TabIndex = 6;
            this.label14.Text = "по ";
            // 
            // SELECT
            // 
            this.SELECT.AutoSize = true;
            this.SELECT.Location = new System.Drawing.Point(10, 10);
            this.SELECT.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.SELECT.Name = "SELECT";
            this.SELECT.Size = new System.Drawing.Size(48, 13);
            this.SELECT.TabIndex = 3;
            this.SELECT.Text = "SELECT";
            this.SELECT.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SELECT_MouseDoubleClick);
            // 
            // dateTimePickerCDREnd
            // 
            this.dateTimePickerCDREnd.Location = new System.Drawing.Point(409, 30);
            this.dateTimePickerCDREnd.Margin = new System.Windows.Forms.Padding(2);
            this.dateTimePickerCDREnd.Name = "dateTimePickerCDREnd";
            this.dateTimePickerCDREnd.Size = new System.Drawing.Size(190, 20);
            this.dateTimePickerCDREnd.TabIndex = 2;
            // 
            // dateTimePickerCDRBeg
            // 
            this.dateTimePickerCDRBeg.Location = new System.Drawing.Point(133, 30);
            this.dateTimePickerCDRBeg.Margin = new System.Windows.Forms.Padding(2);
            this.dateTimePickerCDRBeg.Name = "dateTimePickerCDRBeg";
            this.dateTimePickerCDRBeg.Size = new System.Drawing.Size(190, 20);
            this.dateTimePickerCDRBeg.TabIndex = 1;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(10, 32);
            this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(123, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Временной интервал c";
            // 
            // tabPageIntRoutes
            // 
            this.tabPageIntRoutes.Controls.Add(this.buttonDelIntRoutes);
            this.tabPageIntRoutes.Controls.Add(this.buttonEditIntRoutes);
            this.tabPageIntRoutes.Controls.Add(this.buttonAddIntRoutes);
            this.tabPageIntRoutes.Controls.Add(this.listViewIntRoutes);
            this.tabPageIntRoutes.Location = new System.Drawing.Point(4, 40);
            this.tabPageIntRoutes.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageIntRoutes.Name = "tabPageIntRoutes";
            this.tabPageIntRoutes.Size = new System.Drawing.Size(766, 352);
            this.tabPageIntRoutes.TabIndex = 13;
            this.tabPageIntRoutes.Text = "Внутренние маршруты";
            this.tabPageIntRoutes.UseVisualStyleBackColor = true;
            // 
            // buttonDelIntRoutes
            // 
            this.buttonDelIntRoutes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonDelIntRoutes.Location = new System.Drawing.Point(520, 325);
            this.buttonDelIntRoutes.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelIntRoutes.Name = "buttonDelIntRoutes";
            this.buttonDelIntRoutes.Size = new System.Drawing.Size(105, 23);
            this.buttonDelIntRoutes.TabIndex = 18;
            this.buttonDelIntRoutes.Text = "Удалить";
            this.buttonDelIntRoutes.UseVisualStyleBackColor = true;
            this.buttonDelIntRoutes.Click += new System.EventHandler(this.buttonDelIntRoutes_Click);
            // 
            // buttonEditIntRoutes
            // 
            this.buttonEditIntRoutes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonEditIntRoutes.Location = new System.Drawing.Point(347, 325);
            this.buttonEditIntRoutes.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEditIntRoutes.Name = "buttonEditIntRoutes";
            this.buttonEditIntRoutes.Size = new System.Drawing.Size(105, 23);
            this.buttonEditIntRoutes.TabIndex = 17;
            this.buttonEditIntRoutes.Text = "Изменить";
            this.buttonEditIntRoutes.UseVisualStyleBackColor = true;
            this.buttonEditIntRoutes.Click += new System.EventHandler(this.buttonEditIntRoutes_Click);
            // 
            // buttonAddIntRoutes
            // 
            this.buttonAddIntRoutes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonAddIntRoutes.Location = new System.Drawing.Point(175, 325);
            this.buttonAddIntRoutes.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddIntRoutes.Name = "buttonAddIntRoutes";
            this.buttonAddIntRoutes.Size = new System.Drawing.Size(105, 23);
            this.buttonAddIntRoutes.TabIndex = 16;
            this.buttonAddIntRoutes.Text = "Добавить";
            this.buttonAddIntRoutes.UseVisualStyleBackColor = true;
            this.buttonAddIntRoutes.Click += new System.EventHandler(this.buttonAddIntRoutes_Click);
            // 
            // listViewIntRoutes
            // 
            this.listViewIntRoutes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewIntRoutes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader41,
            this.columnHeader42,
            this.columnHeader43});
            this.listViewIntRoutes.FullRowSelect = true;
            this.listViewIntRoutes.GridLines = true;
            this.listViewIntRoutes.HideSelection = false;
            this.listViewIntRoutes.Location = new System.Drawing.Point(4, 2);
            this.listViewIntRoutes.Margin = new System.Windows.Forms.Padding(2);
            this.listViewIntRoutes.MultiSelect = false;
            this.listViewIntRoutes.Name = "listViewIntRoutes";
            this.listViewIntRoutes.Size = new System.Drawing.Size(760, 320);
            this.listViewIntRoutes.TabIndex = 14;
            this.listViewIntRoutes.UseCompatibleStateImageBehavior = false;
            this.listViewIntRoutes.View = System.Windows.Forms.View.Details;
            this.listViewIntRoutes.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewIntRoutes_ColumnClick);
            this.listViewIntRoutes.SelectedIndexChanged += new System.EventHandler(this.listViewIntRoutes_SelectedIndexChanged);
            this.listViewIntRoutes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewIntRoutes_KeyDown);
            this.listViewIntRoutes.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewIntRoutes_MouseDoubleClick);
            // 
            // columnHeader41
            // 
            this.columnHeader41.Text = "Префикс";
            this.columnHeader41.Width = 139;
            // 
            // columnHeader42
            // 
            this.columnHeader42.Text = "Шлюз";
            this.columnHeader42.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader42.Width = 192;
            // 
            // columnHeader43
            // 
            this.columnHeader43.Text = "Замена префикса";
            this.columnHeader43.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader43.Width = 179;
            // 
            // tabPageWav
            // 
            this.tabPageWav.Controls.Add(this.buttonDelWav);
            this.tabPageWav.Controls.Add(this.buttonEditWav);
            this.tabPageWav.Controls.Add(this.buttonAddWav);
            this.tabPageWav.Controls.Add(this.listViewWav);
            this.tabPageWav.Location = new System.Drawing.Point(4, 40);
            this.tabPageWav.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageWav.Name = "tabPageWav";
            this.tabPageWav.Size = new System.Drawing.Size(766, 352);
            this.tabPageWav.TabIndex = 12;
            this.tabPageWav.Text = "Голосовые приветствия";
            this.tabPageWav.UseVisualStyleBackColor = true;
            // 
            // buttonDelWav
            // 
            this.buttonDelWav.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonDelWav.Location = new System.Drawing.Point(520, 325);
            this.buttonDelWav.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelWav.Name = "buttonDelWav";
            this.buttonDelWav.Size = new System.Drawing.Size(105, 23);
            this.buttonDelWav.TabIndex = 17;
            this.buttonDelWav.Text = "Удалить";
            this.buttonDelWav.UseVisualStyleBackColor = true;
            this.buttonDelWav.Click += new System.EventHandler(this.buttonDelWav_Click);
            // 
            // buttonEditWav
            // 
            this.buttonEditWav.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonEditWav.Location = new System.Drawing.Point(347, 325);
            this.buttonEditWav.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEditWav.Name = "buttonEditWav";
            this.buttonEditWav.Size = new System.Drawing.Size(105, 23);
            this.buttonEditWav.TabIndex = 16;
            this.buttonEditWav.Text = "Изменить";
            this.buttonEditWav.UseVisualStyleBackColor = true;
            this.buttonEditWav.Click += new System.EventHandler(this.buttonEditWav_Click);
            // 
            // buttonAddWav
            // 
            this.buttonAddWav.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonAddWav.Location = new System.Drawing.Point(175, 325);
            this.buttonAddWav.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddWav.Name = "buttonAddWav";
            this.buttonAddWav.Size = new System.Drawing.Size(105, 23);
            this.buttonAddWav.TabIndex = 15;
            this.buttonAddWav.Text = "Добавить";
            this.buttonAddWav.UseVisualStyleBackColor = true;
            this.buttonAddWav.Click += new System.EventHandler(this.buttonAddWav_Click);
            // 
            // listViewWav
            // 
            this.listViewWav.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewWav.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader38,
            this.columnHeader39,
            this.columnHeader40});
            this.listViewWav.FullRowSelect = true;
            this.listViewWav.GridLines = true;
            this.listViewWav.HideSelection = false;
            this.listViewWav.Location = new System.Drawing.Point(4, 2);
            this.listViewWav.Margin = new System.Windows.Forms.Padding(2);
            this.listViewWav.MultiSelect = false;
            this.listViewWav.Name = "listViewWav";
            this.listViewWav.Size = new System.Drawing.Size(760, 320);
            this.listViewWav.TabIndex = 14;
            this.listViewWav.UseCompatibleStateImageBehavior = false;
            this.listViewWav.View = System.Windows.Forms.View.Details;
            this.listViewWav.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewWav_ColumnClick);
            this.listViewWav.SelectedIndexChanged += new System.EventHandler(this.listViewWav_SelectedIndexChanged);
            this.listViewWav.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewWav_KeyDown);
            this.listViewWav.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewWav_MouseDoubleClick);
            // 
            // columnHeader38
            // 
            this.columnHeader38.Text = "Внутренний номер";
            this.columnHeader38.Width = 187;
            // 
            // columnHeader39
            // 
            this.columnHeader39.Text = "Имя голосового файла";
            this.columnHeader39.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader39.Width = 228;
            // 
            // columnHeader40
            // 
            this.columnHeader40.Text = "Вызываемый номер";
            this.columnHeader40.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader40.Width = 166;
            // 
            // tabPageIntercept
            // 
            this.tabPageIntercept.Controls.Add(this.splitContainer6);
            this.tabPageIntercept.Location = new System.Drawing.Point(4, 40);
            this.tabPageIntercept.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageIntercept.Name = "tabPageIntercept";
            this.tabPageIntercept.Size = new System.Drawing.Size(766, 352);
            this.tabPageIntercept.TabIndex = 9;
            this.tabPageIntercept.Text = "Перехват вызова";
            this.tabPageIntercept.UseVisualStyleBackColor = true;
            // 
            // splitContainer6
            // 
            this.splitContainer6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer6.Location = new System.Drawing.Point(0, 0);
            this.splitContainer6.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer6.Name = "splitContainer6";
            // 
            // splitContainer6.Panel1
            // 
            this.splitContainer6.Panel1.Controls.Add(this.listViewIntercept);
            this.splitContainer6.Panel1.Controls.Add(this.buttonEditGrInter);
            this.splitContainer6.Panel1.Controls.Add(this.buttonDelGrInter);
            this.splitContainer6.Panel1.Controls.Add(this.buttonAddGrInter);
            // 
            // splitContainer6.Panel2
            // 
            this.splitContainer6.Panel2.Controls.Add(this.buttonAddInter);
            this.splitContainer6.Panel2.Controls.Add(this.buttonSubInter);
            this.splitContainer6.Panel2.Controls.Add(this.listViewUserInter);
            this.splitContainer6.Panel2.Controls.Add(this.listViewDeptInter);
            this.splitContainer6.Size = new System.Drawing.Size(764, 350);
            this.splitContainer6.SplitterDistance = 218;
            this.splitContainer6.SplitterWidth = 3;
            this.splitContainer6.TabIndex = 37;
            // 
            // listViewIntercept
            // 
            this.listViewIntercept.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewIntercept.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader29});
            this.listViewIntercept.FullRowSelect = true;
            this.listViewIntercept.GridLines = true;
            this.listViewIntercept.HideSelection = false;
            this.listViewIntercept.Location = new System.Drawing.Point(2, 2);
            this.listViewIntercept.Margin = new System.Windows.Forms.Padding(2);
            this.listViewIntercept.MultiSelect = false;
            this.listViewIntercept.Name = "listViewIntercept";
            this.listViewIntercept.Size = new System.Drawing.Size(214, 267);
            this.listViewIntercept.TabIndex = 24;
            this.listViewIntercept.UseCompatibleStateImageBehavior = false;
            this.listViewIntercept.View = System.Windows.Forms.View.Details;
            this.listViewIntercept.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewIntercept_ColumnClick);
            this.listViewIntercept.SelectedIndexChanged += new System.EventHandler(this.listViewIntercept_SelectedIndexChanged);
            this.listViewIntercept.SizeChanged += new System.EventHandler(this.listViewIntercept_SizeChanged);
            this.listViewIntercept.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewIntercept_KeyDown);
            this.listViewIntercept.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewIntercept_MouseDoubleClick);
            // 
            // columnHeader29
            // 
            this.columnHeader29.Text = "Группа перехвата";
            this.columnHeader29.Width = 205;
            // 
            // buttonEditGrInter
            // 
            this.buttonEditGrInter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonEditGrInter.Location = new System.Drawing.Point(57, 299);
            this.buttonEditGrInter.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEditGrInter.Name = "buttonEditGrInter";
            this.buttonEditGrInter.Size = new System.Drawing.Size(105, 23);
            this.buttonEditGrInter.TabIndex = 31;
            this.buttonEditGrInter.Text = "Изменить";
            this.buttonEditGrInter.UseVisualStyleBackColor = true;
            this.buttonEditGrInter.Click += new System.EventHandler(this.buttonEditGrInter_Click);
            // 
            // buttonDelGrInter
            // 
            this.buttonDelGrInter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonDelGrInter.Location = new System.Drawing.Point(57, 325);
            this.buttonDelGrInter.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelGrInter.Name = "buttonDelGrInter";
            this.buttonDelGrInter.Size = new System.Drawing.Size(105, 23);
            this.buttonDelGrInter.TabIndex = 32;
            this.buttonDelGrInter.Text = "Удалить";
            this.buttonDelGrInter.UseVisualStyleBackColor = true;
            this.buttonDelGrInter.Click += new System.EventHandler(this.buttonDelGrInter_Click);
            // 
            // buttonAddGrInter
            // 
            this.buttonAddGrInter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonAddGrInter.Location = new System.Drawing.Point(57, 273);
            this.buttonAddGrInter.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddGrInter.Name = "buttonAddGrInter";
            this.buttonAddGrInter.Size = new System.Drawing.Size(105, 23);
            this.buttonAddGrInter.TabIndex = 30;
            this.buttonAddGrInter.Text = "Добавить";
            this.buttonAddGrInter.UseVisualStyleBackColor = true;
            this.buttonAddGrInter.Click += new System.EventHandler(this.buttonAddGrInter_Click);
            // 
            // buttonAddInter
            // 
            this.buttonAddInter.Location = new System.Drawing.Point(254, 87);
            this.buttonAddInter.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddInter.Name = "buttonAddInter";
            this.buttonAddInter.Size = new System.Drawing.Size(34, 94);
            this.buttonAddInter.TabIndex = 34;
            this.buttonAddInter.Text = ">>";
            this.buttonAddInter.UseVisualStyleBackColor = true;
            this.buttonAddInter.Click += new System.EventHandler(this.buttonAddInter_Click);
            // 
            // buttonSubInter
            // 
            this.buttonSubInter.Location = new System.Drawing.Point(254, 224);
            this.buttonSubInter.Margin = new System.Windows.Forms.Padding(2);
            this.buttonSubInter.Name = "buttonSubInter";
            this.buttonSubInter.Size = new System.Drawing.Size(34, 94);
            this.buttonSubInter.TabIndex = 35;
            this.buttonSubInter.Text = "<<";
            this.buttonSubInter.UseVisualStyleBackColor = true;
            this.buttonSubInter.Click += new System.EventHandler(this.buttonSubInter_Click);
            // 
            // listViewUserInter
            // 
            this.listViewUserInter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listViewUserInter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader27});
            this.listViewUserInter.FullRowSelect = true;
            this.listViewUserInter.GridLines = true;
            this.listViewUserInter.HideSelection = false;
            this.listViewUserInter.Location = new System.Drawing.Point(292, 2);
            this.listViewUserInter.Margin = new System.Windows.Forms.Padding(2);
            this.listViewUserInter.MultiSelect = false;
            this.listViewUserInter.Name = "listViewUserInter";
            this.listViewUserInter.Size = new System.Drawing.Size(248, 338);
            this.listViewUserInter.TabIndex = 33;
            this.listViewUserInter.UseCompatibleStateImageBehavior = false;
            this.listViewUserInter.View = System.Windows.Forms.View.Details;
            this.listViewUserInter.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewUserInter_MouseDoubleClick);
            // 
            // columnHeader27
            // 
            this.columnHeader27.Text = "Абоненты группы";
            this.columnHeader27.Width = 240;
            // 
            // listViewDeptInter
            // 
            this.listViewDeptInter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listViewDeptInter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader23});
            this.listViewDeptInter.FullRowSelect = true;
            this.listViewDeptInter.GridLines = true;
            this.listViewDeptInter.HideSelection = false;
            this.listViewDeptInter.Location = new System.Drawing.Point(2, 2);
            this.listViewDeptInter.Margin = new System.Windows.Forms.Padding(2);
            this.listViewDeptInter.MultiSelect = false;
            this.listViewDeptInter.Name = "listViewDeptInter";
            this.listViewDeptInter.Size = new System.Drawing.Size(248, 338);
            this.listViewDeptInter.TabIndex = 29;
            this.listViewDeptInter.UseCompatibleStateImageBehavior = false;
            this.listViewDeptInter.View = System.Windows.Forms.View.Details;
            this.listViewDeptInter.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewDeptInter_MouseDoubleClick);
            // 
            // columnHeader23
            // 
            this.columnHeader23.Text = "Абоненты подразделения";
            this.columnHeader23.Width = 241;
            // 
            // tabPageInRoutes
            // 
            this.tabPageInRoutes.Controls.Add(this.splitContainer3);
            this.tabPageInRoutes.Location = new System.Drawing.Point(4, 40);
            this.tabPageInRoutes.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageInRoutes.Name = "tabPageInRoutes";
            this.tabPageInRoutes.Size = new System.Drawing.Size(766, 352);
            this.tabPageInRoutes.TabIndex = 13;
            this.tabPageInRoutes.Text = "Входящие маршруты";
            this.tabPageInRoutes.UseVisualStyleBackColor = true;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer3.Location = new System.Drawing.Point(0, 2);
            this.splitContainer3.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.listViewInPhones);
            this.splitContainer3.Panel1.Controls.Add(this.buttonCalendar);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.listViewInRoute);
            this.splitContainer3.Panel2.Controls.Add(this.buttonAddInRoute);
            this.splitContainer3.Panel2.Controls.Add(this.buttonEditInRoute);
            this.splitContainer3.Panel2.Controls.Add(this.buttonDelInRoute);
            this.splitContainer3.Size = new System.Drawing.Size(764, 350);
            this.splitContainer3.SplitterDistance = 260;
            this.splitContainer3.SplitterWidth = 3;
            this.splitContainer3.TabIndex = 0;
            // 
            // listViewInPhones
            // 
            this.listViewInPhones.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewInPhones.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderInPhone,
            this.columnHeaderInGw});
            this.listViewInPhones.FullRowSelect = true;
            this.listViewInPhones.GridLines = true;
            this.listViewInPhones.HideSelection = false;
            this.listViewInPhones.Location = new System.Drawing.Point(2, 2);
            this.listViewInPhones.Margin = new System.Windows.Forms.Padding(2);
            this.listViewInPhones.MultiSelect = false;
            this.listViewInPhones.Name = "listViewInPhones";
            this.listViewInPhones.Size = new System.Drawing.Size(256, 320);
            this.listViewInPhones.TabIndex = 0;
            this.listViewInPhones.UseCompatibleStateImageBehavior = false;
            this.listViewInPhones.View = System.Windows.Forms.View.Details;
            this.listViewInPhones.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewInPhones_ColumnClick);
            this.listViewInPhones.SelectedIndexChanged += new System.EventHandler(this.listViewInPhones_SelectedIndexChanged);
            // 
            // columnHeaderInPhone
            // 
            this.columnHeaderInPhone.Text = "Входящий номер";
            this.columnHeaderInPhone.Width = 120;
            // 
            // columnHeaderInGw
            // 
            this.columnHeaderInGw.Text = "Шлюз";
            this.columnHeaderInGw.Width = 120;
            // 
            // buttonCalendar
            // 
            this.buttonCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonCalendar.Location = new System.Drawing.Point(77, 325);
            this.buttonCalendar.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCalendar.Name = "buttonCalendar";
            this.buttonCalendar.Size = new System.Drawing.Size(105, 23);
            this.buttonCalendar.TabIndex = 1;
            this.buttonCalendar.Text = "Календарь";
            this.buttonCalendar.UseVisualStyleBackColor = true;
            this.buttonCalendar.Click += new System.EventHandler(this.buttonCalendar_Click);
            // 
            // listViewInRoute
            // 
            this.listViewInRoute.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewInRoute.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderInAni,
            this.columnHeaderInUser,
            this.columnHeaderInForward});
            this.listViewInRoute.FullRowSelect = true;
            this.listViewInRoute.GridLines = true;
            this.listViewInRoute.HideSelection = false;
            this.listViewInRoute.Location = new System.Drawing.Point(2, 2);
            this.listViewInRoute.Margin = new System.Windows.Forms.Padding(2);
            this.listViewInRoute.MultiSelect = false;
            this.listViewInRoute.Name = "listViewInRoute";
            this.listViewInRoute.Size = new System.Drawing.Size(497, 320);
            this.listViewInRoute.TabIndex = 2;
            this.listViewInRoute.UseCompatibleStateImageBehavior = false;
            this.listViewInRoute.View = System.Windows.Forms.View.Details;
            this.listViewInRoute.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewInRoute_ColumnClick);
            this.listViewInRoute.SelectedIndexChanged += new System.EventHandler(this.listViewInRoute_SelectedIndexChanged);
            this.listViewInRoute.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewInRoute_KeyDown);
            this.listViewInRoute.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewInRoute_MouseDoubleClick);
            // 
            // columnHeaderInAni
            // 
            this.columnHeaderInAni.Text = "АОН";
            this.columnHeaderInAni.Width = 120;
            // 
            // columnHeaderInUser
            // 
            this.columnHeaderInUser.Text = "Абонент";
            this.columnHeaderInUser.Width = 200;
            // 
            // columnHeaderInForward
            // 
            this.columnHeaderInForward.Text = "Вызываемый номер";
            this.columnHeaderInForward.Width = 150;
            // 
            // buttonAddInRoute
            // 
            this.buttonAddInRoute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonAddInRoute.Location = new System.Drawing.Point(70, 325);
            this.buttonAddInRoute.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddInRoute.Name = "buttonAddInRoute";
            this.buttonAddInRoute.Size = new System.Drawing.Size(105, 23);
            this.buttonAddInRoute.TabIndex = 3;
            this.buttonAddInRoute.Text = "Добавить";
            this.buttonAddInRoute.UseVisualStyleBackColor = true;
            this.buttonAddInRoute.Click += new System.EventHandler(this.buttonAddInRoute_Click);
            // 
            // buttonEditInRoute
            // 
            this.buttonEditInRoute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonEditInRoute.Location = new System.Drawing.Point(196, 325);
            this.buttonEditInRoute.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEditInRoute.Name = "buttonEditInRoute";
            this.buttonEditInRoute.Size = new System.Drawing.Size(105, 23);
            this.buttonEditInRoute.TabIndex = 4;
            this.buttonEditInRoute.Text = "Изменить";
            this.buttonEditInRoute.UseVisualStyleBackColor = true;
            this.buttonEditInRoute.Click += new System.EventHandler(this.buttonEditInRoute_Click);
            // 
            // buttonDelInRoute
            // 
            this.buttonDelInRoute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonDelInRoute.Location = new System.Drawing.Point(322, 325);
            this.buttonDelInRoute.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelInRoute.Name = "buttonDelInRoute";
            this.buttonDelInRoute.Size = new System.Drawing.Size(105, 23);
            this.buttonDelInRoute.TabIndex = 5;
            this.buttonDelInRoute.Text = "Удалить";
            this.buttonDelInRoute.UseVisualStyleBackColor = true;
            this.buttonDelInRoute.Click += new System.EventHandler(this.buttonDelInRoute_Click);
            // 
            // tabPageGroupCall
            // 
            this.tabPageGroupCall.Controls.Add(this.splitContainer5);
            this.tabPageGroupCall.Location = new System.Drawing.Point(4, 40);
            this.tabPageGroupCall.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageGroupCall.Name = "tabPageGroupCall";
            this.tabPageGroupCall.Size = new System.Drawing.Size(766, 352);
            this.tabPageGroupCall.TabIndex = 8;
            this.tabPageGroupCall.Text = "Групповой вызов";
            this.tabPageGroupCall.UseVisualStyleBackColor = true;
            // 
            // splitContainer5
            // 
            this.splitContainer5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer5.Location = new System.Drawing.Point(0, 2);
            this.splitContainer5.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer5.Name = "splitContainer5";
            // 
            // splitContainer5.Panel1
            // 
            this.splitContainer5.Panel1.Controls.Add(this.listViewGrPhones);
            this.splitContainer5.Panel1.Controls.Add(this.buttonEditGrPhone);
            this.splitContainer5.Panel1.Controls.Add(this.buttonDelGrPhone);
            this.splitContainer5.Panel1.Controls.Add(this.buttonAddGrPhone);
            // 
            // splitContainer5.Panel2
            // 
            this.splitContainer5.Panel2.Controls.Add(this.listViewGrPhUser);
            this.splitContainer5.Panel2.Controls.Add(this.buttonAddGrUser);
            this.splitContainer5.Panel2.Controls.Add(this.buttonEditGrUser);
            this.splitContainer5.Panel2.Controls.Add(this.buttonDelGrUser);
            this.splitContainer5.Size = new System.Drawing.Size(764, 350);
            this.splitContainer5.SplitterDistance = 218;
            this.splitContainer5.SplitterWidth = 3;
            this.splitContainer5.TabIndex = 25;
            // 
            // listViewGrPhones
            // 
            this.listViewGrPhones.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewGrPhones.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader24});
            this.listViewGrPhones.FullRowSelect = true;
            this.listViewGrPhones.GridLines = true;
            this.listViewGrPhones.HideSelection = false;
            this.listViewGrPhones.Location = new System.Drawing.Point(2, 2);
            this.listViewGrPhones.Margin = new System.Windows.Forms.Padding(2);
            this.listViewGrPhones.MultiSelect = false;
            this.listViewGrPhones.Name = "listViewGrPhones";
            this.listViewGrPhones.Size = new System.Drawing.Size(214, 265);
            this.listViewGrPhones.TabIndex = 15;
            this.listViewGrPhones.UseCompatibleStateImageBehavior = false;
            this.listViewGrPhones.View = System.Windows.Forms.View.Details;
            this.listViewGrPhones.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewGrPhones_ColumnClick);
            this.listViewGrPhones.SelectedIndexChanged += new System.EventHandler(this.listViewGrPhones_SelectedIndexChanged);
            this.listViewGrPhones.SizeChanged += new System.EventHandler(this.listViewGrPhones_SizeChanged);
            this.listViewGrPhones.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewGrPhones_KeyDown);
            this.listViewGrPhones.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewGrPhones_MouseDoubleClick);
            // 
            // columnHeader24
            // 
            this.columnHeader24.Text = "Номер группового вызова";
            this.columnHeader24.Width = 206;
            // 
            // buttonEditGrPhone
            // 
            this.buttonEditGrPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonEditGrPhone.Location = new System.Drawing.Point(57, 299);
            this.buttonEditGrPhone.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEditGrPhone.Name = "buttonEditGrPhone";
            this.buttonEditGrPhone.Size = new System.Drawing.Size(105, 23);
            this.buttonEditGrPhone.TabIndex = 22;
            this.buttonEditGrPhone.Text = "Изменить";
            this.buttonEditGrPhone.UseVisualStyleBackColor = true;
            this.buttonEditGrPhone.Click += new System.EventHandler(this.buttonEditGrPhone_Click);
            // 
            // buttonDelGrPhone
            // 
            this.buttonDelGrPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonDelGrPhone.Location = new System.Drawing.Point(57, 325);
            this.buttonDelGrPhone.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelGrPhone.Name = "buttonDelGrPhone";
            this.buttonDelGrPhone.Size = new System.Drawing.Size(105, 23);
            this.buttonDelGrPhone.TabIndex = 23;
            this.buttonDelGrPhone.Text = "Удалить";
            this.buttonDelGrPhone.UseVisualStyleBackColor = true;
            this.buttonDelGrPhone.Click += new System.EventHandler(this.buttonDelGrPhone_Click);
            // 
            // buttonAddGrPhone
            // 
            this.buttonAddGrPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonAddGrPhone.Location = new System.Drawing.Point(57, 273);
            this.buttonAddGrPhone.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddGrPhone.Name = "buttonAddGrPhone";
            this.buttonAddGrPhone.Size = new System.Drawing.Size(105, 23);
            this.buttonAddGrPhone.TabIndex = 21;
            this.buttonAddGrPhone.Text = "Добавить";
            this.buttonAddGrPhone.UseVisualStyleBackColor = true;
            this.buttonAddGrPhone.Click += new System.EventHandler(this.buttonAddGrPhone_Click);
            // 
            // listViewGrPhUser
            // 
            this.listViewGrPhUser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewGrPhUser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader22,
            this.columnHeader25,
            this.columnHeader26});
            this.listViewGrPhUser.FullRowSelect = true;
            this.listViewGrPhUser.GridLines = true;
            this.listViewGrPhUser.HideSelection = false;
            this.listViewGrPhUser.Location = new System.Drawing.Point(2, 2);
            this.listViewGrPhUser.Margin = new System.Windows.Forms.Padding(2);
            this.listViewGrPhUser.MultiSelect = false;
            this.listViewGrPhUser.Name = "listViewGrPhUser";
            this.listViewGrPhUser.Size = new System.Drawing.Size(541, 320);
            this.listViewGrPhUser.TabIndex = 20;
            this.listViewGrPhUser.UseCompatibleStateImageBehavior = false;
            this.listViewGrPhUser.View = System.Windows.Forms.View.Details;
            this.listViewGrPhUser.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewGrPhUser_ColumnClick);
            this.listViewGrPhUser.SelectedIndexChanged += new System.EventHandler(this.listViewGrPhUser_SelectedIndexChanged);
            this.listViewGrPhUser.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewGrPhUser_KeyDown);
            this.listViewGrPhUser.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewGrPhUser_MouseDoubleClick);
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "Абонент";
            this.columnHeader22.Width = 239;
            // 
            // columnHeader25
            // 
            this.columnHeader25.Text = "Начало вызова";
            this.columnHeader25.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader25.Width = 130;
            // 
            // columnHeader26
            // 
            this.columnHeader26.Text = "Окончание вызова";
            this.columnHeader26.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader26.Width = 144;
            // 
            // buttonAddGrUser
            // 
            this.buttonAddGrUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonAddGrUser.Location = new System.Drawing.Point(92, 325);
            this.buttonAddGrUser.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddGrUser.Name = "buttonAddGrUser";
            this.buttonAddGrUser.Size = new System.Drawing.Size(105, 23);
            this.buttonAddGrUser.TabIndex = 16;
            this.buttonAddGrUser.Text = "Добавить";
            this.buttonAddGrUser.UseVisualStyleBackColor = true;
            this.buttonAddGrUser.Click += new System.EventHandler(this.buttonAddGrUser_Click);
            // 
            // buttonEditGrUser
            // 
            this.buttonEditGrUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonEditGrUser.Location = new System.Drawing.Point(220, 325);
            this.buttonEditGrUser.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEditGrUser.Name = "buttonEditGrUser";
            this.buttonEditGrUser.Size = new System.Drawing.Size(105, 23);
            this.buttonEditGrUser.TabIndex = 17;
            this.buttonEditGrUser.Text = "Изменить";
            this.buttonEditGrUser.UseVisualStyleBackColor = true;
            this.buttonEditGrUser.Click += new System.EventHandler(this.buttonEditGrUser_Click);
            // 
            // buttonDelGrUser
            // 
            this.buttonDelGrUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonDelGrUser.Location = new System.Drawing.Point(347, 325);
            this.buttonDelGrUser.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelGrUser.Name = "buttonDelGrUser";
            this.buttonDelGrUser.Size = new System.Drawing.Size(105, 23);
            this.buttonDelGrUser.TabIndex = 18;
            this.buttonDelGrUser.Text = "Удалить";
            this.buttonDelGrUser.UseVisualStyleBackColor = true;
            this.buttonDelGrUser.Click += new System.EventHandler(this.buttonDelGrUser_Click);
            // 
            // tabPageUser
            // 
            this.tabPageUser.Controls.Add(this.buttonRefreshUsers);
            this.tabPageUser.Controls.Add(this.buttonDelUser);
            this.tabPageUser.Controls.Add(this.buttonEditUser);
            this.tabPageUser.Controls.Add(this.buttonAddUser);
            this.tabPageUser.Controls.Add(this.listViewUsers);
            this.tabPageUser.Location = new System.Drawing.Point(4, 40);
            this.tabPageUser.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageUser.Name = "tabPageUser";
            this.tabPageUser.Size = new System.Drawing.Size(766, 352);
            this.tabPageUser.TabIndex = 7;
            this.tabPageUser.Text = "Внутренние абоненты";
            this.tabPageUser.UseVisualStyleBackColor = true;
            // 
            // buttonRefreshUsers
            // 
            this.buttonRefreshUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonRefreshUsers.Location = new System.Drawing.Point(647, 325);
            this.buttonRefreshUsers.Margin = new System.Windows.Forms.Padding(2);
            this.buttonRefreshUsers.Name = "buttonRefreshUsers";
            this.buttonRefreshUsers.Size = new System.Drawing.Size(78, 23);
            this.buttonRefreshUsers.TabIndex = 13;
            this.buttonRefreshUsers.Text = "Обновить";
            this.buttonRefreshUsers.UseVisualStyleBackColor = true;
            this.buttonRefreshUsers.Click += new System.EventHandler(this.buttonRefreshUsers_Click);
            // 
            // buttonDelUser
            // 
            this.buttonDelUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonDelUser.Location = new System.Drawing.Point(495, 325);
            this.buttonDelUser.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelUser.Name = "buttonDelUser";
            this.buttonDelUser.Size = new System.Drawing.Size(105, 23);
            this.buttonDelUser.TabIndex = 12;
            this.buttonDelUser.Text = "Удалить";
            this.buttonDelUser.UseVisualStyleBackColor = true;
            this.buttonDelUser.Click += new System.EventHandler(this.buttonDelUser_Click);
            // 
            // buttonEditUser
            // 
            this.buttonEditUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonEditUser.Location = new System.Drawing.Point(322, 325);
            this.buttonEditUser.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEditUser.Name = "buttonEditUser";
            this.buttonEditUser.Size = new System.Drawing.Size(105, 23);
            this.buttonEditUser.TabIndex = 11;
            this.buttonEditUser.Text = "Изменить";
            this.buttonEditUser.UseVisualStyleBackColor = true;
            this.buttonEditUser.Click += new System.EventHandler(this.buttonEditUser_Click);
            // 
            // buttonAddUser
            // 
            this.buttonAddUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonAddUser.Location = new System.Drawing.Point(150, 325);
            this.buttonAddUser.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddUser.Name = "buttonAddUser";
            this.buttonAddUser.Size = new System.Drawing.Size(105, 23);
            this.buttonAddUser.TabIndex = 10;
            this.buttonAddUser.Text = "Добавить";
            this.buttonAddUser.UseVisualStyleBackColor = true;
            this.buttonAddUser.Click += new System.EventHandler(this.buttonAddUser_Click);
            // 
            // listViewUsers
            // 
            this.listViewUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader16,
            this.columnHeader17,
            this.columnHeader18,
            this.columnHeader19,
            this.columnHeader20,
            this.columnHeader21,
            this.columnHeader33});
            this.listViewUsers.FullRowSelect = true;
            this.listViewUsers.GridLines = true;
            this.listViewUsers.HideSelection = false;
            this.listViewUsers.Location = new System.Drawing.Point(2, 2);
            this.listViewUsers.Margin = new System.Windows.Forms.Padding(2);
            this.listViewUsers.MultiSelect = false;
            this.listViewUsers.Name = "listViewUsers";
            this.listViewUsers.Size = new System.Drawing.Size(762, 320);
            this.listViewUsers.TabIndex = 9;
            this.listViewUsers.UseCompatibleStateImageBehavior = false;
            this.listViewUsers.View = System.Windows.Forms.View.Details;
            this.listViewUsers.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewUsers_ColumnClick);
            this.listViewUsers.SelectedIndexChanged += new System.EventHandler(this.listViewUsers_SelectedIndexChanged);
            this.listViewUsers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewUsers_KeyDown);
            this.listViewUsers.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewUsers_MouseDoubleClick);
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "Номер";
            this.columnHeader16.Width = 73;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Имя";
            this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader17.Width = 95;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "Права";
            this.columnHeader18.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader18.Width = 115;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "Линия";
            this.columnHeader19.Width = 154;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "Мобильный";
            this.columnHeader20.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader20.Width = 88;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "E-Mail";
            this.columnHeader21.Width = 108;
            // 
            // columnHeader33
            // 
            this.columnHeader33.Text = "Регистрация до";
            this.columnHeader33.Width = 118;
            // 
            // tabIntGateway
            // 
            this.tabIntGateway.Controls.Add(this.splitContainer4);
            this.tabIntGateway.Location = new System.Drawing.Point(4, 40);
            this.tabIntGateway.Margin = new System.Windows.Forms.Padding(2);
            this.tabIntGateway.Name = "tabIntGateway";
            this.tabIntGateway.Size = new System.Drawing.Size(766, 352);
            this.tabIntGateway.TabIndex = 6;
            this.tabIntGateway.Text = "Внутренние шлюзы";
            this.tabIntGateway.UseVisualStyleBackColor = true;
            // 
            // splitContainer4
            // 
            this.splitContainer4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer4.Location = new System.Drawing.Point(0, 2);
            this.splitContainer4.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer4.Name = "splitContainer4";
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.listViewIntGateway);
            this.splitContainer4.Panel1.Controls.Add(this.buttonEditIntGw);
            this.splitContainer4.Panel1.Controls.Add(this.buttonAddIntGw);
            this.splitContainer4.Panel1.Controls.Add(this.buttonDelIntGw);
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.Controls.Add(this.listViewLines);
            this.splitContainer4.Panel2.Controls.Add(this.buttonRelLine);
            this.splitContainer4.Panel2.Controls.Add(this.buttonDelLine);
            this.splitContainer4.Panel2.Controls.Add(this.buttonAddLine);
            this.splitContainer4.Panel2.Controls.Add(this.buttonEditLine);
            this.splitContainer4.Size = new System.Drawing.Size(768, 354);
            this.splitContainer4.SplitterDistance = 526;
            this.splitContainer4.SplitterWidth = 3;
            this.splitContainer4.TabIndex = 16;
            // 
            // listViewIntGateway
            // 
            this.listViewIntGateway.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewIntGateway.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13});
            this.listViewIntGateway.FullRowSelect = true;
            this.listViewIntGateway.GridLines = true;
            this.listViewIntGateway.HideSelection = false;
            this.listViewIntGateway.Location = new System.Drawing.Point(2, 2);
            this.listViewIntGateway.Margin = new System.Windows.Forms.Padding(2);
            this.listViewIntGateway.MultiSelect = false;
            this.listViewIntGateway.Name = "listViewIntGateway";
            this.listViewIntGateway.Size = new System.Drawing.Size(523, 320);
            this.listViewIntGateway.TabIndex = 4;
            this.listViewIntGateway.UseCompatibleStateImageBehavior = false;
            this.listViewIntGateway.View = System.Windows.Forms.View.Details;
            this.listViewIntGateway.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewIntGateway_ColumnClick);
            this.listViewIntGateway.SelectedIndexChanged += new System.EventHandler(this.listViewIntGateway_SelectedIndexChanged);
            this.listViewIntGateway.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewIntGateway_KeyDown);
            this.listViewIntGateway.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewIntGateway_MouseDoubleClick);
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Шлюз (протокол)";
            this.columnHeader10.Width = 171;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "DNS или IP адрес";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader11.Width = 154;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Порт";
            this.columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader12.Width = 64;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Логин / пароль";
            this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader13.Width = 120;
            // 
            // buttonEditIntGw
            // 
            this.buttonEditIntGw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonEditIntGw.Location = new System.Drawing.Point(210, 325);
            this.buttonEditIntGw.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEditIntGw.Name = "buttonEditIntGw";
            this.buttonEditIntGw.Size = new System.Drawing.Size(105, 23);
            this.buttonEditIntGw.TabIndex = 6;
            this.buttonEditIntGw.Text = "Изменить";
            this.buttonEditIntGw.UseVisualStyleBackColor = true;
            this.buttonEditIntGw.Click += new System.EventHandler(this.buttonEditIntGw_Click);
            // 
            // buttonAddIntGw
            // 
            this.buttonAddIntGw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonAddIntGw.Location = new System.Drawing.Point(84, 325);
            this.buttonAddIntGw.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddIntGw.Name = "buttonAddIntGw";
            this.buttonAddIntGw.Size = new System.Drawing.Size(105, 23);
            this.buttonAddIntGw.TabIndex = 5;
            this.buttonAddIntGw.Text = "Добавить";
            this.buttonAddIntGw.UseVisualStyleBackColor = true;
            this.buttonAddIntGw.Click += new System.EventHandler(this.buttonAddIntGw_Click);
            // 
            // buttonDelIntGw
            // 
            this.buttonDelIntGw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonDelIntGw.Location = new System.Drawing.Point(339, 325);
            this.buttonDelIntGw.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelIntGw.Name = "buttonDelIntGw";
            this.buttonDelIntGw.Size = new System.Drawing.Size(105, 23);
            this.buttonDelIntGw.TabIndex = 7;
            this.buttonDelIntGw.Text = "Удалить";
            this.buttonDelIntGw.UseVisualStyleBackColor = true;
            this.buttonDelIntGw.Click += new System.EventHandler(this.buttonDelIntGw_Click);
            // 
            // listViewLines
            // 
            this.listViewLines.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewLines.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader14,
            this.columnHeader15});
            this.listViewLines.FullRowSelect = true;
            this.listViewLines.GridLines = true;
            this.listViewLines.HideSelection = false;
            this.listViewLines.Location = new System.Drawing.Point(2, 2);
            this.listViewLines.Margin = new System.Windows.Forms.Padding(2);
            this.listViewLines.MultiSelect = false;
            this.listViewLines.Name = "listViewLines";
            this.listViewLines.Size = new System.Drawing.Size(235, 235);
            this.listViewLines.TabIndex = 11;
            this.listViewLines.UseCompatibleStateImageBehavior = false;
            this.listViewLines.View = System.Windows.Forms.View.Details;
            this.listViewLines.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewLines_ColumnClick);
            this.listViewLines.SelectedIndexChanged += new System.EventHandler(this.listViewLines_SelectedIndexChanged);
            this.listViewLines.SizeChanged += new System.EventHandler(this.listViewLines_SizeChanged);
            this.listViewLines.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewLines_MouseDoubleClick);
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Порт";
            this.columnHeader14.Width = 100;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Абонент";
            this.columnHeader15.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader15.Width = 102;
            // 
            // buttonRelLine
            // 
            this.buttonRelLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonRelLine.Location = new System.Drawing.Point(66, 241);
            this.buttonRelLine.Margin = new System.Windows.Forms.Padding(2);
            this.buttonRelLine.Name = "buttonRelLine";
            this.buttonRelLine.Size = new System.Drawing.Size(105, 23);
            this.buttonRelLine.TabIndex = 15;
            this.buttonRelLine.Text = "Освободить";
            this.buttonRelLine.UseVisualStyleBackColor = true;
            this.buttonRelLine.Click += new System.EventHandler(this.buttonRelLine_Click);
            // 
            // buttonDelLine
            // 
            this.buttonDelLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonDelLine.Location = new System.Drawing.Point(66, 324);
            this.buttonDelLine.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelLine.Name = "buttonDelLine";
            this.buttonDelLine.Size = new System.Drawing.Size(105, 23);
            this.buttonDelLine.TabIndex = 14;
            this.buttonDelLine.Text = "Удалить";
            this.buttonDelLine.UseVisualStyleBackColor = true;
            this.buttonDelLine.Click += new System.EventHandler(this.buttonDelLine_Click);
            // 
            // buttonAddLine
            // 
            this.buttonAddLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonAddLine.Location = new System.Drawing.Point(66, 269);
            this.buttonAddLine.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddLine.Name = "buttonAddLine";
            this.buttonAddLine.Size = new System.Drawing.Size(105, 23);
            this.buttonAddLine.TabIndex = 12;
            this.buttonAddLine.Text = "Добавить";
            this.buttonAddLine.UseVisualStyleBackColor = true;
            this.buttonAddLine.Click += new System.EventHandler(this.buttonAddLine_Click);
            // 
            // buttonEditLine
            // 
            this.buttonEditLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonEditLine.Location = new System.Drawing.Point(66, 296);
            this.buttonEditLine.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEditLine.Name = "buttonEditLine";
            this.buttonEditLine.Size = new System.Drawing.Size(105, 23);
            this.buttonEditLine.TabIndex = 13;
            this.buttonEditLine.Text = "Изменить";
            this.buttonEditLine.UseVisualStyleBackColor = true;
            this.buttonEditLine.Click += new System.EventHandler(this.buttonEditLine_Click);
            // 
            // tabRoutePlan
            // 
            this.tabRoutePlan.Controls.Add(this.buttonDelRoutePlan);
            this.tabRoutePlan.Controls.Add(this.buttonEditRoutePlan);
            this.tabRoutePlan.Controls.Add(this.buttonAddRoutePlan);
            this.tabRoutePlan.Controls.Add(this.listViewRoutePlan);
            this.tabRoutePlan.Location = new System.Drawing.Point(4, 40);
            this.tabRoutePlan.Margin = new System.Windows.Forms.Padding(2);
            this.tabRoutePlan.Name = "tabRoutePlan";
            this.tabRoutePlan.Size = new System.Drawing.Size(766, 352);
            this.tabRoutePlan.TabIndex = 5;
            this.tabRoutePlan.Text = "План нумерации";
            this.tabRoutePlan.UseVisualStyleBackColor = true;
            // 
            // buttonDelRoutePlan
            // 
            this.buttonDelRoutePlan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonDelRoutePlan.Location = new System.Drawing.Point(504, 325);
            this.buttonDelRoutePlan.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelRoutePlan.Name = "buttonDelRoutePlan";
            this.buttonDelRoutePlan.Size = new System.Drawing.Size(105, 23);
            this.buttonDelRoutePlan.TabIndex = 7;
            this.buttonDelRoutePlan.Text = "Удалить";
            this.buttonDelRoutePlan.UseVisualStyleBackColor = true;
            this.buttonDelRoutePlan.Click += new System.EventHandler(this.buttonDelRoutePlan_Click);
            // 
            // buttonEditRoutePlan
            // 
            this.buttonEditRoutePlan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonEditRoutePlan.Location = new System.Drawing.Point(331, 325);
            this.buttonEditRoutePlan.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEditRoutePlan.Name = "buttonEditRoutePlan";
            this.buttonEditRoutePlan.Size = new System.Drawing.Size(105, 23);
            this.buttonEditRoutePlan.TabIndex = 6;
            this.buttonEditRoutePlan.Text = "Изменить";
            this.buttonEditRoutePlan.UseVisualStyleBackColor = true;
            this.buttonEditRoutePlan.Click += new System.EventHandler(this.buttonEditRoutePlan_Click);
            // 
            // buttonAddRoutePlan
            // 
            this.buttonAddRoutePlan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonAddRoutePlan.Location = new System.Drawing.Point(159, 325);
            this.buttonAddRoutePlan.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddRoutePlan.Name = "buttonAddRoutePlan";
            this.buttonAddRoutePlan.Size = new System.Drawing.Size(105, 23);
            this.buttonAddRoutePlan.TabIndex = 5;
            this.buttonAddRoutePlan.Text = "Добавить";
            this.buttonAddRoutePlan.UseVisualStyleBackColor = true;
            this.buttonAddRoutePlan.Click += new System.EventHandler(this.buttonAddRoutePlan_Click);
            // 
            // listViewRoutePlan
            // 
            this.listViewRoutePlan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewRoutePlan.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader9,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
            this.listViewRoutePlan.FullRowSelect = true;
            this.listViewRoutePlan.GridLines = true;
            this.listViewRoutePlan.HideSelection = false;
            this.listViewRoutePlan.Location = new System.Drawing.Point(2, 2);
            this.listViewRoutePlan.Margin = new System.Windows.Forms.Padding(2);
            this.listViewRoutePlan.MultiSelect = false;
            this.listViewRoutePlan.Name = "listViewRoutePlan";
            this.listViewRoutePlan.Size = new System.Drawing.Size(764, 320);
            this.listViewRoutePlan.TabIndex = 4;
            this.listViewRoutePlan.UseCompatibleStateImageBehavior = false;
            this.listViewRoutePlan.View = System.Windows.Forms.View.Details;
            this.listViewRoutePlan.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewRoutePlan_ColumnClick);
            this.listViewRoutePlan.SelectedIndexChanged += new System.EventHandler(this.listViewRoutePlan_SelectedIndexChanged);
            this.listViewRoutePlan.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewRoutePlan_KeyDown);
            this.listViewRoutePlan.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewRoutePlan_MouseDoubleClick);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Префикс";
            this.columnHeader4.Width = 123;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Отрезать";
            this.columnHeader9.Width = 79;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Длина номера";
            this.columnHeader5.Width = 113;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Маска доступа";
            this.columnHeader6.Width = 124;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Тип вызова";
            this.columnHeader7.Width = 120;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Добавляемый префикс";
            this.columnHeader8.Width = 165;
            // 
            // tabDepartment
            // 
            this.tabDepartment.Controls.Add(this.buttonDelRight);
            this.tabDepartment.Controls.Add(this.buttonEditRight);
            this.tabDepartment.Controls.Add(this.listViewRight);
            this.tabDepartment.Controls.Add(this.buttonAddRight);
            this.tabDepartment.Location = new System.Drawing.Point(4, 40);
            this.tabDepartment.Margin = new System.Windows.Forms.Padding(2);
            this.tabDepartment.Name = "tabDepartment";
            this.tabDepartment.Size = new System.Drawing.Size(766, 352);
            this.tabDepartment.TabIndex = 4;
            this.tabDepartment.Text = "Права доступа";
            this.tabDepartment.UseVisualStyleBackColor = true;
            // 
            // buttonDelRight
            // 
            this.buttonDelRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonDelRight.Location = new System.Drawing.Point(460, 325);
            this.buttonDelRight.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelRight.Name = "buttonDelRight";
            this.buttonDelRight.Size = new System.Drawing.Size(105, 23);
            this.buttonDelRight.TabIndex = 15;
            this.buttonDelRight.Text = "Удалить";
            this.buttonDelRight.UseVisualStyleBackColor = true;
            this.buttonDelRight.Click += new System.EventHandler(this.buttonDelRight_Click);
            // 
            // buttonEditRight
            // 
            this.buttonEditRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonEditRight.Location = new System.Drawing.Point(326, 325);
            this.buttonEditRight.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEditRight.Name = "buttonEditRight";
            this.buttonEditRight.Size = new System.Drawing.Size(105, 23);
            this.buttonEditRight.TabIndex = 14;
            this.buttonEditRight.Text = "Изменить";
            this.buttonEditRight.UseVisualStyleBackColor = true;
            this.buttonEditRight.Click += new System.EventHandler(this.buttonEditRight_Click);
            // 
            // listViewRight
            // 
            this.listViewRight.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewRight.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewRight.FullRowSelect = true;
            this.listViewRight.GridLines = true;
            this.listViewRight.HideSelection = false;
            this.listViewRight.Location = new System.Drawing.Point(2, 2);
            this.listViewRight.Margin = new System.Windows.Forms.Padding(2);
            this.listViewRight.MultiSelect = false;
            this.listViewRight.Name = "listViewRight";
            this.listViewRight.Size = new System.Drawing.Size(762, 320);
            this.listViewRight.TabIndex = 12;
            this.listViewRight.UseCompatibleStateImageBehavior = false;
            this.listViewRight.View = System.Windows.Forms.View.Details;
            this.listViewRight.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewRight_ColumnClick);
            this.listViewRight.SelectedIndexChanged += new System.EventHandler(this.listViewRight_SelectedIndexChanged);
            this.listViewRight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewRight_KeyDown);
            this.listViewRight.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewRight_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Описание прав доступа";
            this.columnHeader1.Width = 232;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Маска доступа";
            this.columnHeader2.Width = 209;
            // 
            // buttonAddRight
            // 
            this.buttonAddRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonAddRight.Location = new System.Drawing.Point(182, 325);
            this.buttonAddRight.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddRight.Name = "buttonAddRight";
            this.buttonAddRight.Size = new System.Drawing.Size(105, 23);
            this.buttonAddRight.TabIndex = 13;
            this.buttonAddRight.Text = "Добавить";
            this.buttonAddRight.UseVisualStyleBackColor = true;
            this.buttonAddRight.Click += new System.EventHandler(this.buttonAddRight_Click);
            // 
            // tabPageANI
            // 
            this.tabPageANI.Controls.Add(this.splitContainer1);
            this.tabPageANI.Location = new System.Drawing.Point(4, 40);
            this.tabPageANI.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageANI.Name = "tabPageANI";
            this.tabPageANI.Size = new System.Drawing.Size(766, 352);
            this.tabPageANI.TabIndex = 10;
            this.tabPageANI.Text = "Правила преобразования АОНов";
            this.tabPageANI.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listViewAniTransform);
            this.splitContainer1.Panel1.Controls.Add(this.buttonDelAniTr);
            this.splitContainer1.Panel1.Controls.Add(this.buttonAddAniTr);
            this.splitContainer1.Panel1.Controls.Add(this.buttonEditAniTr);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listViewAniRules);
            this.splitContainer1.Panel2.Controls.Add(this.buttonDelAniRul);
            this.splitContainer1.Panel2.Controls.Add(this.buttonEditAniRul);
            this.splitContainer1.Panel2.Controls.Add(this.buttonAddAniRul);
            this.splitContainer1.Size = new System.Drawing.Size(766, 350);
            this.splitContainer1.SplitterDistance = 165;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 16;
            // 
            // listViewAniTransform
            // 
            this.listViewAniTransform.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewAniTransform.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader34});
            this.listViewAniTransform.FullRowSelect = true;
            this.listViewAniTransform.GridLines = true;
            this.listViewAniTransform.HideSelection = false;
            this.listViewAniTransform.Location = new System.Drawing.Point(6, 2);
            this.listViewAniTransform.Margin = new System.Windows.Forms.Padding(2);
            this.listViewAniTransform.MultiSelect = false;
            this.listViewAniTransform.Name = "listViewAniTransform";
            this.listViewAniTransform.Size = new System.Drawing.Size(157, 265);
            this.listViewAniTransform.TabIndex = 8;
            this.listViewAniTransform.UseCompatibleStateImageBehavior = false;
            this.listViewAniTransform.View = System.Windows.Forms.View.Details;
            this.listViewAniTransform.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewAniTransform_ColumnClick);
            this.listViewAniTransform.SelectedIndexChanged += new System.EventHandler(this.listViewAniTransform_SelectedIndexChanged);
            this.listViewAniTransform.SizeChanged += new System.EventHandler(this.listViewAniTransform_SizeChanged);
            this.listViewAniTransform.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewAniTransform_KeyDown);
            this.listViewAniTransform.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewAniTransform_MouseDoubleClick);
            // 
            // columnHeader34
            // 
            this.columnHeader34.Text = "Преобразования";
            this.columnHeader34.Width = 150;
            // 
            // buttonDelAniTr
            // 
            this.buttonDelAniTr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonDelAniTr.Location = new System.Drawing.Point(29, 325);
            this.buttonDelAniTr.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelAniTr.Name = "buttonDelAniTr";
            this.buttonDelAniTr.Size = new System.Drawing.Size(105, 23);
            this.buttonDelAniTr.TabIndex = 11;
            this.buttonDelAniTr.Text = "Удалить";
            this.buttonDelAniTr.UseVisualStyleBackColor = true;
            this.buttonDelAniTr.Click += new System.EventHandler(this.buttonDelAniTr_Click);
            // 
            // buttonAddAniTr
            // 
            this.buttonAddAniTr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonAddAniTr.Location = new System.Drawing.Point(29, 271);
            this.buttonAddAniTr.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddAniTr.Name = "buttonAddAniTr";
            this.buttonAddAniTr.Size = new System.Drawing.Size(105, 25);
            this.buttonAddAniTr.TabIndex = 9;
            this.buttonAddAniTr.Text = "Добавить";
            this.buttonAddAniTr.UseVisualStyleBackColor = true;
            this.buttonAddAniTr.Click += new System.EventHandler(this.buttonAddAniTr_Click);
            // 
            // buttonEditAniTr
            // 
            this.buttonEditAniTr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonEditAniTr.Location = new System.Drawing.Point(29, 298);
            this.buttonEditAniTr.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEditAniTr.Name = "buttonEditAniTr";
            this.buttonEditAniTr.Size = new System.Drawing.Size(105, 23);
            this.buttonEditAniTr.TabIndex = 10;
            this.buttonEditAniTr.Text = "Изменить";
            this.buttonEditAniTr.UseVisualStyleBackColor = true;
            this.buttonEditAniTr.Click += new System.EventHandler(this.buttonEditAniTr_Click);
            // 
            // listViewAniRules
            // 
            this.listViewAniRules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewAniRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader28,
            this.columnHeader30,
            this.columnHeader31});
            this.listViewAniRules.FullRowSelect = true;
            this.listViewAniRules.GridLines = true;
            this.listViewAniRules.HideSelection = false;
            this.listViewAniRules.Location = new System.Drawing.Point(2, 2);
            this.listViewAniRules.Margin = new System.Windows.Forms.Padding(2);
            this.listViewAniRules.MultiSelect = false;
            this.listViewAniRules.Name = "listViewAniRules";
            this.listViewAniRules.Size = new System.Drawing.Size(593, 320);
            this.listViewAniRules.TabIndex = 12;
            this.listViewAniRules.UseCompatibleStateImageBehavior = false;
            this.listViewAniRules.View = System.Windows.Forms.View.Details;
            this.listViewAniRules.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewAniRules_ColumnClick);
            this.listViewAniRules.SelectedIndexChanged += new System.EventHandler(this.listViewAniRules_SelectedIndexChanged);
            this.listViewAniRules.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewAniRules_KeyDown);
            this.listViewAniRules.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewAniRules_MouseDoubleClick);
            // 
            // columnHeader28
            // 
            this.columnHeader28.Text = "Префикс";
            this.columnHeader28.Width = 152;
            // 
            // columnHeader30
            // 
            this.columnHeader30.Text = "Длина номера";
            this.columnHeader30.Width = 193;
            // 
            // columnHeader31
            // 
            this.columnHeader31.Text = "Правило преобразования";
            this.columnHeader31.Width = 234;
            // 
            // buttonDelAniRul
            // 
            this.buttonDelAniRul.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonDelAniRul.Location = new System.Drawing.Point(377, 325);
            this.buttonDelAniRul.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelAniRul.Name = "buttonDelAniRul";
            this.buttonDelAniRul.Size = new System.Drawing.Size(105, 23);
            this.buttonDelAniRul.TabIndex = 15;
            this.buttonDelAniRul.Text = "Удалить";
            this.buttonDelAniRul.UseVisualStyleBackColor = true;
            this.buttonDelAniRul.Click += new System.EventHandler(this.buttonDelAniRul_Click);
            // 
            // buttonEditAniRul
            // 
            this.buttonEditAniRul.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonEditAniRul.Location = new System.Drawing.Point(243, 325);
            this.buttonEditAniRul.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEditAniRul.Name = "buttonEditAniRul";
            this.buttonEditAniRul.Size = new System.Drawing.Size(105, 23);
            this.buttonEditAniRul.TabIndex = 14;
            this.buttonEditAniRul.Text = "Изменить";
            this.buttonEditAniRul.UseVisualStyleBackColor = true;
            this.buttonEditAniRul.Click += new System.EventHandler(this.buttonEditAniRul_Click);
            // 
            // buttonAddAniRul
            // 
            this.buttonAddAniRul.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonAddAniRul.Location = new System.Drawing.Point(107, 325);
            this.buttonAddAniRul.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddAniRul.Name = "buttonAddAniRul";
            this.buttonAddAniRul.Size = new System.Drawing.Size(105, 23);
            this.buttonAddAniRul.TabIndex = 13;
            this.buttonAddAniRul.Text = "Добавить";
            this.buttonAddAniRul.UseVisualStyleBackColor = true;
            this.buttonAddAniRul.Click += new System.EventHandler(this.buttonAddAniRul_Click);
            // 
            // tabExtGateway
            // 
            this.tabExtGateway.Controls.Add(this.buttonDelExtGw);
            this.tabExtGateway.Controls.Add(this.buttonEditExtGw);
            this.tabExtGateway.Controls.Add(this.buttonAddExtGw);
            this.tabExtGateway.Controls.Add(this.listViewExtGateways);
            this.tabExtGateway.Location = new System.Drawing.Point(4, 40);
            this.tabExtGateway.Margin = new System.Windows.Forms.Padding(2);
            this.tabExtGateway.Name = "tabExtGateway";
            this.tabExtGateway.Padding = new System.Windows.Forms.Padding(2);
            this.tabExtGateway.Size = new System.Drawing.Size(766, 352);
            this.tabExtGateway.TabIndex = 0;
            this.tabExtGateway.Text = "Внешние шлюзы";
            this.tabExtGateway.UseVisualStyleBackColor = true;
            // 
            // buttonDelExtGw
            // 
            this.buttonDelExtGw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonDelExtGw.Location = new System.Drawing.Point(504, 325);
            this.buttonDelExtGw.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelExtGw.Name = "buttonDelExtGw";
            this.buttonDelExtGw.Size = new System.Drawing.Size(105, 23);
            this.buttonDelExtGw.TabIndex = 3;
            this.buttonDelExtGw.Text = "Удалить";
            this.buttonDelExtGw.UseVisualStyleBackColor = true;
            this.buttonDelExtGw.Click += new System.EventHandler(this.buttonDelExtGw_Click);
            // 
            // buttonEditExtGw
            // 
            this.buttonEditExtGw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonEditExtGw.Location = new System.Drawing.Point(331, 325);
            this.buttonEditExtGw.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEditExtGw.Name = "buttonEditExtGw";
            this.buttonEditExtGw.Size = new System.Drawing.Size(105, 23);
            this.buttonEditExtGw.TabIndex = 2;
            this.buttonEditExtGw.Text = "Изменить";
            this.buttonEditExtGw.UseVisualStyleBackColor = true;
            this.buttonEditExtGw.Click += new System.EventHandler(this.buttonEditExtGw_Click);
            // 
            // buttonAddExtGw
            // 
            this.buttonAddExtGw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonAddExtGw.Location = new System.Drawing.Point(159, 325);
            this.buttonAddExtGw.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddExtGw.Name = "buttonAddExtGw";
            this.buttonAddExtGw.Size = new System.Drawing.Size(105, 23);
            this.buttonAddExtGw.TabIndex = 1;
            this.buttonAddExtGw.Text = "Добавить";
            this.buttonAddExtGw.UseVisualStyleBackColor = true;
            this.buttonAddExtGw.Click += new System.EventHandler(this.buttonAddExtGw_Click);
            // 
            // listViewExtGateways
            // 
            this.listViewExtGateways.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewExtGateways.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderGwName,
            this.columnHeaderDns,
            this.columnHeaderPort,
            this.columnHeaderProto,
            this.columnHeaderCodec});
            this.listViewExtGateways.FullRowSelect = true;
            this.listViewExtGateways.GridLines = true;
            this.listViewExtGateways.HideSelection = false;
            this.listViewExtGateways.Location = new System.Drawing.Point(2, 4);
            this.listViewExtGateways.Margin = new System.Windows.Forms.Padding(2);
            this.listViewExtGateways.MultiSelect = false;
            this.listViewExtGateways.Name = "listViewExtGateways";
            this.listViewExtGateways.Size = new System.Drawing.Size(764, 320);
            this.listViewExtGateways.TabIndex = 0;
            this.listViewExtGateways.UseCompatibleStateImageBehavior = false;
            this.listViewExtGateways.View = System.Windows.Forms.View.Details;
            this.listViewExtGateways.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewExtGateways_ColumnClick);
            this.listViewExtGateways.SelectedIndexChanged += new System.EventHandler(this.listViewExtGateways_SelectedIndexChanged);
            this.listViewExtGateways.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewExtGateways_KeyDown);
            this.listViewExtGateways.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewExtGateways_MouseDoubleClick);
            // 
            // columnHeaderGwName
            // 
            this.columnHeaderGwName.Text = "Шлюз";
            this.columnHeaderGwName.Width = 165;
            // 
            // columnHeaderDns
            // 
            this.columnHeaderDns.Text = "DNS или IP адрес";
            this.columnHeaderDns.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeaderDns.Width = 198;
            // 
            // columnHeaderPort
            // 
            this.columnHeaderPort.Text = "Порт";
            this.columnHeaderPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeaderPort.Width = 87;
            // 
            // columnHeaderProto
            // 
            this.columnHeaderProto.Text = "Протокол";
            this.columnHeaderProto.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeaderProto.Width = 126;
            // 
            // columnHeaderCodec
            // 
            this.columnHeaderCodec.Text = "Класс кодеков";
            this.columnHeaderCodec.Width = 148;
            // 
            // tabControlMain
            // 
            this.tabControlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlMain.Controls.Add(this.tabPageUser);
            this.tabControlMain.Controls.Add(this.tabIntGateway);
            this.tabControlMain.Controls.Add(this.tabPageANI);
            this.tabControlMain.Controls.Add(this.tabExtGateway);
            this.tabControlMain.Controls.Add(this.tabDepartment);
            this.tabControlMain.Controls.Add(this.tabRoutePlan);
            this.tabControlMain.Controls.Add(this.tabPageGroupCall);
            this.tabControlMain.Controls.Add(this.tabPageConf);
            this.tabControlMain.Controls.Add(this.tabPageIntercept);
            this.tabControlMain.Controls.Add(this.tabPageWav);
            this.tabControlMain.Controls.Add(this.tabPageIntRoutes);
            this.tabControlMain.Controls.Add(this.tabPageInRoutes);
            this.tabControlMain.Controls.Add(this.tabPageCDR);
            this.tabControlMain.Location = new System.Drawing.Point(9, 11);
            this.tabControlMain.Margin = new System.Windows.Forms.Padding(2);
            this.tabControlMain.Multiline = true;
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(774, 396);
            this.tabControlMain.TabIndex = 0;
            // 
            // tabPageConf
            // 
            this.tabPageConf.Controls.Add(this.splitContainer2);
            this.tabPageConf.Location = new System.Drawing.Point(4, 40);
            this.tabPageConf.Name = "tabPageConf";
            this.tabPageConf.Size = new System.Drawing.Size(766, 352);
            this.tabPageConf.TabIndex = 17;
            this.tabPageConf.Text = "PTT группы";
            this.tabPageConf.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer2.Location = new System.Drawing.Point(1, 2);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.listViewConfPhones);
            this.splitContainer2.Panel1.Controls.Add(this.buttonEditConfPh);
            this.splitContainer2.Panel1.Controls.Add(this.buttonDelConfPh);
            this.splitContainer2.Panel1.Controls.Add(this.buttonAddConfPh);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.listViewUserConf);
            this.splitContainer2.Panel2.Controls.Add(this.buttonAddUserConf);
            this.splitContainer2.Panel2.Controls.Add(this.buttonEditUserConf);
            this.splitContainer2.Panel2.Controls.Add(this.buttonDelUserConf);
            this.splitContainer2.Size = new System.Drawing.Size(764, 350);
            this.splitContainer2.SplitterDistance = 427;
            this.splitContainer2.SplitterWidth = 3;
            this.splitContainer2.TabIndex = 26;
            // 
            // listViewConfPhones
            // 
            this.listViewConfPhones.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewConfPhones.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader35,
            this.columnHeader36,
            this.columnHeader37});
            this.listViewConfPhones.FullRowSelect = true;
            this.listViewConfPhones.GridLines = true;
            this.listViewConfPhones.HideSelection = false;
            this.listViewConfPhones.Location = new System.Drawing.Point(2, 2);
            this.listViewConfPhones.Margin = new System.Windows.Forms.Padding(2);
            this.listViewConfPhones.MultiSelect = false;
            this.listViewConfPhones.Name = "listViewConfPhones";
            this.listViewConfPhones.Size = new System.Drawing.Size(426, 265);
            this.listViewConfPhones.TabIndex = 15;
            this.listViewConfPhones.UseCompatibleStateImageBehavior = false;
            this.listViewConfPhones.View = System.Windows.Forms.View.Details;
            this.listViewConfPhones.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewConfPhones_ColumnClick);
            this.listViewConfPhones.SelectedIndexChanged += new System.EventHandler(this.listViewConfPhones_SelectedIndexChanged);
            this.listViewConfPhones.SizeChanged += new System.EventHandler(this.listViewConfPhones_SizeChanged);
            this.listViewConfPhones.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewConfPhones_KeyDown);
            this.listViewConfPhones.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewConfPhones_MouseDoubleClick);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Вызывной номер группы";
            this.columnHeader3.Width = 140;
            // 
            // columnHeader35
            // 
            this.columnHeader35.Text = "Наименование";
            this.columnHeader35.Width = 93;
            // 
            // columnHeader36
            // 
            this.columnHeader36.Text = "Таймаут";
            this.columnHeader36.Width = 73;
            // 
            // columnHeader37
            // 
            this.columnHeader37.Text = "Внешний шлюз";
            this.columnHeader37.Width = 115;
            // 
            // buttonEditConfPh
            // 
            this.buttonEditConfPh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonEditConfPh.Location = new System.Drawing.Point(161, 299);
            this.buttonEditConfPh.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEditConfPh.Name = "buttonEditConfPh";
            this.buttonEditConfPh.Size = new System.Drawing.Size(105, 23);
            this.buttonEditConfPh.TabIndex = 22;
            this.buttonEditConfPh.Text = "Изменить";
            this.buttonEditConfPh.UseVisualStyleBackColor = true;
            this.buttonEditConfPh.Click += new System.EventHandler(this.buttonEditConfPh_Click);
            // 
            // buttonDelConfPh
            // 
            this.buttonDelConfPh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonDelConfPh.Location = new System.Drawing.Point(161, 325);
            this.buttonDelConfPh.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelConfPh.Name = "buttonDelConfPh";
            this.buttonDelConfPh.Size = new System.Drawing.Size(105, 23);
            this.buttonDelConfPh.TabIndex = 23;
            this.buttonDelConfPh.Text = "Удалить";
            this.buttonDelConfPh.UseVisualStyleBackColor = true;
            this.buttonDelConfPh.Click += new System.EventHandler(this.buttonDelConfPh_Click);
            // 
            // buttonAddConfPh
            // 
            this.buttonAddConfPh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonAddConfPh.Location = new System.Drawing.Point(161, 273);
            this.buttonAddConfPh.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddConfPh.Name = "buttonAddConfPh";
            this.buttonAddConfPh.Size = new System.Drawing.Size(105, 23);
            this.buttonAddConfPh.TabIndex = 21;
            this.buttonAddConfPh.Text = "Добавить";
            this.buttonAddConfPh.UseVisualStyleBackColor = true;
            this.buttonAddConfPh.Click += new System.EventHandler(this.buttonAddConfPh_Click);
            // 
            // listViewUserConf
            // 
            this.listViewUserConf.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewUserConf.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader32});
            this.listViewUserConf.FullRowSelect = true;
            this.listViewUserConf.GridLines = true;
            this.listViewUserConf.HideSelection = false;
            this.listViewUserConf.Location = new System.Drawing.Point(2, 2);
            this.listViewUserConf.Margin = new System.Windows.Forms.Padding(2);
            this.listViewUserConf.MultiSelect = false;
            this.listViewUserConf.Name = "listViewUserConf";
            this.listViewUserConf.Size = new System.Drawing.Size(332, 320);
            this.listViewUserConf.TabIndex = 20;
            this.listViewUserConf.UseCompatibleStateImageBehavior = false;
            this.listViewUserConf.View = System.Windows.Forms.View.Details;
            this.listViewUserConf.SelectedIndexChanged += new System.EventHandler(this.listViewUserConf_SelectedIndexChanged);
            this.listViewUserConf.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewUserConf_KeyDown);
            this.listViewUserConf.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewUserConf_MouseDoubleClick);
            // 
            // columnHeader32
            // 
            this.columnHeader32.Text = "Абонент";
            this.columnHeader32.Width = 311;
            // 
            // buttonAddUserConf
            // 
            this.buttonAddUserConf.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonAddUserConf.Location = new System.Drawing.Point(5, 325);
            this.buttonAddUserConf.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAddUserConf.Name = "buttonAddUserConf";
            this.buttonAddUserConf.Size = new System.Drawing.Size(105, 23);
            this.buttonAddUserConf.TabIndex = 16;
            this.buttonAddUserConf.Text = "Добавить";
            this.buttonAddUserConf.UseVisualStyleBackColor = true;
            this.buttonAddUserConf.Click += new System.EventHandler(this.buttonAddConfUser_Click);
            // 
            // buttonEditUserConf
            // 
            this.buttonEditUserConf.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonEditUserConf.Location = new System.Drawing.Point(115, 325);
            this.buttonEditUserConf.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEditUserConf.Name = "buttonEditUserConf";
            this.buttonEditUserConf.Size = new System.Drawing.Size(105, 23);
            this.buttonEditUserConf.TabIndex = 17;
            this.buttonEditUserConf.Text = "Изменить";
            this.buttonEditUserConf.UseVisualStyleBackColor = true;
            this.buttonEditUserConf.Click += new System.EventHandler(this.buttonEditConfUser_Click);
            // 
            // buttonDelUserConf
            // 
            this.buttonDelUserConf.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonDelUserConf.Location = new System.Drawing.Point(226, 325);
            this.buttonDelUserConf.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelUserConf.Name = "buttonDelUserConf";
            this.buttonDelUserConf.Size = new System.Drawing.Size(105, 23);
            this.buttonDelUserConf.TabIndex = 18;
            this.buttonDelUserConf.Text = "Удалить";
            this.buttonDelUserConf.UseVisualStyleBackColor = true;
            this.buttonDelUserConf.Click += new System.EventHandler(this.buttonDelConfUser_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 418);
            this.Controls.Add(this.tabControlMain);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::SyveRen.Properties.Settings.Default, "MyLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = global::SyveRen.Properties.Settings.Default.MyLocation;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Iron PBX конфигуратор";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.tabPageCDR.ResumeLayout(false);
            this.tabPageCDR.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCDR)).EndInit();
            this.tabPageIntRoutes.ResumeLayout(false);
            this.tabPageWav.ResumeLayout(false);
            this.tabPageIntercept.ResumeLayout(false);
            this.splitContainer6.Panel1.ResumeLayout(false);
            this.splitContainer6.Panel2.ResumeLayout(false);
            this.splitContainer6.ResumeLayout(false);
            this.tabPageGroupCall.ResumeLayout(false);
            this.tabPageInRoutes.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.splitContainer5.Panel1.ResumeLayout(false);
            this.splitContainer5.Panel2.ResumeLayout(false);
            this.splitContainer5.ResumeLayout(false);
            this.tabPageUser.ResumeLayout(false);
            this.tabIntGateway.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.ResumeLayout(false);
            this.tabRoutePlan.ResumeLayout(false);
            this.tabDepartment.ResumeLayout(false);
            this.tabPageANI.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabExtGateway.ResumeLayout(false);
            this.tabControlMain.ResumeLayout(false);
            this.tabPageConf.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }


}
