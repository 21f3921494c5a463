/*
 * Runs a modal top-up window for stored-value member cards. The operator types or reads a card ID,
 * the card's details are looked up and shown, and a top-up amount with a payment method is saved
 * through VipInfoBLL. Leaving the amount box, or pressing Enter in it, previews the real amount,
 * gift amount, gift points and installment count. The save handler works out the gift amount, gift
 * points and count again and runs a fresh card lookup, so it does not rely on that preview.
 * AppInfo.ProductType values 4 and 8 switch on the installment count and the installment handling
 * of the gift amount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using albeLix.Tools.EVipManager.MOD;
using albeLix.Tools.EVipManager.BLL;
using albeLix.Tools.Infrastructure;
using System.Data;

namespace albeLix.Tools.EVipManager
{
    /// <summary>
    /// Top-up window for stored-value cards, loaded as a plugin. _model holds the card last found
    /// by SearchVipInfo, and the save path reads its fields.
    /// </summary>
    public class FrmStorage : FrmParent, IPlugin
    {
        // 会员卡info
        t_rm_vip_info _model = new t_rm_vip_info();
        /// <summary>
        /// One business-layer instance serves every card lookup, gift calculation and save made
        /// from this window.
        /// </summary>
        VipInfoBLL _vipInfoBll = new VipInfoBLL();

        public FrmStorage()
        {
            // The payment combo is filled after InitializeComponent has created the controls, so
            // it is ready before FrmStorage_Load runs.
            InitializeComponent();
            cbPayName.Items.Clear();
            
            // Filter handed to PosBLL.GetPaymentInfo. It keeps rows with pay_flag '0' whose
            // pay_way is one of four codes or whose pay_memo differs from the default marker. It
            // excludes 'WZF' and ends with an ORDER BY clause that sorts by pay_way descending.
            string strWhere= " pay_flag = '0' and (pay_way in('RMB','ZFB','WXF','CRD') OR pay_memo<>'系统默认') and pay_way<>'WZF'  order by pay_way desc ";
            PosBLL pos = new PosBLL();
            List<t_bd_payment_info> paylist = pos.GetPaymentInfo(strWhere);
            // A null result is replaced by an empty list, so the DataSource binding below always
            // gets a list.
            if (paylist == null)
            {
                paylist = new List<t_bd_payment_info>();
            }
            cbPayName.DataSource = paylist;
            // The combo shows pay_name, while SelectedValue yields pay_way, which
            // btnStorMoney_Click passes to SaveMoney as the payment method.
            cbPayName.DisplayMember = "pay_name";
            cbPayName.ValueMember = "pay_way";
            if (cbPayName.Items.Count > 0)
            {
                cbPayName.SelectedIndex = 0;
            }

        }

        private void FrmStorage_Load(object sender, EventArgs e)
        {
            // Clears the designer placeholder texts, such as "lbCardNo", so nothing shows until a
            // card is found.
            lbCardNo.Text = "";
            lbFlowNo.Text = "";
            lbMemo.Text = "";
            lbMoney.Text = "";
            lbSfz.Text = "";
            lbStatus.Text = "";
            lbTel.Text = "";
            lbTime.Text = "";
            lbVipName.Text = "";
            lbLeftMoney.Text = "";
            txtSendCnt.Text = "1";
            txtCardNo.Focus();  
            // Outside product types 4 and 8 the installment box and its label are hidden. The
            // gift-points label and box then move up into the freed row at the same coordinates
            // txtSendCnt uses.
            if (AppInfo.ProductType != 4 && AppInfo.ProductType != 8)
            {
                txtSendCnt.Visible = false;
                label19.Visible = false;
                label18.Location = new System.Drawing.Point(211, 78);
                txtSendIntegral.Location = new System.Drawing.Point(286, 77);
            }
            LResidualIntegral.Text = string.Empty;
            LAccumulativeIntegral.Text = string.Empty;
            LUsedIntegral.Text = string.Empty;
            // When the system parameter pos_key_input_sav is missing or "0", the card ID cannot be
            // typed. It can then be filled only by code, as btnRead_Click and btnNewVipRead_Click
            // do.
            if (ComFunc.GetSysParm("pos_key_input_sav", "0").Equals("0"))
            {
                txtCardNo.ReadOnly = true;
            }
            // The focus call is queued with BeginInvoke so it runs after Load returns and the form
            // is shown; a Focus call during Load may not take effect.
            this.BeginInvoke(new MethodInvoker(() =>
            {
                this.txtCardNo.Focus();
            }));
                
        }
       
        /// <summary>
        /// 查询相关信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            string strmsg = string.Empty;
            // An empty searchType skips the use_num check, so a card can be viewed even when it
            // may not be topped up. btnRead_Click, txtCardNo_KeyDown and btnNewVipRead_Click also
            // reach this handler, passing null arguments.
            if (!this.SearchVipInfo(out strmsg, ""))
            {
                MessageBox.Show(strmsg, AppInfo.AppName);
                return;
            }
            else
            {
                txtStorMoney.Focus();
            }
        }

        private void btnStorMoney_Click(object sender, EventArgs e)
        {
            // The button is disabled to block a second click while saving, and every exit path,
            // including the catch, turns it back on.
            btnStorMoney.Enabled = false;
            string strStMon = txtStorMoney.Text;
            string strFlowNo = "";
            decimal dcStorageMoney = 0;
            decimal dcRealMoney = 0;
            try
            {
                if (txtCardNo.Text.Trim().Equals(""))
                {
                    MessageBox.Show("请输入需要充值的卡号！", AppInfo.AppName);
                    btnStorMoney.Enabled = true;
                    return;
                }
                // Both amounts are parsed before any lookup. Later decimal.Parse calls on
                // txtStorMoney.Text depend on this check having passed for the same text.
                if (!decimal.TryParse(strStMon, out dcStorageMoney))
                {
                    MessageBox.Show("请输入正确的充值金额！", AppInfo.AppName);
                    btnStorMoney.Enabled = true;
                    return;
                }
                if (!decimal.TryParse(txtSj.Text.Trim(), out dcRealMoney))
                {
                    MessageBox.Show("请输入正确的实收金额！", AppInfo.AppName);
                    btnStorMoney.Enabled = true;
                    return;
                }
                // Negative top-ups are allowed only when pos_sav_plus is "1". Zero is refused in
                // every case.
                if (!ComFunc.GetSysParm("pos_sav_plus", "").Equals("1") && dcStorageMoney < 0)
                {
                    MessageBox.Show("输入充值金额不能为负！", AppInfo.AppName);
                    btnStorMoney.Enabled = true;
                    return;
                }
                if (dcStorageMoney == 0)
                {
                    MessageBox.Show("输入充值金额不能为零！", AppInfo.AppName);
                    btnStorMoney.Enabled = true;
                    return;
                }
                string errMsg = string.Empty;
                // Searching again refreshes _model from the database and enforces use_num > 0
                // before anything is saved.
                if (!this.SearchVipInfo(out errMsg,"StorMoney"))
                {
                    MessageBox.Show(errMsg, AppInfo.AppName);
                    btnStorMoney.Enabled = true;
                    return;
                }

                txtSj.Text = dcRealMoney.ToString("#0.00");
                // The gift amount is worked out from the entered amount, branch and card. Its text
                // form is then reused as input to the points and installment calculations below.
                txtSendAmt.Text = _vipInfoBll.getSendAmt(decimal.Parse(txtStorMoney.Text), AppInfo.BranchNo, txtCardNo.Text.Trim()).ToString("#0.00");
                
                if (AppInfo.ProductType == 4 || AppInfo.ProductType == 8)
                {
                    txtSendIntegral.Text = _vipInfoBll.GetRechargeSentAccType(decimal.Parse(txtStorMoney.Text), decimal.Parse(txtSendAmt.Text), AppInfo.BranchNo).ToString("#0.00");
                }
                else
                {
                    txtSendIntegral.Text = _vipInfoBll.GetRechargeSentAcc(decimal.Parse(txtStorMoney.Text), decimal.Parse(txtSendAmt.Text), AppInfo.BranchNo).ToString("#0.00");
                }

                // The amount saved includes the gift: entering 100 with a gift of 20 gives
                // dcStorageMoney 120.
                dcStorageMoney += decimal.Parse(txtSendAmt.Text);
                _model.memo = txtMemo.Text.Trim();
                decimal sendcnt = 1;
                if (AppInfo.ProductType == 4)
                {
                    // For product type 4, a count above 1 takes the gift back out of the immediate
                    // amount, so 100 + 20 goes back to 100. SaveMoney still receives the count and
                    // the gift separately.
                    sendcnt = _vipInfoBll.GetRechargeSendCnt(decimal.Parse(txtStorMoney.Text), decimal.Parse(txtSendAmt.Text), AppInfo.BranchNo);
                    if (sendcnt > 1)
                    {
                        dcStorageMoney -= decimal.Parse(txtSendAmt.Text);
                    }
                }
                if (AppInfo.ProductType == 8)
                {
                    // Product type 8 follows the same rule as type 4.
                    sendcnt = _vipInfoBll.GetRechargeSendCnt(decimal.Parse(txtStorMoney.Text), decimal.Parse(txtSendAmt.Text), AppInfo.BranchNo);
                    if (sendcnt > 1)
                    {
                        dcStorageMoney -= decimal.Parse(txtSendAmt.Text);
                    }
                }
                errMsg = string.Empty;
                string payway = cbPayName.SelectedValue.ToString();
                // SaveMoney receives the refreshed card model, the amount to store, the real money
                // received, the payment code, the gift points, the count and the gift amount. It
                // returns the error text and the new flow number through out parameters.
                if (!_vipInfoBll.SaveMoney(_model, dcStorageMoney, dcRealMoney, payway, decimal.Parse(txtSendIntegral.Text.Trim()), out errMsg, out strFlowNo, sendcnt, decimal.Parse(txtSendAmt.Text)))
                {
                    MessageBox.Show(errMsg, AppInfo.AppName);
                    btnStorMoney.Enabled = true;
                    return;
                }
                if (AppInfo.ProductType == 4 && sendcnt > 1)
                {
                    // One installment of the gift, cut off at two decimals by the Int32 cast. For
                    // a gift of 100 over 3 installments: 100 / 3 * 100 = 3333.33, cast to 3333,
                    // then divided by 100 gives 33.33.
                    decimal sendamt = (decimal)(Int32)(decimal.Parse(txtSendAmt.Text) / sendcnt * 100) / 100;
                    // Parses residual_amt directly. SearchVipInfo, by contrast, passes the same
                    // field through Gfunc.DecryptMoney before showing it.
                    _model.residual_amt = (decimal.Parse(_model.residual_amt) + sendamt).ToString();
                }
                if (AppInfo.ProductType == 8 && sendcnt > 1)
                {
                    // Same installment split as product type 4.
                    decimal sendamt = (decimal)(Int32)(decimal.Parse(txtSendAmt.Text) / sendcnt * 100) / 100;
                    _model.residual_amt = (decimal.Parse(_model.residual_amt) + sendamt).ToString();
                }
                lbLeftMoney.Text = _model.residual_amt;
                lbMoney.Text = dcStorageMoney.ToString("#0.00");
                lbTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                lbMemo.Text = txtMemo.Text;
                // The points labels were just refilled by SearchVipInfo with numbers, so parsing
                // them here succeeds. The gift points are added to both remaining and accumulated
                // points.
                LResidualIntegral.Text = (decimal.Parse(txtSendIntegral.Text) + decimal.Parse(LResidualIntegral.Text)).ToString("#0.00");
                LAccumulativeIntegral.Text = (decimal.Parse(txtSendIntegral.Text) + decimal.Parse(LAccumulativeIntegral.Text)).ToString("#0.00");

                // The result labels stay visible only while this modal message is open. After it
                // is closed, the block below clears them and every input for the next card.
                MessageBox.Show("充值成功！", AppInfo.AppName);

                lbFlowNo.Text = strFlowNo;
                txtSj.Text = "";
                txtStorMoney.Text = "";
                txtSendAmt.Text = "";
                txtMemo.Text = "";
                txtCardNo.Focus();
                txtSendCnt.Text = "1";
                btnStorMoney.Enabled = true;
                txtSendIntegral.Text = string.Empty;                
                txtCardNo.Text = "";
                lbCardNo.Text = "";
                // lbFlowNo, set a few lines above, is blanked again here together with the other
                // result labels.
                lbFlowNo.Text = "";
                lbMemo.Text = "";
                lbMoney.Text = "";
                lbSfz.Text = "";
                lbStatus.Text = "";
                lbTel.Text = "";
                lbTime.Text = "";
                lbVipName.Text = "";
                lbLeftMoney.Text = "";
                LResidualIntegral.Text = string.Empty;
                LAccumulativeIntegral.Text = string.Empty;
                LUsedIntegral.Text = string.Empty;
            }
            catch (Exception ex) 
            {
                MessageBox.Show("错误:" + ex.Message, AppInfo.AppName);
                btnStorMoney.Enabled = true;
            }
        }

        /// <summary>
        /// Preview only: it fills the real-amount, gift, points and count boxes without saving
        /// anything. It returns silently on unparsable input or a negative amount that is not
        /// allowed.
        /// </summary>
        private void txtStorMoney_Leave(object sender, EventArgs e)
        {
            string strstor = txtStorMoney.Text;
            decimal storMoney;
            decimal deduction = 0;

            try
            {
                if (!decimal.TryParse(strstor, out storMoney))
                {
                    return;
                }
                if (!ComFunc.GetSysParm("pos_sav_plus", "").Equals("1") && storMoney < 0)
                {
                    return;
                }
                if (txtCardNo.Text.Trim().Equals(""))
                {
                    MessageBox.Show("请输入需要充值的卡号！", AppInfo.AppName);
                    return;
                }

                // deduction stays 0 here, so the real amount equals the entered amount, floored at
                // zero. With pos_sav_plus "1", an entry of -50 shows 0.00.
                decimal realMoney = storMoney - deduction;
                if (realMoney < 0)
                {
                    realMoney = 0;
                }
                
                txtSj.Text = realMoney.ToString("#0.00");
                txtSendAmt.Text=_vipInfoBll.getSendAmt(decimal.Parse(txtStorMoney.Text), AppInfo.BranchNo, txtCardNo.Text.Trim()).ToString("#0.00");
                //积分算法
                if (AppInfo.ProductType == 4 || AppInfo.ProductType == 8)
                {
                    txtSendIntegral.Text = _vipInfoBll.GetRechargeSentAccType(decimal.Parse(txtStorMoney.Text), decimal.Parse(txtSendAmt.Text), AppInfo.BranchNo).ToString("#0.00");
                }
                else
                {
                    txtSendIntegral.Text = _vipInfoBll.GetRechargeSentAcc(decimal.Parse(txtStorMoney.Text), decimal.Parse(txtSendAmt.Text), AppInfo.BranchNo).ToString("#0.00");
                }

                if (AppInfo.ProductType == 4)
                {
                    decimal sendcnt = _vipInfoBll.GetRechargeSendCnt(decimal.Parse(txtStorMoney.Text), decimal.Parse(txtSendAmt.Text), AppInfo.BranchNo);
                    // txtSendCnt changes only for counts of 1 or more; any other result leaves its
                    // previous text.
                    if (sendcnt >= 1)
                    {
                        txtSendCnt.Text = sendcnt.ToString();
                    }
                }
                if (AppInfo.ProductType == 8)
                {
                    decimal sendcnt = _vipInfoBll.GetRechargeSendCnt(decimal.Parse(txtStorMoney.Text), decimal.Parse(txtSendAmt.Text), AppInfo.BranchNo);
                    if (sendcnt >= 1)
                    {
                        txtSendCnt.Text = sendcnt.ToString();
                    }
                }
                // The memo is copied into _model here too, but the save handler copies it again
                // after its own search replaces _model.
                _model.memo = txtMemo.Text.Trim();
            }
            catch (Exception ex)
            {
                MessageBox.Show("错误:" + ex.Message, AppInfo.AppName);
            }

        }

        /// <summary>
        /// 查询该卡ID的会员信息
        /// </summary>
        /// <param name="errMsg">返回的错误信息</param>
        /// <param name="searchType">查询类型，储值填StorMoney，其他填空</param>
        /// <returns></returns>
        private bool SearchVipInfo(out string errMsg,string searchType)
        {
            // Every exit sets errMsg, either to empty or to the message the callers show.
            errMsg = string.Empty;
            

            if (txtCardNo.Text.Trim().Equals(""))
            {
                errMsg = "请输入需要充值的卡号！";
                return false;
            }

            // _model is replaced by whatever the lookup returns, including null when no card is
            // found. The save path stops on a false result before it reads _model.
            _model = _vipInfoBll.GetVipInfoByCardNo(txtCardNo.Text.Trim());
            if (_model != null)
            {
                // Only the top-up path refuses cards whose use_num is 0 or less. A plain search
                // still shows them.
                if (_model.use_num<=0 && searchType =="StorMoney")
                {
                    errMsg="会员卡限用次数小于或等于零，不允许充值！";
                    return false;
                }
                lbCardNo.Text = _model.card_id;
                lbFlowNo.Text = "";
                lbMemo.Text = "";
                lbMoney.Text = "";
                lbSfz.Text = _model.social_id;
                lbStatus.Text = _model.cardStatusTextEshop;
                lbTel.Text = _model.vip_add;
                lbTime.Text = "";
                lbVipName.Text = _model.vip_name;
                // The balance field is decrypted with Gfunc.DecryptMoney before it is displayed.
                lbLeftMoney.Text = Gfunc.DecryptMoney(_model.residual_amt).ToString();
                LAccumulativeIntegral.Text = _model.acc_num.ToString();
                // Remaining points are accumulated minus used, for example 500 - 120 = 380.
                LResidualIntegral.Text = (_model.acc_num - _model.dec_num).ToString();
                LUsedIntegral.Text = _model.dec_num.ToString();
                return true;
            }
            else
            {
                errMsg = "储值卡查询失败，可能原因：\r\n1.卡ID不存在；\r\n2.卡状态不正常；\r\n3.此卡非储值卡。";
                return false;
            }
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            string cardno = string.Empty;
            string err = string.Empty;
            string cardPwd = string.Empty;
            decimal balance = 0;
            ComFunc.GetCardPwd(ref cardPwd, ref err);
            // Reads the card number and balance from the IC reader. On failure the reader's error
            // text is shown and the card box is left unchanged.
            if (!ComFunc.GetCardNoFromIC(ref cardno, ref balance, ref err, "", "Red"))
            {
                MessageBox.Show(err, AppInfo.AppName); 
                return;

            }
            txtCardNo.Text = cardno;
            // The search handler is reused with null arguments; it does not read them.
            btnSearch_Click(null, null);
         

        }

        private void btnNewVipRead_Click(object sender, EventArgs e)
        {
            string cardno = string.Empty;
            string err = string.Empty;
            decimal balance = 0;
            string cardPwd = string.Empty;
            ComFunc.GetCardPwd(ref cardPwd, ref err);
            if (!ComFunc.GetCardNoFromIC(ref cardno, ref balance, ref err, "", "Red"))
            {
                MessageBox.Show(err, AppInfo.AppName);
                return;
            }
            // Logs the card number and balance read, through LogHelper.Error.
            LogHelper.Error(string.Format("新会员读卡:{0},{1}", cardno, balance.ToString()));
            txtCardNo.Text = cardno;
            if (txtCardNo.Text == "")
            {
                MessageBox.Show("卡号不能为空!", AppInfo.AppName);
                return;
            }
            // Checks whether the card is already registered before opening the member entry form.
            t_rm_vip_info oldMember = _vipInfoBll.GetVipInfoByCardNo(txtCardNo.Text.Trim());
            decimal dcbalance = 0;
            if (oldMember != null)
            {
                
                // For a registered card, the prompt and the entry form use the balance decrypted
                // from the database, not the balance read from the card.
                dcbalance = Gfunc.DecryptMoney(oldMember.residual_amt);
                if (MessageBox.Show(string.Format("该会员已存在数据库中,会员编号:{0},卡内余额:{1},是否覆盖该会员重新录入？", oldMember.card_id, dcbalance.ToString("0.00")), "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Passing OldMemberModel tells the entry form which existing member it is
                    // replacing.
                    FrmVipInfoInput fm = new FrmVipInfoInput() { VipCardID = cardno, BalanceAmount = dcbalance, OldMemberModel = oldMember };
                    fm.ShowDialog();
                    // Only an OK result goes on to look the card up. Any other result clears the
                    // card box.
                    if (fm.DialogResult == DialogResult.OK)
                    {
                        btnSearch_Click(null, null);
                    }
                    else
                    {
                        txtCardNo.Text = "";
                    }
                }
                else
                {
                    btnSearch_Click(null, null);
                }
                // Returning here keeps registered cards out of the new-member path below.
                return;
            }

            // A new member starts with the balance read from the card itself.
            FrmVipInfoInput fi = new FrmVipInfoInput() { VipCardID = cardno, BalanceAmount = balance };
            fi.ShowDialog();
            if (fi.DialogResult == DialogResult.OK)
            {
                btnSearch_Click(null, null);
            }
            else
            {
                txtCardNo.Text = "";
            }

        } 

        #region 接口实现
        public void LoadPlugin()
        {
            // The plugin host gets a modal window, so LoadPlugin returns only after the window
            // closes.
            this.ShowDialog();
        }
        public string PluginName
        {
            // Name under which the plugin host lists this window.
            get { return "储值卡充值"; }
        }
        #endregion

        #region 公共函数
        private void FrmStorage_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape asks for confirmation before closing; any other key is ignored.
            if (e.KeyCode == Keys.Escape)
            {
                if (MessageBox.Show("确认关闭当前窗口吗？", AppInfo.AppName, MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    this.Close();
                }
            }
        }
        private void TextBox_GetFocus(object sender, EventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (txt != null)
            {
                // Selecting the whole text lets the next keystrokes replace the current value.
                txt.Select(0, txt.Text.Length);
            }
        }
        /// <summary>
        /// 单击后文本自动选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_Clicked(object sender, EventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (txt != null)
            {
                // Does the same select-all as TextBox_GetFocus, for mouse clicks.
                txt.Select(0, txt.Text.Length);
            }
        }
        /// <summary>
        /// 将离开的处理合并为一个方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtStorMoney_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter runs the same preview as leaving the box, without moving focus.
                this.txtStorMoney_Leave(null, null);
            }
        }

        private void btnReadC_Click(object sender, EventArgs e)
        {
            // Opens the card reader setup window modally.
            FrmCardSetup frmSetup = new FrmCardSetup();
            frmSetup.ShowDialog();
        }

        private void txtCardNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter in the card box runs the same lookup as the search button.
                this.btnSearch_Click(null, null);
            }
        }
        #endregion

        private void txtStorMoney_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Handled takes the helper's result, so a true return discards the keystroke. txtSj is
            // wired to this handler as well.
            e.Handled = Infrastructure.Com.KeyPressHelper.NumberDotTextbox_KeyPress(sender, e);
        }

        private void txtCardNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key filtering for the card box, with the result applied through Handled as above.
            e.Handled = Infrastructure.Com.KeyPressHelper.OnlyInputNumberAndLetter_KeyPress(sender, e);
        }



        #region 设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container, if any, before the base form cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmStorage));
            this.label1 = new System.Windows.Forms.Label();
            this.txtCardNo = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnRead = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtStorMoney = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSj = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtMemo = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.LUsedIntegral = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.LAccumulativeIntegral = new System.Windows.Forms.Label();
            this.Label28 = new System.Windows.Forms.Label();
            this.LResidualIntegral = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lbTime = new System.Windows.Forms.Label();
            this.lbStatus = new System.Windows.Forms.Label();
            this.lbTel = new System.Windows.Forms.Label();
            this.lbVipName = new System.Windows.Forms.Label();
            this.lbMemo = new System.Windows.Forms.Label();
            this.lbMoney = new System.Windows.Forms.Label();
            this.lbLeftMoney = new System.Windows.Forms.Label();
            this.lbSfz = new System.Windows.Forms.Label();
            this.lbFlowNo = new System.Windows.Forms.Label();
            this.lbCardNo = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnStorMoney = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnReadC = new System.Windows.Forms.Button();
            this.txtSendAmt = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblPayWay = new System.Windows.Forms.Label();
            this.cbPayName = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtSendIntegral = new System.Windows.Forms.TextBox();
            this.txtSendCnt = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.btnNewVipRead = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "卡ID：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtCardNo
            // 
            this.txtCardNo.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtCardNo.Location = new System.Drawing.Point(82, 19);
            this.txtCardNo.Name = "txtCardNo";
            this.txtCardNo.Size = new System.Drawing.Size(317, 21);
            this.txtCardNo.TabIndex = 0;
            this.txtCardNo.Click += new System.EventHandler(this.TextBox_Clicked);
            this.txtCardNo.Enter += new System.EventHandler(this.TextBox_GetFocus);
            this.txtCardNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCardNo_KeyDown);
            this.txtCardNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCardNo_KeyPress);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(406, 18);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 4;
            this.btnSearch.Text = "查询";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnRead
            // 
            this.btnRead.Location = new System.Drawing.Point(406, 48);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(75, 23);
            this.btnRead.TabIndex = 5;
            this.btnRead.Text = "读卡";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 21);
            this.label2.TabIndex = 3;
            this.label2.Text = "充值金额：";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtStorMoney
            // 
            this.txtStorMoney.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtStorMoney.Location = new System.Drawing.Point(82, 47);
            this.txtStorMoney.MaxLength = 8;
            this.txtStorMoney.Name = "txtStorMoney";
            this.txtStorMoney.Size = new System.Drawing.Size(112, 21);
            this.txtStorMoney.TabIndex = 1;
            this.txtStorMoney.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtStorMoney.Click += new System.EventHandler(this.TextBox_Clicked);
            this.txtStorMoney.Enter += new System.EventHandler(this.TextBox_GetFocus);
            this.txtStorMoney.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtStorMoney_KeyDown);
            this.txtStorMoney.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtStorMoney_KeyPress);
            this.txtStorMoney.Leave += new System.EventHandler(this.txtStorMoney_Leave);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(6, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 21);
            this.label4.TabIndex = 3;
            this.label4.Text = "实收金额：";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSj
            // 
            this.txtSj.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtSj.Location = new System.Drawing.Point(82, 77);
            this.txtSj.Name = "txtSj";
            this.txtSj.Size = new System.Drawing.Size(112, 21);
            this.txtSj.TabIndex = 0;
            this.txtSj.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSj.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtStorMoney_KeyPress);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(6, 135);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(74, 21);
            this.label5.TabIndex = 3;
            this.label5.Text = "备    注：";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtMemo
            // 
            this.txtMemo.Location = new System.Drawing.Point(82, 134);
            this.txtMemo.MaxLength = 20;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(317, 21);
            this.txtMemo.TabIndex = 3;
            this.txtMemo.Click += new System.EventHandler(this.TextBox_Clicked);
            this.txtMemo.Enter += new System.EventHandler(this.TextBox_GetFocus);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LUsedIntegral);
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.LAccumulativeIntegral);
            this.panel1.Controls.Add(this.Label28);
            this.panel1.Controls.Add(this.LResidualIntegral);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.lbTime);
            this.panel1.Controls.Add(this.lbStatus);
            this.panel1.Controls.Add(this.lbTel);
            this.panel1.Controls.Add(this.lbVipName);
            this.panel1.Controls.Add(this.lbMemo);
            this.panel1.Controls.Add(this.lbMoney);
            this.panel1.Controls.Add(this.lbLeftMoney);
            this.panel1.Controls.Add(this.lbSfz);
            this.panel1.Controls.Add(this.lbFlowNo);
            this.panel1.Controls.Add(this.lbCardNo);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Location = new System.Drawing.Point(7, 13);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(461, 266);
            this.panel1.TabIndex = 5;
            // 
            // LUsedIntegral
            // 
            this.LUsedIntegral.AutoSize = true;
            this.LUsedIntegral.Location = new System.Drawing.Point(310, 203);
            this.LUsedIntegral.Name = "LUsedIntegral";
            this.LUsedIntegral.Size = new System.Drawing.Size(83, 12);
            this.LUsedIntegral.TabIndex = 7;
            this.LUsedIntegral.Text = "LUsedIntegral";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(234, 199);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(70, 21);
            this.label17.TabIndex = 6;
            this.label17.Text = "已用积分：";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LAccumulativeIntegral
            // 
            this.LAccumulativeIntegral.AutoSize = true;
            this.LAccumulativeIntegral.Location = new System.Drawing.Point(100, 203);
            this.LAccumulativeIntegral.Name = "LAccumulativeIntegral";
            this.LAccumulativeIntegral.Size = new System.Drawing.Size(131, 12);
            this.LAccumulativeIntegral.TabIndex = 5;
            this.LAccumulativeIntegral.Text = "LAccumulativeIntegral";
            // 
            // Label28
            // 
            this.Label28.Location = new System.Drawing.Point(24, 199);
            this.Label28.Name = "Label28";
            this.Label28.Size = new System.Drawing.Size(70, 21);
            this.Label28.TabIndex = 4;
            this.Label28.Text = "累计积分：";
            this.Label28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LResidualIntegral
            // 
            this.LResidualIntegral.AutoSize = true;
            this.LResidualIntegral.Location = new System.Drawing.Point(312, 171);
            this.LResidualIntegral.Name = "LResidualIntegral";
            this.LResidualIntegral.Size = new System.Drawing.Size(113, 12);
            this.LResidualIntegral.TabIndex = 3;
            this.LResidualIntegral.Text = "LResidualintegral ";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(234, 167);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(70, 21);
            this.label11.TabIndex = 2;
            this.label11.Text = "剩余积分：";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbTime
            // 
            this.lbTime.Location = new System.Drawing.Point(310, 131);
            this.lbTime.Name = "lbTime";
            this.lbTime.Size = new System.Drawing.Size(134, 21);
            this.lbTime.TabIndex = 1;
            this.lbTime.Text = "lbTime";
            this.lbTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(100, 131);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(118, 21);
            this.lbStatus.TabIndex = 1;
            this.lbStatus.Text = "lbStatus";
            this.lbStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbTel
            // 
            this.lbTel.Location = new System.Drawing.Point(100, 95);
            this.lbTel.Name = "lbTel";
            this.lbTel.Size = new System.Drawing.Size(133, 21);
            this.lbTel.TabIndex = 1;
            this.lbTel.Text = "lbTel";
            this.lbTel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbVipName
            // 
            this.lbVipName.Location = new System.Drawing.Point(100, 59);
            this.lbVipName.Name = "lbVipName";
            this.lbVipName.Size = new System.Drawing.Size(118, 21);
            this.lbVipName.TabIndex = 1;
            this.lbVipName.Text = "lbVipName";
            this.lbVipName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMemo
            // 
            this.lbMemo.Location = new System.Drawing.Point(100, 231);
            this.lbMemo.Name = "lbMemo";
            this.lbMemo.Size = new System.Drawing.Size(325, 21);
            this.lbMemo.TabIndex = 1;
            this.lbMemo.Text = "lbMemo";
            this.lbMemo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMoney
            // 
            this.lbMoney.Location = new System.Drawing.Point(100, 167);
            this.lbMoney.Name = "lbMoney";
            this.lbMoney.Size = new System.Drawing.Size(118, 21);
            this.lbMoney.TabIndex = 1;
            this.lbMoney.Text = "lbMoney";
            this.lbMoney.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbLeftMoney
            // 
            this.lbLeftMoney.Location = new System.Drawing.Point(310, 95);
            this.lbLeftMoney.Name = "lbLeftMoney";
            this.lbLeftMoney.Size = new System.Drawing.Size(134, 21);
            this.lbLeftMoney.TabIndex = 1;
            this.lbLeftMoney.Text = "lbLeftMoney";
            this.lbLeftMoney.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbSfz
            // 
            this.lbSfz.Location = new System.Drawing.Point(310, 59);
            this.lbSfz.Name = "lbSfz";
            this.lbSfz.Size = new System.Drawing.Size(134, 21);
            this.lbSfz.TabIndex = 1;
            this.lbSfz.Text = "lbSfz";
            this.lbSfz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbFlowNo
            // 
            this.lbFlowNo.Location = new System.Drawing.Point(310, 23);
            this.lbFlowNo.Name = "lbFlowNo";
            this.lbFlowNo.Size = new System.Drawing.Size(134, 21);
            this.lbFlowNo.TabIndex = 1;
            this.lbFlowNo.Text = "lbFlowNo";
            this.lbFlowNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbCardNo
            // 
            this.lbCardNo.Location = new System.Drawing.Point(100, 23);
            this.lbCardNo.Name = "lbCardNo";
            this.lbCardNo.Size = new System.Drawing.Size(130, 21);
            this.lbCardNo.TabIndex = 1;
            this.lbCardNo.Text = "lbCardNo";
            this.lbCardNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(224, 23);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 21);
            this.label7.TabIndex = 0;
            this.label7.Text = "流 水 号：";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(234, 95);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(70, 21);
            this.label12.TabIndex = 0;
            this.label12.Text = "卡 余 额：";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(234, 59);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(70, 21);
            this.label9.TabIndex = 0;
            this.label9.Text = "身 份 证：";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(3, 231);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(91, 21);
            this.label16.TabIndex = 0;
            this.label16.Text = "备    注：";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(3, 167);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(91, 21);
            this.label14.TabIndex = 0;
            this.label14.Text = "充值金额：";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(234, 131);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(70, 21);
            this.label15.TabIndex = 0;
            this.label15.Text = "充值时间：";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(3, 131);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(91, 21);
            this.label13.TabIndex = 0;
            this.label13.Text = "卡 状 态：";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(3, 95);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(91, 21);
            this.label10.TabIndex = 0;
            this.label10.Text = "联系方式：";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(3, 59);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(91, 21);
            this.label8.TabIndex = 0;
            this.label8.Text = "用户姓名：";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 23);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(91, 21);
            this.label6.TabIndex = 0;
            this.label6.Text = "卡    ID：";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnStorMoney
            // 
            this.btnStorMoney.Location = new System.Drawing.Point(406, 78);
            this.btnStorMoney.Name = "btnStorMoney";
            this.btnStorMoney.Size = new System.Drawing.Size(75, 23);
            this.btnStorMoney.TabIndex = 6;
            this.btnStorMoney.Text = "充值";
            this.btnStorMoney.UseVisualStyleBackColor = true;
            this.btnStorMoney.Click += new System.EventHandler(this.btnStorMoney_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Location = new System.Drawing.Point(12, 170);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(475, 285);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "会员信息";
            // 
            // btnReadC
            // 
            this.btnReadC.Location = new System.Drawing.Point(405, 135);
            this.btnReadC.Name = "btnReadC";
            this.btnReadC.Size = new System.Drawing.Size(75, 23);
            this.btnReadC.TabIndex = 7;
            this.btnReadC.Text = "读写器设置";
            this.btnReadC.UseVisualStyleBackColor = true;
            this.btnReadC.Click += new System.EventHandler(this.btnReadC_Click);
            // 
            // txtSendAmt
            // 
            this.txtSendAmt.Enabled = false;
            this.txtSendAmt.Location = new System.Drawing.Point(287, 47);
            this.txtSendAmt.Name = "txtSendAmt";
            this.txtSendAmt.ReadOnly = true;
            this.txtSendAmt.Size = new System.Drawing.Size(112, 21);
            this.txtSendAmt.TabIndex = 8;
            this.txtSendAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(211, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 21);
            this.label3.TabIndex = 9;
            this.label3.Text = "赠送金额：";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPayWay
            // 
            this.lblPayWay.Location = new System.Drawing.Point(6, 107);
            this.lblPayWay.Name = "lblPayWay";
            this.lblPayWay.Size = new System.Drawing.Size(74, 21);
            this.lblPayWay.TabIndex = 10;
            this.lblPayWay.Text = "付款方式：";
            this.lblPayWay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbPayName
            // 
            this.cbPayName.FormattingEnabled = true;
            this.cbPayName.Location = new System.Drawing.Point(82, 107);
            this.cbPayName.Name = "cbPayName";
            this.cbPayName.Size = new System.Drawing.Size(113, 20);
            this.cbPayName.TabIndex = 11;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(211, 107);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(74, 21);
            this.label18.TabIndex = 12;
            this.label18.Text = "赠送积分：";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSendIntegral
            // 
            this.txtSendIntegral.Location = new System.Drawing.Point(287, 103);
            this.txtSendIntegral.Name = "txtSendIntegral";
            this.txtSendIntegral.ReadOnly = true;
            this.txtSendIntegral.Size = new System.Drawing.Size(112, 21);
            this.txtSendIntegral.TabIndex = 13;
            this.txtSendIntegral.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtSendCnt
            // 
            this.txtSendCnt.Location = new System.Drawing.Point(286, 77);
            this.txtSendCnt.Name = "txtSendCnt";
            this.txtSendCnt.ReadOnly = true;
            this.txtSendCnt.Size = new System.Drawing.Size(112, 21);
            this.txtSendCnt.TabIndex = 15;
            this.txtSendCnt.Text = "1";
            this.txtSendCnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(211, 78);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(74, 21);
            this.label19.TabIndex = 14;
            this.label19.Text = "赠送期数：";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnNewVipRead
            // 
            this.btnNewVipRead.Location = new System.Drawing.Point(405, 107);
            this.btnNewVipRead.Name = "btnNewVipRead";
            this.btnNewVipRead.Size = new System.Drawing.Size(75, 23);
            this.btnNewVipRead.TabIndex = 16;
            this.btnNewVipRead.Text = "新会员读卡";
            this.btnNewVipRead.UseVisualStyleBackColor = true;
            this.btnNewVipRead.Click += new System.EventHandler(this.btnNewVipRead_Click);
            // 
            // FrmStorage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(519, 467);
            this.Controls.Add(this.btnNewVipRead);
            this.Controls.Add(this.txtSendCnt);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.txtSendIntegral);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.cbPayName);
            this.Controls.Add(this.lblPayWay);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtSendAmt);
            this.Controls.Add(this.btnReadC);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtMemo);
            this.Controls.Add(this.txtSj);
            this.Controls.Add(this.txtStorMoney);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnStorMoney);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txtCardNo);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmStorage";
            this.Text = "储值卡充值";
            this.Load += new System.EventHandler(this.FrmStorage_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmStorage_KeyUp);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtCardNo;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtStorMoney;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtSj;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtMemo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lbTime;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Label lbTel;
        private System.Windows.Forms.Label lbVipName;
        private System.Windows.Forms.Label lbMemo;
        private System.Windows.Forms.Label lbMoney;
        private System.Windows.Forms.Label lbLeftMoney;
        private System.Windows.Forms.Label lbSfz;
        private System.Windows.Forms.Label lbFlowNo;
        private System.Windows.Forms.Label lbCardNo;
        private System.Windows.Forms.Button btnStorMoney;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnReadC;
        private System.Windows.Forms.TextBox txtSendAmt;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblPayWay;
        private System.Windows.Forms.ComboBox cbPayName;
        private System.Windows.Forms.Label LAccumulativeIntegral;
        private System.Windows.Forms.Label Label28;
        private System.Windows.Forms.Label LResidualIntegral;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label LUsedIntegral;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtSendIntegral;
        /// <summary>
        /// Shown only for product types 4 and 8. It is read-only and filled by txtStorMoney_Leave.
        /// </summary>
        private System.Windows.Forms.TextBox txtSendCnt;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Button btnNewVipRead;

        #endregion
    }
}
