namespace albeLix.Tools.Main.Comm
{
    /// <summary>
    /// eShopAPI/GetConnection的应答
    /// </summary>
    public class ApiResult
    {
        public bool success { get; set; }

        public string message { get; set; }
    }

    /// <summary>
    /// 支持的商户数据库最低版本（yyyyMMdd）
    /// </summary>
    public static class Database
    {
        /// <summary>
        /// Eight digits, compared numerically with an eight-character slice of the server version.
        /// </summary>
        public const string MinVersion = "20200101";
    }
}
