namespace albeLix.Tools.EVipManager.MOD
{
    /// <summary>
    /// 付款方式 t_bd_payment_info
    /// </summary>
    public class t_bd_payment_info
    {
        public string pay_way { get; set; }

        public string pay_name { get; set; }

        /// <summary>
        /// pay_flag holds a single character; an unset char is '\0', not a space.
        /// </summary>
        public char pay_flag { get; set; }

        public decimal rate { get; set; }
    }
}
