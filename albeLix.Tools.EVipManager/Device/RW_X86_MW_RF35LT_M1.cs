/*
 * Drives a contactless card reader through native functions to keep an account number, a password
 * and an encrypted balance in blocks 8, 10 and 9 of sector 2 on an M1 card. Init must run first,
 * because it parses the port and the six-byte key into fields that every other method reads. Each
 * card operation opens its own reader session and calls PrepareRwCard to load the sector key, poll
 * for a card and authenticate. It then reads or writes its blocks and beeps, and its finally block
 * resets and exits the reader and clears the shared handle. Writes are checked again against the
 * card serial, and methods that change an existing card first compare block 8 with the given
 * account.
 */
using System;
using System.Data;
using System.Text;
using System.Runtime.InteropServices;
using albeLix.Tools.Infrastructure;

namespace albeLix.Tools.EVipManager.Device
{
    /// <summary>
    /// 功能识别：MakCard-进入制卡，可写密码；GetCrdId-读卡号，GetCardPass-读卡密码；
    /// SetCrdId-写卡号，SetCardPass-地卡密码；GetCardAmt-读卡余额；SetCardAmt-写卡余额；
    /// BlankOut-卡格盘。BlankOutM1-格盘M1加密卡的卡片数据
    /// 固定密码：LoadMode-0；SecNr-2；PCD写KeyPass-6个FF
    /// </summary>
    /// <remarks>Dll的操作控制照具体设备对应修改</remarks>
    public class RW_X86_MW_RF35LT_M1:IReadWriter
    {//此读卡器的设备函数符号
        /// <summary>
        /// Opens the reader on a zero-based port index at the given baud rate. A negative result
        /// means failure; otherwise it is the device handle that every other native call takes.
        /// </summary>
        [DllImport("mwrf32.dll", CharSet = CharSet.Ansi, EntryPoint = "rf_init")]
        private static extern Int16 rf_init(Int16 port, Int32 baud);
        [DllImport("mwrf32.dll", EntryPoint = "rf_exit")]
        private static extern Int16 rf_exit(Int16 icdev);
        //(SecNr=2较验控制位；KeyPass=new byte[]{FF,FF,FF,FF,FF,FF})
        [DllImport("mwrf32.dll", EntryPoint = "rf_load_key")]
        private static extern Int16 rf_load_key(Int16 icdev, byte mode, byte sec, byte[] nKey);
        /// <summary>
        /// Polls for a card in the field and fills Snr with its serial number. PrepareRwCard
        /// returns that serial so the write checks can use it.
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_card")]
        private static extern Int16 rf_card(Int16 icdev, byte mode, ref UInt32 Snr);
        //(SecNr=2记数器控制位)
        [DllImport("mwrf32.dll", EntryPoint = "rf_authentication")]
        private static extern Int16 rf_authentication(Int16 icdev, byte mode, byte sec);
        //(Adr=8卡号)
        [DllImport("mwrf32.dll", EntryPoint = "rf_read")]
        private static extern Int16 rf_read(Int16 icdev, byte adr, 
            [MarshalAs(UnmanagedType.LPArray,SizeConst=16),Out]byte[] data);
        //(Adr=8卡号)
        [DllImport("mwrf32.dll", EntryPoint = "rf_write")]
        private static extern Int16 rf_write(Int16 icdev, byte adr, byte[] data);
        /// <summary>
        /// Re-reads a block from the card with the given serial and compares it with the data just
        /// written. A nonzero result is turned into a failure, so a write only counts once it reads
        /// back the same.
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_check_write")]
        private static extern Int16 rf_check_write(Int16 icdev, UInt32 Snr, byte mode, byte adr,
            byte[] data);
        //(set=2控制码；KeyA=new byte[]{FF,FF,FF,FF,FF,FF}；KeyB=new byte[]{FF,FF,FF,FF,FF,FF})
        [DllImport("mwrf32.dll", EntryPoint = "rf_changeb3")]
        private static extern Int16 rf_changeb3(Int16 icdev, byte set,
            byte[] keyA, byte b0, byte b1, byte b2, byte b3, byte bk, byte[] keyB);
        /// <summary>
        /// Declared here, but none of the methods below call it.
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_halt")]
        private static extern Int16 rf_halt(Int16 icdev);
        /// <summary>
        /// Methods call this with 10 after a success and with 50 from their catch blocks, so the
        /// beep length tells the operator how the operation ended.
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_beep")]
        private static extern Int16 rf_beep(Int16 icdev, UInt16 p_time);
        /// <summary>
        /// Runs with rf_exit and a 100 ms sleep at the end of every session.
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_reset")]
        private static extern Int16 rf_reset(Int16 icdev, UInt16 p_time);

        /// <summary>
        /// Never assigned here, so it stays at its default 0. That value is the mode passed to
        /// every key load, authentication and write check.
        /// </summary>
        private readonly byte _LoadMode;
        //默认写M1密码
        //M1(密码A，高密码)FF FF FF FF FF FF/-------------读写密码
        //M1(密码B，低密码)FF FF FF FF FF FF /---------透支密码
        private byte[] _DevRwPass;  //新密码
        /// <summary>
        /// All FF after Init. PrepareRwCard falls back to this key when the card will not
        /// authenticate with _DevRwPass.
        /// </summary>
        private byte[] _OldDevRwPass; //旧密码
        /// <summary>
        /// MakCard sets this and CheckNewM1Pass updates it: true means the card does not yet accept
        /// _DevRwPass.
        /// </summary>
        private bool _bWritePass;
        /// <summary>
        /// Handle of the session that is open now, or -1. Catch, finally and Close all test it
        /// before they touch the reader.
        /// </summary>
        private short _hDev = -1;
        /// <summary>
        /// Zero-based port index, or -1 when Init rejected the port. PrepareRwCard and
        /// CheckNewM1Pass refuse to run while it is -1.
        /// </summary>
        private short _PortNum = -1;
        private int _BaudRate = 9600;
        /// <summary>
        /// Six FF bytes, used as the blank key for cards that have not yet been made.
        /// </summary>
        private readonly byte[] _KeyPassNull = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };

        public RW_X86_MW_RF35LT_M1() { }

        /// <summary>
        /// 初始设备
        /// </summary>
        /// <param name="port">端口标识</param>
        /// <param name="baudrate">端口率</param>
        /// <param name="devRwPass">设备的读写密码</param>
        public void Init(string port, int baudrate, string devRwPass)
        {
            try
            {
                // An empty port or "NONE" leaves the reader unconfigured, with no exception.
                if (string.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    _PortNum = -1;
                    return;
                }
                // Skips a three-character prefix. "COM" alone gives an empty string, so TryParse
                // fails, and a string shorter than three characters makes Substring throw, which
                // the catch below reports.
                if (!Int16.TryParse(port.Substring(3), out _PortNum))
                {
                    _PortNum = -1;
                    return;
                }
                // Only ports 1 to 4 are accepted.
                if (_PortNum < 1 || _PortNum > 4)
                {
                    _PortNum = -1;
                    return;
                }
                // Turns the one-based number into the index rf_init expects, so "COM3" gives 2.
                _PortNum--;
                _BaudRate = baudrate;
                // Both keys are reset to all FF on every Init, so a key from an earlier Init does
                // not carry over.
                _DevRwPass = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                _OldDevRwPass = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                if (!string.IsNullOrEmpty(devRwPass))
                {
                    char[] chs = devRwPass.ToCharArray();
                    // Takes at most six characters and keeps the low byte of each; the rest of the
                    // key stays FF. For example "abc" gives 61 62 63 FF FF FF.
                    for (int i = 0; i < chs.Length && i < 6; i++) _DevRwPass[i] = (byte) chs[i];
                }
            }
            catch (Exception ex)
            {
                // Marks the reader as unconfigured before it reports the failure, so later
                // operations fail early.
                _PortNum = -1;
                throw new ApplicationException("读卡器参数初始失败!\r\n\r\n" + ex.Message);
            }
        }

        //准备读写卡，或卡初始化。载入块2的密码，寻卡并验证
        //成功，返回卡的系列号；失败则抛出异常
        private uint PrepareRwCard() { return PrepareRwCard(null); }
        /// <summary>
        /// Leaves _hDev open on success. The caller must close it in its own finally block, and
        /// every caller does.
        /// </summary>
        private uint PrepareRwCard(byte[] keyPass)
        {
            Int16 st = -1; UInt32 Snr = 0;
            // Init must have accepted a port first.
            if (_PortNum < 0) throw new ApplicationException("读写器参数未初始!");

            _hDev = rf_init(_PortNum, _BaudRate);
            if (_hDev < 0) throw new ApplicationException("初始读写器失败");
            // The key is always loaded for sector 2, the sector that holds blocks 8 to 11, where
            // this class keeps all its data.
            if (keyPass != null) st = rf_load_key(_hDev, _LoadMode, 2, keyPass);
            else st = rf_load_key(_hDev, _LoadMode, 2, _DevRwPass);
            if (st != 0) throw new ApplicationException("载入密码失败!");
            bool bRs = false;
            // Polls up to 500 times. If no card appears, the error message carries the last status
            // code.
            for (int i = 0; i < 500; i++)
            {
                st = rf_card(_hDev, 0, ref Snr);
                if (st == 0) { bRs = true; break; }
            }
            if (!bRs) throw new ApplicationException(string.Format("寻卡失败，请将卡放置到刷卡区域{0}", st));

            // Authenticates sector 2 with the key loaded above.
            st = rf_authentication(_hDev, _LoadMode, 2);
            if (st != 0)
            {  //发生异常时，原密码不是一致的，重复使用另一个密码验证。
                // Retries with the old key, and polls for the card again before the second
                // authentication. If this also fails, the card carries neither key.
                st = rf_load_key(_hDev, _LoadMode, 2, _OldDevRwPass);
                if (st != 0) throw new ApplicationException("验证卡密码失败!");
                bRs = false;
                for (int i = 0; i < 500; i++)
                {
                    st = rf_card(_hDev, 0, ref Snr);
                    if (st == 0) { bRs = true; break; }
                }
                if (!bRs) throw new ApplicationException(string.Format("寻卡失败，请将卡放置到刷卡区域{0}", st));
                st = rf_authentication(_hDev, _LoadMode, 2);
                if (st != 0) throw new ApplicationException("验证卡密码失败!");
            }
            // The serial of the card that authenticated; the Set methods pass it to
            // rf_check_write.
            return Snr;
        }

      

        /// <summary>
        /// M1卡制成密码卡(块FRP块3，变密钥存储区)
        /// </summary>
        /// <remarks>如果卡的高密码是_DevRwPass时,不作任何修改</remarks>
        /// <param name="cardId">电卡帐号</param>
        /// <exception cref="System.ApplicationException">执行制卡失败</exception>
        public void MakCard(string cardId)
        {
            try
            {
                // CheckNewM1Pass opens and closes its own session. If the card already accepts
                // _DevRwPass, it clears the flag and the card is left as it is.
                _bWritePass = true;
                CheckNewM1Pass();
                if (!_bWritePass) return;

                // A card about to be made is expected to still use the blank FF key.
                PrepareRwCard(_KeyPassNull);
                // Writes the sector 2 trailer: key A becomes _DevRwPass, key B stays FF, and the
                // control values are 0,0,0,1,0. BlankOut and BlankOutM1 pass the same control
                // values.
                if (rf_changeb3(_hDev, 2, _DevRwPass, 0, 0, 0, 1, 0, _KeyPassNull) != 0)
                    throw new ApplicationException("制卡更改读写密码失败!");
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                // The long beep marks failure; the exception is then passed on to the caller.
                if (_hDev >= 0) rf_beep(_hDev, 50);
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    // The finally block runs after both success and failure. Resetting the handle
                    // to -1 lets the next operation, and Close, see that no session is open.
                    rf_reset(_hDev, 10); rf_exit(_hDev); System.Threading.Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// Works out whether the card still needs the new key. It opens its own session with
        /// _DevRwPass, and unlike PrepareRwCard it does not retry with the old key.
        /// </summary>
        public void CheckNewM1Pass()
        {
            if (Equals(_OldDevRwPass, _DevRwPass)) _bWritePass = false ;
            
            UInt32 Snr = 0;
            if (_PortNum < 0) throw new ApplicationException("读写器参数未初始!");

            try
            {
                _hDev = rf_init(_PortNum, _BaudRate);
                if (_hDev < 0) throw new ApplicationException("初始读写器失败!");

                // Loads the new key so the authentication below tests whether the card already has
                // it.
                if (rf_load_key(_hDev, _LoadMode, 2, _DevRwPass) != 0)
                    throw new ApplicationException("载入密码失败!");
                bool bRs = false;
                for (int i = 0; i < 500; i++)
                {
                    if(rf_card(_hDev, 0,ref Snr) == 0) {bRs = true;   break; }
                }
                if (!bRs ) throw new ApplicationException("寻卡失败，请将卡放置到刷卡区域");

                // A failed authentication sets the flag, so MakCard goes on to write the key. A
                // success clears it.
                if (rf_authentication(_hDev, _LoadMode, 2) != 0) _bWritePass = true;
                else _bWritePass = false;
                
            }
            catch (Exception ex)
            {
                if (_hDev >= 0) rf_beep(_hDev, 50);
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10); rf_exit(_hDev); System.Threading.Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 读期望的卡号(块8)
        /// </summary>
        /// <returns>卡号</returns>
        /// <exception cref="System.ApplicationException">读卡号失败</exception>
        public string GetCardId()
        {
            try
            {
                PrepareRwCard();
                byte[] buffer = new byte[16];
                // Block 8 holds the account number and is read as 16 bytes.
                if (rf_read(_hDev, 8, buffer) != 0)
                    throw new ApplicationException("读卡号失败!");
                rf_beep(_hDev, 10);

                // Decodes with the system default code page, the same one SetCardId uses to write.
                string s = Encoding.Default.GetString(buffer);
                int n = s.IndexOf('\0');
                // Cuts the text at the first NUL, so any bytes after it are ignored. When the
                // block starts with NUL, only trailing NULs are trimmed, so an all-zero block
                // gives an empty string.
                if (n > 0) s = s.Substring(0, n);
                s = s.TrimEnd('\0');
                return s;
            }
            catch (Exception ex)
            {
                if (_hDev >= 0) rf_beep(_hDev, 50);
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10); rf_exit(_hDev); System.Threading.Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 写期望卡号(FRP块8)
        /// </summary>
        /// <param name="cardId">卡号</param>
        /// <exception cref="System.ApplicationException">写卡号失败</exception>
        public void SetCardId(string cardId)
        {
            try
            {
                // Keeps the serial for the write check.
                uint snr = PrepareRwCard();
                byte[] buffer = new byte[16];
                // A null cardId throws here and is passed on through the catch.
                byte[] b = System.Text.Encoding.Default.GetBytes(cardId.Trim());
                // Truncates to 16 bytes or pads with zeros, because a block write always takes 16
                // bytes.
                if (b.Length > 16) Array.Copy(b, buffer, 16);
                else Array.Copy(b, buffer, b.Length);

                if (rf_write(_hDev, 8, buffer) != 0) throw new ApplicationException("写卡号失败!");
                if (rf_check_write(_hDev, snr, _LoadMode, 8, buffer) != 0)
                    throw new ApplicationException("验证写卡数据失败!");
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                if (_hDev >= 0) rf_beep(_hDev, 50);
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10); rf_exit(_hDev); System.Threading.Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 读卡上的密码(块10)
        /// </summary>
        /// <returns>密码</returns>
        public string GetCardPass()
        {
            try
            {
                PrepareRwCard();
                byte[] buffer = new byte[16];
                if (rf_read(_hDev, 10, buffer) != 0) throw new ApplicationException("读卡密码失败!");
                rf_beep(_hDev, 10);

                // Unlike GetCardId, this only trims trailing NULs, so a NUL inside the text stays
                // in the result.
                return Encoding.Default.GetString(buffer).TrimEnd('\0');
            }
            catch (Exception ex)
            {
                if (_hDev >= 0) rf_beep(_hDev, 50);
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10); rf_exit(_hDev); System.Threading.Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 写期望卡密码(FRP块10)
        /// </summary>
        /// <param name="cardId">卡号</param>
        /// <param name="password">密码</param>
        /// <exception cref="System.ApplicationException">写卡密码失败</exception>
        public void SetCardPass(string cardId, string password)
        {
            try
            {
                byte[] buffer = new byte[16];
                uint snr = PrepareRwCard();
                if (rf_read(_hDev, 8, buffer) != 0)
                    throw new ApplicationException("读卡号失败!");
                string s = Encoding.Default.GetString(buffer).TrimEnd('\0');
                // Compares block 8 with the expected account, ignoring case and surrounding
                // spaces, before anything is written.
                if (!s.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                    throw new ApplicationException("要写的卡号与卡的卡号不一致，不能修改余额!");
                buffer = new byte[16];

                // Encoded, truncated and padded the same way as the account number in SetCardId.
                byte[] b = System.Text.Encoding.Default.GetBytes(password.Trim());
                if (b.Length > 16) Array.Copy(b, buffer, 16);
                else Array.Copy(b, buffer, b.Length);

                // Block 10 is written and then checked against the card serial.
                if (rf_write(_hDev, 10, buffer) != 0) throw new ApplicationException("写卡密码失败!");
                if (rf_check_write(_hDev, snr, _LoadMode, 10, buffer) != 0)
                    throw new ApplicationException("验证写卡数据失败!");
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                if (_hDev >= 0) rf_beep(_hDev, 50);
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10); rf_exit(_hDev); System.Threading.Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 读卡余额(块9)
        /// </summary>
        /// <returns>余额</returns>
        public decimal GetCardAmt()
        {
            try
            {
                PrepareRwCard();
                byte[] buffer = new byte[16];
                if (rf_read(_hDev, 9, buffer) != 0) throw new ApplicationException("读卡金额失败!");
                rf_beep(_hDev, 10);

                // Cuts at the first NUL, as GetCardId does, before the text is decrypted.
                string s = Encoding.Default.GetString(buffer);
                int n = s.IndexOf('\0');
                if (n > 0) s = s.Substring(0, n);
                s = s.TrimEnd('\0');
                // Block 9 holds the balance in the form SetCardAmt produces from Gfunc.Encrypt.
                s = Gfunc.Decrypt(s);
                int amt;
                // If the decrypted text contains an F, the F characters are removed and the rest
                // is parsed as a plain decimal, with no scaling.
                if (s.IndexOf("F") != -1)//表明格式不一致，出现异常
                {
                    decimal result = 0; s = s.Replace("F", "");
                    decimal.TryParse(s, out result);
                    return result;
                }
                amt = 0;
                // Normally the text is the balance times 10000, so "123400" gives 12.34. If
                // parsing fails, amt is 0 and the balance reads as 0.
                Int32.TryParse(s, out amt);//特殊处理放大一万倍
                return (decimal)amt / 10000;
            }
            catch (Exception ex)
            {
                if (_hDev >= 0) rf_beep(_hDev, 50);
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10); rf_exit(_hDev); System.Threading.Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 写卡余额(块9)
        /// </summary>
        /// <remarks>余额对参数进行加密处理</remarks>
        /// <param name="cardId">卡号</param>
        /// <param name="amount">余额</param>
        /// <exception cref="System.ApplicationException">执行失败</exception>
        public void SetCardAmt(string cardId, decimal amount)
        {
            try
            {
                string s = null;
                byte[] buffer = new byte[16];
                uint snr = PrepareRwCard();
                // Checks that the card holds the expected account before the balance is changed.
                if (rf_read(_hDev, 8, buffer) != 0) throw new ApplicationException("读卡号失败!");
                s = Encoding.Default.GetString(buffer);
                int n = s.IndexOf('\0');
                if (n > 0) s = s.Substring(0, n);
                s = s.TrimEnd('\0');
                if (!s.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                    throw new ApplicationException("要写的卡号与卡的卡号不一致，不能修改余额!");
                
                // Scales by 10000 and casts to int, which drops any digits beyond four decimal
                // places. For example 12.34 becomes 123400.
                int amt = (int)(amount * 10000);
                s = Gfunc.Encrypt(amt.ToString());
                buffer = new byte[16];
                // Anything the encryption returns beyond 16 bytes is cut off.
                byte[] b = System.Text.Encoding.Default.GetBytes(s);
                if (b.Length > 16) Array.Copy(b, buffer, 16);
                else Array.Copy(b, buffer, b.Length);

                if (rf_write(_hDev, 9, buffer) != 0) throw new ApplicationException("写卡金额失败!");
                // The write counts as done only after the balance block reads back the same.
                if (rf_check_write(_hDev, snr, _LoadMode, 9, buffer) != 0)
                    throw new ApplicationException("验证写卡数据失败!");
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                if (_hDev >= 0) rf_beep(_hDev, 50);
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10); rf_exit(_hDev); System.Threading.Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 卡格盘的整理：清除卡密码，格盘
        /// </summary>
        /// <remarks>当作废M1非加密卡也调用此方法操作实现</remarks>
        /// <param name="cardId">卡号</param>
        public void BlankOut(string cardId)
        {
            try
            {
                byte[] buffer = new byte[16];
                // Opens the session with the current key, falling back to the old one, so a card
                // that has been made can still be reached.
                PrepareRwCard();
                if (rf_read(_hDev, 8, buffer) != 0)
                    throw new ApplicationException("读卡号失败!");
                string s = Encoding.Default.GetString(buffer).TrimEnd('\0');
                if (!s.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                    throw new ApplicationException("要写的卡号与卡的卡号不一致，不能修改!");

                // Sets key A back to all FF and key B to _DevRwPass, the reverse of the key pair
                // that MakCard writes.
                if (rf_changeb3(_hDev, 2, _KeyPassNull, 0, 0, 0, 1, 0, _DevRwPass) != 0)
                    throw new ApplicationException("还原出厂读写密码失败!");
                buffer = new byte[16];
                // Zeroes blocks 8, 9 and 10 in that order. The first failing write stops the rest,
                // so the blocks before it may already be cleared.
                if (rf_write(_hDev, 8, buffer) != 0 || rf_write(_hDev, 9, buffer) != 0 || rf_write(_hDev, 10, buffer) != 0)
                    throw new ApplicationException("清卡失败!");
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                if (_hDev >= 0) rf_beep(_hDev, 50);
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10); rf_exit(_hDev); System.Threading.Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// M1作废卡:默认读写密码模式
        /// </summary>
        /// <remarks>故意不验证卡号，M1卡可以是非加密卡，非加密卡不处理内部数据。</remarks>
        /// <param name="cardId">电卡帐号</param>
        public void BlankOutM1(string cardId)
        {
            try
            {
                // Account number and data blocks are not checked or cleared here; only the sector
                // keys are reset.
                PrepareRwCard();

                // Same key reset as BlankOut.
                if (rf_changeb3(_hDev, 2, _KeyPassNull, 0, 0, 0, 1, 0, _DevRwPass) != 0)
                    throw new ApplicationException("还原出厂读写密码失败!");
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                if (_hDev >= 0) rf_beep(_hDev, 50);
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10); rf_exit(_hDev); System.Threading.Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        #region IReadWriter 成员

        /// <summary>
        /// 设置IC卡用户卡区的证书、密钥
        /// </summary>
        /// <remarks>当前卡读写密钥已是FF FF FF FF FF FF，没有证书、密钥之分，无需设置</remarks>
        /// <returns>执行成功</returns>
        public bool SetIcrwPass()
        {
            // There is nothing to set for this reader, so this always reports success.
            return true;
        }

        /// <summary>
        /// 关闭操作读卡器端口
        /// <remarks>设备采用局部端口操作，无需关闭端口</remarks>
        /// </summary>
        public void Close()
        {
            // Only acts if a session is still open. The operations above already close theirs, so
            // normally this does nothing.
            if (_hDev >= 0)
            {
                try
                {
                    // Exceptions from the shutdown calls are swallowed, and the handle is cleared
                    // either way.
                    rf_reset(_hDev, 10); rf_exit(_hDev); System.Threading.Thread.Sleep(100);
                }
                catch (Exception) { }
                _hDev = -1;
            }
        }
        #endregion
    }
}
