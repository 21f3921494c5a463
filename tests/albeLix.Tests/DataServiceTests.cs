using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using albeLix.Tools.Infrastructure;
using VipDecrypt;
using Xunit;

namespace albeLix.Tests
{
    [Collection("service")]
    public class DataServiceTests
    {
        private readonly ServiceFixture fx;

        public DataServiceTests(ServiceFixture fx)
        {
            this.fx = fx;
        }

        [Fact]
        public void DbHelper_RoundTripsWithParameters()
        {
            var db = DbHelper.Instance;
            // The apostrophe in the name travels as a parameter, so a round trip proves it was
            // never spliced into the SQL text.
            Assert.Equal(1, db.ExecuteSql("insert into t_bd_branch_info (branch_no, branch_name) values (@no, @name)",
                new SqlParameter("@no", "D001"), new SqlParameter("@name", "门店'1")));
            var table = db.GetData("select branch_no, branch_name from t_bd_branch_info where branch_no = @no", new SqlParameter("@no", "D001"));
            Assert.Equal("门店'1", table.Rows[0]["branch_name"]);
            // An empty result still carries its columns, in select order.
            var empty = db.GetData("select branch_no, isviponly from t_bd_branch_info where branch_no = @no", new SqlParameter("@no", "none"));
            Assert.Equal(0, empty.Rows.Count);
            Assert.Equal(new[] { "branch_no", "isviponly" }, empty.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            // GetSingle gives null when no row matches.
            Assert.Null(db.GetSingle("select branch_name from t_bd_branch_info where branch_no = @no", new SqlParameter("@no", "none")));
            Assert.True(db.Exists("select count(1) from t_bd_branch_info where branch_no = @no", new SqlParameter("@no", "D001")));
            Assert.False(db.Exists("select count(1) from t_bd_branch_info where branch_no = @no", new SqlParameter("@no", "none")));
        }

        [Fact]
        public void DbHelper_FailedScriptRollsBackAndThrows()
        {
            var scripts = new System.Collections.Generic.List<Tools.Infrastructure.WebApi.SqlScript>
            {
                new Tools.Infrastructure.WebApi.SqlScript("insert into t_bd_branch_info (branch_no) values ('R001')", null),
                new Tools.Infrastructure.WebApi.SqlScript("insert into no_such_table values (1)", null)
            };
            // The second script fails, so the whole batch rolls back. The first insert must not
            // survive, and the error surfaces as InvalidOperationException.
            Assert.Throws<System.InvalidOperationException>(() => DbHelper.Instance.ExecuteSql(scripts));
            Assert.False(DbHelper.Instance.Exists("select count(1) from t_bd_branch_info where branch_no = 'R001'"));
        }

        [Fact]
        public void Residual_EncryptsAndDecryptsThroughService()
        {
            // FrmDecrypt takes the base URL without the trailing slash that the fixture's Url ends
            // with.
            string url = fx.Url.TrimEnd('/');
            string msg;
            string cipher = FrmDecrypt.EncryptResidual(url, "123.45", out msg);
            Assert.Equal("正常", msg);
            Assert.Equal(123.45m, Gfunc.DecryptMoney(cipher));
            Assert.Equal("123.45", FrmDecrypt.DecryptResidual(url, cipher, out msg));
            Assert.Equal("正常", msg);
            // A string the service cannot decrypt gives an empty result and "调用连接失败！". An
            // unreachable port gives "解密异常：" instead.
            Assert.Equal("", FrmDecrypt.DecryptResidual(url, "not-a-cipher", out msg));
            Assert.StartsWith("调用连接失败！", msg);
            FrmDecrypt.DecryptResidual("http://127.0.0.1:1", cipher, out msg);
            Assert.StartsWith("解密异常：", msg);
            // After several calls exactly one certificate validation callback remains, so the
            // calls must not stack handlers.
            Assert.Single(System.Net.ServicePointManager.ServerCertificateValidationCallback.GetInvocationList());
        }

        [Fact]
        public void VipDAL_ScanFiltersAndRepair()
        {
            // S9001 is excluded by type and S9003 by branch. S9002, whose stored balance is not a
            // valid cipher, is the one row left and shows an empty state.
            fx.AddMember("S9001", "01", Gfunc.EncryptMoney("10"), "0101");
            fx.AddMember("S9002", "02", "bad", "0101");
            fx.AddMember("S9003", "02", Gfunc.EncryptMoney("30"), "0202");
            var frm = new FrmDecrypt();
            var build = typeof(FrmDecrypt).GetMethod("BuildWhere", BindingFlags.NonPublic | BindingFlags.Instance);
            var chk = (CheckedListBox)typeof(FrmDecrypt).GetField("chkType", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
            ((TextBox)typeof(FrmDecrypt).GetField("txtBranch", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm)).Text = "01";
            foreach (var t in VipDAL.GetVipTypes())
                chk.Items.Add(t, t.type_id == "02");
            // BuildWhere hands its parameters back through an out argument, which is read from
            // args[0] after Invoke.
            var args = new object[] { null };
            string sql = (string)build.Invoke(frm, args);
            var table = VipDAL.GetVipData(sql, ((System.Collections.Generic.List<SqlParameter>)args[0]).ToArray());
            Assert.Single(table.Rows);
            Assert.Equal("S9002", table.Rows[0]["card_id"]);
            Assert.Equal("金卡会员", table.Rows[0]["card_type"]);
            Assert.Equal("", table.Rows[0]["state"]);

            // A query that fails yields null rather than throwing.
            Assert.Null(VipDAL.GetVipData("select nothing from nowhere", new SqlParameter[0]));

            DbHelper.Instance.ExecuteSql("insert into t_rm_vip_savelist (card_id, remain_amt, ope_date) values ('S9002', 5, '2024-01-01 10:00:00'), ('S9002', 25.5, '2024-02-01 10:00:00')");
            // Of two save-list rows (5 and 25.5), the later one by ope_date gives the remaining
            // amount: 25.5.
            Assert.Equal(25.5m, VipDAL.GetVipRemainAmtBySaveList("S9002"));
            Assert.True(VipDAL.ResetVipResidualAmt("S9002", "bad", Gfunc.EncryptMoney("25.5")));
            // Reset returns false when no member row has that card id.
            Assert.False(VipDAL.ResetVipResidualAmt("none", "", "x"));
            Assert.Equal(25.5m, Gfunc.DecryptMoney((string)DbHelper.Instance.GetSingle("select residual_amt from t_rm_vip_info where card_id = 'S9002'")));
        }
    }
}
