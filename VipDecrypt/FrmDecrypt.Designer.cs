using System.ComponentModel;
using System.Windows.Forms;

namespace VipDecrypt
{
    partial class FrmDecrypt
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDecrypt));
            this.tbControl = new System.Windows.Forms.TabControl();
            this.tpAll = new System.Windows.Forms.TabPage();
            this.colState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCardId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCardNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCardType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVipName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMobile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colResidual_amt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolbar1 = new System.Windows.Forms.ToolStrip();
            this.btnStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.lblPrg = new System.Windows.Forms.ToolStripLabel();
            this.ctlPrg = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.lblErrCount = new System.Windows.Forms.ToolStripLabel();
            this.lblTime = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.tpNeedFix = new System.Windows.Forms.TabPage();
            this.colChecked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colFixState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFixCardId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFixCardNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFixCardType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFixVipName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFixMobile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFixResidual = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnRepaire = new System.Windows.Forms.ToolStripButton();
            this.btnCheckedAll = new System.Windows.Forms.ToolStripButton();
            this.btnUnselectAll = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtCardId = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtvipshopurl = new System.Windows.Forms.TextBox();
            this.chkEnable = new System.Windows.Forms.CheckBox();
            this.btnStr = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBranch = new System.Windows.Forms.TextBox();
            this.chkType = new System.Windows.Forms.CheckedListBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.dgvAll = new System.Windows.Forms.DataGridView();
            this.dgvFix = new System.Windows.Forms.DataGridView();
            this.tbControl.SuspendLayout();
            this.tpAll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAll)).BeginInit();
            this.toolbar1.SuspendLayout();
            this.tpNeedFix.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFix)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbControl
            // 
            this.tbControl.Controls.Add(this.tpAll);
            this.tbControl.Controls.Add(this.tpNeedFix);
            this.tbControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbControl.Location = new System.Drawing.Point(0, 139);
            this.tbControl.Name = "tbControl";
            this.tbControl.SelectedIndex = 0;
            this.tbControl.Size = new System.Drawing.Size(1009, 534);
            this.tbControl.TabIndex = 1;
            // 
            // tpAll
            // 
            this.tpAll.Controls.Add(this.dgvAll);
            this.tpAll.Controls.Add(this.toolbar1);
            this.tpAll.Location = new System.Drawing.Point(4, 22);
            this.tpAll.Name = "tpAll";
            this.tpAll.Padding = new System.Windows.Forms.Padding(3);
            this.tpAll.Size = new System.Drawing.Size(1001, 508);
            this.tpAll.TabIndex = 2;
            this.tpAll.Text = "查询结果";
            this.tpAll.UseVisualStyleBackColor = true;
            // 
            // dgvAll
            // 
            this.dgvAll.AllowUserToAddRows = false;
            this.dgvAll.AllowUserToDeleteRows = false;
            this.dgvAll.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dgvAll.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAll.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colState,
            this.colCardId,
            this.colCardNo,
            this.colCardType,
            this.colVipName,
            this.colMobile,
            this.colResidual_amt});
            this.dgvAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAll.Location = new System.Drawing.Point(3, 3);
            this.dgvAll.Name = "dgvAll";
            this.dgvAll.ReadOnly = true;
            this.dgvAll.RowTemplate.Height = 23;
            this.dgvAll.Size = new System.Drawing.Size(995, 477);
            this.dgvAll.TabIndex = 0;
            this.dgvAll.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgvAll_RowPostPaint);
            // 
            // colState
            // 
            this.colState.DataPropertyName = "state";
            this.colState.HeaderText = "状态";
            this.colState.Name = "colState";
            this.colState.ReadOnly = true;
            this.colState.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colCardId
            // 
            this.colCardId.DataPropertyName = "card_id";
            this.colCardId.HeaderText = "会员ID";
            this.colCardId.Name = "colCardId";
            this.colCardId.ReadOnly = true;
            this.colCardId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colCardNo
            // 
            this.colCardNo.DataPropertyName = "card_no";
            this.colCardNo.HeaderText = "会员NO";
            this.colCardNo.Name = "colCardNo";
            this.colCardNo.ReadOnly = true;
            this.colCardNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colCardType
            // 
            this.colCardType.DataPropertyName = "card_type";
            this.colCardType.HeaderText = "会员类型";
            this.colCardType.Name = "colCardType";
            this.colCardType.ReadOnly = true;
            this.colCardType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colVipName
            // 
            this.colVipName.DataPropertyName = "vip_name";
            this.colVipName.HeaderText = "会员姓名";
            this.colVipName.Name = "colVipName";
            this.colVipName.ReadOnly = true;
            this.colVipName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colMobile
            // 
            this.colMobile.DataPropertyName = "mobile";
            this.colMobile.HeaderText = "手机号";
            this.colMobile.Name = "colMobile";
            this.colMobile.ReadOnly = true;
            this.colMobile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colResidual_amt
            // 
            this.colResidual_amt.DataPropertyName = "residual_amt";
            this.colResidual_amt.HeaderText = "会员余额";
            this.colResidual_amt.Name = "colResidual_amt";
            this.colResidual_amt.ReadOnly = true;
            this.colResidual_amt.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // toolbar1
            // 
            this.toolbar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnStop,
            this.toolStripLabel1,
            this.lblPrg,
            this.ctlPrg,
            this.toolStripSeparator1,
            this.toolStripLabel2,
            this.lblErrCount,
            this.lblTime,
            this.toolStripLabel3});
            this.toolbar1.Location = new System.Drawing.Point(3, 480);
            this.toolbar1.Name = "toolbar1";
            this.toolbar1.Size = new System.Drawing.Size(995, 25);
            this.toolbar1.TabIndex = 3;
            this.toolbar1.Text = "toolStrip3";
            // 
            // btnStop
            // 
            this.btnStop.Image = ((System.Drawing.Image)(resources.GetObject("btnStop.Image")));
            this.btnStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(52, 22);
            this.btnStop.Text = "停止";
            this.btnStop.Visible = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(56, 22);
            this.toolStripLabel1.Text = "扫描进度";
            // 
            // lblPrg
            // 
            this.lblPrg.Name = "lblPrg";
            this.lblPrg.Size = new System.Drawing.Size(41, 22);
            this.lblPrg.Text = "1/100";
            // 
            // ctlPrg
            // 
            this.ctlPrg.MarqueeAnimationSpeed = 1;
            this.ctlPrg.Name = "ctlPrg";
            this.ctlPrg.Size = new System.Drawing.Size(150, 22);
            this.ctlPrg.Step = 1;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(56, 22);
            this.toolStripLabel2.Text = "发现异常";
            // 
            // lblErrCount
            // 
            this.lblErrCount.ForeColor = System.Drawing.Color.Red;
            this.lblErrCount.Name = "lblErrCount";
            this.lblErrCount.Size = new System.Drawing.Size(15, 22);
            this.lblErrCount.Text = "0";
            // 
            // lblTime
            // 
            this.lblTime.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(56, 22);
            this.lblTime.Text = "00:00:00";
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripLabel3.Image")));
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(48, 22);
            this.toolStripLabel3.Text = "用时";
            // 
            // tpNeedFix
            // 
            this.tpNeedFix.Controls.Add(this.dgvFix);
            this.tpNeedFix.Controls.Add(this.toolStrip1);
            this.tpNeedFix.Location = new System.Drawing.Point(4, 22);
            this.tpNeedFix.Name = "tpNeedFix";
            this.tpNeedFix.Padding = new System.Windows.Forms.Padding(3);
            this.tpNeedFix.Size = new System.Drawing.Size(1001, 508);
            this.tpNeedFix.TabIndex = 1;
            this.tpNeedFix.Text = "问题数据";
            this.tpNeedFix.UseVisualStyleBackColor = true;
            // 
            // dgvFix
            // 
            this.dgvFix.AllowUserToAddRows = false;
            this.dgvFix.AllowUserToDeleteRows = false;
            this.dgvFix.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dgvFix.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFix.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colChecked,
            this.colFixState,
            this.colFixCardId,
            this.colFixCardNo,
            this.colFixCardType,
            this.colFixVipName,
            this.colFixMobile,
            this.colFixResidual});
            this.dgvFix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvFix.Location = new System.Drawing.Point(3, 28);
            this.dgvFix.Name = "dgvFix";
            this.dgvFix.RowTemplate.Height = 23;
            this.dgvFix.Size = new System.Drawing.Size(995, 477);
            this.dgvFix.TabIndex = 2;
            this.dgvFix.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFix_CellContentClick);
            this.dgvFix.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFix_CellValueChanged);
            this.dgvFix.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgvFix_RowPostPaint);
            // 
            // colChecked
            // 
            this.colChecked.DataPropertyName = "checked";
            this.colChecked.HeaderText = "选择";
            this.colChecked.Name = "colChecked";
            this.colChecked.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // colFixState
            // 
            this.colFixState.DataPropertyName = "state";
            this.colFixState.HeaderText = "状态";
            this.colFixState.Name = "colFixState";
            this.colFixState.ReadOnly = true;
            this.colFixState.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colFixCardId
            // 
            this.colFixCardId.DataPropertyName = "card_id";
            this.colFixCardId.HeaderText = "会员ID";
            this.colFixCardId.Name = "colFixCardId";
            this.colFixCardId.ReadOnly = true;
            this.colFixCardId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colFixCardNo
            // 
            this.colFixCardNo.DataPropertyName = "card_no";
            this.colFixCardNo.HeaderText = "会员NO";
            this.colFixCardNo.Name = "colFixCardNo";
            this.colFixCardNo.ReadOnly = true;
            this.colFixCardNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colFixCardType
            // 
            this.colFixCardType.DataPropertyName = "card_type";
            this.colFixCardType.HeaderText = "会员类型";
            this.colFixCardType.Name = "colFixCardType";
            this.colFixCardType.ReadOnly = true;
            this.colFixCardType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colFixVipName
            // 
            this.colFixVipName.DataPropertyName = "vip_name";
            this.colFixVipName.HeaderText = "会员姓名";
            this.colFixVipName.Name = "colFixVipName";
            this.colFixVipName.ReadOnly = true;
            this.colFixVipName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colFixMobile
            // 
            this.colFixMobile.DataPropertyName = "mobile";
            this.colFixMobile.HeaderText = "手机号";
            this.colFixMobile.Name = "colFixMobile";
            this.colFixMobile.ReadOnly = true;
            this.colFixMobile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colFixResidual
            // 
            this.colFixResidual.DataPropertyName = "residual_amt";
            this.colFixResidual.HeaderText = "会员余额";
            this.colFixResidual.Name = "colFixResidual";
            this.colFixResidual.ReadOnly = true;
            this.colFixResidual.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnRepaire,
            this.btnCheckedAll,
            this.btnUnselectAll});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(995, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnRepaire
            // 
            this.btnRepaire.Image = ((System.Drawing.Image)(resources.GetObject("btnRepaire.Image")));
            this.btnRepaire.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRepaire.Name = "btnRepaire";
            this.btnRepaire.Size = new System.Drawing.Size(52, 22);
            this.btnRepaire.Text = "处理";
            this.btnRepaire.Click += new System.EventHandler(this.btnFix_Click);
            // 
            // btnCheckedAll
            // 
            this.btnCheckedAll.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckedAll.Image")));
            this.btnCheckedAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCheckedAll.Name = "btnCheckedAll";
            this.btnCheckedAll.Size = new System.Drawing.Size(52, 22);
            this.btnCheckedAll.Text = "全选";
            this.btnCheckedAll.Click += new System.EventHandler(this.btnCheckedAll_Click);
            // 
            // btnUnselectAll
            // 
            this.btnUnselectAll.Image = ((System.Drawing.Image)(resources.GetObject("btnUnselectAll.Image")));
            this.btnUnselectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUnselectAll.Name = "btnUnselectAll";
            this.btnUnselectAll.Size = new System.Drawing.Size(76, 22);
            this.btnUnselectAll.Text = "取消全选";
            this.btnUnselectAll.Click += new System.EventHandler(this.btnUnselectAll_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtCardId);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.txtvipshopurl);
            this.panel1.Controls.Add(this.chkEnable);
            this.panel1.Controls.Add(this.btnStr);
            this.panel1.Controls.Add(this.btnSearch);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txtBranch);
            this.panel1.Controls.Add(this.chkType);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1009, 139);
            this.panel1.TabIndex = 2;
            // 
            // txtCardId
            // 
            this.txtCardId.Location = new System.Drawing.Point(99, 101);
            this.txtCardId.Name = "txtCardId";
            this.txtCardId.Size = new System.Drawing.Size(247, 21);
            this.txtCardId.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "商户地址：";
            // 
            // txtvipshopurl
            // 
            this.txtvipshopurl.Enabled = false;
            this.txtvipshopurl.Location = new System.Drawing.Point(99, 26);
            this.txtvipshopurl.Name = "txtvipshopurl";
            this.txtvipshopurl.Size = new System.Drawing.Size(249, 21);
            this.txtvipshopurl.TabIndex = 7;
            this.txtvipshopurl.Text = "http://localhost:56789/";
            // 
            // chkEnable
            // 
            this.chkEnable.AutoSize = true;
            this.chkEnable.Checked = true;
            this.chkEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEnable.Location = new System.Drawing.Point(393, 25);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.Size = new System.Drawing.Size(96, 16);
            this.chkEnable.TabIndex = 5;
            this.chkEnable.Text = "仅有效会员卡";
            this.chkEnable.UseVisualStyleBackColor = true;
            // 
            // btnStr
            // 
            this.btnStr.Location = new System.Drawing.Point(831, 55);
            this.btnStr.Name = "btnStr";
            this.btnStr.Size = new System.Drawing.Size(97, 28);
            this.btnStr.TabIndex = 4;
            this.btnStr.Text = "字符串加解密";
            this.btnStr.UseVisualStyleBackColor = true;
            this.btnStr.Click += new System.EventHandler(this.btnStr_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Image = ((System.Drawing.Image)(resources.GetObject("btnSearch.Image")));
            this.btnSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSearch.Location = new System.Drawing.Point(831, 94);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(97, 28);
            this.btnSearch.TabIndex = 4;
            this.btnSearch.Text = "查询";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 106);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(83, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "会员ID/卡号：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "发卡门店：";
            // 
            // txtBranch
            // 
            this.txtBranch.Location = new System.Drawing.Point(99, 64);
            this.txtBranch.Name = "txtBranch";
            this.txtBranch.Size = new System.Drawing.Size(249, 21);
            this.txtBranch.TabIndex = 2;
            // 
            // chkType
            // 
            this.chkType.FormattingEnabled = true;
            this.chkType.Location = new System.Drawing.Point(393, 55);
            this.chkType.Name = "chkType";
            this.chkType.Size = new System.Drawing.Size(400, 68);
            this.chkType.TabIndex = 1;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FrmDecrypt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1009, 673);
            this.Controls.Add(this.tbControl);
            this.Controls.Add(this.panel1);
            this.Name = "FrmDecrypt";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "会员余额修复";
            this.Load += new System.EventHandler(this.FrmDecrypt_Load);
            this.tbControl.ResumeLayout(false);
            this.tpAll.ResumeLayout(false);
            this.tpAll.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAll)).EndInit();
            this.toolbar1.ResumeLayout(false);
            this.toolbar1.PerformLayout();
            this.tpNeedFix.ResumeLayout(false);
            this.tpNeedFix.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFix)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TabControl tbControl;
        private TabPage tpNeedFix;
        private ToolStrip toolStrip1;
        private Panel panel1;
        private CheckBox chkEnable;
        private Button btnSearch;
        private Label label1;
        private TextBox txtBranch;
        private CheckedListBox chkType;
        private TabPage tpAll;
        private Label label2;
        private TextBox txtvipshopurl;
        private ToolStrip toolbar1;
        private ToolStripLabel lblPrg;
        private ToolStripProgressBar ctlPrg;
        private ToolStripButton btnCheckedAll;
        private ToolStripLabel toolStripLabel1;
        private ToolStripLabel lblErrCount;
        private ToolStripLabel toolStripLabel2;
        private DataGridViewTextBoxColumn colState;
        private ContextMenuStrip contextMenuStrip1;
        private TextBox txtCardId;
        private Label label4;
        private ToolStripButton btnUnselectAll;
        private ToolStripSeparator toolStripSeparator1;
        private DataGridViewTextBoxColumn colCardId;
        private DataGridViewTextBoxColumn colCardNo;
        private DataGridViewTextBoxColumn colCardType;
        private DataGridViewTextBoxColumn colVipName;
        private DataGridViewTextBoxColumn colMobile;
        private DataGridViewTextBoxColumn colResidual_amt;
        private DataGridViewCheckBoxColumn colChecked;
        private DataGridViewTextBoxColumn colFixState;
        private DataGridViewTextBoxColumn colFixCardId;
        private DataGridViewTextBoxColumn colFixCardNo;
        private DataGridViewTextBoxColumn colFixCardType;
        private DataGridViewTextBoxColumn colFixVipName;
        private DataGridViewTextBoxColumn colFixMobile;
        private DataGridViewTextBoxColumn colFixResidual;
        private Button btnStr;
        private ToolStripButton btnStop;
        private ToolStripButton btnRepaire;
        private ToolStripLabel lblTime;
        private ToolStripLabel toolStripLabel3;
        private Timer timer1;
        private DataGridView dgvFix;
        private DataGridView dgvAll;
    }
}
