/*
 * Lets an operator pick a member type from a tree, browse the matching members one page at a time
 * in a grid, and write the card IDs of chosen members onto IC cards through ComFunc, with each
 * success recorded by VipInfoBLL.UpdateComFlag. Selecting a tree node loads the first page on a
 * worker thread. The search box, the paging buttons and the header sort run on the UI thread. Both
 * load paths replace ListVipInfo, set RecordCount, bind the grid and refresh the page summary and
 * paging buttons through GetChangetips. The check box column is bound to each item's IsChoose, so
 * ticks in the grid become the "1" flags that the write actions scan. Code that may run off the UI
 * thread touches controls only through the Set* helpers, which call themselves again through
 * Invoke when needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

using albeLix.Tools.Infrastructure;
using albeLix.Tools.EVipManager.BLL;
using albeLix.Tools.EVipManager.MOD;

namespace albeLix.Tools.EVipManager
{
    /// <summary>
    /// Hosted as a plugin: the host calls LoadPlugin, which shows the form modally, and reads
    /// PluginName and IsShow.
    /// </summary>
    public class FrmWrite : Form, IPlugin
    {
        /// <summary>
        /// Total number of members matching the current filter, across all pages. GetChangetips
        /// turns it into the summary text and the page count.
        /// </summary>
        int RecordCount = 0;
        /// <summary>
        /// One-based number of the page being shown. Every new tree selection or search button
        /// press resets it to 1, and the paging buttons step it by one.
        /// </summary>
        int PageIndex = 1;
        /// <summary>
        /// Rows requested per page from VipInfoBLL. It is also the divisor in DivRem, so it must
        /// stay above zero.
        /// </summary>
        int PageSize = 30;
        /// <summary>
        /// Gate for tvVipType_AfterSelect: while it is 0 the next selection event is ignored, and
        /// after the first event it stays 1.
        /// </summary>
        int count = 0;
        /// <summary>
        /// Direction of the next header sort: 0 sorts ascending, 1 sorts descending.
        /// </summary>
        int sortOrder = 0;
        /// <summary>
        /// Current page of members. The grid binds to this list, and chkAll_CheckedChanged and
        /// DoWriteMuchCard index it by grid row position.
        /// </summary>
        List<t_rm_vip_info> _listVipInfo;
        public List<t_rm_vip_info> ListVipInfo
        {
            get { return _listVipInfo; }
            set { _listVipInfo = value; }
        }

        private VipTypeBLL _vipTypeBll = new VipTypeBLL();
        private VipInfoBLL _vipInfoBll = new VipInfoBLL();
        public FrmWrite()
        {
            InitializeComponent();
            // Clears the sample summary text set in the designer, so nothing shows until a load
            // computes real counts.
            labsumtip.Text = "";
        }

        private void FrmWrite_Load(object sender, EventArgs e)
        {
            this.initData();
            // Enter in the keyword box runs the same search as the search button, with the page
            // reset to 1.
            this.txtKeyWord.KeyUp += new KeyEventHandler(txtKeyWord_KeyUp);
            // BeginInvoke queues the focus call until Load has returned, so the start box gets
            // focus after the form is shown.
            this.BeginInvoke(new MethodInvoker(() => { 
                this.txtCardIDStart.Focus();
            }));
        }

        void txtKeyWord_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.btnSearch_Click(sender,e);
            }
        }

        /// <summary>
        /// Writing is allowed only when the system parameter pos_save_card_type equals the IC card
        /// value exactly. A missing parameter yields the "" default and is refused with a message
        /// box.
        /// </summary>
        private bool TestWrite()
        {
            string cardtype = ComFunc.GetSysParm("pos_save_card_type", "");
            if (!cardtype.Equals("IC卡"))
            {
                MessageBox.Show("非IC卡类型不能写卡，请至[卡类设置]中设置！", AppInfo.AppName);
                return false;
            }
            return true;
        }

        #region 初始
        /// <summary>
        /// 数据初始化
        /// </summary>
        public void initData()
        {            
            InitVipTypeTree();            
        }

        /// <summary>
        /// 初始会员类别树
        /// </summary>
        public void InitVipTypeTree()
        {
            // Clearing first lets this be called again without duplicating nodes.
            tvVipType.Nodes.Clear();
            TreeNode topNode = new TreeNode("会员卡类别");
            // The root node's Name, "%%", is what LoadGridView receives as the type when the root
            // is selected. Child nodes carry their trimmed type_id.
            topNode.Name = "%%";

            DataTable dt = _vipTypeBll.GetVipTypeList();
            foreach (DataRow row in dt.Rows)
            {
                TreeNode innerNode = new TreeNode(row["type_name"].ToString().Trim());
                innerNode.Name = row["type_id"].ToString().Trim();
                topNode.Nodes.Add(innerNode);

            }
            tvVipType.Nodes.Add(topNode);
            tvVipType.ExpandAll();
        }

        private void tvVipType_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The first AfterSelect after the form opens does not load anything. Every later
            // selection, including reselecting the root, starts a new load thread.
            if (count > 0)
            {
                TreeNode node = e.Node;
                // A null node or a node named "-1" starts no load, but count still becomes 1
                // below.
                if (node == null || node.Name.Equals("-1"))
                {
                    return;
                }

                //加载会员记录
                Thread t = new Thread(new ParameterizedThreadStart(LoadGridView)) { Name = "LoadGridView" };
                t.Start(node.Name);
            }
            count = 1;
        }

        private void LoadGridView(object vipType)
        {
            // Each tree selection starts its own thread. The lock makes those loads run one at a
            // time, so PageIndex, RecordCount and ListVipInfo come from a single selection.
            lock (this)
            {
                SetControlVisible(true);
                SetControlEnable("pnCondition", false);
                SetControlEnable("pnOperater", false);
                SetControlEnable("dgvVipInfo", false);
                SetControlEnable("BtnUp", false);
                SetControlEnable("BtnDown", false);
                SetTipText("正在加载会员信息......");
            
                // A new type always starts on page 1. The page fetch and the count query use the
                // same type string, so RecordCount matches the list.
                PageIndex = 1;
                this.ListVipInfo = _vipInfoBll.GetVipInfoByType(vipType.ToString(), PageIndex, PageSize);
                // GetChangetips turns the record count into pages.
                RecordCount = _vipInfoBll.GetVipInfoByTypeSum(vipType.ToString());
                SetLableText("labsumtip", GetChangetips());
                BindGridView();

                SetTipText("");
                SetControlVisible(false);
                SetControlEnable("pnCondition", true);
                SetControlEnable("pnOperater", true);
                SetControlEnable("dgvVipInfo", true);
                // The paging buttons were disabled at the start and are not re-enabled here.
                // GetChangetips, called through ShowChangetips, enables each one from the new
                // RecordCount and PageIndex.
                ShowChangetips();
            }

        }

        /// <summary>
        /// 绑定表格数据
        /// </summary>
        void BindGridView()
        {
            // When called from the load thread, this runs itself again on the UI thread through
            // Invoke and returns, so the binding below always runs on the UI thread.
            if (this.dgvVipInfo.InvokeRequired)
            {
                BindGridViewDelegate delegateBind = new BindGridViewDelegate(BindGridView);
                this.Invoke(delegateBind);
                return;
            }
            // With automatic columns off, only the designer columns appear, each filled through
            // its DataPropertyName. Unchecking chkAll fires its CheckedChanged handler, which
            // clears every IsChoose on the new page.
            this.dgvVipInfo.AutoGenerateColumns = false;
            this.dgvVipInfo.DataSource = this.ListVipInfo;
            this.chkAll.Checked = false;
        }
        #endregion

        #region 写会员卡
        /// <summary>
        /// 单张写卡
        /// </summary>        
        private void btnWriteSingle_Click(object sender, EventArgs e)
        {
            #region 逻辑内容

            //验证设置是否为IC卡类型
            if (!TestWrite())
            {
                return;
            }

            string cardId = "";
            string cardNo = "";
            // Takes only the first ticked row from the top of the grid; any later ticked rows are
            // ignored by the single write.
            for (int iRow = 0; iRow < this.dgvVipInfo.RowCount; iRow++)
            {
                if (this.dgvVipInfo.Rows[iRow].Cells["colChoose"].Value.ToString() == "1")
                {
                    cardId = this.dgvVipInfo.Rows[iRow].Cells["colCardId"].Value.ToString();
                    cardNo = this.dgvVipInfo.Rows[iRow].Cells["colCardFlowno"].Value.ToString();
                    break;
                }
            }

            if (cardId == "")
            {
                MessageBox.Show("请选择需要写卡的会员信息！");
                return;
            }

            if (string.IsNullOrEmpty(cardId))
            {
                return;
            }

            // Needs a Yes answer before the card reader is touched. Any other answer leaves the
            // card and the issued flag unchanged.
            if (MessageBox.Show("您确认需要写会员卡" + cardNo +"吗？", AppInfo.AppName, MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            string errMsg = string.Empty;
            if (WriteCard(this, cardId, cardNo, ref errMsg))
            {
                MessageBox.Show("写卡成功！", AppInfo.AppName);
            }
            else
            {
                MessageBox.Show(errMsg, AppInfo.AppName);
            }
            #endregion
        }

        private bool CheckHasWriteCard()
        {
            // Returns true as soon as one item's IsChoose is "1". A null list returns false, and
            // so does an empty list, because the loop never runs.
            if (this.ListVipInfo == null || this.ListVipInfo.Count < 0)
            {
                return false;
            }

            for (int i = 0; i < this.ListVipInfo.Count; i++)
            {
                if (this.ListVipInfo[i].IsChoose.Equals("1")) 
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 批量写卡
        /// </summary>
        private void btnWriteMuch_Click(object sender, EventArgs e)
        {
            //验证设置是否为IC卡类型
            if (!TestWrite())
            {
                return;
            }

            if (!CheckHasWriteCard())
            {
                MessageBox.Show("请选择需要写卡的卡号。", AppInfo.AppName);
                return;
            }

            // The thread only posts DoWriteMuchCard back through Invoke. The whole write loop then
            // runs on the UI thread, and its message boxes are modal to this form.
            Thread t = new Thread(new ThreadStart(RunWriteMuchCard)) { Name = "writemuch" };
            t.Start();
        }

        void RunWriteMuchCard() {
            DoWriteMuchCard(this);
        }
        private delegate void Myinvoke(IWin32Window win);
        private void DoWriteMuchCard(IWin32Window win)
        {
            // The worker thread reaches this first and re-enters on the UI thread through Invoke.
            // That call blocks the worker thread until the whole batch has finished.
            if (this.InvokeRequired)
            {
                Myinvoke invoker = new Myinvoke(DoWriteMuchCard);
                this.Invoke(invoker, new object[] { win });
                return;
            }

            // The tree is also disabled, so no new page load can replace ListVipInfo while the
            // loop is walking it.
            this.SetControlVisible(true);
            this.SetControlEnable("tvVipType", false);
            this.SetControlEnable("pnCondition", false);
            this.SetControlEnable("pnOperater", false);
            this.SetControlEnable("dgvVipInfo", false);            

            #region 逻辑内容
            bool stopWriting = false;
            // Index i serves both as the list position and as the grid row handed to
            // SetGidViewSlected, so the grid rows must be in ListVipInfo order.
            for (int i = 0; i < this.ListVipInfo.Count; i++)
            {
                var item = this.ListVipInfo[i];
                if (item.IsChoose.Equals("1"))
                {
                    //选择了会员卡
                    SetGidViewSlected(i);
                    // A member whose issued flag is already "1" needs a second confirmation.
                    // Answering No skips only this member.
                    if (this._vipInfoBll.GetOneVipComflag(item.card_id) == "1")
                    {
                        string msg = string.Format("当前卡号{0}已经发过卡，是否继续发卡！",item.card_no);
                        if (MessageBox.Show(win, msg, AppInfo.AppName, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                        {
                            continue;
                        }

                    }

                    SetTipText("正在写卡" + item.card_no +"......");
                    ComFunc.WriteLog("开始写卡" + item.card_id + "......");
                    
                    string errMsg = string.Empty;
                    // WriteCard is retried for as long as it fails and the operator answers Yes.
                    // Each failure is logged with the card ID and the error message.
                    while (!WriteCard(win, item.card_id, item.card_no, ref errMsg))
                    {
                        ComFunc.WriteLog(string.Format("写卡[{1}]失败：{0}",errMsg,item.card_id));
                        string actMsg = string.Format("{0}是否重写{1}？\n是：重写； 否： 继续下一张； 取消：退出写卡", errMsg, item.card_no);
                        DialogResult result = MessageBox.Show(win, actMsg, AppInfo.AppName, MessageBoxButtons.YesNoCancel);
                        switch (result)
                        {
                            // Inside a switch, continue applies to the enclosing while, so the
                            // card is written again.
                            case DialogResult.Yes:
                                continue;
                            // This break leaves only the switch. The break after the switch then
                            // leaves the while, and the loop moves on to the next chosen member.
                            case DialogResult.No:
                                break;
                            // Cancel, or closing the box, sets the flag that ends the whole batch
                            // after this member.
                            default:
                                stopWriting = true;
                                break;
                        }
                        break;
                    }

                    if (stopWriting)
                    {
                        break;
                    }

                    // Success is detected by the exact text WriteCard puts in errMsg when the
                    // write and the flag update both succeed. A skipped failure leaves its error
                    // text there instead, so no success box appears.
                    if (errMsg == "写卡成功！")
                    {
                        ComFunc.WriteLog(string.Format("写卡[{0}]结果：{1}",item.card_id,errMsg));
                        MessageBox.Show("卡号：" + item.card_no + "写卡成功！", AppInfo.AppName);
                    }

                }
            }
            #endregion
            this.SetControlVisible(false);
            this.SetControlEnable("tvVipType", true);
            this.SetControlEnable("pnCondition", true);
            this.SetControlEnable("pnOperater", true);
            this.SetControlEnable("dgvVipInfo", true);
        }
        #endregion

        #region UI设置

        /// <summary>
        /// Sets the text of the red status label. Like the other Set* helpers, it calls itself
        /// again through Invoke when called off the UI thread.
        /// </summary>
        private void SetTipText(string text)
        {
            if (this.InvokeRequired)
            {
                SetControlTextDelegate delegateSetText = new SetControlTextDelegate(SetTipText);
                this.Invoke(delegateSetText, new object[] { text });
                return;
            }
            this.lbTipText.Text = text;
        }

        /// <summary>
        /// Only "labsumtip" maps to a control. Any other name is ignored without an error.
        /// </summary>
        private void SetLableText(string controlName, string text)
        {
            Control ctrl = null;
            switch (controlName)
            {
                case "labsumtip":ctrl = this.labsumtip;break;
            }

            if (ctrl == null)
            {
                return;
            }
            if (ctrl.InvokeRequired)
            {
                SetLableTextDelegate delegateSetText = new SetLableTextDelegate(SetLableText);
                this.Invoke(delegateSetText, new object[] { controlName,text });
                return;
            }
            ctrl.Text = text;
        }


        private void SetControlVisible(bool value)
        {
            if (this.InvokeRequired)
            {
                SetControlVisibleDelegate delegateSetVisible = new SetControlVisibleDelegate(SetControlVisible);
                this.Invoke(delegateSetVisible, new object[] { value });
                return;
            }
            this.pnShowTip.Visible = value;
        }

        /// <summary>
        /// Maps a fixed set of control names to controls. An unknown name returns without doing
        /// anything, so a misspelt name fails silently.
        /// </summary>
        private void SetControlEnable(string controlName, bool value)
        {
            Control ctrl = null;
            switch (controlName)
            {
                case "tvVipType": ctrl = this.tvVipType; break;
                case "pnCondition": ctrl = this.pnCondition; break;
                case "pnOperater": ctrl = this.pnOperater; break;
                case "dgvVipInfo": ctrl = this.dgvVipInfo; break;
                case "BtnUp": ctrl = this.BtnUp; break;
                case "BtnDown": ctrl = this.BtnDown; break;
            }

            if (ctrl == null)
            {
                return;
            }

            if (ctrl.InvokeRequired)
            {
                SetControlEnableDelegate delegateSetEnable = new SetControlEnableDelegate(SetControlEnable);
                this.Invoke(delegateSetEnable, new object[] { controlName,value });
                return;
            }
            ctrl.Enabled = value;
        }

        private void SetGidViewSlected(int index)
        {
            if (this.dgvVipInfo.InvokeRequired)
            {
                SetGidViewSlectedDelegate delegateSelected = new SetGidViewSlectedDelegate(SetGidViewSlected);
                this.Invoke(delegateSelected, new object[] {  index});
                return;
            }
            this.dgvVipInfo.Rows[index].Selected = true;
            // Scrolls so that up to three rows above the selected one stay in view. Example: index
            // 10 gives first row 7, and index 2 gives first row 1.
            int firstIndex = index;
            for (int i = 3; i > 0; i--)
            {
                if (index - i > 0)
                {
                    firstIndex = index - i;
                    break;
                }
            }
            this.dgvVipInfo.FirstDisplayedScrollingRowIndex = firstIndex;
        }

        #endregion

        /// <summary>
        /// Returns true only when the card is read, the operator agrees to overwrite any existing
        /// number, the ID is written, and UpdateComFlag succeeds. On every failure path errMsg
        /// holds the reason.
        /// </summary>
        private bool WriteCard(IWin32Window win, string cardId,string cardNo, ref string errMsg)
        {
            errMsg = string.Empty;

            string cardNoOld = string.Empty;//从卡取出的卡号
            decimal balance = 0;

            if (string.IsNullOrEmpty(cardId))
            {
                errMsg = "卡号为空";
                return false;
            }

            #region 读取卡
            // Reads the number already on the card and its balance in "Write" mode. If the read
            // fails, errMsg keeps whatever GetCardNoFromIC put into it.
            if (!ComFunc.GetCardNoFromIC(ref cardNoOld, ref balance, ref errMsg, "", "Write"))
            {
                return false;
            }
            // A card that already holds a non-blank number is overwritten only after a Yes. A
            // blank card goes straight to writing.
            if (!string.IsNullOrEmpty(cardNoOld.Trim()) && MessageBox.Show(win, "当前卡已被使用，卡号是：" + cardNoOld.Trim() + "，是否覆盖当前信息？", AppInfo.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.No)
            {
                errMsg = "当前卡已被使用,不覆盖当前信息";
                return false;
            }
            #endregion

            // cardId is passed by ref, so UpdateComFlag below receives whatever value
            // WriteCardNoToIC leaves in it.
            if (ComFunc.WriteCardNoToIC(ref cardId,ref errMsg))
            {
                //更新发卡标志
                if (this._vipInfoBll.UpdateComFlag(cardId))
                {
                    // DoWriteMuchCard compares errMsg against this exact text to decide whether to
                    // show its own success box, so both strings must stay identical.
                    errMsg = "写卡成功！";
                    return true;
                }
                else
                {
                    errMsg = "更新发卡标示失败，请重新写卡！";
                    return false;
                }
            }
            else
            {
                // Supplies a generic message only when the write call failed without giving a
                // reason.
                if (errMsg == string.Empty)
                {
                    errMsg = "写卡失败！";
                }
                return false;
            }
                        
        }

        /// <summary>
        /// Writes both the grid cell and the list item at the same index, so grid row i and
        /// ListVipInfo[i] must be the same member.
        /// </summary>
        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            bool state = this.chkAll.Checked;
            for (int i = 0; i < this.dgvVipInfo.Rows.Count; i++)
            {
                this.dgvVipInfo["colChoose", i].Value = state;
                this.ListVipInfo[i].IsChoose = state ? "1" : "0";
            }
        }

        /// <summary>
        /// Draws the one-based row number, right-aligned and vertically centred, in the row header,
        /// leaving 4 pixels of right margin.
        /// </summary>
        private void dgvVipInfo_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, this.dgvVipInfo.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), this.dgvVipInfo.RowHeadersDefaultCellStyle.Font, rectangle, this.dgvVipInfo.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // A new search always starts on page 1; the paging buttons call SearchText directly so
            // they keep their page.
            PageIndex = 1;
            SearchText();
        }

        private void SearchText()
        {
            string keyword = this.txtKeyWord.Text.Trim();
            // The grey hint text is treated as an empty keyword, because the box still holds the
            // hint whenever the operator has not typed anything.
            if (keyword == "关键字可输入会员ID、会员卡号、姓名、身份证号、联系电话进行查询") keyword = "";
            this.ListVipInfo = _vipInfoBll.GetVipInfoByType(this.tvVipType.SelectedNode.Name, this.txtCardIDEnd.Text.Trim(), this.txtCardIDStart.Text.Trim(),keyword , PageIndex, PageSize);
            RecordCount = _vipInfoBll.GetVipInfoByTypeSum(this.tvVipType.SelectedNode.Name, this.txtCardIDEnd.Text.Trim(), this.txtCardIDStart.Text.Trim(), keyword);

            // Sorting happens after paging, so it orders only the rows of this page by start date,
            // not the whole result set.
            this.ListVipInfo = this.ListVipInfo.OrderBy(o => o.vip_start_date).ToList();
            this.dgvVipInfo.AutoGenerateColumns = false;
            this.dgvVipInfo.DataSource = this.ListVipInfo;
            this.chkAll.Checked = false;


            ShowChangetips();
        }

        #region IPlugin 成员

        public void LoadPlugin()
        {
            // ShowDialog blocks the host until the form closes.
            this.ShowDialog();
        }

        public string PluginName
        {
            get { return "会员发卡"; }
        }
        public bool IsShow
        {
            // Reports the form's current Visible state, so it is false before LoadPlugin and after
            // the form closes.
            get { return this.Visible; }
        }

        #endregion

        private void btnClear_Click(object sender, EventArgs e)
        {
            #region 逻辑内容
            // Works on the highlighted row, not on the ticked check boxes.
            if (dgvVipInfo.SelectedRows.Count <= 0)
            {
                MessageBox.Show("请选择需要清除的会员信息！");
                return;
            }

            string cardId = this.dgvVipInfo.SelectedRows[0].Cells["colCardId"].Value.ToString();

            if (string.IsNullOrEmpty(cardId))
            {
                return;
            }

            if (MessageBox.Show("您确认需要清除会员卡" + cardId + "吗？", AppInfo.AppName, MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            string errMsg = string.Empty;
            // Shows ComFunc.BlankOut's error text when it fails. The member's issued flag is not
            // touched either way.
            if (ComFunc.BlankOut(cardId, ref errMsg))
            {
                MessageBox.Show("清除会员卡成功！", AppInfo.AppName);
            }
            else
            {
                MessageBox.Show(errMsg, AppInfo.AppName);
            }
            #endregion
        }

        private void FrmWrite_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape closes the form.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void txtKeyWord_Enter(object sender, EventArgs e)
        {
            // Clears the hint only if it is still present, so text the operator typed is kept when
            // they return to the box.
            if (this.txtKeyWord.Text == "关键字可输入会员ID、会员卡号、姓名、身份证号、联系电话进行查询")
            {
                this.txtKeyWord.Text = "";
            }
            this.txtKeyWord.ForeColor = Color.Black;

            this.txtKeyWord.Select();
        }

        private void txtKeyWord_Leave(object sender, EventArgs e)
        {
            // An empty box gets the grey hint back, which SearchText then treats as an empty
            // keyword.
            if (this.txtKeyWord.Text == "")
            {
                this.txtKeyWord.Text = "关键字可输入会员ID、会员卡号、姓名、身份证号、联系电话进行查询";
                this.txtKeyWord.ForeColor = Color.Silver;
            }
        }

        private void btnReadC_Click(object sender, EventArgs e)
        {
            // Opens the card reader settings form modally. Nothing on this form is reloaded
            // afterwards.
            FrmCardSetup frmSetup = new FrmCardSetup();
            frmSetup.ShowDialog();
        }

        private void txtCardIDStart_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves to the end box only when the start box holds non-blank text.
            if (e.KeyCode == Keys.Enter && txtCardIDStart.Focused && !string.IsNullOrEmpty(txtCardIDStart.Text.Trim()))
            {
                this.txtCardIDEnd.Focus();
            }
        }

        private void txtCardIDEnd_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the search only when the end box holds non-blank text.
            if (e.KeyCode == Keys.Enter && txtCardIDEnd.Focused && !string.IsNullOrEmpty(txtCardIDEnd.Text.Trim()))
            {
                this.btnSearch_Click(sender, e);
            }
        }

        private void dgvVipInfo_SelectionChanged(object sender, EventArgs e)
        {
            if (this.dgvVipInfo.SelectedRows.Count < 1)
            {
                return;
            }
            // Balances are shown encrypted. A value that does not parse as a decimal is decrypted,
            // and the plain figure is written back so the next selection of that row parses
            // directly.
            string vipamt =  this.dgvVipInfo.SelectedRows[0].Cells["residual_amt"].Value.ToString();
            decimal residual = 0;
            try
            {
                if (!Decimal.TryParse(vipamt, out residual))
                {
                    residual = Gfunc.DecryptMoney(vipamt);
                    this.dgvVipInfo.SelectedRows[0].Cells["residual_amt"].Value = residual.ToString();
                }
            }
            catch (Exception ex)
            {
                // If decryption throws, the card ID, the raw value and the exception are logged, a
                // message box is shown, and the cell keeps its raw value.
                LogHelper.Vip(string.Format("会员({0})余额({1})解密异常：{2}",this.dgvVipInfo.SelectedRows[0].Cells["colCardId"].Value.ToString(),vipamt, ex.ToString()));
                MessageBox.Show(string.Format("会员({0})余额({1})解密异常：余额默认为0", this.dgvVipInfo.SelectedRows[0].Cells["colCardId"].Value.ToString(), vipamt));
            }
        }

        private void dgvVipInfo_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Sorts the list currently bound to the grid, not ListVipInfo. Clicking while nothing
            // is bound returns before sortOrder flips.
            List<t_rm_vip_info> boundList = this.dgvVipInfo.DataSource as List<t_rm_vip_info>;
            if (boundList == null) return;
            string colname = this.dgvVipInfo.Columns[e.ColumnIndex].Name;
            // sortOrder flips on every header click, including columns that are not handled
            // below. So the direction alternates across all columns, not per column.
            if (sortOrder == 0)
            {
                //升序
                switch (colname)
                {
                    case "vip_start_date":
                        // Unbinding first makes the grid rebuild its rows from the new sorted
                        // list. ListVipInfo keeps its old order, so sorted row indexes no longer
                        // match list indexes.
                        this.dgvVipInfo.DataSource = null;
                        this.dgvVipInfo.DataSource = boundList.OrderBy(o => o.vip_start_date).ToList();
                        break;
                    case "vip_end_date":
                        this.dgvVipInfo.DataSource = null;
                        this.dgvVipInfo.DataSource = boundList.OrderBy(o => o.vip_end_date).ToList();
                        break;
                    case "oper_date":
                        this.dgvVipInfo.DataSource = null;
                        this.dgvVipInfo.DataSource = boundList.OrderBy(o => o.oper_date).ToList();
                        break;
                }
                sortOrder = 1;
            }
            else
            {
                switch (colname)
                {
                    case "vip_start_date":
                        this.dgvVipInfo.DataSource = null;
                        this.dgvVipInfo.DataSource = boundList.OrderByDescending(o => o.vip_start_date).ToList();
                        break;
                    case "vip_end_date":
                        this.dgvVipInfo.DataSource = null;
                        this.dgvVipInfo.DataSource = boundList.OrderByDescending(o => o.vip_end_date).ToList();
                        break;
                    case "oper_date":
                        this.dgvVipInfo.DataSource = null;
                        this.dgvVipInfo.DataSource = boundList.OrderByDescending(o => o.oper_date).ToList();
                        break;
                }
                sortOrder = 0;
            }
        }

        /// <summary>
        /// Needs a selected row. The lower bound is not checked here; GetChangetips disables this
        /// button on page 1.
        /// </summary>
        private void BtnUp_Click(object sender, EventArgs e)
        {
            if (this.dgvVipInfo.SelectedRows.Count < 1)
            {
                return;
            }
            this.PageIndex--;
            this.SearchText();
        }

        /// <summary>
        /// Needs a selected row. The upper bound is not checked here; GetChangetips disables this
        /// button on the last page.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            if (this.dgvVipInfo.SelectedRows.Count < 1)
            {
                return;
            }
            this.PageIndex++;
            this.SearchText();
        }

        void ShowChangetips()
        {
            SetLableText("labsumtip", GetChangetips());
        }

        /// <summary>
        /// Besides building the summary text, this enables or disables both paging buttons, so
        /// every call also refreshes the button states.
        /// </summary>
        string GetChangetips()
        {
            string tips = "";
            if (RecordCount == 0)
            {
                tips = "共0条记录。";
                this.SetControlEnable("BtnUp", false);
                this.SetControlEnable("BtnDown", false);
            }
            else
            {
                // Example: 54 records with PageSize 30 gives 2 pages. On page 2, Up is enabled and
                // Down is disabled.
                int pageCount = DivRem(RecordCount, PageSize);
                // The per-page figure shown is the smaller of PageSize and RecordCount. Example: 12
                // records shows 12 per page.
                tips = String.Format("共{0}条记录，每页{1}条，共{2}页，当前为{3}页。", RecordCount, PageSize > RecordCount ? RecordCount : PageSize, pageCount, PageIndex);
                if (PageIndex == 1 || pageCount == 1)
                {
                    this.SetControlEnable("BtnUp", false);
                }
                else
                {
                    this.SetControlEnable("BtnUp", true);
                }

                if (pageCount == PageIndex || pageCount == 1)
                {
                    this.SetControlEnable("BtnDown", false);
                }
                else
                {
                    this.SetControlEnable("BtnDown", true);
                }
            }
            return tips;
        }

        /// <summary>
        /// Division that rounds up: the quotient gains one whenever there is a remainder. Example:
        /// 60/30 gives 2, and 61/30 gives 3. A zero b throws DivideByZeroException.
        /// </summary>
        int DivRem(int a, int b)
        {
            int n;
            int m = Math.DivRem(a, b, out n);
            if (n > 0)
            {
                m = m + 1;
            }
            return m;
        }

        #region 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the components container only when called from Dispose(). The base class then
        /// disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and grid columns. Each column is filled through its
        /// DataPropertyName, and the check box column maps IsChoose "1" and "0" to ticked and
        /// unticked.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWrite));
            this.tvVipType = new System.Windows.Forms.TreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pnCondition = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnReadC = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.txtCardIDEnd = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtKeyWord = new System.Windows.Forms.TextBox();
            this.txtCardIDStart = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pnOperater = new System.Windows.Forms.Panel();
            this.btnClear = new System.Windows.Forms.Button();
            this.chkAll = new System.Windows.Forms.CheckBox();
            this.btnWriteMuch = new System.Windows.Forms.Button();
            this.btnWriteSingle = new System.Windows.Forms.Button();
            this.dgvVipInfo = new System.Windows.Forms.DataGridView();
            this.colChoose = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.comflag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCardId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCardFlowno = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vip_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vip_start_date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vip_end_date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.card_status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.acc_num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dec_num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.now_acc_num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.residual_amt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oper_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oper_date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.use_num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vip_sex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.birthday = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mobile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vip_tel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vip_email = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.live_place = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vip_add = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.favor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dress_size = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trousers_size = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vip_tax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.memo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnShowTip = new System.Windows.Forms.Panel();
            this.lbTipText = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pnlGrid = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.BtnUp = new System.Windows.Forms.Button();
            this.BtnDown = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labsumtip = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.pnCondition.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnOperater.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVipInfo)).BeginInit();
            this.pnShowTip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnlGrid.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvVipType
            // 
            this.tvVipType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvVipType.Location = new System.Drawing.Point(5, 27);
            this.tvVipType.Name = "tvVipType";
            this.tvVipType.Size = new System.Drawing.Size(195, 649);
            this.tvVipType.TabIndex = 0;
            this.tvVipType.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvVipType_AfterSelect);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(195, 22);
            this.panel1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.Location = new System.Drawing.Point(15, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "会员类型";
            // 
            // pnCondition
            // 
            this.pnCondition.Controls.Add(this.groupBox1);
            this.pnCondition.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnCondition.Location = new System.Drawing.Point(0, 5);
            this.pnCondition.Name = "pnCondition";
            this.pnCondition.Padding = new System.Windows.Forms.Padding(10);
            this.pnCondition.Size = new System.Drawing.Size(1062, 106);
            this.pnCondition.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labsumtip);
            this.groupBox1.Controls.Add(this.btnReadC);
            this.groupBox1.Controls.Add(this.btnSearch);
            this.groupBox1.Controls.Add(this.txtCardIDEnd);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtKeyWord);
            this.groupBox1.Controls.Add(this.txtCardIDStart);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Location = new System.Drawing.Point(10, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1042, 86);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "查询条件";
            // 
            // btnReadC
            // 
            this.btnReadC.Location = new System.Drawing.Point(499, 51);
            this.btnReadC.Name = "btnReadC";
            this.btnReadC.Size = new System.Drawing.Size(75, 23);
            this.btnReadC.TabIndex = 4;
            this.btnReadC.Text = "读写器设置";
            this.btnReadC.UseVisualStyleBackColor = true;
            this.btnReadC.Click += new System.EventHandler(this.btnReadC_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(499, 15);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 28);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.Text = "查询";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtCardIDEnd
            // 
            this.txtCardIDEnd.Location = new System.Drawing.Point(264, 17);
            this.txtCardIDEnd.Name = "txtCardIDEnd";
            this.txtCardIDEnd.Size = new System.Drawing.Size(181, 21);
            this.txtCardIDEnd.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(241, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "到";
            // 
            // txtKeyWord
            // 
            this.txtKeyWord.ForeColor = System.Drawing.Color.Silver;
            this.txtKeyWord.Location = new System.Drawing.Point(63, 45);
            this.txtKeyWord.Name = "txtKeyWord";
            this.txtKeyWord.Size = new System.Drawing.Size(382, 21);
            this.txtKeyWord.TabIndex = 0;
            this.txtKeyWord.Text = "关键字可输入会员ID、会员卡号、姓名、身份证号、联系电话进行查询";
            this.txtKeyWord.Enter += new System.EventHandler(this.txtKeyWord_Enter);
            this.txtKeyWord.Leave += new System.EventHandler(this.txtKeyWord_Leave);
            // 
            // txtCardIDStart
            // 
            this.txtCardIDStart.Location = new System.Drawing.Point(63, 17);
            this.txtCardIDStart.Name = "txtCardIDStart";
            this.txtCardIDStart.Size = new System.Drawing.Size(170, 21);
            this.txtCardIDStart.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "关 键 字:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "会员ID从:";
            // 
            // pnOperater
            // 
            this.pnOperater.Controls.Add(this.btnClear);
            this.pnOperater.Controls.Add(this.chkAll);
            this.pnOperater.Controls.Add(this.btnWriteMuch);
            this.pnOperater.Controls.Add(this.btnWriteSingle);
            this.pnOperater.Location = new System.Drawing.Point(0, 3);
            this.pnOperater.Name = "pnOperater";
            this.pnOperater.Padding = new System.Windows.Forms.Padding(10);
            this.pnOperater.Size = new System.Drawing.Size(268, 36);
            this.pnOperater.TabIndex = 3;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(563, 4);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 6;
            this.btnClear.Text = "清空制卡密码";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Visible = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // chkAll
            // 
            this.chkAll.AutoSize = true;
            this.chkAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chkAll.Location = new System.Drawing.Point(107, 11);
            this.chkAll.Name = "chkAll";
            this.chkAll.Size = new System.Drawing.Size(48, 16);
            this.chkAll.TabIndex = 5;
            this.chkAll.Text = "全选";
            this.chkAll.UseVisualStyleBackColor = true;
            this.chkAll.CheckedChanged += new System.EventHandler(this.chkAll_CheckedChanged);
            // 
            // btnWriteMuch
            // 
            this.btnWriteMuch.Location = new System.Drawing.Point(16, 4);
            this.btnWriteMuch.Name = "btnWriteMuch";
            this.btnWriteMuch.Size = new System.Drawing.Size(75, 28);
            this.btnWriteMuch.TabIndex = 4;
            this.btnWriteMuch.Text = "写IC卡";
            this.btnWriteMuch.UseVisualStyleBackColor = true;
            this.btnWriteMuch.Click += new System.EventHandler(this.btnWriteMuch_Click);
            // 
            // btnWriteSingle
            // 
            this.btnWriteSingle.Location = new System.Drawing.Point(179, 4);
            this.btnWriteSingle.Name = "btnWriteSingle";
            this.btnWriteSingle.Size = new System.Drawing.Size(75, 28);
            this.btnWriteSingle.TabIndex = 3;
            this.btnWriteSingle.Text = "写IC卡";
            this.btnWriteSingle.UseVisualStyleBackColor = true;
            this.btnWriteSingle.Visible = false;
            this.btnWriteSingle.Click += new System.EventHandler(this.btnWriteSingle_Click);
            // 
            // dgvVipInfo
            // 
            this.dgvVipInfo.AllowUserToAddRows = false;
            this.dgvVipInfo.AllowUserToDeleteRows = false;
            this.dgvVipInfo.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvVipInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvVipInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvVipInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colChoose,
            this.comflag,
            this.colCardId,
            this.colCardFlowno,
            this.vip_name,
            this.vip_start_date,
            this.vip_end_date,
            this.card_status,
            this.acc_num,
            this.dec_num,
            this.now_acc_num,
            this.residual_amt,
            this.oper_id,
            this.oper_date,
            this.use_num,
            this.vip_sex,
            this.birthday,
            this.mobile,
            this.vip_tel,
            this.vip_email,
            this.live_place,
            this.vip_add,
            this.favor,
            this.dress_size,
            this.trousers_size,
            this.vip_tax,
            this.memo});
            this.dgvVipInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvVipInfo.Location = new System.Drawing.Point(3, 17);
            this.dgvVipInfo.MultiSelect = false;
            this.dgvVipInfo.Name = "dgvVipInfo";
            this.dgvVipInfo.RowTemplate.Height = 23;
            this.dgvVipInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvVipInfo.Size = new System.Drawing.Size(1036, 502);
            this.dgvVipInfo.TabIndex = 4;
            this.dgvVipInfo.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvVipInfo_ColumnHeaderMouseClick);
            this.dgvVipInfo.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgvVipInfo_RowPostPaint);
            this.dgvVipInfo.SelectionChanged += new System.EventHandler(this.dgvVipInfo_SelectionChanged);
            // 
            // colChoose
            // 
            this.colChoose.DataPropertyName = "IsChoose";
            this.colChoose.FalseValue = "0";
            this.colChoose.HeaderText = "选择";
            this.colChoose.Name = "colChoose";
            this.colChoose.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colChoose.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colChoose.TrueValue = "1";
            this.colChoose.Width = 60;
            // 
            // comflag
            // 
            this.comflag.DataPropertyName = "comflag";
            this.comflag.HeaderText = "是否发卡";
            this.comflag.Name = "comflag";
            this.comflag.ReadOnly = true;
            // 
            // colCardId
            // 
            this.colCardId.DataPropertyName = "card_id";
            this.colCardId.HeaderText = "会员ID";
            this.colCardId.Name = "colCardId";
            this.colCardId.ReadOnly = true;
            // 
            // colCardFlowno
            // 
            this.colCardFlowno.DataPropertyName = "card_no";
            this.colCardFlowno.HeaderText = "卡号";
            this.colCardFlowno.Name = "colCardFlowno";
            this.colCardFlowno.ReadOnly = true;
            // 
            // vip_name
            // 
            this.vip_name.DataPropertyName = "vip_name";
            this.vip_name.HeaderText = "姓名";
            this.vip_name.Name = "vip_name";
            this.vip_name.ReadOnly = true;
            // 
            // vip_start_date
            // 
            this.vip_start_date.DataPropertyName = "vip_start_date";
            this.vip_start_date.HeaderText = "起始日期";
            this.vip_start_date.Name = "vip_start_date";
            this.vip_start_date.ReadOnly = true;
            // 
            // vip_end_date
            // 
            this.vip_end_date.DataPropertyName = "vip_end_date";
            this.vip_end_date.HeaderText = "结束日期";
            this.vip_end_date.Name = "vip_end_date";
            this.vip_end_date.ReadOnly = true;
            // 
            // card_status
            // 
            this.card_status.DataPropertyName = "cardStatusTextEshop";
            this.card_status.HeaderText = "状态";
            this.card_status.Name = "card_status";
            this.card_status.ReadOnly = true;
            // 
            // acc_num
            // 
            this.acc_num.DataPropertyName = "acc_num";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "#0.00";
            this.acc_num.DefaultCellStyle = dataGridViewCellStyle2;
            this.acc_num.HeaderText = "累计积分";
            this.acc_num.Name = "acc_num";
            this.acc_num.ReadOnly = true;
            // 
            // dec_num
            // 
            this.dec_num.DataPropertyName = "dec_num";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "#0.00";
            this.dec_num.DefaultCellStyle = dataGridViewCellStyle3;
            this.dec_num.HeaderText = "已用积分";
            this.dec_num.Name = "dec_num";
            this.dec_num.ReadOnly = true;
            // 
            // now_acc_num
            // 
            this.now_acc_num.DataPropertyName = "now_acc_num";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "#0.00";
            this.now_acc_num.DefaultCellStyle = dataGridViewCellStyle4;
            this.now_acc_num.HeaderText = "剩余积分";
            this.now_acc_num.Name = "now_acc_num";
            this.now_acc_num.ReadOnly = true;
            // 
            // residual_amt
            // 
            this.residual_amt.DataPropertyName = "residual_amt";
            this.residual_amt.HeaderText = "余额";
            this.residual_amt.Name = "residual_amt";
            this.residual_amt.ReadOnly = true;
            // 
            // oper_id
            // 
            this.oper_id.DataPropertyName = "oper_id";
            this.oper_id.HeaderText = "发卡人";
            this.oper_id.Name = "oper_id";
            this.oper_id.ReadOnly = true;
            // 
            // oper_date
            // 
            this.oper_date.DataPropertyName = "oper_date";
            this.oper_date.HeaderText = "发卡日期";
            this.oper_date.Name = "oper_date";
            this.oper_date.ReadOnly = true;
            // 
            // use_num
            // 
            this.use_num.DataPropertyName = "use_num";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "#0";
            this.use_num.DefaultCellStyle = dataGridViewCellStyle5;
            this.use_num.HeaderText = "剩余次数";
            this.use_num.Name = "use_num";
            this.use_num.ReadOnly = true;
            // 
            // vip_sex
            // 
            this.vip_sex.DataPropertyName = "vip_sex";
            this.vip_sex.HeaderText = "性别";
            this.vip_sex.Name = "vip_sex";
            this.vip_sex.ReadOnly = true;
            // 
            // birthday
            // 
            this.birthday.DataPropertyName = "birthday";
            this.birthday.HeaderText = "生日";
            this.birthday.Name = "birthday";
            this.birthday.ReadOnly = true;
            // 
            // mobile
            // 
            this.mobile.DataPropertyName = "mobile";
            this.mobile.HeaderText = "手机";
            this.mobile.Name = "mobile";
            this.mobile.ReadOnly = true;
            // 
            // vip_tel
            // 
            this.vip_tel.DataPropertyName = "vip_tel";
            this.vip_tel.HeaderText = "电话";
            this.vip_tel.Name = "vip_tel";
            this.vip_tel.ReadOnly = true;
            // 
            // vip_email
            // 
            this.vip_email.DataPropertyName = "vip_email";
            this.vip_email.HeaderText = "E-mail";
            this.vip_email.Name = "vip_email";
            this.vip_email.ReadOnly = true;
            // 
            // live_place
            // 
            this.live_place.DataPropertyName = "live_place";
            this.live_place.HeaderText = "居住地";
            this.live_place.Name = "live_place";
            this.live_place.ReadOnly = true;
            // 
            // vip_add
            // 
            this.vip_add.DataPropertyName = "vip_add";
            this.vip_add.HeaderText = "通讯地址";
            this.vip_add.Name = "vip_add";
            this.vip_add.ReadOnly = true;
            // 
            // favor
            // 
            this.favor.DataPropertyName = "favor";
            this.favor.HeaderText = "爱好";
            this.favor.Name = "favor";
            this.favor.ReadOnly = true;
            // 
            // dress_size
            // 
            this.dress_size.DataPropertyName = "dress_size";
            this.dress_size.HeaderText = "上衣尺寸";
            this.dress_size.Name = "dress_size";
            this.dress_size.ReadOnly = true;
            this.dress_size.Visible = false;
            // 
            // trousers_size
            // 
            this.trousers_size.DataPropertyName = "trousers_size";
            this.trousers_size.HeaderText = "裤子尺寸";
            this.trousers_size.Name = "trousers_size";
            this.trousers_size.ReadOnly = true;
            this.trousers_size.Visible = false;
            // 
            // vip_tax
            // 
            this.vip_tax.DataPropertyName = "vip_tax";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "#0.00";
            this.vip_tax.DefaultCellStyle = dataGridViewCellStyle6;
            this.vip_tax.HeaderText = "会费";
            this.vip_tax.Name = "vip_tax";
            this.vip_tax.ReadOnly = true;
            // 
            // memo
            // 
            this.memo.DataPropertyName = "memo";
            this.memo.HeaderText = "备注";
            this.memo.Name = "memo";
            this.memo.ReadOnly = true;
            this.memo.Width = 180;
            // 
            // pnShowTip
            // 
            this.pnShowTip.Controls.Add(this.lbTipText);
            this.pnShowTip.Location = new System.Drawing.Point(269, 3);
            this.pnShowTip.Name = "pnShowTip";
            this.pnShowTip.Size = new System.Drawing.Size(211, 36);
            this.pnShowTip.TabIndex = 5;
            this.pnShowTip.Visible = false;
            // 
            // lbTipText
            // 
            this.lbTipText.AutoSize = true;
            this.lbTipText.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTipText.ForeColor = System.Drawing.Color.Red;
            this.lbTipText.Location = new System.Drawing.Point(6, 8);
            this.lbTipText.Name = "lbTipText";
            this.lbTipText.Size = new System.Drawing.Size(122, 19);
            this.lbTipText.TabIndex = 1;
            this.lbTipText.Text = "正在写卡...";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tvVipType);
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(5, 5, 0, 5);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pnlGrid);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.pnCondition);
            this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(0, 5, 5, 5);
            this.splitContainer1.Size = new System.Drawing.Size(1268, 681);
            this.splitContainer1.SplitterDistance = 200;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 6;
            // 
            // pnlGrid
            // 
            this.pnlGrid.Controls.Add(this.groupBox2);
            this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGrid.Location = new System.Drawing.Point(0, 152);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Padding = new System.Windows.Forms.Padding(10, 1, 10, 1);
            this.pnlGrid.Size = new System.Drawing.Size(1062, 524);
            this.pnlGrid.TabIndex = 5;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dgvVipInfo);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(10, 1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1042, 522);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "会员信息（会员余额已加密，查看选中行自动解密）";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.pnOperater);
            this.panel2.Controls.Add(this.pnShowTip);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 111);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1062, 41);
            this.panel2.TabIndex = 6;
            // 
            // BtnUp
            // 
            this.BtnUp.Location = new System.Drawing.Point(25, 4);
            this.BtnUp.Name = "BtnUp";
            this.BtnUp.Size = new System.Drawing.Size(75, 28);
            this.BtnUp.TabIndex = 2;
            this.BtnUp.Text = "上一页";
            this.BtnUp.UseVisualStyleBackColor = true;
            this.BtnUp.Click += new System.EventHandler(this.BtnUp_Click);
            // 
            // BtnDown
            // 
            this.BtnDown.Location = new System.Drawing.Point(106, 4);
            this.BtnDown.Name = "BtnDown";
            this.BtnDown.Size = new System.Drawing.Size(75, 28);
            this.BtnDown.TabIndex = 3;
            this.BtnDown.Text = "下一页";
            this.BtnDown.UseVisualStyleBackColor = true;
            this.BtnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.BtnUp);
            this.panel3.Controls.Add(this.BtnDown);
            this.panel3.Location = new System.Drawing.Point(484, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(484, 36);
            this.panel3.TabIndex = 6;
            // 
            // labsumtip
            // 
            this.labsumtip.AutoSize = true;
            this.labsumtip.ForeColor = System.Drawing.Color.Blue;
            this.labsumtip.Location = new System.Drawing.Point(581, 57);
            this.labsumtip.Name = "labsumtip";
            this.labsumtip.Size = new System.Drawing.Size(245, 12);
            this.labsumtip.TabIndex = 4;
            this.labsumtip.Text = "共54条记录，每页30条，共3页，当前为1页。";
            // 
            // FrmWrite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(1268, 681);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmWrite";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "会员发卡";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmWrite_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmWrite_KeyUp);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnCondition.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnOperater.ResumeLayout(false);
            this.pnOperater.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVipInfo)).EndInit();
            this.pnShowTip.ResumeLayout(false);
            this.pnShowTip.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.pnlGrid.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TreeView tvVipType;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnCondition;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.TextBox txtCardIDStart;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel pnOperater;
        private System.Windows.Forms.Button btnWriteMuch;
        private System.Windows.Forms.Button btnWriteSingle;
        private System.Windows.Forms.DataGridView dgvVipInfo;
        private System.Windows.Forms.CheckBox chkAll;
        private System.Windows.Forms.Panel pnShowTip;
        private System.Windows.Forms.Label lbTipText;
        private System.Windows.Forms.TextBox txtCardIDEnd;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtKeyWord;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel pnlGrid;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadC;
        /// <summary>
        /// Bound to IsChoose, so ticking a box sets the item's IsChoose to "1". CheckHasWriteCard
        /// and DoWriteMuchCard read that flag.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn colChoose;
        private System.Windows.Forms.DataGridViewTextBoxColumn comflag;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCardId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCardFlowno;
        private System.Windows.Forms.DataGridViewTextBoxColumn vip_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn vip_start_date;
        private System.Windows.Forms.DataGridViewTextBoxColumn vip_end_date;
        private System.Windows.Forms.DataGridViewTextBoxColumn card_status;
        private System.Windows.Forms.DataGridViewTextBoxColumn acc_num;
        private System.Windows.Forms.DataGridViewTextBoxColumn dec_num;
        private System.Windows.Forms.DataGridViewTextBoxColumn now_acc_num;
        private System.Windows.Forms.DataGridViewTextBoxColumn residual_amt;
        private System.Windows.Forms.DataGridViewTextBoxColumn oper_id;
        private System.Windows.Forms.DataGridViewTextBoxColumn oper_date;
        private System.Windows.Forms.DataGridViewTextBoxColumn use_num;
        private System.Windows.Forms.DataGridViewTextBoxColumn vip_sex;
        private System.Windows.Forms.DataGridViewTextBoxColumn birthday;
        private System.Windows.Forms.DataGridViewTextBoxColumn mobile;
        private System.Windows.Forms.DataGridViewTextBoxColumn vip_tel;
        private System.Windows.Forms.DataGridViewTextBoxColumn vip_email;
        private System.Windows.Forms.DataGridViewTextBoxColumn live_place;
        private System.Windows.Forms.DataGridViewTextBoxColumn vip_add;
        private System.Windows.Forms.DataGridViewTextBoxColumn favor;
        private System.Windows.Forms.DataGridViewTextBoxColumn dress_size;
        private System.Windows.Forms.DataGridViewTextBoxColumn trousers_size;
        private System.Windows.Forms.DataGridViewTextBoxColumn vip_tax;
        private System.Windows.Forms.DataGridViewTextBoxColumn memo;
        /// <summary>
        /// The enabled state of the paging buttons is set by GetChangetips, and LoadGridView
        /// disables them while a load is running.
        /// </summary>
        private System.Windows.Forms.Button BtnUp;
        private System.Windows.Forms.Button BtnDown;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label labsumtip;

        #endregion
    }
}
