/*
 * Reads and writes an SLE4428 memory card through native reader calls. The card holds a card
 * number, a password, a balance and a count, each stored as an encrypted 32-byte field at offsets
 * 32, 64, 96 and 135, plus a seven-byte marker at offset 128. Init must run first to set the
 * zero-based port, the baud rate and the reader code. Each card operation then opens a reader
 * session, checks the card through of_check_icrw_pass, reads or writes its field and closes the
 * session with ic_exit. Writers that are given a card number compare it with the stored one before
 * writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using albeLix.Tools.Infrastructure;

namespace albeLix.Tools.EVipManager.Device
{
    /// <summary>
    /// Implements IReadWriter for SLE4428 cards. The only state kept between calls is the port,
    /// baud rate, reader code and prompt callback, because the card operations open and close their
    /// own reader session.
    /// </summary>
    public class RW_SLE4428:IReadWriter
    {
        public RW_SLE4428()
        {
        }

        /// <summary>
        /// Opens the reader on the zero-based port at the given baud rate. Callers treat a negative
        /// result as failure and otherwise use it as the device handle for the other calls.
        /// </summary>
        [DllImport("MWIC_32.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static int auto_init(int port, int baud);

        /// <summary>
        /// Reads len bytes from the card, starting at offset, into r_string. Callers treat any
        /// nonzero result as a failed read.
        /// </summary>
        [DllImport("MWIC_32.dll")]
        public extern static int srd_4428(int icdev, short offset, short len, StringBuilder r_string);

        [DllImport("MWIC_32.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static int setsc_md(int icdev, int mode);

        [DllImport("MWIC_32.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static short get_status(int icdev, ref Int32 state);


        [DllImport("MWIC_32.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public  extern static int ic_exit(int icdev);

        /// <summary>
        /// Sounds the reader beeper; the class calls it with time 20 on its error paths.
        /// </summary>
        [DllImport("MWIC_32.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public  extern static int dv_beep(int icdev, int time);

        /// <summary>
        /// Writes len bytes from data at offset. Every write in this class uses this byte-array
        /// overload and treats a nonzero result as failure.
        /// </summary>
        [DllImport("MWIC_32.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static int swr_4428(int icdev, int offset, int len, byte[] data);

        /// <summary>
        /// Presents a card code for verification. The class always passes 2 bytes prepared by
        /// asc_hex, and a nonzero result aborts the operation.
        /// </summary>
        [DllImport("MWIC_32.dll", CharSet = CharSet.Auto)]
        public extern static short csc_4428(int icdev, int len, [MarshalAs(UnmanagedType.LPArray)] byte[] p_string);

        [DllImport("MWIC_32.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static short asc_hex(StringBuilder asc, StringBuilder hex, int le);

        /// <summary>
        /// Reads the card's remaining code-attempt counter. A negative return is treated as a read
        /// failure, and a value under 8 triggers a warning prompt.
        /// </summary>
        [DllImport("MWIC_32.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public extern static int rsct_4428(int icdev, out int counter);

        [DllImport("MWIC_32.dll")]
        public extern static int turn_on(int icdev);

        [DllImport("MWIC_32.dll")]
        public extern static int turn_off(int icdev);

        /// <summary>
        /// Replaces the card code with len bytes. It is used with 2 bytes, only after csc_4428 has
        /// accepted the old code.
        /// </summary>
        [DllImport("MWIC_32.dll")]
        public extern static int wsc_4428(int icdev, int len, [MarshalAs(UnmanagedType.LPArray)] byte[] w_string);

        [DllImport("MWIC_32.dll")]
        public extern static int swr_4428(long icdev, int offset, int len, StringBuilder w_string);

        private IntPtr _hDev = INVALID_HANDLE_VALUE;    //设备句柄
        /// <summary>
        /// Holds the zero-based port index, 0 to 3 after a successful Init. -1 means not
        /// configured, and every operation that checks it then throws before touching the reader.
        /// </summary>
        private short _PortNum = -1;        //读卡器端口
        /// <summary>
        /// Baud rate passed to auto_init. It stays 9600 until Init gets far enough to assign the
        /// caller's value.
        /// </summary>
        private int _BaudRate = 9600;   //读卡器的波特率
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
        private readonly byte _LoadMode = 0;
        private readonly byte[] _KeyPassNull = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
        /// <summary>
        /// Reader code bytes from Init. SetIcrwPass decodes and decrypts them to get the code it
        /// verifies, and a null field is read as an empty string.
        /// </summary>
        private byte[] _DevRwPass;

        /// <summary>
        /// Optional prompt callback that takes a message and returns the user's choice. When it is
        /// null, nothing is asked, conversion is never offered, and the marker and counter checks
        /// simply carry on.
        /// </summary>
        private SetUserInfo mCurrentInfo;
        public void SetUserInfos(SetUserInfo CurrentInfo)
        {
            mCurrentInfo = CurrentInfo;
        }

        /// <summary>
        /// Parses a port such as "COM3" by taking the text after its first three characters, so 3
        /// is stored as index 2. "COM5", "COM", an empty port or "NONE" leave _PortNum at -1
        /// without an exception, so later operations fail with a not-initialised error.
        /// </summary>
        public void Init(string port, int baudrate,string devRwPass)
        {
            try
            {
                ComFunc.WriteLog(string.Format("RW_SLE4428 Init  {0}  {1}", port, baudrate));

                if (String.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    _PortNum = -1;
                    return;
                }
                 // Substring throws for a port shorter than three characters. The catch below
                 // turns that into an ApplicationException with _PortNum reset.
                 if(!short.TryParse(port.Substring(3),out _PortNum))
                 {
                     _PortNum = -1;
                     return;
                 }
                 if (_PortNum < 1 || _PortNum > 4)
                 {
                     _PortNum = -1;
                     return;
                 }
                 _PortNum--;
                 _BaudRate = baudrate;

                // A null devRwPass makes GetBytes throw, which the catch reports as an
                // initialisation failure. Otherwise the loop overwrites up to the first six bytes
                // with each character's low byte, and bytes after the sixth keep their encoded
                // values.
                _DevRwPass = Encoding.Default.GetBytes(devRwPass);
                if (!string.IsNullOrEmpty(devRwPass))
                {
                    char[] chars = devRwPass.ToCharArray();
                    for (int i = 0; i < chars.Length && i < 6; i++)
                    {
                        _DevRwPass[i] = (byte)(chars[i]);
                    }
                }
              
                
            }
            catch (Exception ex)
            {
                // Resetting to -1 keeps a half-parsed port from being used after a failed Init.
                _PortNum = -1;
                throw new ApplicationException("读卡器参数初始失败!\r\n\r\n" + ex.Message);
            }
            
        }

        /// <summary>
        /// 制作新卡
        /// </summary>
        /// <param name="cardId"></param>
        public void MakCard(string cardId)
        {
       
        }


        /// <summary>
        /// 读物理卡号
        /// </summary>
        /// <returns>卡号</returns>
        public string GetCardId()
        {
            // getcardInfo throws on any setup or card-check failure. Past this point icdev is an
            // open session that this method must close itself.
            int icdev = getcardInfo();
            StringBuilder sread = new StringBuilder(256);
            // Reads the 32-byte card-number field at offset 32.
            if (srd_4428(icdev, 32, 32, sread) != 0)
            {
                dv_beep(icdev, 20);
                string errText = icdev.ToString() + ",读卡号失败!不能写卡!";
                ic_exit(icdev);
                throw new ApplicationException(errText);
            }

            //读到的卡号
            string cardid = sread.ToString();
            byte[] ls_card_id = new byte[24] { 0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            };
            // A field containing the text of 24 consecutive 0xFF bytes, or one starting with the
            // marker text, is treated as a blank card and yields an empty number.
            if (cardid.IndexOf(Encoding.Default.GetString(ls_card_id), StringComparison.Ordinal) >= 0 || cardid.IndexOf("ISSSOFT") == 0)
            {
                //全F是空卡，不能读
                cardid = "";
            }
            // Cuts at the first NUL when it is not the first character. A NUL at index 0 is left
            // for the TrimEnd below, which strips only trailing NULs.
            int endindex = cardid.IndexOf('\0');
            if (endindex > 0)
            {
                cardid = cardid.Substring(0, endindex);
            }
            //去掉末尾的空字符
            cardid = cardid.TrimEnd(new Char[1]);
            if (cardid.Length >= 32)
            {
                cardid = cardid.Substring(0, 32);
            }

            // When decryption returns the text SetCardId encrypted, these steps undo its format.
            // For example, "A123" is stored as "A123", 27 spaces and "/". Decoding drops the "/",
            // PadLeft(32) adds one leading space, and the final Trim returns "A123".
            cardid = Gfunc.Decrypt(cardid).Trim();
            if (cardid.Length > 0)
            {
                cardid = cardid.Remove(cardid.Length - 1);
            }
            cardid = cardid.PadLeft(32).Substring(0, 32).Trim();
            ic_exit(icdev);
            return cardid;
        }

        /// <summary>
        /// Opens a reader session and runs the card checks. It returns the handle for the caller to
        /// close, or throws after closing it. A false result from of_check_icrw_pass, meaning a
        /// declined prompt, is reported as an initialisation failure.
        /// </summary>
        private int getcardInfo()
        {
            if (_PortNum < 0)
            {
                throw new ApplicationException("读写器参数未初始!");
            }
            //初始化读卡器连接
            int icdev = -1;
            icdev = auto_init(_PortNum, _BaudRate);
            if (icdev < 0)
            {
                ic_exit(icdev);
                throw new ApplicationException(icdev.ToString() + ",初始读写器失败!");
            }
            //防止读错卡数据
            if (!of_check_icrw_pass(icdev))
            {
                ic_exit(icdev);
                throw new ApplicationException(icdev.ToString() + ",初始读写器失败!");
            }

            return icdev;
        }

        /// <summary>
        /// Decides by the seven-byte marker at offset 128 whether the card belongs to this system.
        /// An unmarked card goes to of_convert_icrw_pass when the callback exists and is not
        /// answered No, and then skips the checks below because conversion runs its own. A marked
        /// card gets the counter check and must accept the code built from "3624". Read or verify
        /// failures throw after ic_exit, and a declined prompt returns false after ic_exit.
        /// </summary>
        private bool of_check_icrw_pass(int icdev)
        {
            StringBuilder sValue = new StringBuilder(256);
            //检查卡标识，看是否是当前系统发放的卡，如果是老卡提示转卡
            if (srd_4428(icdev, 128, 7, sValue) != 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("读卡数据失败!不能写卡!");
            }
            string ls_temp = sValue.ToString();
            // Bytes after the seventh are ignored, so the comparison sees only the marker area.
            if (ls_temp.Length > 7)
            {
                ls_temp = ls_temp.Substring(0, 7);
            }
            if (ls_temp != "ISSSOFT" && mCurrentInfo != null)
            {
                if (mCurrentInfo("你的IC卡是新卡或是老版本系统发放的，如是老卡请确认是否将其转为当前系统发放的卡？~n注意：一经转换将不能再在原系统中使用，否则可能导致IC卡报废。~n是否继续？") == DialogResult.No)
                {
                    ic_exit(icdev);
                    return false;
                }
                return of_convert_icrw_pass(icdev);
            }

            //判断卡密码尝试次数
            int ls_pass_num = 0;
            if (rsct_4428(icdev, out ls_pass_num) < 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("读密码计数器失败!");
            }
            // Eight is treated as the normal count. Fewer attempts left only prompts, and with no
            // callback the method carries on.
            if (ls_pass_num < 8)
            {
                if (mCurrentInfo != null && mCurrentInfo("你的IC卡操作密码尝试次数只有" + ls_pass_num.ToString() + "次,少于正常的8次。可能是在其它设备上被错误读写。多次尝试不正确的密码可能导致IC卡报废。是否继续？") == DialogResult.No)
                {
                    ic_exit(icdev);
                    return false;
                }
            }

            //密码校验
            StringBuilder sPwd = new StringBuilder(256);
            sPwd.Append("3624");
            StringBuilder slPwd = new StringBuilder(256);
            // The asc_hex output, taken as bytes, is what csc_4428 receives with length 2.
            // Conversion and SetIcrwPass write the code prepared the same way from "3624", which
            // lets this check pass on cards they prepared.
            asc_hex(sPwd, slPwd, 2);
            byte[] ls_pass = Encoding.Default.GetBytes(slPwd.ToString());
            if (csc_4428(icdev, 2, ls_pass) != 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("密码校验失败! 非法卡!");
            }

            return true;
        }

        /// <summary>
        /// 转换老卡至新系统卡
        /// </summary>
        /// <param name="icdev"></param>
        /// <returns></returns>
        private bool of_convert_icrw_pass(int icdev)
        {
            StringBuilder sValue = new StringBuilder(256);

            //检查卡是否能读
            if (srd_4428(icdev, 128, 7, sValue) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读卡数据失败!不能写卡!");
            }
            //读到是写卡软件标识，不能转换
            if (sValue.ToString().Trim() == "ISSSOFT")
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("这已经是当前系统发放的卡，无需转换，请换卡！");
            }
            sValue.Remove(0, sValue.Length);

            //判断空卡，空卡不转卡(检查卡ID)
            if (srd_4428(icdev, 32, 7, sValue) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读卡数据失败!不能写卡!");
            }
            byte[] ls_keypass = new byte[7] { 0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            ,0xff
                                            };
            // Only the first seven bytes of the number field are checked here. Seven 0xFF bytes,
            // or the marker text at the start, count as a blank card.
            if (sValue.ToString().IndexOf(Encoding.Default.GetString(ls_keypass)) >= 0 || sValue.ToString().IndexOf("ISSSOFT") == 0)
            {
                //全F是空卡，不能转换
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("空卡不能转换，请换卡！");
            }

            //判断卡密码尝试次数
            int ls_pass_num = 0;
            if (rsct_4428(icdev, out ls_pass_num) < 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("读密码计数器失败!");
            }
            if (ls_pass_num < 8)
            {
                if (mCurrentInfo != null && mCurrentInfo("你的IC卡操作密码尝试次数只有" + ls_pass_num.ToString() + "次,少于正常的8次。可能是在其它设备上被错误读写。多次尝试不正确的密码可能导致IC卡报废。是否继续？") == DialogResult.No)
                {
                    ic_exit(icdev);
                    return false;
                }
            }

            //校验密码
            StringBuilder sPwd = new StringBuilder(256);
            // Unmarked cards must accept the code built from "FFFF" before anything on the card is
            // changed.
            sPwd.Append("FFFF");
            StringBuilder slPwd = new StringBuilder(256);
            asc_hex(sPwd, slPwd, 2);
            byte[] ls_pass = Encoding.Default.GetBytes(slPwd.ToString());
            if (csc_4428(icdev, 2, ls_pass) != 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("密码校验失败! 请确认后台数据库中的IC卡标识设置正确!");
            }

            //改读写器密码
            sPwd.Remove(0, sPwd.Length);
            sPwd.Append("3624");
            slPwd.Remove(0, slPwd.Length);
            asc_hex(sPwd, slPwd, 2);
            byte[] ls_new_pass = Encoding.Default.GetBytes(slPwd.ToString());
            // The new code is written only after the old one has been verified.
            if (wsc_4428(icdev, 2, ls_new_pass) != 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("改密码失败!");
            }

            //写卡标识，表明是当前系统发放的卡(写卡标识)
            sValue.Remove(0, sValue.Length);
            sValue.Append("ISSSOFT");
            byte[] ls_isssoft = Encoding.Default.GetBytes(sValue.ToString());
            // Writing the marker last means a card whose code change failed is still unmarked.
            if (swr_4428(icdev, 128, 7, ls_isssoft) != 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("写卡失败!");
            }
            return true;

        }

        /// <summary>
        /// Writes a card number into the field at offset 32. The number is padded to 31 characters,
        /// a "/" terminator is appended, and the result is encrypted and written as 32 bytes. For
        /// example, "A123" becomes "A123", 27 spaces and "/" before encryption.
        /// </summary>
        public void SetCardId(string cardId)
        {
            int icdev = getcardInfo();
            string ls_card = cardId.PadRight(31) + "/";
            ls_card = Gfunc.Encrypt(ls_card);
           
            byte[] byteArray = Encoding.Default.GetBytes(ls_card);
            int ll_result = swr_4428(icdev, 32, 32, byteArray);
            if (ll_result != 0)
            {
                dv_beep(icdev, 20);
                string errText = ll_result.ToString() + ",";
                ic_exit(icdev);
                throw new ApplicationException(errText);
            }

            ic_exit(icdev);
            
        }

        /// <summary>
        /// 读密码
        /// </summary>
        /// <returns></returns>
        public string GetCardPass()
        {
            int icdev = getcardInfo();
            StringBuilder sread = new StringBuilder(256);
            // Reads the password field at offset 64. It is decoded with the same NUL, terminator
            // and padding steps as GetCardId but without the blank-card check.
            if (srd_4428(icdev, 64, 32, sread) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读密码失败!");
            }
            string cardid = sread.ToString();
            int endindex = cardid.IndexOf('\0');
            if (endindex > 0)
            {
                cardid = cardid.Substring(0, endindex);
            }
            cardid = cardid.TrimEnd(new Char[1]);
            if (cardid.Length > 32)
            {
                cardid = cardid.Substring(0, 32);
            }

            cardid = Gfunc.Decrypt(cardid).Trim();
            if (cardid.Length > 0)
            {
                cardid = cardid.Remove(cardid.Length - 1);
            }
            cardid = cardid.PadLeft(32).Substring(0, 32).Trim();


            ic_exit(icdev);
            return cardid;
        }

        /// <summary>
        /// 写卡密码
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="password"></param>
        public void SetCardPass(string cardId, string password)
        {
            // The card-number field is read and decoded as in GetCardId, then compared exactly
            // with cardId. A password is therefore written only onto the matching card, and a
            // mismatch throws with the number that was read.
            int icdev = getcardInfo();
            StringBuilder sread = new StringBuilder(256);
            if (srd_4428(icdev, 32, 32, sread) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读卡号失败!不能写卡!");
            }

            //读到的卡号
            string cardid = sread.ToString();

            //校验读到的卡号和需要充值的卡号是否相同
            if (cardid.Length >= 32)
            {
                cardid = cardid.Substring(0, 32);
            }
            int endindex = cardid.IndexOf('\0');
            if (endindex > 0)
            {
                cardid = cardid.Substring(0, endindex);
            }
            cardid = cardid.TrimEnd(new Char[1]);
            if (cardid.Length > 32)
            {
                cardid = cardid.Substring(0, 32);
            }

            string ls_card_id = Gfunc.Decrypt(cardid).Trim();
            if (ls_card_id.Length > 0)
            {
                ls_card_id = ls_card_id.Remove(ls_card_id.Length - 1);
            }
            ls_card_id = ls_card_id.PadLeft(32).Substring(0, 32).Trim();
            if (ls_card_id != cardId)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读出的卡号和当前充值的卡号不一致,不能写卡!p|" + ls_card_id);
            }

            // Uses the same format as SetCardId: padded to 31 characters, "/" appended, encrypted,
            // and written as 32 bytes at offset 64.
            string ls_pwd = password.PadRight(31) + "/";
            ls_pwd = Gfunc.Encrypt(ls_pwd);

            byte[] byteArray = Encoding.Default.GetBytes(ls_pwd);

            //写卡密码
            int ll_result = swr_4428(icdev, 64, 32, byteArray);
            if (ll_result != 0)
            {
                dv_beep(icdev, 20);
                string errText = ll_result.ToString() + ",";
                ic_exit(icdev);
                throw new ApplicationException(errText);
            }

            ic_exit(icdev);
            
        }

        /// <summary>
        /// 读取金额
        /// </summary>
        /// <returns></returns>
        public decimal GetCardAmt()
        {
            int icdev = getcardInfo();
            StringBuilder sread = new StringBuilder(256);
            // Reads the balance field at offset 96.
            if (srd_4428((short)icdev, 96, 32, sread) != 0)
            {
                dv_beep(icdev, 20);
                string errText = icdev.ToString() + ",读卡余额失败!";
                ic_exit(icdev);
                throw new ApplicationException(errText);
            }

            string cardid = sread.ToString();
            int endindex = cardid.IndexOf('\0');
            if (endindex > 0)
            {
                cardid = cardid.Substring(0, endindex);
            }
            //去掉末尾的空字符
            cardid = cardid.TrimEnd(new Char[1]);
            if (cardid.Length > 32)
            {
                cardid = cardid.Substring(0, 32);
            }
            cardid = Gfunc.Decrypt(cardid).Trim();
            if (cardid.Length > 0)
            {
                // Dropping the "/" terminator and trimming leaves the amount text. For example,
                // "12.50" plus padding and "/" decodes to "12.50".
                cardid = cardid.Remove(cardid.Length - 1).Trim();
            }
            decimal ldec_amt;
            // Text that does not parse, including an empty field, leaves ldec_amt at zero, so an
            // unreadable balance reads as 0. Parsing uses the current culture, as does the
            // formatting in SetCardAmt.
            decimal.TryParse(cardid, out ldec_amt);

            ic_exit(icdev);
            return ldec_amt;
        }

        /// <summary>
        /// 写金额
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="amount"></param>
        public void SetCardAmt(string cardId, decimal amount)
        {
            decimal decmount = amount;
            string ls_card_id = cardId;
            string ls_agentId = Encoding.Default.GetString(_DevRwPass ?? new byte[0]);

            if (_PortNum < 0)
            {
                throw new ApplicationException("读写器参数不正确,请先设置读卡器的接口数据!");
            }
            // Opens the session and runs the card checks the same way getcardInfo does.
            int icdev = auto_init(_PortNum, _BaudRate);
            if (icdev < 0)
            {
                ic_exit(icdev);
                throw new ApplicationException(icdev.ToString() + ",初始读写器失败!");
            }
            if (!of_check_icrw_pass(icdev))
            {
                ic_exit(icdev);
                throw new ApplicationException(icdev.ToString() + ",初始读写器失败!");
            }

            //收费上下机收费写卡校验是否隔卡充值
            StringBuilder sread = new StringBuilder(256);
            if (srd_4428(icdev, 32, 32, sread) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读卡号失败!不能写卡!");
            }
            string cardid = sread.ToString();
            int endindex = cardid.IndexOf('\0');
            if (endindex > 0)
            {
                cardid = cardid.Substring(0, endindex);
            }
            //去掉末尾的空字符
            cardid = cardid.TrimEnd(new Char[1]);
            if (cardid.Length >= 32)
            {
                cardid = cardid.Substring(0, 32);
            }
            cardid = Gfunc.Decrypt(cardid).Trim();
            if (cardid.Length > 0)
            {
                cardid = cardid.Remove(cardid.Length - 1).Trim();
            }
            cardid = cardid.PadLeft(32).Substring(0, 32).Trim();
            // The comparison is exact, so a card swapped since the number was chosen is refused,
            // and the message carries the number that was read.
            if (cardid != ls_card_id)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读出的卡号和当前充值的卡号不一致,不能写卡!|" + cardid);
            }

            // The amount is formatted with decimal.ToString in the current culture, padded to 31
            // characters with a "/" terminator and encrypted. For example, 12.5m becomes "12.5",
            // 28 spaces and "/", which GetCardAmt reads back as 12.5.
            string ls_temp = decmount.ToString();
            ls_temp = ls_temp.PadRight(31) + "/";
            ls_temp = Gfunc.Encrypt(ls_temp);

            byte[] byteArray = Encoding.Default.GetBytes(ls_temp);

            int ll_result = swr_4428(icdev, 96, 32, byteArray);

            if (ll_result != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("写卡余额失败!");
            }

            ic_exit(icdev);

        }



        public void BlankOut(string cardId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Prepares a card for this system. It verifies the configured reader code, replaces the
        /// card code with the one built from "3624" and writes the marker at offset 128. It does
        /// not check the marker or the attempt counter first and asks nothing. On any exception it
        /// beeps and closes the session before rethrowing, and the finally block also closes it.
        /// </summary>
        public bool SetIcrwPass()
        {
            string ls_agentId = Encoding.Default.GetString (_DevRwPass ?? new byte[0]);
            if (_PortNum < 0)
            {
                throw new ApplicationException("读写器参数不正确,请先设置读卡器的接口数据!");
            }
            int icdev = auto_init(_PortNum, _BaudRate);
            try
            {
                if (icdev < 0)
                {
                    throw new ApplicationException("初始化读卡器接口失败!");
                }

                ls_agentId = ls_agentId == null ? "" : ls_agentId;
                // The stored reader code is decrypted before use. An empty result falls back to
                // "FFFF", the code that conversion also expects on unmarked cards.
                ls_agentId = Gfunc.Decrypt(ls_agentId);

                //上电
                if (turn_on(icdev) != 0)
                {
                    throw new ApplicationException("上电失败!");
                }
                StringBuilder sValue = new StringBuilder(256);

                //校验
                if (ls_agentId.Length == 0)
                {
                    ls_agentId = "FFFF";
                }
                // The code itself is kept out of the log.
                ComFunc.WriteLog("RW_SLE4428 SetIcrwPass ls_agentid:***");
                StringBuilder sPwd = new StringBuilder(256);
                sPwd.Append(ls_agentId);
                StringBuilder slPwd = new StringBuilder(256);
                asc_hex(sPwd, slPwd, 2);
                byte[] ls_pass = Encoding.Default.GetBytes(slPwd.ToString());
                ComFunc.WriteLog("RW_SLE4428 SetIcrwPass password1:***");
                if (csc_4428(icdev, 2, ls_pass) != 0)
                {
                    throw new ApplicationException("密码校验失败! 请确认后台数据库中的IC卡标识设置正确");
                }

                //改读写器密码
                sPwd.Remove(0, sPwd.Length);
                sPwd.Append("3624");
                slPwd.Remove(0, slPwd.Length);
                asc_hex(sPwd, slPwd, 2);
                byte[] ls_pass1 = Encoding.Default.GetBytes(slPwd.ToString());
                if (wsc_4428(icdev, 2, ls_pass1) != 0)
                {
                    throw new ApplicationException("改密码失败!");
                }

                //写卡标识，表明是当前系统发放的卡
                sValue.Remove(0, sValue.Length);
                sValue.Append("ISSSOFT");
                byte[] ls_isssoft = Encoding.Default.GetBytes(sValue.ToString());
                if (swr_4428(icdev, 128, 7, ls_isssoft) != 0)
                {
                    throw new ApplicationException("写卡失败!");
                }
                ComFunc.WriteLog(string.Format("RW_SLE4428 SetIcrwPass password1:{0}", sValue.ToString()));
                return true;
            }
            catch (Exception ex)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw ex;
            }
            finally
            {
                ic_exit(icdev);
            }

        }

        /// <summary>
        /// Writes a count into the field at offset 135 after the usual session, card checks and
        /// card-number match. Only an unset port throws, because that check runs before the try.
        /// Inside the try, a declined prompt, a mismatch, a failed write or any exception all come
        /// back as false. The finally block beeps and closes the session on success as well.
        /// </summary>
        public bool SetCardNumber(string cardId, int cardNum)
        {
            string ls_cardid = cardId;

            if (_PortNum < 0)
            {
                throw new ApplicationException("读写器参数不正确,请先设置读卡器的接口数据!");
            }

            int icdev = auto_init(_PortNum, _BaudRate);
            try
            {
                if (icdev < 0)
                {
                    throw new ApplicationException("初始化读卡器接口失败!");
                }

                if (!of_check_icrw_pass(icdev))
                {
                    ic_exit(icdev);
                    return false;
                }

                //收费上下机收费写卡校验是否隔卡充值
                StringBuilder sread = new StringBuilder(256);
                if (srd_4428(icdev, 32, 32, sread) != 0)
                {
                    throw new ApplicationException("读卡号失败!不能写卡!");
                }
                string cardid = sread.ToString();
                int endindex = cardid.IndexOf('\0');
                if (endindex > 0)
                {
                    cardid = cardid.Substring(0, endindex);
                }
                //去掉末尾的空字符
                cardid = cardid.TrimEnd(new Char[1]);
                if (cardid.Length >= 32)
                {
                    cardid = cardid.Substring(0, 32);
                }
                cardid = Gfunc.Decrypt(cardid).Trim();
                if (cardid.Length > 0)
                {
                    cardid = cardid.Remove(cardid.Length - 1);
                }
                cardid = cardid.PadLeft(32).Substring(0, 32).Trim();
                if (cardid != ls_cardid)
                {
                    dv_beep(icdev, 20);
                    ic_exit(icdev);
                    throw new ApplicationException("读出的卡号和当前充值的卡号不一致,不能写卡!|" + cardid);
                }

                // For example, 7 becomes "7", 30 spaces and "/" before encryption. The field
                // starts at 135, right after the seven-byte marker at 128.
                string ls_cardnum = cardNum.ToString();
                ls_cardnum = ls_cardnum.PadRight(31) + "/";
                ls_cardnum = Gfunc.Encrypt(ls_cardnum);

                byte[] byteArray = Encoding.Default.GetBytes(ls_cardnum);
                
                if (swr_4428(icdev, 135, 32, byteArray) != 0)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
            }

            return true;
        }


        public override string ToString()
        {
            return "SLE4428";
        }

        public void Close()
        {
        }
    }
}
