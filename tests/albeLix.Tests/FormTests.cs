using System;
using System.Reflection;
using System.Windows.Forms;
using albeLix.Tools.EVipManager;
using albeLix.Tools.EVipManager.BLL;
using albeLix.Tools.Infrastructure;
using albeLix.Tools.Main;
using VipDecrypt;
using Xunit;

namespace albeLix.Tests
{
    /// <summary>
    /// The screens' own handlers, on the paths that show no message box.
    /// </summary>
    [Collection("service")]
    public class FormTests
    {
        private readonly ServiceFixture fx;

        public FormTests(ServiceFixture fx)
        {
            this.fx = fx;
        }

        /// <summary>
        /// Controls and handlers are private and reached by name. A renamed field or method fails
        /// here with a NullReferenceException, not at compile time.
        /// </summary>
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static object Call(object form, string name, params object[] args)
        {
            return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        [Fact]
        public void VersionSetup_ConnectionTestPassesAgainstService()
        {
            using (var frm = new FrmVersionSetup())
            {
                Field<TextBox>(frm, "txtServerURL").Text = fx.Url;
                Assert.True((bool)Call(frm, "CheckURL"));
            }
        }

        [Fact]
        public void VersionSetup_LoadsAnEditionTheListLacks()
        {
            string saved = Gfunc.GetConfigValue("Version", "");
            try
            {
                // A saved edition that the combo list lacks falls back to index 0. The shared
                // Version setting is restored in finally.
                Gfunc.SaveConfigValue("Version", "思迅eShop服装管理系统5");
                using (var frm = new FrmVersionSetup())
                {
                    // A form that is never shown does not raise Load, so the handler is called by
                    // hand.
                    Call(frm, "FrmVersionSetup_Load", null, EventArgs.Empty);
                    Assert.Equal(0, Field<ComboBox>(frm, "cmbVersion").SelectedIndex);
                }
            }
            finally
            {
                Gfunc.SaveConfigValue("Version", saved);
            }
        }

        [Fact]
        public void Write_DateHeaderClickBeforeAnyList()
        {
            using (var frm = new FrmWrite())
            {
                var grid = Field<DataGridView>(frm, "dgvVipInfo");
                // Row index -1 marks a header click. Sorting by date with nothing bound must not
                // throw or bind any data.
                Call(frm, "dgvVipInfo_ColumnHeaderMouseClick", grid, new DataGridViewCellMouseEventArgs(grid.Columns["vip_start_date"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                Assert.Null(grid.DataSource);
            }
        }

        [Fact]
        public void CardSetup_SavesAndReloadsReaderSettings()
        {
            try
            {
                using (var frm = new FrmCardSetup())
                {
                    Field<ComboBox>(frm, "cbbHType").Text = "明华澳汉";
                    // Choosing the reader type refills the card type list with that reader's two
                    // types.
                    Assert.Equal(new object[] { "SLE4428", "SLE4442" }, new System.Collections.ArrayList(Field<ComboBox>(frm, "cbbCardType").Items).ToArray());
                    Field<ComboBox>(frm, "cbbCardType").Text = "SLE4442";
                    Field<ComboBox>(frm, "cbbPort").Text = "USB";
                    Field<TextBox>(frm, "txtBaud").Text = "19200";
                    Assert.True((bool)Call(frm, "SaveParm"));
                }
                // A second, new form reads the settings back from config, which proves the save
                // round-trips.
                using (var frm = new FrmCardSetup())
                {
                    Assert.Equal("明华澳汉", Field<ComboBox>(frm, "cbbHType").Text);
                    Assert.Equal("SLE4442", Field<ComboBox>(frm, "cbbCardType").Text);
                    Assert.Equal("USB", Field<ComboBox>(frm, "cbbPort").Text);
                    Assert.Equal("19200", Field<TextBox>(frm, "txtBaud").Text);
                }
            }
            finally
            {
                // Cleared in finally so that later tests see no reader set up, even after a failed
                // assert.
                foreach (var k in new[] { "pos_save_Read_type", "pos_save_ictype", "pos_save_Read_s", "pos_save_Read_Coe" })
                    Gfunc.SaveConfigValue(k, "");
            }
        }

        [Fact]
        public void StrDecrypt_OperatorPasswordDecryptedByService()
        {
            using (var frm = new FrmStrDecrypt { BaseUrl = fx.Url.TrimEnd('/') })
            {
                // Encrypted locally with Gfunc and decrypted by the service through the button
                // handler.
                Field<TextBox>(frm, "txtOperEn").Text = Gfunc.Encrypt("pw1001");
                Call(frm, "btnOperDe_Click", null, EventArgs.Empty);
                Assert.Equal("pw1001", Field<TextBox>(frm, "txtOperDe").Text);
            }
        }

        [Fact]
        public void VipInfoInput_SavesNewMemberAndVoidsOld()
        {
            fx.AddMember("F5001", "01", Gfunc.EncryptMoney("30"));
            var bll = new VipInfoBLL();
            using (var frm = new FrmVipInfoInput { VipCardID = "F5001", BalanceAmount = 30m, OldMemberModel = bll.GetVipInfoByCardNo("F5001") })
            {
                Call(frm, "FrmVipInfoInput_Load", null, EventArgs.Empty);
                Field<TextBox>(frm, "txtName").Text = "重录会员";
                // Index 1 ends up stored as card type "02".
                Field<ComboBox>(frm, "cbType").SelectedIndex = 1;
                Call(frm, "btnSave_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, frm.DialogResult);
            }
            var m = bll.GetVipInfoByCardNo("F5001");
            Assert.Equal("重录会员", m.vip_name);
            Assert.Equal("02", m.card_type);
            Assert.Equal(30m, Gfunc.DecryptMoney(m.residual_amt));
            // The member keeps the card id with the old balance of 30. The old row moves to
            // "F5001_zf" with status 3.
            Assert.Equal("3", DbHelper.Instance.GetSingle("select card_status from t_rm_vip_info where card_id = 'F5001_zf'"));
        }
    }
}
