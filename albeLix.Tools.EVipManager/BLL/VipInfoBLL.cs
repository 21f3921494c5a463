/*
 * Reads and writes member card records in SQL Server through DbHelper.Instance. It covers paged
 * member lists and their counts, lookup of one card that can take stored value, stored-value
 * top-ups, rule lookups for top-up gifts, points and multipliers, and inserting a new member.
 * Every row-returning member query selects the same column set, so GetListByTableView can turn the
 * rows into t_rm_vip_info models. The points and multiplier lookups are keyed on a gift amount
 * (send_amt = @sendAmt), and SaveMoney takes points and multiplier as sendAcc and sendCnt. The
 * class keeps no state between calls; branch, operator and product type come from AppInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using albeLix.Tools.EVipManager.MOD;
using System.Data.SqlClient;
using albeLix.Tools.Infrastructure;
using albeLix.Tools.Infrastructure.WebApi;

namespace albeLix.Tools.EVipManager.BLL
{
    /// <summary>
    /// Declares no fields, so any two instances behave the same. All shared state sits in
    /// DbHelper.Instance and in the static AppInfo values that SaveMoney and getSendAmt read.
    /// </summary>
    public class VipInfoBLL
    {



        /// <summary>
        /// 根据会员类型编号取得会员列表
        /// </summary>
        /// <param name="typeID">会员编号</param>
        /// <param name="start">page index</param>
        /// <param name="limit">page size</param>
        /// <returns></returns>
        public List<t_rm_vip_info> GetVipInfoByType(string typeID, int start=1,int limit=30)
        {
            // Converts the 1-based page number into a zero-based row offset, which @start and @end
            // later turn into an inclusive rownum range. With the defaults, page 1 and limit 30
            // give offset 0 and rows 1 to 30. Page 3 gives offset 60 and rows 61 to 90. Page 0
            // gives offset -30 and the range -29 to 0, which matches no row because numbering
            // starts at 1.
            start = (start - 1) * limit;
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // The temp table gets a fresh name on each call: a Guid without hyphens appended to a
            // prefix that starts with #, which makes it a local temporary table tied to the
            // current session. Because the name is new each time, a table left behind on the same
            // session by an earlier batch cannot clash with this one.
            var pagingDataTableName = @"#tmpPagingDataTable" + Guid.NewGuid().ToString().Replace("-", "");
            // Guards the select-into below, which fails if its target table already exists.
            // object_id looks the name up in tempdb, where local temporary tables are kept.
            strSql.Append(@" if object_id(N'tempdb.dbo." + pagingDataTableName + "',N'U') is not null ");
            strSql.Append(@" drop table " + pagingDataTableName);
            // select into with identity(int,1,1) creates the temp table and numbers the copied
            // rows 1, 2, 3 and so on in a rownum column. The between filter later pages on that
            // column.
            strSql.Append(@" select identity(int ,1,1) as rownum,t.* into " + pagingDataTableName);
            strSql.Append(@" from(");

            // Selects every column GetListByTableView indexes; removing one makes that method
            // throw. card_type is matched with like, so a typeID containing % or _ acts as a
            // pattern. now_acc_num is acc_num minus dec_num, or 0 when either is null. vip_tax is
            // cut to two decimals. oper_id passes through dbo.fn_get_oper_name here, while the
            // other overload returns it as stored. comflag holds one label for com_flag 1 and
            // another for any other value, null included.
            var tempStr = @"select 
		                        card_id, card_no, card_type, vip_name, vip_sex, vip_add, vip_zip, vip_tel, 
		                        vip_email, convert(numeric(20,2),vip_tax) as vip_tax, card_status, dbo.fn_get_oper_name(t_rm_vip_info.oper_id ) as oper_id, oper_date,
                                vip_start_date,vip_end_date,
		                        use_num, birthday, social_id, save_amt, residual_amt, consum_amt, consum_count, 
		                        company, duty, degree, mobile, homeplace, reg_place, live_place, marriage, salary_level,
		                        nation, height, weight, blood_type, favor, now_acc_num=isnull(acc_num-dec_num,0), acc_num, dec_num, pass, modify_date,
		                        com_flag, photo, memo, father_card, item_amt, branch_no, sav_start_date, sav_end_date,
		                        source_card_id, vip_add1, vip_add2, annex_property1, annex_property2, annex_property3,
		                        annex_property4, annex_property5, annex_property6, annex_property7, annex_property8,
		                        annex_property9, annex_property10, picture_type, vip_spec_date1, vip_spec_date2, 
		                        vip_spec_date3, bth_flag, vip_credentials, vip_work, vip_intent,
                                comflag=(case com_flag when 1 then '是' else '否' end)
                        from t_rm_vip_info
                        where card_type like @card_type ";

            strSql.Append(tempStr);
            // The alias is required because SQL Server insists that every derived table in a from
            // clause has a name.
            strSql.Append(@" ) t ");
            strSql.Append(@" select * ");
            // Reads only the page window from the numbered copy. between is inclusive at both
            // ends.
            strSql.Append(@" from " + pagingDataTableName + " where rownum between @start and @end ");
            // Drops the temp table at the end of the same batch, once the page has been selected,
            // so the table does not stay in the session after the call.
            strSql.Append(@" if object_id(N'tempdb.dbo." + pagingDataTableName + "',N'U') is not null ");
            strSql.Append(@"  drop table " + pagingDataTableName);

            // Only @card_type, @start and @end appear in this batch. @start is the offset plus one
            // and @end is the offset plus limit, so offset 60 with limit 30 sends 61 and 90.
            DataTable dt = DbHelper.Instance.GetData(strSql.ToString(), new SqlParameter("@card_type", typeID),
                                                        new SqlParameter("@start", start + 1),
                                                        new SqlParameter("@end", start + limit));

            // Every returned row goes through the shared column-by-column mapper. An empty page
            // yields an empty list.
            return GetListByTableView(dt);

        }


        /// <summary>
        /// Counts rows under the same card_type like filter as the three-argument GetVipInfoByType,
        /// so a caller can turn the count into a page total. With 95 matches and a limit of 30
        /// there are four pages, and the last one holds five rows.
        /// </summary>
        public int GetVipInfoByTypeSum(string typeID)
        {


             string sql=@"select count(1)
                        from t_rm_vip_info
                        where card_type like @card_type ";

             SqlParameter[] paras = new SqlParameter[] { 
             new SqlParameter("@card_type", typeID)
             };

             // GetSingle hands back a single value as an object. An aggregate count without group
             // by always produces one row, and the null branch still returns 0 if the helper gives
             // back null.
             object obj = DbHelper.Instance.GetSingle(sql, paras);

             if (obj == null)
             {
                 return 0;
             }
             else
             {
                 return Convert.ToInt32(obj);
             }


        }

        /// <summary>
        /// Counts rows under the same filters that the six-argument GetVipInfoByType applies. The
        /// where clauses here and there must change together, or page totals stop matching the
        /// pages served.
        /// </summary>
        public int GetVipInfoByTypeSum(string typeID,string maxId,string minId,string keyWord)
        {


            string sql=@"select count(1)
                        from t_rm_vip_info
                        where card_type like @card_type ";

            // An empty or null minId or maxId adds no bound, so either side of the card_id range
            // can be left open. With minId "1000" and an empty maxId, only card_id >= @minId is
            // applied.
            if (!string.IsNullOrEmpty(minId))
            {
                sql += " and card_id >= @minId ";
            }
            if (!string.IsNullOrEmpty(maxId))
            {
                sql += " and card_id <= @maxId ";
            }

            if (!string.IsNullOrEmpty(keyWord))
            {
                // Wraps the keyword for a contains match before it is bound. "138" becomes
                // "%138%", and a row counts if any of the six listed columns contains 138.
                keyWord = "%" + keyWord + "%";
                sql += " and (card_id like @key or card_no like @key or vip_name like @key or vip_tel like @key or mobile like @key or social_id like @key)";
            }

            // All four parameters are sent every time, even when their clause was not added. SQL
            // Server accepts declared parameters that the text does not use, so this list does not
            // have to follow the branches above.
            SqlParameter[] paras = new SqlParameter[] { 
             new SqlParameter("@card_type", typeID),
             new SqlParameter("@minId", minId),
             new SqlParameter("@maxId", maxId),
             new SqlParameter("@key", keyWord)
             };

            object obj = DbHelper.Instance.GetSingle(sql, paras);

            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }


        }


        /// <summary>
        /// 根据会员类型编号取得会员列表
        /// </summary>
        /// <param name="typeID">会员编号</param>
        /// <param name="start">page index</param>
        /// <param name="limit">page size</param>
        /// <returns></returns>
        public List<t_rm_vip_info> GetVipInfoByType(string typeID,string maxId,string minId,string keyWord, int start, int limit)
        {
            // Same page-to-offset conversion as the three-argument overload: page 2 with limit 50
            // gives offset 50 and rows 51 to 100.
            start = (start - 1) * limit;
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Same per-call temp table naming and drop-before-create guard as the other overload,
            // so the two can run on one session without colliding.
            var pagingDataTableName = @"#tmpPagingDataTable" + Guid.NewGuid().ToString().Replace("-", "");
            strSql.Append(@" if object_id(N'tempdb.dbo." + pagingDataTableName + "',N'U') is not null ");
            strSql.Append(@" drop table " + pagingDataTableName);
            strSql.Append(@" select identity(int ,1,1) as rownum,t.* into " + pagingDataTableName);
            strSql.Append(@" from(");

            // Same column set as the other overload, except that oper_id is returned as stored
            // rather than passed through dbo.fn_get_oper_name. GetListByTableView copies it as
            // text either way.
            var tempStr = @"select 
		                        card_id, card_no, card_type, vip_name, vip_sex, vip_add, vip_zip, vip_tel, 
		                        vip_email,  convert(numeric(20,2),vip_tax) as vip_tax, card_status, oper_id, 
                                oper_date, vip_start_date, vip_end_date,
		                        use_num, birthday, social_id, save_amt, residual_amt, consum_amt, consum_count, 
		                        company, duty, degree, mobile, homeplace, reg_place, live_place, marriage, salary_level,
		                        nation, height, weight, blood_type, favor, now_acc_num=isnull(acc_num-dec_num,0), acc_num, dec_num, pass, modify_date,
		                        com_flag, photo, memo, father_card, item_amt, branch_no, sav_start_date, sav_end_date,
		                        source_card_id, vip_add1, vip_add2, annex_property1, annex_property2, annex_property3,
		                        annex_property4, annex_property5, annex_property6, annex_property7, annex_property8,
		                        annex_property9, annex_property10, picture_type, vip_spec_date1, vip_spec_date2, 
		                        vip_spec_date3, bth_flag, vip_credentials, vip_work, vip_intent,
                                comflag=(case com_flag when 1 then '是' else '否' end)
                        from t_rm_vip_info
                        where card_type like @card_type ";

            // The filters are appended to the inner select before it is wrapped, so they act
            // before rows are numbered. rownum therefore counts only matching rows, pages stay
            // dense, and page 1 holds the first limit matches.
            if (!string.IsNullOrEmpty(minId))
            {
                tempStr += " and card_id >= @minId ";
            }
            if (!string.IsNullOrEmpty(maxId))
            {
                tempStr += " and card_id <= @maxId ";
            }
             
            if (!string.IsNullOrEmpty(keyWord))
            {
                // Uses the same wrapping as the count method, so both see the same pattern for the
                // same keyword and their totals agree.
                keyWord = "%" + keyWord + "%";
                tempStr += " and (card_id like @key or card_no like @key or vip_name like @key or vip_tel like @key or mobile like @key or social_id like @key)";
            }

            strSql.Append(tempStr);
            strSql.Append(@" ) t ");
            strSql.Append(@" select * ");
            strSql.Append(@" from " + pagingDataTableName + " where rownum between @start and @end ");
            strSql.Append(@" if object_id(N'tempdb.dbo." + pagingDataTableName + "',N'U') is not null ");
            strSql.Append(@"  drop table " + pagingDataTableName);

            // As in the count method, every filter parameter is bound whether or not its clause is
            // present. @start and @end carry the inclusive rownum window computed from the offset.
            DataTable dt = DbHelper.Instance.GetData(strSql.ToString(), new SqlParameter("@card_type", typeID),
                                                        new SqlParameter("@minId", minId),
                                                        new SqlParameter("@maxId", maxId),
                                                        new SqlParameter("@key", keyWord),
                                                        new SqlParameter("@start", start + 1),
                                                        new SqlParameter("@end", start + limit));

            return GetListByTableView(dt);

        }

        /// <summary>
        /// 取得会员类型
        /// </summary>
        /// <returns></returns>
        public List<t_rm_vip_type> GetVipType()
        {
            // Any exception, including a failed query or a limit_times value that does not
            // convert, is caught and yields an empty list. Callers cannot tell a failure apart
            // from a table with no types.
            try
            {
                List<t_rm_vip_type> myList = new List<t_rm_vip_type>();
                // isnull turns a missing limit_times into 0, so the Convert.ToDecimal below never
                // receives the empty text that a database null would give.
                string strSql = "select type_id,type_name,isnull(limit_times,0) as limit_times from t_rm_vip_type";
                DataTable dt = DbHelper.Instance.GetData(strSql);
                // A null table gives an empty list rather than an error.
                if (dt != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        t_rm_vip_type myVipType = new t_rm_vip_type();
                        myVipType.type_id = dr["type_id"].ToString();
                        myVipType.type_name = dr["type_name"].ToString();
                        // The value goes through ToString and back, so it is formatted and parsed
                        // in the current culture. Both directions use the same culture, so a value
                        // such as 5.00 survives the round trip.
                        myVipType.limit_times = Convert.ToDecimal(dr["limit_times"].ToString());                        
                        myList.Add(myVipType);
                    }
                }
                return myList;
            }
            catch
            {
                return new List<t_rm_vip_type>();
            }

        }

        /// <summary>
        /// 根据一个datatable得到t_rm_vip_info集合
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private List<t_rm_vip_info> GetListByTableView(DataTable dt)
        {
            // Turns each row into a new model by column name. The table must contain every column
            // named below, including the computed now_acc_num and comflag, because indexing a
            // missing column throws ArgumentException. All three queries in this class that feed
            // this method select that full set. A table with no rows gives an empty list.
            List<t_rm_vip_info> vip_info_list = new List<t_rm_vip_info>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                for (int i = 0; i < rowsCount; i++)
                {
                    t_rm_vip_info model = new t_rm_vip_info();
                    // A database null reads as DBNull.Value, whose ToString is empty. The second
                    // test therefore skips nulls as well as empty strings, and the model property
                    // keeps its default.
                    if (dt.Rows[i]["card_id"] != null && dt.Rows[i]["card_id"].ToString() != "")
                    {
                        model.card_id = dt.Rows[i]["card_id"].ToString();
                    }
                    if (dt.Rows[i]["card_no"] != null && dt.Rows[i]["card_no"].ToString() != "")
                    {
                        model.card_no = dt.Rows[i]["card_no"].ToString();
                    }
                    if (dt.Rows[i]["card_type"] != null && dt.Rows[i]["card_type"].ToString() != "")
                    {
                        model.card_type = dt.Rows[i]["card_type"].ToString();
                    }
                    if (dt.Rows[i]["vip_name"] != null && dt.Rows[i]["vip_name"].ToString() != "")
                    {
                        model.vip_name = dt.Rows[i]["vip_name"].ToString();
                    }
                    if (dt.Rows[i]["vip_sex"] != null && dt.Rows[i]["vip_sex"].ToString() != "")
                    {
                        model.vip_sex = dt.Rows[i]["vip_sex"].ToString();
                    }
                    if (dt.Rows[i]["vip_add"] != null && dt.Rows[i]["vip_add"].ToString() != "")
                    {
                        model.vip_add = dt.Rows[i]["vip_add"].ToString();
                    }
                    if (dt.Rows[i]["vip_zip"] != null && dt.Rows[i]["vip_zip"].ToString() != "")
                    {
                        model.vip_zip = dt.Rows[i]["vip_zip"].ToString();
                    }
                    if (dt.Rows[i]["vip_tel"] != null && dt.Rows[i]["vip_tel"].ToString() != "")
                    {
                        model.vip_tel = dt.Rows[i]["vip_tel"].ToString();
                    }
                    if (dt.Rows[i]["vip_email"] != null && dt.Rows[i]["vip_email"].ToString() != "")
                    {
                        model.vip_email = dt.Rows[i]["vip_email"].ToString();
                    }
                    if (dt.Rows[i]["vip_tax"] != null && dt.Rows[i]["vip_tax"].ToString() != "")
                    {
                        // Numeric columns go through ToString and decimal.Parse, so the text is
                        // formatted and parsed in the current culture. A value such as 12.50 comes
                        // back as 12.50.
                        model.vip_tax = decimal.Parse(dt.Rows[i]["vip_tax"].ToString());
                    }
                    if (dt.Rows[i]["card_status"] != null && dt.Rows[i]["card_status"].ToString() != "")
                    {
                        model.card_status = dt.Rows[i]["card_status"].ToString();
                    }
                    if (dt.Rows[i]["oper_id"] != null && dt.Rows[i]["oper_id"].ToString() != "")
                    {
                        model.oper_id = dt.Rows[i]["oper_id"].ToString();
                    }
                    if (dt.Rows[i]["oper_date"] != null && dt.Rows[i]["oper_date"].ToString() != "")
                    {
                        // Dates also make a text round trip. DateTime.ToString without a format
                        // leaves out fractional seconds, so 10:15:30.250 reaches the model as
                        // 10:15:30.
                        model.oper_date = DateTime.Parse(dt.Rows[i]["oper_date"].ToString());
                    }
                    if (dt.Rows[i]["vip_start_date"] != null && dt.Rows[i]["vip_start_date"].ToString() != "")
                    {
                        model.vip_start_date = DateTime.Parse(dt.Rows[i]["vip_start_date"].ToString());
                    }
                    if (dt.Rows[i]["vip_end_date"] != null && dt.Rows[i]["vip_end_date"].ToString() != "")
                    {
                        model.vip_end_date = DateTime.Parse(dt.Rows[i]["vip_end_date"].ToString());
                    }
                    if (dt.Rows[i]["use_num"] != null && dt.Rows[i]["use_num"].ToString() != "")
                    {
                        model.use_num = int.Parse(dt.Rows[i]["use_num"].ToString());
                    }
                    if (dt.Rows[i]["birthday"] != null && dt.Rows[i]["birthday"].ToString() != "")
                    {
                        model.birthday = DateTime.Parse(dt.Rows[i]["birthday"].ToString());
                    }
                    if (dt.Rows[i]["social_id"] != null && dt.Rows[i]["social_id"].ToString() != "")
                    {
                        model.social_id = dt.Rows[i]["social_id"].ToString();
                    }
                    if (dt.Rows[i]["save_amt"] != null && dt.Rows[i]["save_amt"].ToString() != "")
                    {
                        model.save_amt = decimal.Parse(dt.Rows[i]["save_amt"].ToString());
                    }
                    if (dt.Rows[i]["residual_amt"] != null && dt.Rows[i]["residual_amt"].ToString() != "")
                    {
                        // The balance is kept as text and copied unchanged. SaveMoney reads this
                        // same column and passes it to Gfunc.DecryptMoney, so it is not treated as
                        // a number here.
                        model.residual_amt = dt.Rows[i]["residual_amt"].ToString();
                    }
                    if (dt.Rows[i]["consum_amt"] != null && dt.Rows[i]["consum_amt"].ToString() != "")
                    {
                        model.consum_amt = decimal.Parse(dt.Rows[i]["consum_amt"].ToString());
                    }
                    if (dt.Rows[i]["consum_count"] != null && dt.Rows[i]["consum_count"].ToString() != "")
                    {
                        model.consum_count = int.Parse(dt.Rows[i]["consum_count"].ToString());
                    }
                    if (dt.Rows[i]["company"] != null && dt.Rows[i]["company"].ToString() != "")
                    {
                        model.company = dt.Rows[i]["company"].ToString();
                    }
                    if (dt.Rows[i]["duty"] != null && dt.Rows[i]["duty"].ToString() != "")
                    {
                        model.duty = dt.Rows[i]["duty"].ToString();
                    }
                    if (dt.Rows[i]["degree"] != null && dt.Rows[i]["degree"].ToString() != "")
                    {
                        model.degree = dt.Rows[i]["degree"].ToString();
                    }
                    if (dt.Rows[i]["mobile"] != null && dt.Rows[i]["mobile"].ToString() != "")
                    {
                        model.mobile = dt.Rows[i]["mobile"].ToString();
                    }
                    if (dt.Rows[i]["homeplace"] != null && dt.Rows[i]["homeplace"].ToString() != "")
                    {
                        model.homeplace = dt.Rows[i]["homeplace"].ToString();
                    }
                    if (dt.Rows[i]["reg_place"] != null && dt.Rows[i]["reg_place"].ToString() != "")
                    {
                        model.reg_place = dt.Rows[i]["reg_place"].ToString();
                    }
                    if (dt.Rows[i]["live_place"] != null && dt.Rows[i]["live_place"].ToString() != "")
                    {
                        model.live_place = dt.Rows[i]["live_place"].ToString();
                    }
                    if (dt.Rows[i]["marriage"] != null && dt.Rows[i]["marriage"].ToString() != "")
                    {
                        model.marriage = dt.Rows[i]["marriage"].ToString();
                    }
                    if (dt.Rows[i]["salary_level"] != null && dt.Rows[i]["salary_level"].ToString() != "")
                    {
                        model.salary_level = dt.Rows[i]["salary_level"].ToString();
                    }
                    if (dt.Rows[i]["nation"] != null && dt.Rows[i]["nation"].ToString() != "")
                    {
                        model.nation = dt.Rows[i]["nation"].ToString();
                    }
                    if (dt.Rows[i]["height"] != null && dt.Rows[i]["height"].ToString() != "")
                    {
                        model.height = decimal.Parse(dt.Rows[i]["height"].ToString());
                    }
                    if (dt.Rows[i]["weight"] != null && dt.Rows[i]["weight"].ToString() != "")
                    {
                        model.weight = decimal.Parse(dt.Rows[i]["weight"].ToString());
                    }
                    if (dt.Rows[i]["blood_type"] != null && dt.Rows[i]["blood_type"].ToString() != "")
                    {
                        model.blood_type = dt.Rows[i]["blood_type"].ToString();
                    }
                    if (dt.Rows[i]["favor"] != null && dt.Rows[i]["favor"].ToString() != "")
                    {
                        model.favor = dt.Rows[i]["favor"].ToString();
                    }
                    if (dt.Rows[i]["now_acc_num"] != null && dt.Rows[i]["now_acc_num"].ToString() != "")
                    {
                        // In the list queries now_acc_num is the computed
                        // isnull(acc_num-dec_num,0), so it is never null there and this branch
                        // always runs for those rows.
                        model.now_acc_num = decimal.Parse(dt.Rows[i]["now_acc_num"].ToString());
                    }
                    if (dt.Rows[i]["acc_num"] != null && dt.Rows[i]["acc_num"].ToString() != "")
                    {
                        model.acc_num = decimal.Parse(dt.Rows[i]["acc_num"].ToString());
                    }
                    if (dt.Rows[i]["dec_num"] != null && dt.Rows[i]["dec_num"].ToString() != "")
                    {
                        model.dec_num = decimal.Parse(dt.Rows[i]["dec_num"].ToString());
                    }
                    if (dt.Rows[i]["pass"] != null && dt.Rows[i]["pass"].ToString() != "")
                    {
                        model.pass = dt.Rows[i]["pass"].ToString();
                    }
                    if (dt.Rows[i]["modify_date"] != null && dt.Rows[i]["modify_date"].ToString() != "")
                    {
                        model.modify_date = DateTime.Parse(dt.Rows[i]["modify_date"].ToString());
                    }
                    if (dt.Rows[i]["com_flag"] != null && dt.Rows[i]["com_flag"].ToString() != "")
                    {
                        // com_flag keeps the raw stored code, while comflag further down receives
                        // the display label produced by the case expression.
                        model.com_flag = dt.Rows[i]["com_flag"].ToString();
                    }
                    if (dt.Rows[i]["photo"] != null && dt.Rows[i]["photo"].ToString() != "")
                    {
                        model.photo = dt.Rows[i]["photo"].ToString();
                    }
                    if (dt.Rows[i]["memo"] != null && dt.Rows[i]["memo"].ToString() != "")
                    {
                        model.memo = dt.Rows[i]["memo"].ToString();
                    }
                    if (dt.Rows[i]["father_card"] != null && dt.Rows[i]["father_card"].ToString() != "")
                    {
                        model.father_card = dt.Rows[i]["father_card"].ToString();
                    }
                    if (dt.Rows[i]["item_amt"] != null && dt.Rows[i]["item_amt"].ToString() != "")
                    {
                        model.item_amt = decimal.Parse(dt.Rows[i]["item_amt"].ToString());
                    }
                    if (dt.Rows[i]["branch_no"] != null && dt.Rows[i]["branch_no"].ToString() != "")
                    {
                        model.branch_no = dt.Rows[i]["branch_no"].ToString();
                    }
                    if (dt.Rows[i]["sav_start_date"] != null && dt.Rows[i]["sav_start_date"].ToString() != "")
                    {
                        model.sav_start_date = DateTime.Parse(dt.Rows[i]["sav_start_date"].ToString());
                    }
                    if (dt.Rows[i]["sav_end_date"] != null && dt.Rows[i]["sav_end_date"].ToString() != "")
                    {
                        model.sav_end_date = DateTime.Parse(dt.Rows[i]["sav_end_date"].ToString());
                    }
                    if (dt.Rows[i]["source_card_id"] != null && dt.Rows[i]["source_card_id"].ToString() != "")
                    {
                        model.source_card_id = dt.Rows[i]["source_card_id"].ToString();
                    }
                    if (dt.Rows[i]["vip_add1"] != null && dt.Rows[i]["vip_add1"].ToString() != "")
                    {
                        model.vip_add1 = dt.Rows[i]["vip_add1"].ToString();
                    }
                    if (dt.Rows[i]["vip_add2"] != null && dt.Rows[i]["vip_add2"].ToString() != "")
                    {
                        model.vip_add2 = dt.Rows[i]["vip_add2"].ToString();
                    }
                    if (dt.Rows[i]["annex_property1"] != null && dt.Rows[i]["annex_property1"].ToString() != "")
                    {
                        model.annex_property1 = dt.Rows[i]["annex_property1"].ToString();
                    }
                    if (dt.Rows[i]["annex_property2"] != null && dt.Rows[i]["annex_property2"].ToString() != "")
                    {
                        model.annex_property2 = dt.Rows[i]["annex_property2"].ToString();
                    }
                    if (dt.Rows[i]["annex_property3"] != null && dt.Rows[i]["annex_property3"].ToString() != "")
                    {
                        model.annex_property3 = dt.Rows[i]["annex_property3"].ToString();
                    }
                    if (dt.Rows[i]["annex_property4"] != null && dt.Rows[i]["annex_property4"].ToString() != "")
                    {
                        model.annex_property4 = dt.Rows[i]["annex_property4"].ToString();
                    }
                    if (dt.Rows[i]["annex_property5"] != null && dt.Rows[i]["annex_property5"].ToString() != "")
                    {
                        model.annex_property5 = dt.Rows[i]["annex_property5"].ToString();
                    }
                    if (dt.Rows[i]["annex_property6"] != null && dt.Rows[i]["annex_property6"].ToString() != "")
                    {
                        model.annex_property6 = dt.Rows[i]["annex_property6"].ToString();
                    }
                    if (dt.Rows[i]["annex_property7"] != null && dt.Rows[i]["annex_property7"].ToString() != "")
                    {
                        model.annex_property7 = dt.Rows[i]["annex_property7"].ToString();
                    }
                    if (dt.Rows[i]["annex_property8"] != null && dt.Rows[i]["annex_property8"].ToString() != "")
                    {
                        model.annex_property8 = dt.Rows[i]["annex_property8"].ToString();
                    }
                    if (dt.Rows[i]["annex_property9"] != null && dt.Rows[i]["annex_property9"].ToString() != "")
                    {
                        model.annex_property9 = dt.Rows[i]["annex_property9"].ToString();
                    }
                    if (dt.Rows[i]["annex_property10"] != null && dt.Rows[i]["annex_property10"].ToString() != "")
                    {
                        model.annex_property10 = dt.Rows[i]["annex_property10"].ToString();
                    }
                    if (dt.Rows[i]["picture_type"] != null && dt.Rows[i]["picture_type"].ToString() != "")
                    {
                        model.picture_type = dt.Rows[i]["picture_type"].ToString();
                    }
                    if (dt.Rows[i]["vip_spec_date1"] != null && dt.Rows[i]["vip_spec_date1"].ToString() != "")
                    {
                        model.vip_spec_date1 = DateTime.Parse(dt.Rows[i]["vip_spec_date1"].ToString());
                    }
                    if (dt.Rows[i]["vip_spec_date2"] != null && dt.Rows[i]["vip_spec_date2"].ToString() != "")
                    {
                        model.vip_spec_date2 = DateTime.Parse(dt.Rows[i]["vip_spec_date2"].ToString());
                    }
                    if (dt.Rows[i]["vip_spec_date3"] != null && dt.Rows[i]["vip_spec_date3"].ToString() != "")
                    {
                        model.vip_spec_date3 = DateTime.Parse(dt.Rows[i]["vip_spec_date3"].ToString());
                    }
                    if (dt.Rows[i]["bth_flag"] != null && dt.Rows[i]["bth_flag"].ToString() != "")
                    {
                        model.bth_flag = dt.Rows[i]["bth_flag"].ToString();
                    }
                    if (dt.Rows[i]["vip_credentials"] != null && dt.Rows[i]["vip_credentials"].ToString() != "")
                    {
                        model.vip_credentials = dt.Rows[i]["vip_credentials"].ToString();
                    }
                    if (dt.Rows[i]["vip_work"] != null && dt.Rows[i]["vip_work"].ToString() != "")
                    {
                        model.vip_work = dt.Rows[i]["vip_work"].ToString();
                    }
                    if (dt.Rows[i]["vip_intent"] != null && dt.Rows[i]["vip_intent"].ToString() != "")
                    {
                        model.vip_intent = dt.Rows[i]["vip_intent"].ToString();
                    }
                    if (dt.Rows[i]["comflag"] != null && dt.Rows[i]["comflag"].ToString() != "")
                    {
                        // Only the queries' case expression fills comflag, so it always holds one
                        // of the two labels.
                        model.comflag = dt.Rows[i]["comflag"].ToString();
                    }
       
                    vip_info_list.Add(model);
                }
            }
            return vip_info_list;
        }


        /// <summary>
        /// 根据会员卡号取得会员信息,1，余额；2，会员状态，3，类型，可以储值
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public t_rm_vip_info GetVipInfoByCardNo(string cardNo)
        {          
            // Returns a card only when three things hold: its right-trimmed card_id equals cardNo,
            // its type has saving_flag '1' in t_rm_vip_type, and card_status is '0'. Any other
            // card, or no match, gives null. rtrim lets a stored "8001  " match "8001", but cardNo
            // itself is not trimmed here. vip_add is filled from mobile, falling back to vip_tel,
            // so in models from this lookup vip_add holds a phone number.
            string sql = @"select 
		                        card_id, card_no, card_type, vip_name, vip_sex, isnull(mobile,vip_tel) as vip_add, vip_zip, vip_tel, 
		                        vip_email, vip_tax, card_status, oper_id, oper_date, vip_start_date, vip_end_date,
		                        use_num, birthday, social_id, save_amt, residual_amt, consum_amt, consum_count, 
		                        company, duty, degree, mobile, homeplace, reg_place, live_place, marriage, salary_level,
		                        nation, height, weight, blood_type, favor, now_acc_num=isnull(acc_num-dec_num,0), acc_num, dec_num, pass, modify_date,
		                        com_flag, photo, memo, father_card, item_amt, branch_no, sav_start_date, sav_end_date,
		                        source_card_id, vip_add1, vip_add2, annex_property1, annex_property2, annex_property3,
		                        annex_property4, annex_property5, annex_property6, annex_property7, annex_property8,
		                        annex_property9, annex_property10, picture_type, vip_spec_date1, vip_spec_date2, 
		                        vip_spec_date3, bth_flag, vip_credentials, vip_work, vip_intent,
                                comflag=(case com_flag when 1 then '是' else '否' end)
                        from t_rm_vip_info
                        where rtrim(card_id) = @card_id and card_type in(select type_id from t_rm_vip_type where saving_flag='1') and card_status='0' ";

            DataTable dt = DbHelper.Instance.GetData(sql, new SqlParameter("@card_id", cardNo));
            // The shared mapper is reused, so this query must keep the list queries' column set.
            // If several rows match, only the first is returned.
            List<t_rm_vip_info> vipInfoLst = GetListByTableView(dt);
            if (vipInfoLst.Count > 0)
            {
                return vipInfoLst[0];
            }
            return null;
        }

        /// <summary>
        /// 获取满充应送面额
        /// </summary>
        /// <param name="money"></param>
        /// <param name="favAmt"></param>
        /// <returns></returns>
        public bool GetFavMoney(decimal money,ref decimal favAmt)
        {
            // favAmt is reset before the lookup. With money 150 and a t_rm_vip_amt_set row
            // covering 100 to 200, that row's favourable_amt comes back through favAmt. top 1 has
            // no order by, so when ranges overlap any one matching row may be chosen. The method
            // returns true whenever it does not throw, and favAmt holds whatever SIString.TryDec
            // makes of the result, including when no range matches.
            favAmt = 0;
            string sql = "select top 1 favourable_amt  from t_rm_vip_amt_set where low_amt <= @money and high_amt >= @money";
            favAmt = SIString.TryDec(DbHelper.Instance.GetSingle(sql, new SqlParameter[] { new SqlParameter("@money", money) }));
            return true;
        }

        /// <summary>
        /// 储值
        /// </summary>
        /// <param name="model"></param>
        /// <param name="saveMoney">储值金额</param>
        /// <param name="realAmt">实际付款金额</param>
        /// <param name="payType">付款方式</param>
        /// <param name="sendAcc">应送积分</param>
        /// <param name="errMsg"></param>
        /// <param name="retFlowNO">返回储值流水号</param>
        /// <returns></returns>
        public bool SaveMoney(t_rm_vip_info model, decimal saveMoney,decimal realAmt, string payType,decimal sendAcc, out string errMsg, out string retFlowNO, decimal sendCnt, decimal sendAmt)
        {
            // errMsg is an out parameter, so it must be set on every path. It stays empty unless
            // executing the batch fails.
            errMsg = string.Empty;
            /*
             * 事务：
             * 1，充值 =》 会员信息表
             * 2，充值流水 =》 会员储值表
             * 3，销售付款流水 =》 收款
             */
            decimal curAmt = 0;
            string flowNo = string.Empty;
            // Taken once, so the save-list row and the pay-flow row carry the same timestamp.
            DateTime flowDate = DateTime.Now;

            // The balance is read fresh from the database by card_id instead of from
            // model.residual_amt. The new balance therefore builds on what is stored at this
            // moment.
            string strSql = @"select residual_amt from t_rm_vip_info where  card_id = @card_id ";
            string residualCipher = string.Empty;

            try
            {
                // A null card_id is sent as an empty string, which matches no card and leaves
                // residualCipher empty.
                residualCipher = SIString.TryStr(DbHelper.Instance.GetSingle(strSql, new SqlParameter[] { new SqlParameter("@card_id", model.card_id ?? string.Empty) }));
            
                // residualCipher is passed to Gfunc.DecryptMoney, and its decimal result becomes
                // the starting balance. The empty string that an unknown card produces reaches
                // this call too.
                curAmt = Gfunc.DecryptMoney(residualCipher);
            }
            catch (Exception ex)
            {
                // The stored text and the full exception go to the member log. A new exception
                // carrying only the message is then thrown, so a read or decrypt failure surfaces
                // as an exception, not as a false return, and nothing has been written yet.
                LogHelper.Vip(string.Format("会员余额解密异常：[" + residualCipher + "]  " + ex.ToString()));
                throw new Exception(string.Format("会员余额解密异常：" + ex.Message));
            }              

            // One number, built from the "PT" prefix and the current branch, ties the writes
            // together. It is the flow_no of the save-list and pay-flow rows and the @voucher_no
            // given to the rebate procedure, and the caller receives it through retFlowNO.
            flowNo = ComFunc.GetSheetNo("PT", AppInfo.BranchNo);
            retFlowNO = flowNo;

            // Statements are queued here and only sent at the ExecuteSql call near the end, so
            // nothing reaches the database while amounts are still being computed.
            List<SqlScript> sqlList = new List<SqlScript>();


            //累加储值额
            curAmt += saveMoney;
            // Example: a stored balance of 100.00 plus saveMoney 50 gives curAmt 150.00.
            // model.residual_amt becomes "150.00" as plain text at once, before the batch runs and
            // whatever its outcome.
            model.residual_amt = curAmt.ToString();

            // Adds saveMoney to the running save_amt total, treating a null total as 0. It
            // replaces residual_amt with the encrypted new balance and adds sendAcc to both
            // acc_num and the stored now_acc_num column.
            strSql = @"update t_rm_vip_info set save_amt = isnull(save_amt,0) + @save_amt, residual_amt = @residual_amt,acc_num = acc_num + @sendAcc,now_acc_num = now_acc_num + @sendAcc where card_id = @card_id ";

            // 保存会员余额为加密串
            string curAmtCipher = string.Empty;
            try
            {
                // The balance is encrypted from its ToString text. A failure here is logged and
                // rethrown before any statement has run, like the decrypt path.
                curAmtCipher = Gfunc.EncryptMoney(curAmt.ToString());
            }
            catch (Exception ex)
            {
                LogHelper.Vip(string.Format("会员余额加密异常：" + ex.ToString()));
                throw new Exception(string.Format("会员余额加密异常：" + ex.Message));
            }

            // @residual_amt receives the cipher text, not curAmt. The save-list insert below
            // records the plain curAmt instead.
            sqlList.Add(new SqlScript(strSql, ScriptParameter.AsScriptParameter(new SqlParameter("@save_amt", saveMoney),
                                                                                new SqlParameter("@residual_amt", curAmtCipher),
                                                                                new SqlParameter("@card_id", model.card_id),
                                                                                new SqlParameter("@sendAcc", sendAcc)
                                                                                )));

            // The save-list row records the top-up. consum_amt is the credited amount and real_amt
            // is what was paid, so saveMoney 500 with realAmt 480 stores 500 and 480. remain_amt
            // is the new plain balance, and db_flag, oper_type and oper_des are fixed for this
            // kind of entry.
            strSql = @"insert into t_rm_vip_savelist
                                    (card_id,card_no,card_type,branch_no,flow_no,db_flag,consum_amt,
                                        remain_amt,oper_des,oper_type, oper_id,ope_date,memo,real_amt) 
                    values(@card_id,@card_no,@card_type,@branch_no,@flow_no,@db_flag,@consum_amt,
                                        @remain_amt,@oper_des,@oper_type,@oper_id,@oper_date,@memo,@real_amt) ";

            // memo is sent as SQL null when the model has none. The other model fields are bound
            // as they are.
            sqlList.Add(new SqlScript(strSql, ScriptParameter.AsScriptParameter(new SqlParameter("@card_id", model.card_id),
                                                                                new SqlParameter("@card_no", model.card_no),
                                                                                new SqlParameter("@card_type", model.card_type),
                                                                                new SqlParameter("@branch_no", AppInfo.BranchNo),
                                                                                new SqlParameter("@flow_no", flowNo),
                                                                                new SqlParameter("@db_flag", 1),
                                                                                new SqlParameter("@consum_amt", saveMoney),
                                                                                new SqlParameter("@remain_amt", curAmt),
                                                                                new SqlParameter("@oper_des", "储值卡充值"),
                                                                                new SqlParameter("@oper_type", "4"),
                                                                                new SqlParameter("@oper_id", AppInfo.OperId),
                                                                                new SqlParameter("@oper_date", flowDate),
                                                                                new SqlParameter("@memo", (object)model.memo ?? DBNull.Value),
                                                                                new SqlParameter("@real_amt", realAmt)
                                                                                ))); 

            // The pay-flow row records the payment: sale_amount is saveMoney, pay_amount is
            // realAmt and pay_way is the caller's payType. Its card_no column receives
            // model.card_id, not model.card_no. The currency is fixed to RMB at rate 1, and
            // voucher_no and shift_no are empty strings.
            strSql = @"insert into t_rm_payflow 
                              (flow_id, flow_no, sale_amount, branch_no, pay_way, sell_way, card_no, coin_no, coin_rate, 
                                        pay_amount,oper_id, oper_date, memo,voucher_no,shift_no)
                     values  (@flow_id, @flow_no, @sale_amount, @branch_no, @pay_way, @sell_way, @card_no, @coin_no, @coin_rate, 
                                        @pay_amount,@oper_id,@oper_date, @memo,@voucher_no,@shift_no) ";
            sqlList.Add(new SqlScript(strSql, ScriptParameter.AsScriptParameter(new SqlParameter("@flow_id", 1),
                                                                                new SqlParameter("@flow_no", flowNo),
                                                                                new SqlParameter("@sale_amount", saveMoney),
                                                                                new SqlParameter("@branch_no", AppInfo.BranchNo),
                                                                                new SqlParameter("@pay_way", payType),
                                                                                new SqlParameter("@sell_way", "A"),
                                                                                new SqlParameter("@card_no", model.card_id),
                                                                                new SqlParameter("@coin_no", "RMB"),
                                                                                new SqlParameter("@coin_rate", "1"), 
                                                                                new SqlParameter("@pay_amount", realAmt),
                                                                                new SqlParameter("@oper_id", AppInfo.OperId),
                                                                                new SqlParameter("@oper_date", flowDate),
                                                                                new SqlParameter("@memo", "储值卡充值"),
                                                                                new SqlParameter("@voucher_no",  ""),
                                                                                new SqlParameter("@shift_no",  "")
                                                                                ))); 

            /* voucher-no:储值单，会员储值赠送流水的上级id
             * vipId：会员卡号
             * send_cnt：赠送积分倍数
             * send_cash赠送金额
             */
            SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter("@voucher_no", flowNo),
                new SqlParameter("@card_id",model.card_id),
                new SqlParameter("@send_cnt",sendCnt),
                new SqlParameter("@send_amt",sendAmt),
                new SqlParameter("@oper_id",AppInfo.OperId),
                new SqlParameter("@login_branch_no",AppInfo.BranchNo)
            };
       
            // The rebate procedure runs in the same batch as the three queued statements, so a
            // failure writes none of them.
            try
            {
                //储值送倍数积分
                if (sendCnt > 1)
                {
                    // Reached only when sendCnt is above 1. A multiplier of 1, or the 0 that
                    // GetRechargeSendCnt returns when no rule matches, queues no procedure call.
                    // The procedure receives the flow number as its voucher, the card, the
                    // multiplier, the gift amount, the operator and the login branch.
                    strSql = @" exec  pr_vip_save_rebate_set @voucher_no,@card_id,@send_cnt,@send_amt,@oper_id,@login_branch_no";
                    sqlList.Add(new SqlScript(strSql, ScriptParameter.AsScriptParameter(paras)));
                }
                // Runs every queued statement. If this throws, the catch below turns the error
                // into a false return with its message in errMsg.
                DbHelper.Instance.ExecuteSql(sqlList);

                // true means the batch call returned without an exception. The flow number was
                // already handed out through retFlowNO.
                return true;
            }
            catch (Exception ex)
            {
                // Unlike the balance read and encryption failures, which throw, a failure while
                // executing the writes is reported through errMsg and a false return.
                errMsg = ex.Message;
                LogHelper.Vip("充值异常："+ex.ToString());
                return false;
            }
        }


        /// <summary>
        /// 得到储值卡送金额
        /// </summary>
        /// <param name="storeMoney">储值金额</param>
        /// <returns></returns>
        public decimal getSendAmt(decimal storeMoney, string branch_no, string card_id)
        {
            //判断会员类型是否适用
            t_rm_vip_info rm_vip_info = GetVipInfoByCardNo(card_id.Trim());           
            // card_id is trimmed and looked up with GetVipInfoByCardNo first. Only an active card
            // whose type allows stored value adds the member-type filter below; any other id
            // leaves the rule search open to all types.
            StringBuilder selectSql = new StringBuilder();
            // Takes the largest send_amt among rules for this branch or ALL whose start_amt does
            // not exceed the top-up, and isnull makes it 0 when none qualifies. Example: rules
            // starting at 100 and 500 with gifts 10 and 60 give 10 for a 300 top-up. Branch
            // matching is by substring, so with branch_no "01" the pattern "%01%" also accepts
            // rules stored under any code containing 01.
            selectSql.Append(@"select isnull(max(send_amt),0) from [t_rm_vip_saveset] where (branch_no like @BranchNo or branch_no='ALL') and start_amt <= @rechareAmt   ");
            // datediff by day compares dates only. A rule is active when begin_date is today or
            // earlier and end_date is today or later, whatever the time parts hold.
            selectSql.Append(@" and datediff(day,getdate(),begin_date) <=0 and datediff(day,getdate(),end_date) >=0   ");

            string viptype = string.Empty;
            // The type filter is added only when the card was found and AppInfo.ProductType is not
            // 6. Otherwise rules for every member type count.
            if (rm_vip_info != null && AppInfo.ProductType != 6)
            {                
                viptype = rm_vip_info.card_type.Trim();                
                // viptype_list is a pipe-separated list, and both sides are wrapped in pipes. Type
                // "A1" against "01|A1" tests charindex('|A1|', '|01|A1|'), which is found, while
                // type "1" is not found inside "|11|". rtrim removes trailing spaces from the
                // stored list.
                selectSql.Append(" and ( viptype_list='ALL' or charindex('|'+@viptype+'|','|'+rtrim(viptype_list)+'|') > 0 ) ");                
            }

            // @viptype is bound even when it is empty and the type clause was not added.
            SqlParameter[] para = new SqlParameter[] { 
                new SqlParameter("@rechareAmt",storeMoney),
                new SqlParameter("@BranchNo","%"+branch_no+"%"),
                new SqlParameter("@viptype",viptype)
            };

            // The aggregate query returns one row even when no rule matches, and isnull makes that
            // value 0. decimal.Parse then receives the text of a number.
            object result = DbHelper.Instance.GetSingle(selectSql.ToString(), para);
            return decimal.Parse(result.ToString());
        }


        /// <summary>
        /// 获取充值送积分数量
        /// </summary>
        /// <param name="rechareAmt">充值金额</param>
        /// <param name="sendAmt">赠送金额</param>
        /// <param name="branchNo">门店</param>
        /// <returns></returns>
        public decimal GetRechargeSentAcc(decimal rechareAmt, decimal sendAmt, string branchNo)
        {
            // Looks up the largest send_acc among active rules whose start_amt does not exceed
            // rechareAmt and whose send_amt equals the gift amount passed in. The gift amount
            // therefore selects which family of rules counts. Example: a 300 top-up with gift 10
            // considers only rules for gift 10 that start at 300 or below.
            StringBuilder selectSql = new StringBuilder();
            selectSql.Append("select MAX(ISNULL(send_acc,0)) from [t_rm_vip_saveset] where start_amt <= @rechareAmt   ");
            selectSql.Append(" and send_amt=@sendAmt ");            
            selectSql.Append(" and datediff(day,getdate(),begin_date) <=0 and datediff(day,getdate(),end_date) >=0  ");
            // IsVipOnly is queried for every branch, including "0000", although its answer is used
            // only for other branches.
            bool isSelf = IsVipOnly(branchNo);
            // Branch "0000" always sees ALL rules plus its own. Any other branch flagged vip-only
            // sees only rules stored under its exact code. Here the comparison is equality, while
            // GetRechargeSentAccType and GetRechargeSendCnt use like with %branch%.
            if (branchNo != "0000")
            {
                if (isSelf)
                {
                    selectSql.Append(" and branch_no=@branchNo ");
                }
                else
                {
                    selectSql.Append(" and (branch_no='ALL' or branch_no=@branchNo)");
                }
            }
            else
            {
                selectSql.Append(" and (branch_no='ALL' or branch_no=@branchNo)");
            }

            SqlParameter[] para = new SqlParameter[]{
                new SqlParameter("@rechareAmt",rechareAmt),
                new SqlParameter("@sendAmt",sendAmt),
                new SqlParameter("@branchNo",branchNo ?? string.Empty)
            };
            // When no rule matches, MAX returns null, which reads as DBNull. Its ToString is
            // empty, TryParse fails, and sentAcc stays 0. A null from GetSingle also gives 0.
            object obj = DbHelper.Instance.GetSingle(selectSql.ToString(), para);
            decimal sentAcc = 0m;
            if (obj != null)
            {
                decimal.TryParse(obj.ToString(), out sentAcc);
            }
            return sentAcc;

        }

        /// <summary>
        /// 获取充值送积分数量（按积分类型计算）
        /// </summary>
        /// <param name="rechareAmt"></param>
        /// <param name="sendAmt"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public decimal GetRechargeSentAccType(decimal rechareAmt, decimal sendAmt, string branchNo)
        {
            StringBuilder selectSql = new StringBuilder();
            // Points depend on acc_type: '0' gives send_acc as a fixed number, '1' multiplies
            // send_acc by the top-up, and any other value gives 0. Example: send_acc 2 with a 300
            // top-up gives 2 for type '0' and 600 for type '1'. The 1=1 lets every later condition
            // begin with and.
            selectSql.Append(@"select top 1 (case when acc_type='0' 
	                                          then isnull(send_acc,0) 
	                                          when  acc_type='1' 
	                                          then (@rechareAmt*isnull(send_acc,0)) else 0 end) as send_acc from [t_rm_vip_saveset] where  1=1 ");
            selectSql.Append(" and send_amt=@sendAmt ");
            selectSql.Append(@" and start_amt <= @rechareAmt  ");
            selectSql.Append(@" and datediff(day,getdate(),begin_date) <=0 and datediff(day,getdate(),end_date) >=0   ");
            // Same branch choice as GetRechargeSentAcc, but matched with like, so a short code
            // also matches any branch_no that contains it.
            bool isSelf = IsVipOnly(branchNo);
            if (branchNo != "0000")
            {
                if (isSelf)
                {
                    selectSql.Append(" and branch_no like @BranchNo ");
                }
                else
                {
                    selectSql.Append(" and (branch_no='ALL' or branch_no like @BranchNo)");
                }
            }
            else
            {
                selectSql.Append(" and (branch_no='ALL' or branch_no like @BranchNo)");
            }

            // With several matches, top 1 takes the highest start_amt tier, then the highest
            // send_amt, then the higher points figure. This last tiebreak uses start_amt rather
            // than the top-up, so a type '1' rule starting at 500 with send_acc 2 ranks as 1000.
            selectSql.Append(@" order by start_amt desc ,send_amt desc,
                         (case when acc_type='0' 
                         then isnull(send_acc,0) 
                         when  acc_type='1' 
                         then (start_amt*isnull(send_acc,0)) 
                         else 0 end)  desc ");
            SqlParameter[] para = new SqlParameter[]{
                new SqlParameter("@rechareAmt",rechareAmt),
                new SqlParameter("@BranchNo","%"+branchNo+"%" ),
                new SqlParameter("@sendAmt",sendAmt)
            };
            // Without an aggregate, no match returns no row at all. The null check and TryParse
            // then leave sendAcc at 0.
            object obj = DbHelper.Instance.GetSingle(selectSql.ToString(), para);
            decimal sendAcc = 0m;
            if (obj != null)
            {
                decimal.TryParse(obj.ToString(), out sendAcc);
            }
            return sendAcc;
        }

        public decimal GetRechargeSendCnt(decimal RechareAmt, decimal SendAmt, string BranchNo)
        {
            StringBuilder selectSql = new StringBuilder();
            // A rule with no send_cnt counts as multiplier 1. When no rule matches, MAX yields
            // null and the method returns 0. SaveMoney needs a value above 1 to queue the rebate
            // procedure, so both cases give no bonus there.
            selectSql.Append(" select MAX(isnull(send_cnt,1)) from [t_rm_vip_saveset] where 1=1 ");
            // Same branch choice as the points lookups. Branch "0000" and branches not flagged
            // vip-only also accept ALL rules.
            bool isSelf = IsVipOnly(BranchNo);
            if (BranchNo != "0000")
            {
                if (isSelf)
                {
                    selectSql.Append(" and branch_no like  @BranchNo ");
                }
                else
                {
                    selectSql.Append(" and (branch_no='ALL' or branch_no like @BranchNo) ");
                }
            }
            else
            {
                selectSql.Append(" and (branch_no='ALL' or branch_no like @BranchNo) ");
            }
            // Applies the same send_amt, start_amt and date filters as the points lookups, so the
            // multiplier comes from the same set of rules they consider.
            selectSql.Append(" and send_amt=@SendAmt ");
            selectSql.Append(" and start_amt <= @RechareAmt  ");
            selectSql.Append("  and datediff(day,getdate(),begin_date) <=0 and datediff(day,getdate(),end_date) >=0   ");
            SqlParameter[] para = new SqlParameter[] { 
                new SqlParameter("@RechareAmt",RechareAmt),
                new SqlParameter("@BranchNo","%"+BranchNo+"%" ),
                new SqlParameter("@SendAmt",SendAmt)
            };
            // A null result or an empty DBNull text leaves sendCnt at 0 through the failed
            // TryParse.
            object obj = DbHelper.Instance.GetSingle(selectSql.ToString(), para);
            decimal sendCnt = 0m;
            if (obj != null)
            {
                decimal.TryParse(obj.ToString(), out sendCnt);
            }
            return sendCnt;

        }

        /// <summary>
        /// 判断门店级会员只允许在本门店使用
        /// </summary>
        /// <param name="branchNo">门店编码</param>
        /// <returns></returns>
        public bool IsVipOnly(string branchNo)
        {
            // Returns true only when the branch row exists, its code is four characters long and
            // isviponly is "1". Null and empty isviponly both read as "0", and a missing branch
            // gives null and therefore false. Example: branch "0102" with isviponly "1" is true,
            // while a three-character code never is.
            string sql = @" select (case when isnull(isviponly,'0')='' then '0' else isnull(isviponly,'0') end) from t_bd_branch_info where branch_no = @branchNo and len(branch_no) = 4 ";
            // Declared as VarChar, so the branch code is sent and compared as non-Unicode text.
            SqlParameter[] p = new SqlParameter[] { 
                new SqlParameter("@branchNo",SqlDbType.VarChar)
            };
            p[0].Value = branchNo;
            object o = DbHelper.Instance.GetSingle(sql, p);
            return o != null && o.ToString() == "1";
        }

        /// <summary>
        /// 更改某会员卡号为已通知短信
        /// </summary>
        /// <param name="cardID"></param>
        /// <returns></returns>
        public bool UpdateComFlag(string cardID)
        {
            // Sets com_flag to '1', the value the list queries turn into the first comflag label.
            // The result is true only when at least one row changed, so an unknown card gives
            // false. A null cardID is sent as an empty string.
            string sql = @"update t_rm_vip_info set com_flag='1' where card_id =@card_id ";
            return DbHelper.Instance.ExecuteSql(sql, new SqlParameter[] { new SqlParameter("@card_id", cardID ?? string.Empty) }) > 0;
        }


        /// <summary>
        /// 查询某会员是否已通知短信
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public string GetOneVipComflag(string cardId)
        {
            // Returns the stored com_flag as text through SIString.TryStr. top 1 picks a single
            // row if card ids repeat.
            string sql = @"select top 1 com_flag  from t_rm_vip_info  where card_id = @card_id ";
            return SIString.TryStr(DbHelper.Instance.GetSingle(sql, new SqlParameter[] { new SqlParameter("@card_id", cardId ?? string.Empty) }));
        }

         
        /// <summary>
        /// 加会员
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public string AddVipInfo(t_rm_vip_info model)
        {
            // Returns an empty string on success and a message otherwise. The message is a fixed
            // text when the insert reports zero rows, or the exception message when it throws.
            // Callers test for an empty result rather than a boolean.
            string strErr = "";            
            try
            {
                // The parameter names in GetModelParameters must cover every placeholder in
                // GetInsertSql, since SqlClient binds by name.
                if (DbHelper.Instance.ExecuteSql(GetInsertSql(), GetModelParameters(model)) > 0)
                {
                    strErr = "";
                }
                else
                {
                    strErr = "数据处理失败";
                }
            }
            catch (Exception ex)
            {
                strErr = ex.Message;
            }
            return strErr;
        }

        /// <summary>
        /// 更新会员状态
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public string UpdateMemberState(string cardId)
        {
            try
            {
                // Voids the card by setting card_status to '3' and renaming its id with a "_zf"
                // suffix, so "8001" becomes "8001_zf". GetVipInfoByCardNo, which requires status
                // '0', no longer returns it. The affected row count is ignored, so an unknown card
                // still gets an empty string back.
                string strSql = "update t_rm_vip_info set card_status='3',card_id=card_id+'_zf' where card_id=@card_id";
                DbHelper.Instance.ExecuteSql(strSql, new SqlParameter[] { new SqlParameter("@card_id", cardId ?? string.Empty) });
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return "";
        }
        
        /// <summary>
        /// 取得插入t_rm_vip_info表的脚本语句
        /// </summary>
        /// <returns></returns>
        private string GetInsertSql()
        {
            // Builds one insert that names 82 columns with a placeholder for each, in the order
            // GetModelParameters fills its array. residual_amt is inserted as given. SaveMoney
            // later decrypts this column with Gfunc.DecryptMoney, so a new member's value must
            // already be in a form that call accepts.
            StringBuilder strSql = new StringBuilder();
            // Column list and values list must stay in the same order and count. Each placeholder
            // must have a same-named parameter in GetModelParameters.
            strSql.Append("insert into t_rm_vip_info(card_id,card_no,card_type,vip_name,vip_sex,vip_tel,mobile,vip_email,social_id,bth_flag,birthday,vip_add,vip_zip,vip_tax,vip_start_date,vip_end_date,sav_start_date,sav_end_date,");
            strSql.Append("use_num,save_amt,residual_amt,consum_amt,consum_count,card_status,now_acc_num,acc_num,dec_num,branch_no,oper_date,pass,father_card,item_amt,source_card_id,marriage,homeplace,reg_place,live_place,company,");
            strSql.Append("duty,degree,salary_level,nation,height,weight,blood_type,favor,vip_credentials,vip_work,vip_intent,photo,picture_type,vip_add1,memo,vip_add2,annex_property1,annex_property2,annex_property3,annex_property4,");
            strSql.Append("annex_property5,annex_property6,annex_property7,annex_property8,annex_property9,annex_property10,vip_spec_date1,vip_spec_date2,vip_spec_date3,oper_id,modify_date,com_flag,modify_oper,hz_pfwt,hz_date,hz_memo,");
            strSql.Append("hz_zz,hz_qgyy,hz_pffn,hz_gzsx,vip_zjm,sale_id,vip_creditamt,referrer_id");
            strSql.Append(") values (");
            strSql.Append("@card_id,@card_no,@card_type,@vip_name,@vip_sex,@vip_tel,@mobile,@vip_email,@social_id,@bth_flag,@birthday,@vip_add,@vip_zip,@vip_tax,@vip_start_date,@vip_end_date,@sav_start_date,@sav_end_date,");
            strSql.Append("@use_num,@save_amt,@residual_amt,@consum_amt,@consum_count,@card_status,@now_acc_num,@acc_num,@dec_num,@branch_no,@oper_date,@pass,@father_card,@item_amt,@source_card_id,@marriage,@homeplace,@reg_place,@live_place,@company,");
            strSql.Append("@duty,@degree,@salary_level,@nation,@height,@weight,@blood_type,@favor,@vip_credentials,@vip_work,@vip_intent,@photo,@picture_type,@vip_add1,@memo,@vip_add2,@annex_property1,@annex_property2,@annex_property3,@annex_property4,");
            strSql.Append("@annex_property5,@annex_property6,@annex_property7,@annex_property8,@annex_property9,@annex_property10,@vip_spec_date1,@vip_spec_date2,@vip_spec_date3,@oper_id,@modify_date,@com_flag,@modify_oper,@hz_pfwt,@hz_date,@hz_memo,");
            strSql.Append("@hz_zz,@hz_qgyy,@hz_pffn,@hz_gzsx,@vip_zjm,@sale_id,@vip_creditamt,@referrer_id");
            strSql.Append(") ");
            return strSql.ToString();
        }

        /// <summary>
        /// 取得更新和新增表t_rm_vip_info时，对应的sqlparameter
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public SqlParameter[] GetModelParameters(t_rm_vip_info model)
        {
            // Builds 82 parameters, at indexes 0 to 81, whose names match GetInsertSql. Values
            // below are set by position, so adding or removing a parameter in the middle shifts
            // every later index and must be matched in each assignment. For string types, a value
            // longer than the declared size is cut to that size when sent, for example a vip_name
            // beyond 20 characters.
            SqlParameter[] parameters = {
					new SqlParameter("@card_id", SqlDbType.VarChar,20),
					new SqlParameter("@card_no", SqlDbType.VarChar,20),
					new SqlParameter("@card_type", SqlDbType.VarChar,2),
					new SqlParameter("@vip_name", SqlDbType.NVarChar,20),
					new SqlParameter("@vip_sex", SqlDbType.VarChar,2),
					new SqlParameter("@vip_tel", SqlDbType.VarChar,20),
					new SqlParameter("@mobile", SqlDbType.VarChar,20),
					new SqlParameter("@vip_email", SqlDbType.VarChar,30),
					new SqlParameter("@social_id", SqlDbType.VarChar,18),
					new SqlParameter("@bth_flag", SqlDbType.Char,1),
					new SqlParameter("@birthday", SqlDbType.DateTime),
					new SqlParameter("@vip_add", SqlDbType.VarChar,80),
					new SqlParameter("@vip_zip", SqlDbType.VarChar,10),
					new SqlParameter("@vip_tax", SqlDbType.Decimal,9),
					new SqlParameter("@vip_start_date", SqlDbType.DateTime),
					new SqlParameter("@vip_end_date", SqlDbType.DateTime),
					new SqlParameter("@sav_start_date", SqlDbType.DateTime),
					new SqlParameter("@sav_end_date", SqlDbType.DateTime),
					new SqlParameter("@use_num", SqlDbType.Int,4),
					new SqlParameter("@save_amt", SqlDbType.Decimal,9),
					new SqlParameter("@residual_amt", SqlDbType.VarChar,40),
					new SqlParameter("@consum_amt", SqlDbType.Decimal,9),
					new SqlParameter("@consum_count", SqlDbType.Int,4),
					new SqlParameter("@card_status", SqlDbType.Char,1),
					new SqlParameter("@now_acc_num", SqlDbType.Decimal,9),
					new SqlParameter("@acc_num", SqlDbType.Decimal,9),
					new SqlParameter("@dec_num", SqlDbType.Decimal,9),
					new SqlParameter("@branch_no", SqlDbType.VarChar,8),
					new SqlParameter("@oper_date", SqlDbType.DateTime),
					new SqlParameter("@pass", SqlDbType.VarChar,40),
					new SqlParameter("@father_card", SqlDbType.VarChar,20),
					new SqlParameter("@item_amt", SqlDbType.Decimal,9),
					new SqlParameter("@source_card_id", SqlDbType.VarChar,20),
					new SqlParameter("@marriage", SqlDbType.VarChar,20),
					new SqlParameter("@homeplace", SqlDbType.VarChar,20),
					new SqlParameter("@reg_place", SqlDbType.VarChar,20),
					new SqlParameter("@live_place", SqlDbType.VarChar,20),
					new SqlParameter("@company", SqlDbType.VarChar,40),
					new SqlParameter("@duty", SqlDbType.VarChar,20),
					new SqlParameter("@degree", SqlDbType.VarChar,20),
					new SqlParameter("@salary_level", SqlDbType.Char,1),
					new SqlParameter("@nation", SqlDbType.VarChar,4),
					new SqlParameter("@height", SqlDbType.Decimal,5),
					new SqlParameter("@weight", SqlDbType.Decimal,5),
					new SqlParameter("@blood_type", SqlDbType.Char,2),
					new SqlParameter("@favor", SqlDbType.VarChar,50),
					new SqlParameter("@vip_credentials", SqlDbType.Char,1),
					new SqlParameter("@vip_work", SqlDbType.Char,1),
					new SqlParameter("@vip_intent", SqlDbType.Char,1),
					new SqlParameter("@photo", SqlDbType.VarChar,128),
					new SqlParameter("@picture_type", SqlDbType.VarChar,4),
					new SqlParameter("@vip_add1", SqlDbType.VarChar,128),
					new SqlParameter("@memo", SqlDbType.VarChar,255),
					new SqlParameter("@vip_add2", SqlDbType.VarChar,128),
					new SqlParameter("@annex_property1", SqlDbType.VarChar,40),
					new SqlParameter("@annex_property2", SqlDbType.VarChar,40),
					new SqlParameter("@annex_property3", SqlDbType.VarChar,40),
					new SqlParameter("@annex_property4", SqlDbType.VarChar,40),
					new SqlParameter("@annex_property5", SqlDbType.VarChar,40),
					new SqlParameter("@annex_property6", SqlDbType.VarChar,40),
					new SqlParameter("@annex_property7", SqlDbType.VarChar,40),
					new SqlParameter("@annex_property8", SqlDbType.VarChar,40),
					new SqlParameter("@annex_property9", SqlDbType.VarChar,40),
					new SqlParameter("@annex_property10", SqlDbType.VarChar,40),
					new SqlParameter("@vip_spec_date1", SqlDbType.DateTime),
					new SqlParameter("@vip_spec_date2", SqlDbType.DateTime),
					new SqlParameter("@vip_spec_date3", SqlDbType.DateTime),
					new SqlParameter("@oper_id", SqlDbType.VarChar,6),
					new SqlParameter("@modify_date", SqlDbType.DateTime),
					new SqlParameter("@com_flag", SqlDbType.Char,1),
					new SqlParameter("@modify_oper", SqlDbType.VarChar,6),
					new SqlParameter("@hz_pfwt", SqlDbType.Char,1),
					new SqlParameter("@hz_date", SqlDbType.DateTime),
					new SqlParameter("@hz_memo", SqlDbType.Text),
					new SqlParameter("@hz_zz", SqlDbType.VarChar,20),
					new SqlParameter("@hz_qgyy", SqlDbType.Char,1),
					new SqlParameter("@hz_pffn", SqlDbType.VarChar,50),
					new SqlParameter("@hz_gzsx", SqlDbType.VarChar,50),
					new SqlParameter("@vip_zjm", SqlDbType.VarChar,10),
					new SqlParameter("@sale_id", SqlDbType.VarChar,6),
					new SqlParameter("@vip_creditamt", SqlDbType.Decimal,9),
					new SqlParameter("@referrer_id", SqlDbType.VarChar,20)

            };

            // card_id, card_no and card_type are assigned with no DBNull fallback, unlike most
            // fields, so the caller has to fill them. A null Value is not sent as SQL null.
            parameters[0].Value = model.card_id;
            parameters[1].Value = model.card_no;
            parameters[2].Value = model.card_type;
            // Each optional field follows this pattern: a null model value becomes DBNull.Value so
            // the column gets SQL null, and any other value is sent as it is.
            if (model.vip_name == null)
            {
                parameters[3].Value = DBNull.Value;
            }
            else
            {
                parameters[3].Value = model.vip_name;
            }
            if (model.vip_sex == null)
            {
                parameters[4].Value = DBNull.Value;
            }
            else
            {
                parameters[4].Value = model.vip_sex;
            }
            if (model.vip_tel == null)
            {
                parameters[5].Value = DBNull.Value;
            }
            else
            {
                parameters[5].Value = model.vip_tel;
            }
            if (model.mobile == null)
            {
                parameters[6].Value = DBNull.Value;
            }
            else
            {
                parameters[6].Value = model.mobile;
            }
            if (model.vip_email == null)
            {
                parameters[7].Value = DBNull.Value;
            }
            else
            {
                parameters[7].Value = model.vip_email;
            }
            if (model.social_id == null)
            {
                parameters[8].Value = DBNull.Value;
            }
            else
            {
                parameters[8].Value = model.social_id;
            }
            if (model.bth_flag == null)
            {
                parameters[9].Value = DBNull.Value;
            }
            else
            {
                parameters[9].Value = model.bth_flag;
            }
            if (model.birthday == null)
            {
                parameters[10].Value = DBNull.Value;
            }
            else
            {
                parameters[10].Value = model.birthday;
            }
            if (model.vip_add == null)
            {
                parameters[11].Value = DBNull.Value;
            }
            else
            {
                parameters[11].Value = model.vip_add;
            }
            if (model.vip_zip == null)
            {
                parameters[12].Value = DBNull.Value;
            }
            else
            {
                parameters[12].Value = model.vip_zip;
            }
            if (model.vip_tax == null)
            {
                parameters[13].Value = DBNull.Value;
            }
            else
            {
                parameters[13].Value = model.vip_tax;
            }
            if (model.vip_start_date == null)
            {
                parameters[14].Value = DBNull.Value;
            }
            else
            {
                parameters[14].Value = model.vip_start_date;
            }
            if (model.vip_end_date == null)
            {
                parameters[15].Value = DBNull.Value;
            }
            else
            {
                parameters[15].Value = model.vip_end_date;
            }
            if (model.sav_start_date == null)
            {
                parameters[16].Value = DBNull.Value;
            }
            else
            {
                parameters[16].Value = model.sav_start_date;
            }
            if (model.sav_end_date == null)
            {
                parameters[17].Value = DBNull.Value;
            }
            else
            {
                parameters[17].Value = model.sav_end_date;
            }
            if (model.use_num == null)
            {
                parameters[18].Value = DBNull.Value;
            }
            else
            {
                parameters[18].Value = model.use_num;
            }
            if (model.save_amt == null)
            {
                parameters[19].Value = DBNull.Value;
            }
            else
            {
                parameters[19].Value = model.save_amt;
            }
            // residual_amt is bound as text of up to 40 characters, matching its use elsewhere as
            // a stored cipher string.
            if (model.residual_amt == null)
            {
                parameters[20].Value = DBNull.Value;
            }
            else
            {
                parameters[20].Value = model.residual_amt;
            }
            if (model.consum_amt == null)
            {
                parameters[21].Value = DBNull.Value;
            }
            else
            {
                parameters[21].Value = model.consum_amt;
            }
            if (model.consum_count == null)
            {
                parameters[22].Value = DBNull.Value;
            }
            else
            {
                parameters[22].Value = model.consum_count;
            }
            if (model.card_status == null)
            {
                parameters[23].Value = DBNull.Value;
            }
            else
            {
                parameters[23].Value = model.card_status;
            }
            if (model.now_acc_num == null)
            {
                parameters[24].Value = DBNull.Value;
            }
            else
            {
                parameters[24].Value = model.now_acc_num;
            }
            if (model.acc_num == null)
            {
                parameters[25].Value = DBNull.Value;
            }
            else
            {
                parameters[25].Value = model.acc_num;
            }
            if (model.dec_num == null)
            {
                parameters[26].Value = DBNull.Value;
            }
            else
            {
                parameters[26].Value = model.dec_num;
            }
            if (model.branch_no == null)
            {
                parameters[27].Value = DBNull.Value;
            }
            else
            {
                parameters[27].Value = model.branch_no;
            }

            // oper_date is assigned directly, with no DBNull branch.
            parameters[28].Value = model.oper_date;
            if (model.pass == null)
            {
                parameters[29].Value = DBNull.Value;
            }
            else
            {
                parameters[29].Value = model.pass;
            }
            if (model.father_card == null)
            {
                parameters[30].Value = DBNull.Value;
            }
            else
            {
                parameters[30].Value = model.father_card;
            }
            if (model.item_amt == null)
            {
                parameters[31].Value = DBNull.Value;
            }
            else
            {
                parameters[31].Value = model.item_amt;
            }
            if (model.source_card_id == null)
            {
                parameters[32].Value = DBNull.Value;
            }
            else
            {
                parameters[32].Value = model.source_card_id;
            }
            if (model.marriage == null)
            {
                parameters[33].Value = DBNull.Value;
            }
            else
            {
                parameters[33].Value = model.marriage;
            }
            if (model.homeplace == null)
            {
                parameters[34].Value = DBNull.Value;
            }
            else
            {
                parameters[34].Value = model.homeplace;
            }
            if (model.reg_place == null)
            {
                parameters[35].Value = DBNull.Value;
            }
            else
            {
                parameters[35].Value = model.reg_place;
            }
            if (model.live_place == null)
            {
                parameters[36].Value = DBNull.Value;
            }
            else
            {
                parameters[36].Value = model.live_place;
            }
            if (model.company == null)
            {
                parameters[37].Value = DBNull.Value;
            }
            else
            {
                parameters[37].Value = model.company;
            }
            if (model.duty == null)
            {
                parameters[38].Value = DBNull.Value;
            }
            else
            {
                parameters[38].Value = model.duty;
            }
            if (model.degree == null)
            {
                parameters[39].Value = DBNull.Value;
            }
            else
            {
                parameters[39].Value = model.degree;
            }
            if (model.salary_level == null)
            {
                parameters[40].Value = DBNull.Value;
            }
            else
            {
                parameters[40].Value = model.salary_level;
            }
            if (model.nation == null)
            {
                parameters[41].Value = DBNull.Value;
            }
            else
            {
                parameters[41].Value = model.nation;
            }
            if (model.height == null)
            {
                parameters[42].Value = DBNull.Value;
            }
            else
            {
                parameters[42].Value = model.height;
            }
            if (model.weight == null)
            {
                parameters[43].Value = DBNull.Value;
            }
            else
            {
                parameters[43].Value = model.weight;
            }
            if (model.blood_type == null)
            {
                parameters[44].Value = DBNull.Value;
            }
            else
            {
                parameters[44].Value = model.blood_type;
            }
            if (model.favor == null)
            {
                parameters[45].Value = DBNull.Value;
            }
            else
            {
                parameters[45].Value = model.favor;
            }
            if (model.vip_credentials == null)
            {
                parameters[46].Value = DBNull.Value;
            }
            else
            {
                parameters[46].Value = model.vip_credentials;
            }
            if (model.vip_work == null)
            {
                parameters[47].Value = DBNull.Value;
            }
            else
            {
                parameters[47].Value = model.vip_work;
            }
            if (model.vip_intent == null)
            {
                parameters[48].Value = DBNull.Value;
            }
            else
            {
                parameters[48].Value = model.vip_intent;
            }
            if (model.photo == null)
            {
                parameters[49].Value = DBNull.Value;
            }
            else
            {
                parameters[49].Value = model.photo;
            }
            if (model.picture_type == null)
            {
                parameters[50].Value = DBNull.Value;
            }
            else
            {
                parameters[50].Value = model.picture_type;
            }
            if (model.vip_add1 == null)
            {
                parameters[51].Value = DBNull.Value;
            }
            else
            {
                parameters[51].Value = model.vip_add1;
            }
            if (model.memo == null)
            {
                parameters[52].Value = DBNull.Value;
            }
            else
            {
                parameters[52].Value = model.memo;
            }
            if (model.vip_add2 == null)
            {
                parameters[53].Value = DBNull.Value;
            }
            else
            {
                parameters[53].Value = model.vip_add2;
            }
            if (model.annex_property1 == null)
            {
                parameters[54].Value = DBNull.Value;
            }
            else
            {
                parameters[54].Value = model.annex_property1;
            }
            if (model.annex_property2 == null)
            {
                parameters[55].Value = DBNull.Value;
            }
            else
            {
                parameters[55].Value = model.annex_property2;
            }
            if (model.annex_property3 == null)
            {
                parameters[56].Value = DBNull.Value;
            }
            else
            {
                parameters[56].Value = model.annex_property3;
            }
            if (model.annex_property4 == null)
            {
                parameters[57].Value = DBNull.Value;
            }
            else
            {
                parameters[57].Value = model.annex_property4;
            }
            if (model.annex_property5 == null)
            {
                parameters[58].Value = DBNull.Value;
            }
            else
            {
                parameters[58].Value = model.annex_property5;
            }
            if (model.annex_property6 == null)
            {
                parameters[59].Value = DBNull.Value;
            }
            else
            {
                parameters[59].Value = model.annex_property6;
            }
            if (model.annex_property7 == null)
            {
                parameters[60].Value = DBNull.Value;
            }
            else
            {
                parameters[60].Value = model.annex_property7;
            }
            if (model.annex_property8 == null)
            {
                parameters[61].Value = DBNull.Value;
            }
            else
            {
                parameters[61].Value = model.annex_property8;
            }
            if (model.annex_property9 == null)
            {
                parameters[62].Value = DBNull.Value;
            }
            else
            {
                parameters[62].Value = model.annex_property9;
            }
            if (model.annex_property10 == null)
            {
                parameters[63].Value = DBNull.Value;
            }
            else
            {
                parameters[63].Value = model.annex_property10;
            }
            if (model.vip_spec_date1 == null)
            {
                parameters[64].Value = DBNull.Value;
            }
            else
            {
                parameters[64].Value = model.vip_spec_date1;
            }
            if (model.vip_spec_date2 == null)
            {
                parameters[65].Value = DBNull.Value;
            }
            else
            {
                parameters[65].Value = model.vip_spec_date2;
            }
            if (model.vip_spec_date3 == null)
            {
                parameters[66].Value = DBNull.Value;
            }
            else
            {
                parameters[66].Value = model.vip_spec_date3;
            }

            // oper_id, like the key fields, is assigned directly without a DBNull fallback.
            parameters[67].Value = model.oper_id;
            if (model.modify_date == null)
            {
                parameters[68].Value = DBNull.Value;
            }
            else
            {
                parameters[68].Value = model.modify_date;
            }
            if (model.com_flag == null)
            {
                parameters[69].Value = DBNull.Value;
            }
            else
            {
                parameters[69].Value = model.com_flag;
            }
            // The trailing fields use the null-coalescing form, which has the same effect as the
            // if/else blocks above. The object cast gives both sides of ?? a common type, which
            // DBNull and a string or value type would otherwise lack.
            parameters[70].Value = (object)model.modify_oper ?? DBNull.Value;
            parameters[71].Value = (object)model.hz_pfwt ?? DBNull.Value;
            parameters[72].Value = (object)model.hz_date ?? DBNull.Value;
            parameters[73].Value = (object)model.hz_memo ?? DBNull.Value;
            parameters[74].Value = (object)model.hz_zz ?? DBNull.Value;
            parameters[75].Value = (object)model.hz_qgyy ?? DBNull.Value;
            parameters[76].Value = (object)model.hz_pffn ?? DBNull.Value;
            parameters[77].Value = (object)model.hz_gzsx ?? DBNull.Value;
            parameters[78].Value = (object)model.vip_zjm ?? DBNull.Value;
            parameters[79].Value = (object)model.sale_id ?? DBNull.Value;
            parameters[80].Value = (object)model.vip_creditamt ?? DBNull.Value;
            parameters[81].Value = (object)model.referrer_id ?? DBNull.Value;

            // A fresh array is built on every call. A SqlParameter can belong to only one
            // parameter collection at a time, so sharing these objects between commands would
            // fail.
            return parameters;
        }
    }


}
