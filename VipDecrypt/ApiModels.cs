namespace VipDecrypt
{
    /// <summary>
    /// eShopAPI加解密请求：stype 1解密、2加密
    /// </summary>
    public class ApiRequestModel
    {
        /// <summary>
        /// Holds the text to convert: a plain amount, a stored amount, or an operator password.
        /// </summary>
        public string amount { get; set; }

        public string stype { get; set; }
    }

    /// <summary>
    /// eShopAPI应答：Code为1表示失败，message为结果或原因
    /// </summary>
    public class ApiResultModel
    {
        public int Code { get; set; }

        public string message { get; set; }
    }
}
