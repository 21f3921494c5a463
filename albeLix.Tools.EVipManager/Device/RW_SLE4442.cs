/*
 * Drives a serial SLE4442 contact-card reader through the native Mwic_32 library to read and write
 * a card number, password, balance and count, each in its own 32-byte area of card memory. Every
 * public operation opens the reader with auto_init, then unlocks the card in of_check_icrw_pass.
 * That step checks for a seven-character marker at offset 128, checks the security-code error
 * counter and presents the fixed 3-byte code. Only then does the operation read or write, and it
 * closes the handle with ic_exit on each path. Text fields are stored as the value right-padded to
 * 31 characters plus a "/" terminator, passed through Gfunc.Encrypt. On reading they are passed
 * through Gfunc.Decrypt and have the terminator stripped. Init must be called first, since every
 * operation refuses to run while the port number is negative.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using albeLix.Tools.Infrastructure;


namespace albeLix.Tools.EVipManager.Device
{
    public class RW_SLE4442 : IReadWriter
    {
        /// <summary>
        /// Confirmation callback that returns a DialogResult. When it is null, every prompt below
        /// is skipped and the operation carries on as if the user had answered yes.
        /// </summary>
        private SetUserInfo mCurrentInfo;
        /// <summary>
        /// Can be called at any time; later card operations read the field on each prompt.
        /// </summary>
        public void SetUserInfos(SetUserInfo CurrentInfo)
        {
            mCurrentInfo = CurrentInfo;
        }
        #region dll
        /// <summary>
        /// Native reader functions. Return values of zero mean success for the read, write and
        /// verify calls, while auto_init returns a device handle that is negative on failure.
        /// </summary>
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int auto_init(int port, int baud);
        /// <summary>
        /// Reads len bytes starting at the card memory offset into the builder, which is created
        /// with a capacity of 256 by every caller.
        /// </summary>
        [DllImport("Mwic_32.dll")]
        public static extern int srd_4442(int icdev, short offset, short len,
            StringBuilder r_string);
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int setsc_md(int icdev, int mode);
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true,
            CallingConvention = CallingConvention.StdCall)]
        public static extern short get_status(int icdev, ref int state);
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int ic_exit(int icdev);
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int dv_beep(int icdev, int time);
        /// <summary>
        /// Writes len bytes from data at the card memory offset. Callers always pass 32 (or 7 for
        /// the marker) as the length, whatever the array's actual size.
        /// </summary>
        [DllImport("Mwic_32.dll", EntryPoint = "swr_4442", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true,
        CallingConvention = CallingConvention.StdCall)]
        public static extern int swr_4442(int icdev, int offset, int len, byte[] data);
        /// <summary>
        /// Presents a 3-byte security code to the card. The code compares the result with zero to
        /// decide whether the card accepted it.
        /// </summary>
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern short csc_4442(int icdev, int len,
            [MarshalAs(UnmanagedType.LPArray)]  byte[] p_string);
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true,
            CallingConvention = CallingConvention.StdCall)]
        public static extern short asc_hex(StringBuilder asc, StringBuilder hex, int le);
        /// <summary>
        /// Reads the security-code error counter into counter; a negative return is treated as a
        /// read failure.
        /// </summary>
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int rsct_4442(int icdev, out int counter);
        /// <summary>
        /// Writes a new 3-byte security code, used after a successful csc_4442 verification.
        /// </summary>
        [DllImport("Mwic_32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int wsc_4442(int icdev, int len,
              [MarshalAs(UnmanagedType.LPArray)]  byte[] w_string);
        [DllImport("Mwic_32.dll", EntryPoint = "swr_4442", CharSet = CharSet.Auto, SetLastError = true,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int Swr_4442(int icdev, int offset, int len,
            [MarshalAs(UnmanagedType.LPArray)]  byte[] w_string);
        #endregion
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
        private IntPtr _hDev = INVALID_HANDLE_VALUE;
        private readonly byte _LoadMode = 0x00;
        /// <summary>
        /// Zero-based serial port index, or -1 meaning "not configured"; every card operation
        /// checks it before opening the device.
        /// </summary>
        private short _PortNum = -1;
        private int _BaudRate = 9600;
        private byte[] _DevRwPass = null;
        /// <summary>
        /// Six 0xFF bytes, decoded with Encoding.Default and searched for in SetIcrwPass to
        /// recognise an unwritten card-number area.
        /// </summary>
        private readonly byte[] _KeyPassNull = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
        /// <summary>
        /// Parses a "COMn" style port name. For example "COM2" gives Substring(3) = "2", passes the
        /// 1..4 range check and is stored as index 1. Any failure leaves _PortNum at -1 so later
        /// calls refuse to run.
        /// </summary>
        public void Init(string port, int baudrate, string devRwPass)
        {
            try
            {
                // "NONE" or an empty name deliberately disables the reader without throwing.
                if (string.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    this._PortNum = -1;
                    return;
                }
                // Assumes a three-character prefix. A name shorter than three characters makes
                // Substring throw, which the catch below turns into an ApplicationException with
                // the port reset.
                if (!short.TryParse(port.Substring(3), out this._PortNum))
                {
                    this._PortNum = -1;
                    return;
                }
                if (this._PortNum < 1 || this._PortNum > 4)
                {
                    this._PortNum = -1;
                    return;
                }
                // The native auto_init takes a zero-based port, so COM1 becomes 0.
                this._PortNum -= 1;
                this._BaudRate = baudrate;
                // Encoding.Default.GetBytes throws on a null string, which lands in the catch
                // below. The loop then overwrites up to the first six bytes with the raw char
                // values.
                this._DevRwPass = System.Text.Encoding.Default.GetBytes(devRwPass);
                if (!string.IsNullOrEmpty(devRwPass) && devRwPass.Length > 0)
                {
                    char[] rwpas = devRwPass.ToCharArray();
                    for (int i = 0; i < rwpas.Length && i < 6; i++)
                        this._DevRwPass[i] = (byte)rwpas[i];
                }
            }
            catch (Exception ex)
            {
                // Resetting the port before rethrowing ensures a failed Init leaves the reader
                // unusable rather than half-configured.
                this._PortNum = -1;
                throw new ApplicationException("读卡器参数初始失败!\r\n\r\n" + ex.Message);
            }
        }
        public void MakCard(string cardId)
        {
        }

        /// <summary>
        /// Returns the decrypted card number from offset 32, or an empty string for a blank card or
        /// one whose number area starts with the marker.
        /// </summary>
        public string GetCardId()
        {
            int icdev = this.getcardInfo();

            StringBuilder read_data = new StringBuilder(256);
            // Offset 32, length 32 is the card-number field; SetCardId, SetCardPass, SetCardAmt
            // and SetCardNumber read the same area.
            if (srd_4442(icdev, 32, 32, read_data) != 0)
            {
                dv_beep(icdev, 20);
                string errText = icdev.ToString() + ",读卡号失败!不能写卡!";
                ic_exit(icdev);
                throw new ApplicationException(errText);
            }
            string readData = read_data.ToString();

            // Twenty-four 0xFF bytes are decoded with the same Encoding.Default used on write, so
            // the comparison below is done in the same text form.
            byte[] NoCardNumber = new byte[24] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };


            // Either an unwritten area or the marker at the start makes the card count as having
            // no number. The empty string then flows through Decrypt like any other value.
            if (readData.IndexOf(System.Text.Encoding.Default.GetString(NoCardNumber), StringComparison.Ordinal) >= 0 || readData.IndexOf("ISSSOFT") == 0)
            {
                readData = "";
            }
            // Cuts at the first NUL only when it is not at position 0. A leading NUL is handled by
            // TrimEnd only if everything after it is also NUL.
            int idx = readData.IndexOf('\0');
            if (idx > 0)
            {
                readData = readData.Substring(0, idx);
            }
            readData = readData.TrimEnd(new char[] { '\0' });
            if (readData.Length > 32)
                readData = readData.Substring(0, 32);
            // Decrypt followed by Trim. The last character removed next is the "/" terminator
            // added on write, because Trim cannot strip the padding spaces that sit before it.
            readData = Gfunc.Decrypt(readData).Trim();
            if (readData.Length > 0)
                readData = readData.Remove(readData.Length - 1);
            // After removing the terminator, for example "A12" followed by 28 spaces, PadLeft and
            // Substring keep at most the first 32 characters and the final Trim yields "A12".
            readData = readData.PadLeft(32).Substring(0, 32).Trim();

            // The handle from getcardInfo must be released by the caller on every path; the error
            // branch above does it before throwing.
            ic_exit(icdev);
            return readData;
        }

        /// <summary>
        /// Opens the reader and unlocks the card, returning a live handle that the caller must
        /// close with ic_exit. It throws if the port is unset, the device cannot be opened, or the
        /// unlock step declines.
        /// </summary>
        private int getcardInfo()
        {
            if (this._PortNum < 0)
            {
                throw (new ApplicationException("读写器参数未初始!"));
            }

            Int32 icdev = -1;
            // auto_init returns a non-negative handle on success; the negative value is put into
            // the error text so the native code is visible to the user.
            icdev = auto_init(this._PortNum, _BaudRate);
            if (icdev < 0)
            {
                 ic_exit(icdev);
                 throw (new ApplicationException(icdev.ToString() + ",初始读写器失败!"));
            }
            // A false return means the user answered No to a prompt. It is reported as the same
            // initialisation error as a device failure.
            if (!of_check_icrw_pass(icdev))
            {
                ic_exit(icdev);
                throw (new ApplicationException(icdev.ToString() + ",初始读写器失败!"));
            }
            return icdev;
        }

        /// <summary>
        /// Unlocks the card for writing. Cards without the marker at offset 128 are offered
        /// conversion through of_convert_icrw_pass. Cards with the marker are checked for remaining
        /// attempts and then get the fixed 3-byte code presented. Returns false only when the user
        /// answers No.
        /// </summary>
        private bool of_check_icrw_pass(Int32 icdev)
        {
            //check card read password
            StringBuilder r_data = new StringBuilder(256);
            // Offset 128, length 7 holds the marker that SetIcrwPass and of_convert_icrw_pass
            // write after changing the security code.
            if (srd_4442(icdev, 128, 7, r_data) != 0)
            {
                ic_exit(icdev);
                throw (new ApplicationException("读卡数据失败!不能写卡!"));
            }
            string readData = r_data.ToString();
            if (readData.Length > 7)
            {
                readData = readData.Substring(0, 7);
            }
            // With no callback set, an unmarked card is not offered conversion and instead goes
            // straight to the counter check and fixed-code verification below.
            if (readData != "ISSSOFT" && mCurrentInfo != null)
            {
                if (mCurrentInfo("你的IC卡是新卡或是老版本系统发放的，如是老卡请确认是否将其转为当前系统发放的卡？~n注意：一经转换将不能再在原系统中使用，否则可能导致IC卡报废。~n是否继续？") == System.Windows.Forms.DialogResult.No)
                {
                    ic_exit(icdev);
                    return false;
                }
                // The conversion already verifies the old code and writes the new one. Its result
                // is returned directly without presenting the new code a second time.
                return this.of_convert_icrw_pass(icdev);
            }
            //检查密码剩余次数
            int count = 0;
            // On an SLE4442 each wrong security code uses up one of three attempts, and the card
            // locks when none are left. That is why the counter is read before any verification.
            if (rsct_4442(icdev, out count) < 0)
            {
                ic_exit(icdev);
                throw (new ApplicationException("读密码计数器失败!"));
            }
            // A count below 3 means earlier wrong attempts were made elsewhere. The user can stop
            // here before another failure uses up a further attempt.
            if (count < 3 && mCurrentInfo != null && mCurrentInfo("你的IC卡操作密码尝试次数只有" + count.ToString() + "次,少于正常的3次。可能是在其它设备上被错误读写。多次尝试不正确的密码可能导致IC卡报废。是否继续？") == System.Windows.Forms.DialogResult.No)
            {
                ic_exit(icdev);
                return false;
            }

            // The fixed six-character text is converted by asc_hex into 3 bytes, matching the
            // length of 3 passed to csc_4442. It is the same value that of_convert_icrw_pass and
            // SetIcrwPass write as the new code.
            StringBuilder asc = new StringBuilder(256);
            asc.Append("362438");
            StringBuilder hex = new StringBuilder(256);
            asc_hex(asc, hex, 3);
            byte[] Password = Encoding.Default.GetBytes(hex.ToString());
            // A wrong code consumes an attempt on the card, so this is reported as an invalid card
            // rather than retried.
            if (csc_4442(icdev, 3, Password) != 0)
            {
                ic_exit(icdev);
                throw (new ApplicationException("密码校验失败! 非法卡!"));
            }
            return (true);
        }
        /// <summary>
        /// Writes a card number to offset 32 without comparing it with what is already there.
        /// Unlike the other setters it does not read the field first.
        /// </summary>
        public void SetCardId(string cardId)
        {
            int icdev = this.getcardInfo();
            //开始操作

            string text = cardId.PadRight(31) + "/";
            // For example "A12" becomes "A12" plus 28 spaces plus "/", 32 characters in all,
            // before encryption. Values longer than 31 characters are not truncated by PadRight.
            text = Gfunc.Encrypt(text);
            byte[] write_data = Encoding.Default.GetBytes(text);
            // The native return code is the whole error message, after a short beep.
            int result = swr_4442(icdev, 32, 32, write_data);
            if (result != 0)
            {
                dv_beep(icdev, 20);
                string errText = result.ToString() + ",";
                ic_exit(icdev);
                throw new ApplicationException(errText);
            }
            //结束操作
            ic_exit(icdev);
        }

        /// <summary>
        /// Reads and decodes the 32-byte field at offset 64, the area SetCardPass writes.
        /// </summary>
        public string GetCardPass()
        {
            int icdev = this.getcardInfo();

            StringBuilder readBuilder = new StringBuilder(256);
            // Failure beeps and closes the handle before throwing, so the device is never left
            // open.
            if (srd_4442(icdev, 64, 32, readBuilder) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读密码失败!");
            }
            string readData = readBuilder.ToString();
            int idx = readData.IndexOf('\0');
            if (idx > 0)
            {
                readData = readData.Substring(0, idx);
            }
            readData = readData.TrimEnd(new char[] { '\0' });
            if (readData.Length > 32)
                readData = readData.Substring(0, 32);

            // The same decode steps as the card number: cut at NUL, cap at 32, decrypt, trim, drop
            // the "/" terminator, trim again.
            readData = Gfunc.Decrypt(readData).Trim();
            if (readData.Length > 0)
                readData = readData.Remove(readData.Length - 1).Trim();
            ic_exit(icdev);
            return readData;
        }

        /// <summary>
        /// Writes a new password only after confirming that the card number on the card equals
        /// cardId. This keeps the password from being written to a different card than the one the
        /// caller expects.
        /// </summary>
        public void SetCardPass(string cardId, string password)
        {
            int icdev = this.getcardInfo();
            try
            {
                StringBuilder sReadId = new StringBuilder(256);
                // The card-number field is decoded the same way as in GetCardId, but without the
                // blank-card test. A blank card therefore fails the comparison below instead of
                // returning an empty number.
                if (srd_4442(icdev, 32, 32, sReadId) != 0)
                {
                    dv_beep(icdev, 20);
                    throw new ApplicationException("读卡号失败!不能写卡!");
                }
                string readData = sReadId.ToString();
                if (readData.Length >= 32)
                    readData = readData.Substring(0, 32);
                int idx = readData.IndexOf('\0');
                if (idx > 0)
                {
                    readData = readData.Substring(0, idx);
                }
                readData = readData.TrimEnd(new char[] { '\0' });
                if (readData.Length > 32)
                    readData = readData.Substring(0, 32);
                readData = Gfunc.Decrypt(readData).Trim();
                if (readData.Length > 0)
                    readData = readData.Remove(readData.Length - 1).Trim();
                // An ordinal string comparison. The decoded number is appended after a "|" in the
                // message so the caller can split it out.
                if (!readData.Equals(cardId))
                {
                    dv_beep(icdev, 20);
                    throw new ApplicationException("读出的卡号和当前充值的卡号不一致,不能写卡!|" + readData);
                }

                // Encoded exactly like the card number, with padding to 31 characters and the "/"
                // terminator. The encrypted text is trimmed before the bytes are taken.
                string text = password.PadRight(31) + "/";
                text = Gfunc.Encrypt(text);
                byte[] data = Encoding.Default.GetBytes(text.Trim());
                // Offset 64, length 32 is the password field read by GetCardPass.
                int result = swr_4442(icdev, 64, 32, data);
                if (result != 0)
                {
                    dv_beep(icdev, 20);
                    throw new ApplicationException(result.ToString() + ",");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The finally block closes the handle on success, on failure and after the rethrow
                // alike.
                ic_exit(icdev);
            }
        }
        /// <summary>
        /// Returns the balance stored at offset 96. Text that decimal.TryParse cannot read,
        /// including an empty field, yields 0 rather than an error.
        /// </summary>
        public decimal GetCardAmt()
        {
            int icdev = this.getcardInfo();

            // The handle is cast to short for the read, so it is passed as its low 16 bits.
            StringBuilder r_data = new StringBuilder(256);
            //读取
            if (srd_4442((short)icdev, 96, 32, r_data) != 0)
            {
                dv_beep(icdev, 20); 
                string errText = icdev.ToString() + ",读卡余额失败!";
                ic_exit(icdev);
                throw new ApplicationException(errText);
            }
            //结束读取
            string readData = r_data.ToString();
            int idx = readData.IndexOf('\0');
            if (idx > 0)
            {
                readData = readData.Substring(0, idx);
            }
            readData = readData.TrimEnd(new char[] { '\0' });
            if (readData.Length > 32)
                readData = readData.Substring(0, 32);
            readData = Gfunc.Decrypt(readData).Trim();
            if (readData.Length > 0)
                readData = readData.Remove(readData.Length - 1).Trim();
            // TryParse uses the current culture, matching the thisAmount.ToString() used by
            // SetCardAmt on the same machine.
            decimal val = 0;
            decimal.TryParse(readData, out val);
            ic_exit(icdev);
            return val;
        }
        /// <summary>
        /// Writes a balance after the same card-number check as SetCardPass. The open-and-unlock
        /// steps are written out in the method body instead of calling getcardInfo.
        /// </summary>
        public void SetCardAmt(string cardId, decimal amount)
        {
            string rValue;
            decimal thisAmount;
            string _Cardid, strAmt;
            thisAmount = amount;
            _Cardid = cardId;

            string password = System.Text.Encoding.Default.GetString(this._DevRwPass ?? new byte[0]);
            if (this._PortNum < 0)
            {
                throw (new ApplicationException("读写器参数不正确,请先设置读卡器的接口数据!"));
            }

            Int32 icdev = -1;
            // This mirrors getcardInfo: open the device, then unlock, throwing the same message on
            // either failure.
            icdev = auto_init(this._PortNum, _BaudRate);
            if (icdev < 0)
            {
                ic_exit(icdev);
                throw (new ApplicationException(icdev.ToString() + ",初始读写器失败!"));
            }

            if (!of_check_icrw_pass(icdev))
            {
                ic_exit(icdev);
                throw (new ApplicationException(icdev.ToString() + ",初始读写器失败!"));
            }

            // check card id
            StringBuilder sRead = new StringBuilder(256);
            // The card-number field is read and decoded so the balance can only be written to the
            // card whose number matches cardId.
            if (srd_4442(icdev, 32, 32, sRead) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw (new ApplicationException("读卡号失败!不能写卡!"));
            }     
            string cRead = sRead.ToString();
            int idx = cRead.IndexOf('\0');
            if (idx > 0)
            {
                cRead = cRead.Substring(0, idx);
            }
            cRead = cRead.TrimEnd(new char[] { '\0' });
            if (cRead.Length > 32)
                cRead = cRead.Substring(0, 32);
            cRead = Gfunc.Decrypt(cRead).Trim();
            if (cRead.Length > 0)
                cRead = cRead.Remove(cRead.Length - 1).Trim();
            // The decoded number follows "|" in the message, as in SetCardPass.
            if (cRead != _Cardid)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw (new ApplicationException("读出的卡号和当前充值的卡号不一致,不能写卡!|" + cRead));
            }
            //end check
            strAmt = thisAmount.ToString();
            // For example 12.50 becomes "12.50" plus 26 spaces plus "/" before encryption, which
            // GetCardAmt reverses.
            strAmt = strAmt.PadRight(31) + "/";
            strAmt = Gfunc.Encrypt(strAmt);
            byte[] write_data = Encoding.Default.GetBytes(strAmt);
            // The native result is compared as text, so only an exact "0" counts as success.
            rValue = swr_4442(icdev, 96, 32, write_data).ToString();
            if (!rValue.Equals("0"))
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw (new ApplicationException("写卡余额失败!"));
            }
            //结束操作
            ic_exit(icdev);
        }

        /// <summary>
        /// Moves a card from the default code to the fixed code. It refuses cards that already
        /// carry the marker and cards whose number area is blank or starts with the marker. It then
        /// checks the counter, verifies with "FFFFFF", writes the fixed code and finally writes the
        /// marker at offset 128.
        /// </summary>
        private bool of_convert_icrw_pass(Int32 icdev)
        {
            //check card read password
            StringBuilder asc = new StringBuilder(256);
            StringBuilder r_data = new StringBuilder(256);
            // Rereads the marker area so the method also guards itself when called directly.
            if (srd_4442(icdev, 128, 7, r_data) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw (new ApplicationException("读卡数据失败!不能写卡!"));
            }
            string readData = r_data.ToString();
            if (readData.Length > 7)
            {
                readData = readData.Substring(0, 7);
            }
            // An already marked card is rejected with an error rather than returning true.
            if (readData == "ISSSOFT")
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw (new ApplicationException("这已经是当前系统发放的卡，无需转换，请换卡！"));
            }
            else
            {
                //检查是不是空卡
                r_data.Remove(0, r_data.Length);
                // Reads only the first 7 bytes of the card-number area to decide whether the card
                // was ever issued.
                if (srd_4442(icdev, 32, 7, r_data) != 0)
                {
                    dv_beep(icdev, 20);
                    ic_exit(icdev);
                    throw (new ApplicationException("读卡数据失败!不能写卡!"));
                }
                string cardData = r_data.ToString();
                if (cardData.Length > 7)
                {
                    cardData = cardData.Substring(0, 7);
                }
                byte[] emptyCard = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                // Seven 0xFF bytes are decoded with Encoding.Default for comparison with the text
                // read. A card whose number area starts with the marker is also treated as empty.
                if (cardData.ToString().IndexOf(System.Text.Encoding.Default.GetString(emptyCard)) >= 0 || cardData.ToString().IndexOf("ISSSOFT") == 0)
                {
                    dv_beep(icdev, 20);
                    ic_exit(icdev);
                    throw (new ApplicationException("空卡不能转换，请换卡！"));
                }

                //检查密码剩余次数
                int count = 0;
                // The counter check happens before the old code is presented, so the user can stop
                // before spending an attempt.
                if (rsct_4442(icdev, out count) < 0)
                {
                    ic_exit(icdev);
                    throw (new ApplicationException("读密码计数器失败!"));
                }
                if (count < 3 && mCurrentInfo != null && mCurrentInfo("你的IC卡操作密码尝试次数只有" + count.ToString() + "次,少于正常的3次。可能是在其它设备上被错误读写。多次尝试不正确的密码可能导致IC卡报废。是否继续？") == System.Windows.Forms.DialogResult.No)
                {
                    ic_exit(icdev);
                    return false;
                }

                //老验证密码
                asc.Remove(0, asc.Length);
                // "FFFFFF" is converted by asc_hex into the 3-byte code tried as the card's
                // existing code.
                asc.Append("FFFFFF");

                StringBuilder hex = new StringBuilder(256);
                asc_hex(asc, hex, 3);
                byte[] Password = Encoding.Default.GetBytes(hex.ToString());
                // The message points at the stored card identifier setting as the place to check
                // after a rejected code.
                if (csc_4442(icdev, 3, Password) != 0)
                {
                    ic_exit(icdev);
                    throw (new ApplicationException("密码校验失败! 请确认后台数据库中的IC卡标识设置正确!"));
                }

                asc.Remove(0, asc.Length);
                // The builders are cleared and reused so the fixed code replaces the old one in
                // the same buffers.
                asc.Append("362438");
                hex.Remove(0, hex.Length);
                asc_hex(asc, hex, 3);
                byte[] newPass = Encoding.Default.GetBytes(hex.ToString());
                // wsc_4442 is only reached after csc_4442 succeeded, since the new code is written
                // in the same unlocked session.
                if (wsc_4442(icdev, 3, newPass) != 0)
                {
                    ic_exit(icdev);
                    throw (new ApplicationException("改密码失败!"));
                }
                //创建文件头标识
                r_data.Remove(0, r_data.Length);
                // The marker is written last, so a card whose code change failed is still treated
                // as unmarked on the next attempt.
                r_data.Append("ISSSOFT");
                byte[] iccardMark = Encoding.Default.GetBytes(r_data.ToString());
                // Offset 128, length 7 is exactly the area of_check_icrw_pass reads.
                if (swr_4442(icdev, 128, 7, iccardMark) != 0)
                {
                    ic_exit(icdev);
                    throw (new ApplicationException("写卡失败!"));
                }

                // The handle stays open because the caller of of_check_icrw_pass goes on to use
                // it.
                return true;
            }
        }
        /// <summary>
        /// 修改写卡密码标识
        /// </summary>
        /// <returns>是否成功</returns>
        public bool SetIcrwPass()
        {
            // Issues a card by decrypting the stored reader password from Init and using it as the
            // card's current code. It verifies that code, writes the fixed code and writes the
            // marker at offset 128, returning false only when the user declines a low-attempt
            // prompt.
            string password = System.Text.Encoding.Default.GetString(this._DevRwPass ?? new byte[0]);
            if (this._PortNum < 0)
            {
                throw (new ApplicationException("读写器参数不正确,请先设置读卡器的接口数据!"));
            }

            Int32 icdev = -1;
            // The device is opened before the try, so the catch and finally blocks below see the
            // handle even when it is negative.
            icdev = auto_init(this._PortNum, _BaudRate);
            try
            {
                if (icdev < 0)
                {
                    throw (new ApplicationException("初始化读卡器接口失败!"));
                }
                password = password ?? "";
                // An empty or null stored password becomes "" before Decrypt.
                password = Gfunc.Decrypt(password);
                int count = 0;

                //check card read password
                StringBuilder r_data = new StringBuilder(256);
                // The first 7 bytes of the card-number area decide whether the card counts as
                // blank.
                if (srd_4442(icdev, 32, 7, r_data) != 0)
                {
                    throw (new ApplicationException("读卡数据失败!不能写卡!"));
                }
                string readData = r_data.ToString();
                if (readData.Length > 7)
                {
                    readData = readData.Substring(0, 7);
                }
                // This test lets two cases through. The first is an area containing six 0xFF bytes
                // together with a password of "" or "FFFFFF". The second is an area starting with
                // the marker together with a six-character password. Any other combination throws.
                if (readData.ToString().IndexOf(System.Text.Encoding.Default.GetString(_KeyPassNull)) < 0 ||
                    (password != "" && password != "FFFFFF"))
                {
                    if (!(readData == "ISSSOFT" && password.Length == 6))
                    {
                        // A marked card combined with no stored password gets a specific message
                        // asking for the identifier to be set first.
                        if (readData == "ISSSOFT" && password.Length == 0)
                        {
                            throw new ApplicationException("未在后台数据库中设置IC卡标识，请设置后再继续！");
                        }
                        throw new ApplicationException("已发卡或是不合法卡，请换卡！");
                    }
                }

                if (rsct_4442(icdev, out count) < 0)
                {
                    throw (new ApplicationException("读密码计数器失败!不能写卡!"));
                }
                // The low-attempt prompt works as in of_check_icrw_pass: answering No returns
                // false before any code is presented.
                if (count < 3 && mCurrentInfo != null && mCurrentInfo("你的IC卡操作密码尝试次数只有" + count.ToString() + "次,少于正常的3次。可能是在其它设备上被错误读写。多次尝试不正确的密码可能导致IC卡报废。是否继续？") == System.Windows.Forms.DialogResult.No)
                {
                    ic_exit(icdev);
                    return false;
                }
                // An empty password falls back to the default code "FFFFFF", the same value
                // of_convert_icrw_pass tries.
                if (password.Length == 0)
                {
                    password = "FFFFFF";
                }

                StringBuilder sb = new StringBuilder(256);
                sb.Append(password);
                StringBuilder sb2 = new StringBuilder(256);
                // asc_hex turns the six-character text into the 3 bytes passed to csc_4442.
                asc_hex(sb, sb2, 3);
                byte[] byte2 = System.Text.Encoding.Default.GetBytes(sb2.ToString());
                // A wrong stored password costs one attempt on the card, and the message points at
                // the stored identifier setting.
                if (csc_4442(icdev, 3, byte2) != 0)
                {
                    throw (new ApplicationException("密码校验失败! 请确认后台数据库中的IC卡标识设置正确"));
                }

                sb.Remove(0, sb.Length);
                // The same fixed code as of_check_icrw_pass, so cards issued here pass that check
                // afterwards.
                sb.Append("362438");
                sb2.Remove(0, sb2.Length);
                asc_hex(sb, sb2, 3);
                byte2 = System.Text.Encoding.Default.GetBytes(sb2.ToString());
                if (wsc_4442(icdev, 3, byte2) != 0)
                {
                    throw (new ApplicationException("改密码失败!"));
                }

                //创建文件头标识
                r_data.Remove(0, r_data.Length);
                r_data.Append("ISSSOFT");
                byte2 = System.Text.Encoding.Default.GetBytes(r_data.ToString());
                // Writing the marker last keeps a card whose code change failed looking unmarked.
                if (swr_4442(icdev, 128, 7, byte2) != 0)
                {
                    throw (new ApplicationException("写卡失败!"));
                }
                return true;
            }
            catch (Exception es)
            {
                // Any failure beeps and closes the device before rethrowing; the finally block
                // then calls ic_exit as well.
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw es;
            }
            finally
            {
                ic_exit(icdev);
            }
        }

        /// <summary>
        /// Writes cardNum to offset 135 after unlocking the card and matching its number with
        /// cardId. Every failure, including a number mismatch or a device error, is reported as
        /// false rather than thrown.
        /// </summary>
        public bool SetCardNumber(string cardId, int cardNum)
        {
            string _Cardid = cardId;
            string _CardNum = cardNum.ToString();

            if (this._PortNum < 0)
            {
                throw (new ApplicationException("读写器参数不正确,请先设置读卡器的接口数据!"));
            }

            StringBuilder r_data = new StringBuilder(256);
            Int32 icdev = -1;
            // The device is opened before the try, so the finally block always beeps and closes
            // it, even when auto_init failed.
            icdev = auto_init(this._PortNum, _BaudRate);//9600
            try
            {
                if (icdev < 0)
                {
                    throw (new ApplicationException("初始化读卡器接口失败!"));
                }
                // A user who declines a prompt gets false here, just as when an exception occurs.
                if (!of_check_icrw_pass(icdev))
                {
                    ic_exit(icdev);
                    return false;
                }
                //检查能否读取
                if (srd_4442(icdev, 32, 32, r_data) != 0)
                {
                    throw (new ApplicationException("读卡号失败!不能写卡!"));
                }

                string readFromCard = r_data.ToString();
                int idx = readFromCard.IndexOf('\0');
                if (idx > 0)
                {
                    readFromCard = readFromCard.Substring(0, idx);
                }
                readFromCard = readFromCard.TrimEnd(new char[] { '\0' });
                if (readFromCard.Length > 32)
                    readFromCard = readFromCard.Substring(0, 32);
                readFromCard = Gfunc.Decrypt(readFromCard).Trim();
                if (readFromCard.Length > 0)
                    readFromCard = readFromCard.Remove(readFromCard.Length - 1).Trim();
                // The exception thrown on a mismatch is swallowed by the catch below and becomes a
                // false return.
                if (readFromCard != _Cardid)
                {
                    dv_beep(icdev, 20);
                    ic_exit(icdev);
                    throw (new ApplicationException("读出的卡号和当前充值的卡号不一致,不能写卡!|" + readFromCard));
                }

                string text = _CardNum.PadRight(31) + "/";
                text = Gfunc.Encrypt(text);
                byte[] write_data = Encoding.Default.GetBytes(text);
                // Offset 135 starts right after the 7-byte marker at 128. The 32-byte field uses
                // the same padding, terminator and encryption as the other fields.
                int result = swr_4442(icdev, 135, 32, write_data);
                if (result != 0)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                // Exceptions are swallowed here, so callers cannot tell a mismatch apart from a
                // device or verification failure.
                return false;
            }
            finally
            {
                // The beep runs on success too, so every call ends with a sound from the reader.
                dv_beep(icdev, 20);
                ic_exit(icdev);
            }
        }
        /// <summary>
        /// Not supported for this reader; any call throws NotImplementedException.
        /// </summary>
        public void BlankOut(string cardId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A fixed display name for the reader type, independent of the port settings.
        /// </summary>
        public override string ToString()
        {
            return "SLE4442";
        }

        /// <summary>
        /// Does nothing, since every operation opens and closes its own device handle.
        /// </summary>
        public void Close()
        {
        }
    }
}
