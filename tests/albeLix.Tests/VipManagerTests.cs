using System;
using System.Data.SqlClient;
using System.Linq;
using albeLix.Tools.EVipManager;
using albeLix.Tools.EVipManager.BLL;
using albeLix.Tools.EVipManager.MOD;
using albeLix.Tools.Infrastructure;
using Xunit;

namespace albeLix.Tests
{
    [Collection("service")]
    public class VipManagerTests
    {
        private readonly ServiceFixture fx;
        private readonly VipInfoBLL bll = new VipInfoBLL();

        public VipManagerTests(ServiceFixture fx)
        {
            this.fx = fx;
        }

        private static void Sql(string sql, params SqlParameter[] ps)
        {
            DbHelper.Instance.ExecuteSql(sql, ps);
        }

        [Fact]
        public void SaveMoney_RaisesEncryptedBalanceAndWritesFlows()
        {
            fx.AddMember("M1001", "01", Gfunc.EncryptMoney("100"));
            Sql("update t_rm_vip_info set use_num = 5, acc_num = 1, now_acc_num = 1 where card_id = 'M1001'");
            var model = bll.GetVipInfoByCardNo("M1001");
            string err, flow1, flow2;
            Assert.True(bll.SaveMoney(model, 50m, 45m, "RMB", 5m, out err, out flow1, 1, 0), err);
            Assert.True(bll.SaveMoney(model, 10.5m, 10.5m, "ZFB", 0m, out err, out flow2, 1, 0), err);

            var info = DbHelper.Instance.GetData("select residual_amt, save_amt, acc_num from t_rm_vip_info where card_id = 'M1001'").Rows[0];
            // 100 + 50 + 10.5 = 160.5. The full amount counts, not the 45 paid.
            Assert.Equal(160.5m, Gfunc.DecryptMoney(info["residual_amt"].ToString()));
            // save_amt sums both amounts: 50 + 10.5 = 60.5.
            Assert.Equal(60.5m, Convert.ToDecimal(info["save_amt"]));
            Assert.Equal(6m, Convert.ToDecimal(info["acc_num"]));
            Assert.StartsWith("PT" + AppInfo.BranchNo + DateTime.Now.ToString("yyMMdd"), flow1);
            // Flow numbers are "PT", the branch, yyMMdd and a four-digit serial. Successive saves
            // take consecutive serials.
            Assert.Equal(int.Parse(flow1.Substring(flow1.Length - 4)) + 1, int.Parse(flow2.Substring(flow2.Length - 4)));
            var save = DbHelper.Instance.GetData("select remain_amt, real_amt from t_rm_vip_savelist where flow_no = @f", new SqlParameter("@f", flow1)).Rows[0];
            // The save-list row holds the balance after that save: 100 + 50 = 150.
            Assert.Equal(150m, Convert.ToDecimal(save["remain_amt"]));
            var pay = DbHelper.Instance.GetData("select pay_way, sale_amount, pay_amount, card_no from t_rm_payflow where flow_no = @f", new SqlParameter("@f", flow2)).Rows[0];
            Assert.Equal("ZFB", pay["pay_way"]);
            Assert.Equal(10.5m, Convert.ToDecimal(pay["pay_amount"]));
            Assert.Equal("M1001", pay["card_no"]);

            Sql("update t_rm_vip_info set residual_amt = 'bad' where card_id = 'M1001'");
            // A stored balance that cannot be decrypted makes SaveMoney throw rather than write a
            // new balance.
            Assert.Throws<Exception>(() => bll.SaveMoney(model, 1m, 1m, "RMB", 0m, out err, out flow1, 1, 0));
        }

        [Fact]
        public void GetSheetNo_CountsOnRestartsDailyAndSkipsUsedNumbers()
        {
            string prefix = "TS0000" + DateTime.Now.ToString("yyMMdd");
            Assert.Equal(prefix + "0001", ComFunc.GetSheetNo("TS", "0000"));
            Assert.Equal(prefix + "0002", ComFunc.GetSheetNo("TS", "0000"));
            // Backdating last_time makes the next call treat it as a new day, so the serial
            // restarts at 0001.
            Sql("update t_sys_sheetno_flow set last_time = '2000-01-01 10:00:00' where sheet_id = 'TS'");
            Assert.Equal(prefix + "0001", ComFunc.GetSheetNo("TS", "0000"));
            // 0002 is already used in t_rm_payflow, so the next number skips it to 0003.
            Sql("insert into t_rm_payflow (flow_no) values (@f)", new SqlParameter("@f", prefix + "0002"));
            Assert.Equal(prefix + "0003", ComFunc.GetSheetNo("TS", "0000"));
        }

        [Fact]
        public void BonusRules_FollowDateBranchAndTypeList()
        {
            // Existing rules are removed so that only the four below apply.
            Sql("delete from t_rm_vip_saveset");
            Sql("insert into t_bd_branch_info (branch_no, isviponly) values ('0101', '1'), ('0102', '0')");
            fx.AddMember("B2001", "02", Gfunc.EncryptMoney("0"));
            string rule = "insert into t_rm_vip_saveset (branch_no, start_amt, send_amt, send_acc, acc_type, send_cnt, viptype_list, begin_date, end_date) values (@b, @start, @amt, @acc, '0', @cnt, @types, @from, @to)";
            Action<string, decimal, decimal, decimal, decimal, string, DateTime, DateTime> add = (b, start, amt, acc, cnt, types, from, to) =>
                Sql(rule, new SqlParameter("@b", b), new SqlParameter("@start", start), new SqlParameter("@amt", amt), new SqlParameter("@acc", acc),
                    new SqlParameter("@cnt", cnt), new SqlParameter("@types", types), new SqlParameter("@from", from), new SqlParameter("@to", to));
            DateTime today = DateTime.Today;
            // Rule 1 applies to all branches and types, today only, from 100: send 10, acc 20, cnt
            // 2.
            add("ALL", 100, 10, 20, 2, "ALL", today, today);
            // Rule 2 ended yesterday and must never match.
            add("ALL", 100, 50, 99, 3, "ALL", today.AddDays(-10), today.AddDays(-1));
            // Rule 3 applies to branch 0101 and types 01 and 02, from 200: send 30, acc 40, cnt 4.
            add("0101", 200, 30, 40, 4, "|01|02|", today.AddDays(-1), today.AddDays(1));
            // Rule 4 applies to type 01 only, from 100: send 60.
            add("ALL", 100, 60, 70, 5, "|01|", today.AddDays(-1), today.AddDays(1));

            // 99 is below every start amount. B2001 has type 02, so rule 4 never applies to it.
            Assert.Equal(0m, bll.getSendAmt(99, "0101", "B2001"));
            Assert.Equal(10m, bll.getSendAmt(150, "0101", "B2001"));
            // Rules 1 and 3 both qualify at 200 in 0101, and 30 is returned.
            Assert.Equal(30m, bll.getSendAmt(200, "0101", "B2001"));
            Assert.Equal(10m, bll.getSendAmt(200, "0102", "B2001"));
            // An unknown card is not held to rule 4's type list and gets 60.
            Assert.Equal(60m, bll.getSendAmt(200, "0102", "NOCARD"));

            // The amount and send amount pick the rule: 150 with 10 at 0102 gives rule 1's acc 20.
            // At 0101 the same pair gives 0, and 50 matches only the expired rule 2.
            Assert.Equal(20m, bll.GetRechargeSentAcc(150, 10, "0102"));
            Assert.Equal(0m, bll.GetRechargeSentAcc(150, 10, "0101"));
            Assert.Equal(40m, bll.GetRechargeSentAcc(200, 30, "0101"));
            Assert.Equal(0m, bll.GetRechargeSentAcc(150, 50, "0102"));

            Assert.Equal(2m, bll.GetRechargeSendCnt(150, 10, "0000"));
            Assert.Equal(0m, bll.GetRechargeSendCnt(150, 10, "0101"));
            // 250 is above rule 3's start of 200 and still matches it.
            Assert.Equal(4m, bll.GetRechargeSendCnt(250, 30, "0101"));
        }

        [Fact]
        public void VipInfoByType_PagesAndFilterCountsAgree()
        {
            for (int i = 1; i <= 35; i++)
                fx.AddMember("P" + i.ToString("000"), "07", "x");
            // Page 2 at size 30 holds P031 to P035, in card_id order.
            var page2 = bll.GetVipInfoByType("07", 2, 30);
            Assert.Equal(Enumerable.Range(31, 5).Select(i => "P" + i.ToString("000")), page2.Select(m => m.card_id));
            // The stored oper_id "1001" comes back as "管理员", and comflag as "否".
            Assert.Equal("管理员", page2[0].oper_id);
            Assert.Equal("否", page2[0].comflag);
            Assert.Equal(35, bll.GetVipInfoByTypeSum("07"));

            // The range bounds are given high to low and still cover P011 to P020.
            var range = bll.GetVipInfoByType("07", "P020", "P011", null, 1, 30);
            Assert.Equal(10, range.Count);
            Assert.Equal(10, bll.GetVipInfoByTypeSum("07", "P020", "P011", null));
            // "P00" matches P001 to P009. At page size 7, page 2 holds the last 2.
            var key = bll.GetVipInfoByType("07", null, null, "P00", 1, 30);
            Assert.Equal(9, key.Count);
            Assert.Equal(9, bll.GetVipInfoByTypeSum("07", null, null, "P00"));
            Assert.Equal(2, bll.GetVipInfoByType("07", null, null, "P00", 2, 7).Count);
        }

        [Fact]
        public void GetVipInfoByCardNo_RefusesNonSavingTypeAndStoppedCard()
        {
            fx.AddMember("C3001", "01", "x");
            fx.AddMember("C3002", "03", "x");
            fx.AddMember("C3003", "01", "x", status: "2");
            var found = bll.GetVipInfoByCardNo("C3001");
            // vip_add comes back holding the mobile number stored by AddMember.
            Assert.Equal("13800000000", found.vip_add);
            Assert.Equal("正常", found.cardStatusTextEshop);
            // Type 03 and status "2" are both refused with null, not returned.
            Assert.Null(bll.GetVipInfoByCardNo("C3002"));
            Assert.Null(bll.GetVipInfoByCardNo("C3003"));
        }

        [Fact]
        public void AddVipInfo_ThenUpdateMemberStateVoidsIt()
        {
            var model = new t_rm_vip_info { card_id = "N4001", card_no = "N4001", card_type = "01", vip_name = "新会员", residual_amt = Gfunc.EncryptMoney("8"), card_status = "0", use_num = 3, oper_date = DateTime.Now, birthday = new DateTime(1990, 2, 3), referrer_id = "R9" };
            // AddVipInfo gives "" on success and a message for a duplicate card id.
            Assert.Equal("", bll.AddVipInfo(model));
            Assert.NotEqual("", bll.AddVipInfo(model));
            var found = bll.GetVipInfoByCardNo("N4001");
            Assert.Equal("新会员", found.vip_name);
            Assert.Equal(new DateTime(1990, 2, 3), found.birthday);
            Assert.Equal("R9", DbHelper.Instance.GetSingle("select referrer_id from t_rm_vip_info where card_id = 'N4001'"));
            // Voiding moves the member to "N4001_zf" with status 3, so a lookup by the old id
            // finds nothing.
            bll.UpdateMemberState("N4001");
            Assert.Null(bll.GetVipInfoByCardNo("N4001"));
            Assert.Equal("3", DbHelper.Instance.GetSingle("select card_status from t_rm_vip_info where card_id = 'N4001_zf'"));
        }

        [Fact]
        public void CheckICParm_LocalConfigOverSystemTableAndNoneRefused()
        {
            // These system table values are used whenever the local config keys are empty.
            Sql("update t_sys_system set sys_var_value = 'M1' where sys_var_id = 'pos_save_ictype'");
            Sql("update t_sys_system set sys_var_value = '龙飞RF-01' where sys_var_id = 'pos_save_Read_type'");
            Sql("update t_sys_system set sys_var_value = 'COM2' where sys_var_id = 'pos_save_Read_Coe'");
            string[] keys = { "pos_save_ictype", "pos_save_Read_type", "pos_save_Read_s", "pos_save_Read_Coe" };
            try
            {
                foreach (var k in keys) Gfunc.SaveConfigValue(k, "");
                string ic = "", rd = "", com = "", msg = "";
                int baud = 0;
                Assert.True(ComFunc.CheckICParm(ref ic, ref rd, ref baud, ref com, ref msg));
                Assert.Equal(new object[] { "M1", "龙飞RF-01", 9600, "COM2" }, new object[] { ic, rd, baud, com });

                Gfunc.SaveConfigValue("pos_save_ictype", "SLE4442");
                // A non-numeric local baud falls back to 9600, while a non-numeric system baud
                // ("9x") is refused.
                Gfunc.SaveConfigValue("pos_save_Read_s", "abc");
                Assert.True(ComFunc.CheckICParm(ref ic, ref rd, ref baud, ref com, ref msg));
                Assert.Equal("SLE4442", ic);
                Assert.Equal(9600, baud);

                string[] messages = { "IC卡类型不能为空", "读卡器类型不能为空", null, "读卡器接口不能为空" };
                for (int i = 0; i < keys.Length; i++)
                {
                    // Baud has no "NONE" message and is skipped.
                    if (messages[i] == null) continue;
                    Gfunc.SaveConfigValue(keys[i], "NONE");
                    Assert.False(ComFunc.CheckICParm(ref ic, ref rd, ref baud, ref com, ref msg));
                    Assert.StartsWith(messages[i], msg);
                    Gfunc.SaveConfigValue(keys[i], "");
                }
                Sql("update t_sys_system set sys_var_value = '9x' where sys_var_id = 'pos_save_Read_s'");
                Assert.False(ComFunc.CheckICParm(ref ic, ref rd, ref baud, ref com, ref msg));
                Assert.StartsWith("IC卡波特率须为整数", msg);
                Assert.Equal("NONE", ComFunc.GetSysParm("no_such_parm", "NONE"));
            }
            finally
            {
                // Restores the system baud for the other tests sharing the database.
                Sql("update t_sys_system set sys_var_value = '9600' where sys_var_id = 'pos_save_Read_s'");
                foreach (var k in keys) Gfunc.SaveConfigValue(k, "");
            }
        }

        [Fact]
        public void GetPaymentInfo_FiltersAndDefaultsRate()
        {
            Sql("insert into t_bd_payment_info (pay_way, pay_name, pay_flag, rate, pay_memo) values ('QQ', 'QQ钱包', '0', 0, '自定义'), ('XX', '停用', '1', 1, '自定义')");
            // The filter text is appended to the query, including its order by pay_way desc.
            var list = new PosBLL().GetPaymentInfo(" pay_flag = '0' and (pay_way in('RMB','ZFB','WXF','CRD') OR pay_memo<>'系统默认') and pay_way<>'WZF'  order by pay_way desc ");
            Assert.Equal(new[] { "ZFB", "WXF", "RMB", "QQ", "CRD" }, list.Select(p => p.pay_way));
            // A stored rate of 0 comes back as 1.
            Assert.Equal(1m, list.Single(p => p.pay_way == "QQ").rate);
            Assert.Equal('0', list[0].pay_flag);
        }
    }
}
