using System;
using System.Text;
using System.Runtime.InteropServices;

namespace albeLix.Tools.EVipManager.Device
{
    /// <summary>
    /// 读写SLE4442卡D层D卡中个人信息所使用的方法 
    /// class Kit_SLE4442 (USB设备，XP系统)。调用Mwic_32动态链接库。
    /// </summary>
    /// <remarks>
    /// 调用人GC卡系统版本中个人信息所使用的方法为
    /// swr_4442
    /// SRD_4442
    /// 该方法定义参考C++ .Net  ctrlidc.dll
    /// DllImport
    /// </remarks>
    public class Kit_SLE4442
    {
        #region "静态函数被调用的声明"

        /// <summary>
        /// auto_init:自动初始化函数，从设备返回值可确定可用的设备位置 ，
        /// 此函数比普通初始化函数易用  
        /// 参数port:应由该函数自动检测确认  
        /// 参数baud：波特率。正常使用是115200 
        /// </summary>
        /// <param name="port"></param>
        /// <param name="baud"></param>
        /// <returns></returns>
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int auto_init(int port, int baud); 

        /// <summary>
        /// SRD_4442:读取SLE4442卡D层D卡中个人信息
        /// </summary>
        /// <param name="icdev">连接支持</param>
        /// <param name="offset">偏移量</param>
        /// <param name="len">读取长度</param>
        /// <param name="r_string">用于存放返回数据</param>
        /// <returns>说明 0为正确</returns>
        [DllImport("Mwic_32.dll", EntryPoint = "srd_4442")]
        public static extern int srd_4442(int icdev, short offset, short len, StringBuilder r_string);


        /// <summary>
        /// setsc_md 方法修改IC卡通讯使用的安全数据长度 
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int setsc_md(int icdev, int mode);

        /// <summary>
        /// iget_status该函数获取从动态库打开读写设备开始到关闭时最后一次操作的状态
        /// ・0 操作成功
        /// ・-1 初始化不成功或返回值有误（参数设备号错误）
        /// ・-2 关闭端口错误
        /// ・-3 存储失败(通常操作写卡时,卡损坏或是卡放卡座不正等原因引至写入失败)
        /// ・-4 上液晶时字符串太长(确认所显示的字符控制在一定的长度内 )
        /// </summary>
        /// <param name="icdev">连接值</param>
        /// <param name="state"></param>
        /// <returns></returns>
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short get_status([In] int icdev, ref int state);

        /// <summary>
        /// 释放端口资源
        /// </summary>
        /// <param name="icdev"></param>
        /// <returns></returns>
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int ic_exit(int icdev);

        /// <summary>
        /// 读卡器响
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int dv_beep(int icdev, int time);

        /// <summary>
        /// 连续写sle4442ic卡
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="offset"></param>
        /// <param name="len"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int swr_4442(int icdev, int offset, int len, byte[] data);


        /// <summary>
        /// 校验sle4442ic卡的安全密码
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="len"></param>
        /// <param name="p_string"></param>
        /// <returns></returns>
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int16 csc_4442(int icdev, int len, [In, MarshalAs(UnmanagedType.LPArray)] byte[] p_string);


        /// <summary>
        /// 16进制数与其等效的10进制数的字符相互转换
        /// </summary>
        /// <param name="asc"></param>
        /// <param name="hex"></param>
        /// <param name="le"></param>
        /// <returns></returns>
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 asc_hex(StringBuilder asc, StringBuilder hex, int le);


        /// <summary>
        /// 判断sle4442卡安全密码错剩余次数
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="counter"></param>
        /// <returns></returns>
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int rsct_4442(int icdev, out int counter);


        /// <summary>
        /// 修改sle4442卡安全密码
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="len"></param>
        /// <param name="w_string"></param>
        /// <returns></returns>
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int wsc_4442(int icdev, int len, [In, MarshalAs(UnmanagedType.LPArray)] byte[] w_string);

        
        /// <summary>
        /// 连续写除安全存储器以外的所有数据
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="offset"></param>
        /// <param name="len"></param>
        /// <param name="w_string"></param>
        /// <returns></returns>
        [DllImport("Mwic_32.dll", EntryPoint = "swr_4442", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int Swr_4442(int icdev, int offset, int len, [In, MarshalAs(UnmanagedType.LPArray)] byte[] w_string);

        #endregion

    }
}
