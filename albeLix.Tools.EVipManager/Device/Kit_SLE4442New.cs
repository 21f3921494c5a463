/*
 * Declares P/Invoke entry points into two native reader libraries and adds no managed logic. One
 * group targets mwrf32.dll, where every call takes and returns Int16 values. The other group
 * targets mwic_32.dll, where the device argument is int. Only some declarations are public:
 * outside code can call those directly, while the private ones are reachable only from inside this
 * class. No declaration sets CharSet or CallingConvention, so strings marshal as ANSI and the
 * platform's default calling convention applies.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace albeLix.Tools.EVipManager.Device
{
    /// <summary>
    /// 读写SLE4442卡D层D卡中个人信息所使用的方法 
    /// class Kit_SLE4442New (USB设备，XP系统)。调用mwrf32、Mwic_32动态链接库。
    /// </summary>
    public class Kit_SLE4442New
    {
        #region mwrf_32.dll
        [DllImport("mwrf32.dll")]
        private static extern Int16 rf_init(Int16 port, int baud);


        [DllImport("mwrf32.dll")]
        private static extern Int16 rf_exit(Int16 icdev);


        [DllImport("mwrf32.dll")]
        private static extern Int16 rf_load_key(Int16 icdev, byte mode, byte sec, byte[] nKey);


        /// <summary>
        /// Snr is passed by reference, so the value the native call stores there replaces the
        /// caller's variable when the call returns.
        /// </summary>
        [DllImport("mwrf32.dll")]
        private static extern Int16 rf_card(Int16 icdev, byte mode, ref uint Snr);


        [DllImport("mwrf32.dll")]
        private static extern Int16 rf_authentication(Int16 icdev, byte mode, byte sec);


        /// <summary>
        /// The array is marshalled as a native array of 16 bytes and marked Out, so after the call
        /// the bytes the library filled are copied back into the managed array.
        /// </summary>
        [DllImport("mwrf32.dll")]
        private static extern Int16 rf_read(Int16 icdev, byte adr, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 16)] byte[] data);


        [DllImport("mwrf32.dll")]
        private static extern Int16 rf_write(Int16 icdev, byte adr, byte[] data);


        [DllImport("mwrf32.dll")]
        private static extern Int16 rf_check_write(Int16 icdev, uint Snr, byte mode, byte adr, byte[] data);


        [DllImport("mwrf32.dll")]
        private static extern Int16 rf_changeb3(Int16 icdev, byte set, byte[] keyA,
                byte b0, byte b1, byte b2, byte b3, byte bk, byte[] keyB);


        [DllImport("mwrf32.dll")]
        private static extern Int16 rf_halt(Int16 icdev);


        [DllImport("mwrf32.dll")]
        private static extern Int16 rf_beep(Int16 icdev, UInt16 p_time);


        [DllImport("mwrf32.dll")]
        private static extern Int16 rf_reset(Int16 icdev, UInt16 p_time);
       #endregion


        #region Mwic_32.dll
        /// <summary>
        /// This file name differs only in case from the Mwic_32.dll used by Kit_SLE4442. Windows
        /// file names ignore case, so both resolve to the same library file.
        /// </summary>
        [DllImport("mwic_32.dll")]
        private static extern int chk_4442(int icdev);

        [DllImport("mwic_32.dll")]
        public static extern Int16 csc_4442(int icdev, int len, [In, MarshalAs(UnmanagedType.LPArray)] byte[] p_string);
        
        [DllImport("mwic_32.dll")]
        private static extern int prd_4442(int icdev, int len, ref string r_string);


        [DllImport("mwic_32.dll")]
        private static extern int pwr_4442(int icdev, int offset, int len, ref string w_string);


        [DllImport("mwic_32.dll")]
        private static extern int rsc_4442(int icdev, int len, ref string p_string);


        [DllImport("mwic_32.dll")]
        public static extern int rsct_4442(int icdev, out int counter);


        /// <summary>
        /// The native side writes into the StringBuilder's buffer, whose size comes from its
        /// capacity, so callers must give it room for len characters before the call.
        /// </summary>
        [DllImport("mwic_32.dll")]
        public static extern int srd_4442(int icdev, int offset, int len, StringBuilder r_string);


        [DllImport("mwic_32.dll")]
        public static extern int swr_4442(int icdev, int offset, int len, Byte[] data);


        [DllImport("mwic_32.dll")]
        public static extern Int16 wsc_4442(int icdev, int len, [In, MarshalAs(UnmanagedType.LPArray)] byte[] w_string);


        [DllImport("mwic_32.dll")]
        public static extern int auto_init(int icdev, int baud);


        [DllImport("mwic_32.dll")]
        public static extern int ic_exit(int icdev);


        [DllImport("mwic_32.dll")]
        private static extern int ic_init(int port, int baud);


        /// <summary>
        /// Unlike the StringBuilder form in Kit_SLE4442, this overload passes raw byte arrays, so
        /// neither buffer goes through character-set conversion.
        /// </summary>
        [DllImport("mwic_32.dll")]
        public static extern Int16 asc_hex(byte[] asc, byte[] hex, int length);


        [DllImport("mwic_32.dll")]
        private static extern int hex_asc(string hex, StringBuilder asc, int le);


        [DllImport("mwic_32.dll")]
        private static extern int auto_pull(int icdev);


        [DllImport("mwic_32.dll")]
        public static extern int dv_beep(int icdev, int time);


        [DllImport("mwic_32.dll")]
        private static extern int get_status(int icdev, ref int state);


        [DllImport("mwic_32.dll")]
        public static extern int turn_off(int icdev);


        [DllImport("mwic_32.dll")]
        private static extern int turn_on(int icdev);
       #endregion
    }
}
