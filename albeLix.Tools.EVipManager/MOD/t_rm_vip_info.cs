using System;

namespace albeLix.Tools.EVipManager.MOD
{
    /// <summary>
    /// 会员信息 t_rm_vip_info
    /// </summary>
    public class t_rm_vip_info
    {

        public string card_id { get; set; }

        public string card_no { get; set; }

        public string card_type { get; set; }

        public string vip_name { get; set; }

        public string vip_sex { get; set; }

        public string vip_tel { get; set; }

        public string mobile { get; set; }

        public string vip_email { get; set; }

        public string social_id { get; set; }

        public string bth_flag { get; set; }

        public DateTime? birthday { get; set; }

        public string vip_add { get; set; }

        public string vip_zip { get; set; }

        /// <summary>
        /// Nullable members hold columns that may be NULL; the string members can also be null,
        /// since no default is given.
        /// </summary>
        public decimal? vip_tax { get; set; }

        public DateTime? vip_start_date { get; set; }

        public DateTime? vip_end_date { get; set; }

        public DateTime? sav_start_date { get; set; }

        public DateTime? sav_end_date { get; set; }

        public int? use_num { get; set; }

        public decimal? save_amt { get; set; }

        /// <summary>
        /// residual_amt is text, unlike the decimal amounts around it, so it must be parsed before
        /// any arithmetic.
        /// </summary>
        public string residual_amt { get; set; }

        public decimal? consum_amt { get; set; }

        public int? consum_count { get; set; }

        public string card_status { get; set; }

        public decimal? now_acc_num { get; set; }

        public decimal? acc_num { get; set; }

        public decimal? dec_num { get; set; }

        public string branch_no { get; set; }

        public DateTime? oper_date { get; set; }

        public string pass { get; set; }

        public string father_card { get; set; }

        public decimal? item_amt { get; set; }

        public string source_card_id { get; set; }

        public string marriage { get; set; }

        public string homeplace { get; set; }

        public string reg_place { get; set; }

        public string live_place { get; set; }

        public string company { get; set; }

        public string duty { get; set; }

        public string degree { get; set; }

        public string salary_level { get; set; }

        public string nation { get; set; }

        public decimal? height { get; set; }

        public decimal? weight { get; set; }

        public string blood_type { get; set; }

        public string favor { get; set; }

        public string vip_credentials { get; set; }

        public string vip_work { get; set; }

        public string vip_intent { get; set; }

        public string photo { get; set; }

        public string picture_type { get; set; }

        public string vip_add1 { get; set; }

        public string memo { get; set; }

        public string vip_add2 { get; set; }

        public string annex_property1 { get; set; }

        public string annex_property2 { get; set; }

        public string annex_property3 { get; set; }

        public string annex_property4 { get; set; }

        public string annex_property5 { get; set; }

        public string annex_property6 { get; set; }

        public string annex_property7 { get; set; }

        public string annex_property8 { get; set; }

        public string annex_property9 { get; set; }

        public string annex_property10 { get; set; }

        public DateTime? vip_spec_date1 { get; set; }

        public DateTime? vip_spec_date2 { get; set; }

        public DateTime? vip_spec_date3 { get; set; }

        public string oper_id { get; set; }

        public DateTime? modify_date { get; set; }

        public string com_flag { get; set; }

        public string modify_oper { get; set; }

        public string hz_pfwt { get; set; }

        public DateTime? hz_date { get; set; }

        public string hz_memo { get; set; }

        public string hz_zz { get; set; }

        public string hz_qgyy { get; set; }

        public string hz_pffn { get; set; }

        public string hz_gzsx { get; set; }

        public string vip_zjm { get; set; }

        public string sale_id { get; set; }

        public decimal? vip_creditamt { get; set; }

        public string referrer_id { get; set; }

        public string comflag { get; set; }
        /// <summary>
        /// A new record starts unselected ("0").
        /// </summary>
        private string isChoose = "0";

        /// <summary>
        /// 列表中是否选中："1"选中，"0"未选；勾选框送回的true/false也记为"1"/"0"
        /// </summary>
        public object IsChoose
        {
            // The getter always hands back a string, even though the property is typed object.
            get { return isChoose; }
            // Only a real bool is mapped. Other values keep their text form, so "True" stays
            // "True", and null becomes an empty string through Convert.ToString.
            set { isChoose = value is bool ? ((bool)value ? "1" : "0") : Convert.ToString(value); }
        }

        /// <summary>
        /// 卡状态文字
        /// </summary>
        public string cardStatusTextEshop
        {
            get
            {
                // Only codes "0" to "3" get a label. Any other code, including null, is returned
                // unchanged, so a new code shows as its raw value.
                switch (card_status)
                {
                    case "0": return "正常";
                    case "1": return "挂失";
                    case "2": return "停用";
                    case "3": return "作废";
                    default: return card_status;
                }
            }
        }
    }
}
