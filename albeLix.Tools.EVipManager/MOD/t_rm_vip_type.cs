namespace albeLix.Tools.EVipManager.MOD
{
    /// <summary>
    /// 会员类型 t_rm_vip_type
    /// </summary>
    public class t_rm_vip_type
    {
        public string type_id { get; set; }

        public string type_name { get; set; }

        public decimal limit_times { get; set; }

        /// <summary>
        /// Text taken from ToString is the type name; a null type_name gives null.
        /// </summary>
        public override string ToString()
        {
            return type_name;
        }
    }
}
