using System;
using System.Drawing;
using System.Windows.Forms;
using albeLix.Tools.EVipManager.BLL;
using albeLix.Tools.EVipManager.MOD;
using albeLix.Tools.Infrastructure;

namespace albeLix.Tools.EVipManager
{
    /// <summary>
    /// 新会员录入：读卡所得卡号和余额建会员；OldMemberModel不为空时先作废原会员
    /// </summary>
    public class FrmVipInfoInput : FrmParent
    {
        public string VipCardID { get; set; }

        public decimal BalanceAmount { get; set; }

        public t_rm_vip_info OldMemberModel { get; set; }

        private readonly VipInfoBLL _vipInfoBll = new VipInfoBLL();
        private Label lbCardId;
        private Label lbBalance;
        private ComboBox cbType;
        private TextBox txtName;
        private TextBox txtMobile;
        private Button btnSave;
        private Button btnCancel;

        public FrmVipInfoInput()
        {
            InitializeComponent();
        }

        private void FrmVipInfoInput_Load(object sender, EventArgs e)
        {
            lbCardId.Text = VipCardID;
            // Shows two decimals, e.g. 12.5 becomes "12.50".
            lbBalance.Text = BalanceAmount.ToString("0.00");
            cbType.DataSource = _vipInfoBll.GetVipType();
            cbType.DisplayMember = "type_name";
            if (OldMemberModel != null)
            {
                txtName.Text = OldMemberModel.vip_name;
                txtMobile.Text = OldMemberModel.mobile;
                // If no type matches the old card_type, the combo box keeps the selection it got
                // from data binding.
                foreach (t_rm_vip_type t in cbType.Items)
                    if (t.type_id == OldMemberModel.card_type)
                        cbType.SelectedItem = t;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // SelectedItem is null when GetVipType returned no rows, so saving is refused.
            var type = cbType.SelectedItem as t_rm_vip_type;
            if (type == null)
            {
                MessageBox.Show("请选择会员类型！", AppInfo.AppName);
                return;
            }
            if (txtName.Text.Trim() == "")
            {
                MessageBox.Show("请输入会员姓名！", AppInfo.AppName);
                txtName.Focus();
                return;
            }
            // The old member's state is changed before the new one is added, so a failed add below
            // leaves that change in place.
            if (OldMemberModel != null)
            {
                string stateErr = _vipInfoBll.UpdateMemberState(OldMemberModel.card_id);
                // Both BLL calls return an empty string on success and error text otherwise.
                if (stateErr != "")
                {
                    MessageBox.Show(stateErr, AppInfo.AppName);
                    return;
                }
            }
            DateTime now = DateTime.Now;
            var model = new t_rm_vip_info
            {
                card_id = VipCardID,
                card_no = VipCardID,
                card_type = type.type_id,
                vip_name = txtName.Text.Trim(),
                mobile = txtMobile.Text.Trim(),
                residual_amt = Gfunc.EncryptMoney(BalanceAmount.ToString()),
                save_amt = 0,
                consum_amt = 0,
                consum_count = 0,
                acc_num = 0,
                dec_num = 0,
                now_acc_num = 0,
                use_num = (int)type.limit_times,
                card_status = "0",
                com_flag = "0",
                branch_no = AppInfo.BranchNo,
                oper_id = AppInfo.OperId,
                oper_date = now,
                vip_start_date = now,
                modify_date = now
            };
            // The balance is stored only in the encrypted residual_amt; counters start at zero.
            string err = _vipInfoBll.AddVipInfo(model);
            if (err != "")
            {
                MessageBox.Show("保存失败：" + err, AppInfo.AppName);
                return;
            }
            // Callers check for OK to know a member was saved; the cancel button returns Cancel.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.lbCardId = new Label();
            this.lbBalance = new Label();
            this.cbType = new ComboBox();
            this.txtName = new TextBox();
            this.txtMobile = new TextBox();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            string[] captions = { "会员卡号：", "卡内余额：", "会员类型：", "会员姓名：", "手机号码：" };
            Control[] inputs = { lbCardId, lbBalance, cbType, txtName, txtMobile };
            for (int i = 0; i < captions.Length; i++)
            {
                this.Controls.Add(new Label { Text = captions[i], AutoSize = true, Location = new Point(30, 24 + i * 32) });
                inputs[i].Location = new Point(110, 20 + i * 32);
                inputs[i].Size = new Size(190, 21);
                this.Controls.Add(inputs[i]);
            }
            this.cbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.btnSave.Location = new Point(110, 190);
            this.btnSave.Size = new Size(85, 30);
            this.btnSave.Text = "保存";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(215, 190);
            this.btnCancel.Size = new Size(85, 30);
            this.btnCancel.Text = "取消";
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(340, 240);
            this.Name = "FrmVipInfoInput";
            this.Text = "新会员录入";
            this.Load += new EventHandler(this.FrmVipInfoInput_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
