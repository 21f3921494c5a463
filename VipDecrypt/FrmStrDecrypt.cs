using albeLix.Tools.Infrastructure;
using albeLix.Tools.Infrastructure.WebApi;
using Newtonsoft.Json;
using System;
using System.Windows.Forms;

namespace VipDecrypt
{
    public partial class FrmStrDecrypt : Form
    {
        /// <summary>
        /// Root of the store web service. An empty value yields relative URLs such as
        /// "/api/eShopAPI/GetOperPwdDesOrEn", so the caller must set it before any button is used.
        /// </summary>
        public string BaseUrl = "";

        public FrmStrDecrypt()
        {
            InitializeComponent();
        }

        private void btnVipEn_Click(object sender, EventArgs e)
        {
            string statusMsg = "";
            // The status text comes back through statusMsg; the returned value fills the opposite
            // box even when the status is not "正常".
            txtVipDe.Text = FrmDecrypt.EncryptResidual(BaseUrl,txtVipEn.Text.Trim(), out statusMsg);
            // Only the exact text "正常" counts as success. Any other status is shown to the user
            // as-is.
            if (statusMsg != "正常")
            {
                MessageBox.Show(statusMsg);
            }
        }

        private void FrmStrDecrypt_Load(object sender, EventArgs e)
        {

        }

        private void btnVipDe_Click(object sender, EventArgs e)
        {
            string statusMsg = "";
            txtVipEn.Text = FrmDecrypt.DecryptResidual(BaseUrl,txtVipDe.Text.Trim(), out statusMsg);
            if (statusMsg != "正常")
            {
                MessageBox.Show(statusMsg);
            }
        }

        private void btnOperEn_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// The designer wires btnOperEn's Click to this handler. btnOperEn_Click is not attached to
        /// any control.
        /// </summary>
        private void btnOperDe_Click(object sender, EventArgs e)
        {
            try
            {
                string cookie = "";
                string url = BaseUrl + "/api/eShopAPI/GetOperPwdDesOrEn";
                ApiRequestModel model = new ApiRequestModel()
                {
                     amount=txtOperEn.Text.Trim(),
                      stype="1"
                };
                // The cookie out-value is not read here.
                var respStr = HttpHelper.HttpPost(url, JsonConvert.SerializeObject(model), ref cookie);
                var result = JsonConvert.DeserializeObject<ApiResultModel>(respStr);
                // A Code of 1 is treated as failure, and the message carries the reason. Any other
                // code puts the message into the plain-text box.
                if (result.Code == 1)
                {
                    MessageBox.Show("调用连接失败！" + result.message);
                    return;
                }
                txtOperDe.Text = result.message;
            }
            catch (Exception ex)
            {
                // This catches transport errors, server error bodies raised by HttpHelper, and
                // JSON parse failures. A null result from deserializing an empty reply also lands
                // here.
                MessageBox.Show("解密异常：" + ex.Message);
            }
        }
    }
}
