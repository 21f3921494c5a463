namespace albeLix.Tools.Infrastructure
{
    /// <summary>
    /// 程序运行信息
    /// </summary>
    public static class AppInfo
    {
        /// <summary>
        /// These are public fields, not constants or readonly, so any code can reassign them at run
        /// time.
        /// </summary>
        public static string AppName = "会员卡管理工具";
        /// <summary>
        /// This is a bare file name; Gfunc.ConfigPath joins it to the startup directory.
        /// </summary>
        public static string ConfigFile = "albeLix.Tools.config";
        public static string BranchNo = "0000";
        public static string OperId = "1001";
        public static string ProductID = "albeLix.Tools";
        public static int ProductType = 0;
    }
}
