/*
 * Dialog for choosing the reader model, port, baud rate and card type. On open, each field is
 * filled the way ComFunc.CheckICParm resolves it: config first, then t_sys_system, then a default.
 * On OK the baud is validated, and all four values are saved to local config only, which
 * CheckICParm then prefers over the database. Choosing a reader model rebuilds the card-type list
 * to match it.
 */
using System;

using System.Windows.Forms;

using albeLix.Tools.Infrastructure;

namespace albeLix.Tools.EVipManager
{
    /// <summary>
    /// 读卡器设置
    /// </summary>
    public partial class FrmCardSetup : Form
    {
        public FrmCardSetup()
        {
            InitializeComponent();

            // InitParm runs after InitializeComponent, so the combo lists exist when their text is
            // set.
            InitParm();
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

               

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (SaveParm())
            {
                MessageBox.Show("保存成功！", AppInfo.AppName);
                this.Close();
            }
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        private void InitParm()
        {
            string parmValue = "";
            string cfg=Gfunc.GetConfigValue("pos_save_Read_type", "").Trim();
            if (cfg.Length>0)
            {
                parmValue = cfg;
            }
            else
            {
                parmValue = ComFunc.GetSysParm("pos_save_Read_type", "NONE").Trim();
            }
            // The reader model is set first. A matching Text selects the item and fires
            // cbbHType_SelectedIndexChanged, which rebuilds the card-type list and may reset baud
            // to 9600. Card type and baud are assigned afterwards so the saved values win.
            cbbHType.Text = parmValue;

            cfg = Gfunc.GetConfigValue("pos_save_ictype", "").Trim();
            if (cfg.Length>0)
            {
                parmValue = cfg;
            }
            else
            {
                parmValue = ComFunc.GetSysParm("pos_save_ictype", "NONE").Trim();
            }
            cbbCardType.Text = parmValue;

            int tmp;
            cfg = Gfunc.GetConfigValue("pos_save_Read_s", "");
            if (cfg.Length > 0 && int.TryParse(cfg, out tmp))
            {
                parmValue = cfg;
            }
            else
            {
                parmValue = ComFunc.GetSysParm("pos_save_Read_s", "9600").Trim();
            }

            // An empty database value shows 9600 here, although CheckICParm rejects it.
            if (string.IsNullOrEmpty(parmValue))
            {
                parmValue = "9600";
            }
            this.txtBaud.Text = parmValue;

            cfg = Gfunc.GetConfigValue("pos_save_Read_Coe", "");
            if (cfg.Length>0)
            {
                parmValue = cfg;
            }
            else
            {
                parmValue = ComFunc.GetSysParm("pos_save_Read_Coe", "NONE").Trim();
            }
            cbbPort.Text = parmValue;
        }


        /// <summary>
        /// 保存系统参数
        /// </summary>
        /// <returns></returns>
        private bool SaveParm()
        {
            int i = 0;
            // The baud must parse and be positive. For example, "0" and "-1" are refused, "115200"
            // is accepted, and focus returns to the box.
            if (!int.TryParse(this.txtBaud.Text.Trim(), out i))
            {
                MessageBox.Show("波特率必须为整数！", AppInfo.AppName);
                this.txtBaud.Focus();
                return false;
            }

            if (i <= 0)
            {
                MessageBox.Show("波特率必须为大于零的整数！", AppInfo.AppName);
                this.txtBaud.Focus();
                return false;
            }

            // An empty trimmed value saved here makes CheckICParm fall back to the database for
            // that setting.
            Gfunc.SaveConfigValue("pos_save_Read_Coe", this.cbbPort.Text.Trim());
            Gfunc.SaveConfigValue("pos_save_Read_s", this.txtBaud.Text.Trim());
            Gfunc.SaveConfigValue("pos_save_ictype", this.cbbCardType.Text.Trim());
            Gfunc.SaveConfigValue("pos_save_Read_type", this.cbbHType.Text.Trim());

            return true;
        }

        /// <summary>
        /// List indexes follow the designer order: 0 NONE offers only NONE. 1, 3 and 4 (明华RF-35LT,
        /// 龙飞RF-01, 德卡D3) offer M1 and reset baud to 9600. 2 (明华澳汉) offers SLE4428 and SLE4442,
        /// with SLE4428 selected.
        /// </summary>
        private void cbbHType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbbHType.SelectedIndex==0)
            {
                cbbCardType.Items.Clear();
                cbbCardType.Items.Add("NONE");

                cbbCardType.SelectedIndex = 0;
            }
            else if (cbbHType.SelectedIndex==1 || cbbHType.SelectedIndex == 3 || cbbHType.SelectedIndex == 4)
            {
                cbbCardType.Items.Clear();
                cbbCardType.Items.Add("M1");

                cbbCardType.SelectedIndex = 0;
                txtBaud.Text = "9600";
            }
            else if (cbbHType.SelectedIndex == 2)
            {
                cbbCardType.Items.Clear();
                cbbCardType.Items.Add("SLE4428");
                cbbCardType.Items.Add("SLE4442");
                cbbCardType.SelectedIndex = 0;
            }

            // Index 5 matches none of the earlier branches and is handled by text. "MF1" is not a
            // card type ComFunc matches, so ComFunc takes its YLE-280 reader-model branch for it.
            if (cbbHType.Text == "非接触IC卡(YLE-280)")
            {
                cbbCardType.Items.Clear();
                cbbCardType.Items.Add("MF1");
                cbbCardType.SelectedIndex = 0;
                return;
            }


        }
    }
}
