/*
 * Declares P/Invoke entry points into Mwic_32_0607.dll, a library separate from the Mwic_32.dll
 * used by the other reader classes. The calls cover device open and close, status and beep,
 * SLE4442 memory and security-code access, hex conversion and SAM slot commands. All entries are
 * static and keep no state. ic_init and ic_usbinit return an Int32, the same type as the icdev
 * parameter that most other calls take.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace albeLix.Tools.EVipManager.Device
{
    /// <summary>
    /// 读写SLE4442卡D层D卡中个人信息所使用的方法 
    /// 硬件 SDR-U100 二代身份证读卡器     
    /// class Kit_SRD_U100 
    /// </summary>
    /// <remarks>
    /// 调用人GC卡系统版本中个人信息所使用的方法为
    /// swr_4442
    /// SRD_4442
    /// 该方法定义参考C++ .Net  ctrlidc.dll
    /// DllImport
    /// </remarks>
    public class Kit_SRD_U100
    {
        #region "静态函数被调用的声明"


        /// <summary>
        /// This declaration has CharSet.Auto without ExactSpelling, so on Unicode Windows the
        /// runtime first looks for a W-suffixed export name and then falls back to the plain name.
        /// hex_asc and the two SAM calls set ExactSpelling and skip that lookup.
        /// </summary>
        [DllImport("Mwic_32_0607.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int32 ic_init(Int16 poud, Int32 baud);

        [DllImport("Mwic_32_0607.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int32 ic_usbinit();

        [DllImport("Mwic_32_0607.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int16 ic_exit(Int32 icdev);

        [DllImport("Mwic_32_0607.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int16 srd_ver(Int32 icdev, Int32 len, Byte[] ver);

        /// <summary>
        /// number is Int16 here, while Kit_SLE4442 declares its state argument as int, so the two
        /// get_status declarations do not share a signature.
        /// </summary>
        [DllImport("Mwic_32_0607.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int16 get_status(Int32 icdev, ref Int16 number);

        [DllImport("Mwic_32_0607.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int16 dv_beep(Int32 icdev, Int16 time);

        [DllImport("Mwic_32_0607.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int16 chk_4442(Int32 icdev);

        [DllImport("Mwic_32_0607.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int rsct_4442(int icdev, out int counter);
        
        [DllImport("Mwic_32_0607.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int swr_4442(int icdev, int offset, int len, byte[] w_string);

        
        /// <summary>
        /// SRD_4442:读取SLE4442卡D层D卡中个人信息
        /// </summary>
        /// <param name="icdev">连接支持</param>
        /// <param name="offset">偏移量</param>
        /// <param name="len">读取长度</param>
        /// <param name="r_string">用于存放返回数据</param>
        /// <returns>说明 0为正确</returns>
        [DllImport("Mwic_32_0607.dll", EntryPoint = "srd_4442")]
        public static extern int srd_4442(int icdev, short offset, short len, StringBuilder r_string);

        [DllImport("Mwic_32_0607.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int16 csc_4442(int icdev, Int16 len, [In, MarshalAs(UnmanagedType.LPArray)] byte[] p_string);

        [DllImport("Mwic_32_0607.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int16 wsc_4442(int icdev, Int16 len, [In, MarshalAs(UnmanagedType.LPArray)] byte[] p_string);

        /// <summary>
        /// Byte arrays are blittable, so the marshaller pins p_string instead of copying it. Bytes
        /// the library writes into it are therefore visible to the caller even without an Out
        /// attribute, so it must be allocated with room for len bytes.
        /// </summary>
        [DllImport("Mwic_32_0607.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int16 rsc_4442(int icdev, Int16 len, [In, MarshalAs(UnmanagedType.LPArray)] byte[] p_string);

        [DllImport("Mwic_32_0607.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int16 asc_hex(byte[] asc, byte[] hex, int length);

        [DllImport("Mwic_32_0607.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int16 hex_asc(byte[] hex, byte[] asc, int length);

        /// <summary>
        /// len is passed by reference, so whatever value the library stores in it comes back to the
        /// caller, together with the bytes written into the pinned receive_data buffer, which must
        /// exist before the call.
        /// </summary>
        [DllImport("Mwic_32_0607.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int16 sam_slt_reset(int icdev, byte cardSet, ref Int16 len, byte[] receive_data);

        /// <summary>
        /// sLen travels by value next to send_cmd. rLen is by reference and receive_data is a
        /// preallocated buffer the library writes into, as with sam_slt_reset.
        /// </summary>
        [DllImport("Mwic_32_0607.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int16 sam_slt_protocol(int icdev, byte CardType, Int16 sLen, byte[] send_cmd, ref Int16 rLen, byte[] receive_data);

        [DllImport("Mwic_32_0607.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int16 turn_off(Int32 icdev);

        [DllImport("Mwic_32_0607.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int16 turn_on(Int32 icdev);

        #endregion
    }


}
