using System;
using System.IO;
using System.Windows.Forms;

namespace albeLix.Tools.Infrastructure
{
    /// <summary>
    /// 日志：启动目录下 log\{类别}yyyyMMdd.txt
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// One lock serializes every category's writes within this process.
        /// </summary>
        private static readonly object locker = new object();

        public static void Error(string msg) { Write("Error", msg); }
        public static void Info(string msg) { Write("Info", msg); }
        public static void Log(string msg) { Write("Log", msg); }
        public static void Vip(string msg) { Write("Vip", msg); }

        private static void Write(string kind, string msg)
        {
            try
            {
                lock (locker)
                {
                    string dir = Application.StartupPath + "\\log";
                    Directory.CreateDirectory(dir);
                    // The file name takes the date at the moment of writing, so each day starts a
                    // new file per category.
                    File.AppendAllText(dir + "\\" + kind + DateTime.Now.ToString("yyyyMMdd") + ".txt",
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "   " + msg + Environment.NewLine);
                }
            }
            catch
            {
            }
        }
    }
}
