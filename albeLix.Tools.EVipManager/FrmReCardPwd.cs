/*
 * Lets an operator fill in a card number with ComFunc.GetCardNoFromIC, or type it when the system
 * parameter allows, and then clear that card's password with ComFunc.ClearCardPwd. Both calls are
 * passed the trimmed text of the password box. LoadPlugin opens the form as a modal dialog.
 */
using albeLix.Tools.Infrastructure;
using albeLix.Tools.Infrastructure.Com;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace albeLix.Tools.EVipManager
{
    public partial class FrmReCardPwd : FrmParent, IPlugin
    {
        public FrmReCardPwd()
        {
            this.InitializeComponent();
        }

        private void FrmReCardPwd_Load(object sender, System.EventArgs e)
        {
            this.txtCardNo.Focus();
            // When the "pos_key_input" parameter reads "0", typing is blocked and the number can
            // only come from the read button.
            if (ComFunc.GetSysParm("pos_key_input", "0").Equals("0"))
            {
                this.txtCardNo.ReadOnly = true;
            }
            // Queues the focus call to run after Load returns, so focus lands once the form is
            // shown.
            this.BeginInvoke(new MethodInvoker(() =>
            {
                txtCardNo.Focus();
            }));
        }

        public void LoadPlugin()
        {
            this.ShowDialog();
        }

        public string PluginName
        {
            get { return "卡密码管理"; }
        }

        private void btnReadCardId_Click(object sender, System.EventArgs e)
        {
            string strChkMsg = string.Empty;
            string strCardNo = string.Empty;
            decimal decBalance = 0;

            // On failure, strChkMsg is shown and the card number box keeps its old text.
            if (!ComFunc.GetCardNoFromIC(ref strCardNo, ref decBalance, ref strChkMsg, txtCardPwd.Text.Trim(), "Red"))
            {
                MessageBox.Show(strChkMsg, AppInfo.AppName);
                return;
            }
            this.txtCardNo.Text = strCardNo;

            // A successful read can still return an empty number, which leaves the box blank.
            if (this.txtCardNo.Text.Trim() == "")
            {
                MessageBox.Show("此卡号为空", AppInfo.AppName);
            }
        }

        private void btnClearCard_Click(object sender, System.EventArgs e)
        {
            string strErrMsg = string.Empty;
            string strCardNo = this.txtCardNo.Text.Trim();
            if (string.IsNullOrEmpty(strCardNo))
            {
                MessageBox.Show("请录入卡ID！");
                return;
            }
            // Any answer other than Yes aborts before the clear call.
            if (MessageBox.Show("确认要清空此卡密码?", AppInfo.AppName, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Asterisk) != DialogResult.Yes)
            {
                return;
            }
            // The form does not read strCardNo back after this by-ref call.
            if (!ComFunc.ClearCardPwd(ref strCardNo, ref strErrMsg, this.txtCardPwd.Text.Trim()))
            { 
                MessageBox.Show(strErrMsg, AppInfo.AppName);
                return;
            }
            else
            {
                MessageBox.Show("卡密码清空成功！", AppInfo.AppName);
            }
        }

        private void txtCardNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A true result marks the key as handled, which stops it from reaching the box.
            e.Handled = KeyPressHelper.OnlyInputNumberAndLetter_KeyPress(sender, e);
        }
    }
}
