/*
 * Drives a contactless card reader through P/Invoke calls into a native DLL. It issues cards,
 * reads and writes a card number, balance and password kept in blocks 8, 9 and 10, and wipes cards
 * back to factory keys. Init checks the port, opens and closes the reader once, and stores the
 * port index, baud rate and a six-byte key. It must succeed before any card operation, because
 * PrepareRwCard throws while _PortNum is negative. Each public card operation opens the reader
 * through PrepareRwCard, which finds a card and authenticates sector 2 with the factory key and
 * then, if needed, a second key; it then reads or writes, beeps, and closes the handle in finally.
 * The open handle lives in the shared field _hDev between these steps, so overlapping calls on one
 * instance would share a single handle.
 */
using System;
using System.IO.Ports;
using System.Threading;
using albeLix.Tools.Infrastructure;
using System.Runtime.InteropServices;

namespace albeLix.Tools.EVipManager.Device
{
    /// <summary>
    /// 龙飞黑盒RF-01读写器的读写程序
    /// </summary>
    public class RW_X86_LF_M1 : IReadWriter
    {
        /// <summary>
        /// Handle from lf_init for the operation in progress, with -1 meaning nothing is open.
        /// Every catch and finally block checks this before beeping or closing.
        /// </summary>
        private short _hDev = -1;
        /// <summary>
        /// Init first holds the parsed COM number here and then replaces it with the zero-based
        /// index, so "COM3" ends up as 2. Any negative value means the reader is not initialised.
        /// </summary>
        private short _PortNum = -1;
        /// <summary>
        /// Baud rate that PrepareRwCard uses to reopen the reader. Init overwrites it only after
        /// its own open at the caller's rate succeeds.
        /// </summary>
        private int _BaudRate = 115200;
        private readonly byte[] _KeyPassNull = new byte[] {0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF}; //出厂的密码
        /// <summary>
        /// Six-byte key that Init builds from the configured password. MakCard writes it into the
        /// card, and PrepareRwCard falls back to it when the factory key is refused.
        /// </summary>
        private byte[] _DevRwPass; //设置的密码
        /// <summary>
        /// Readonly, with no initializer and no constructor in this class, so it stays 0. That
        /// value is the key mode passed to every load and authentication call.
        /// </summary>
        private readonly byte _LoadMode;

        #region DLL

        /// <summary>
        /// Opens the reader on a zero-based port at the given baud rate. A negative return means
        /// failure; any other value is the handle the other calls take.
        /// </summary>
        [DllImport("lf_pos_dll.dll", EntryPoint = "lf_init")]
        private static extern Int16 lf_init(Int16 port, int baud);

        [DllImport("lf_pos_dll.dll", EntryPoint = "lf_exit")]
        private static extern Int16 lf_exit(Int16 icdev);

        [DllImport("lf_pos_dll.dll", EntryPoint = "rf_load_key_hex")]
        private static extern Int16 lf_load_key_hex(Int16 icdev, byte mode, byte sec, byte[] nKey);

        /// <summary>
        /// Loads a six-byte key for a sector under the given key mode. Every caller treats 0 as
        /// success.
        /// </summary>
        [DllImport("lf_pos_dll.dll", EntryPoint = "rf_load_key")]
        private static extern Int16 lf_load_key(Int16 icdev, byte mode, byte sec, byte[] nKey);

        /// <summary>
        /// Looks for a card in the field. A return of 0 means one was found, and Snr then holds its
        /// serial.
        /// </summary>
        [DllImport("lf_pos_dll.dll", EntryPoint = "lf_card")]
        private static extern Int16 lf_card(Int16 icdev, byte mode, ref UInt32 Snr);

        /// <summary>
        /// Authenticates a sector with the key loaded for it. A nonzero return means the key did
        /// not match or the card was lost.
        /// </summary>
        [DllImport("lf_pos_dll.dll", EntryPoint = "rf_authentication")]
        private static extern Int16 lf_authentication(Int16 icdev, byte mode, byte sec);

        /// <summary>
        /// Reads one block; SizeConst marshals 16 bytes back into data, so callers pass 16-byte
        /// buffers.
        /// </summary>
        [DllImport("lf_pos_dll.dll", EntryPoint = "lf_read")]
        private static extern Int16 lf_read(Int16 icdev, byte adr,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 16), Out] byte[] data);

        /// <summary>
        /// Writes one block from a 16-byte buffer. Every caller checks for a 0 return.
        /// </summary>
        [DllImport("lf_pos_dll.dll", EntryPoint = "lf_write")]
        private static extern Int16 lf_write(Int16 icdev, byte adr, byte[] data);

        [DllImport("lf_pos_dll.dll", EntryPoint = "rf_changeb3")]
        private static extern Int16 lf_changeb3(Int16 icdev, byte set, byte[] keyA, byte b0, byte b1, byte b2, byte b3,
                                                byte bk, byte[] keyB);

        /// <summary>
        /// Rewrites a sector's keys and access bytes. MakCard and BlankOut both pass set 2, access
        /// bytes 0, 0, 0, 1 and bk 0, and differ only in which keys they swap.
        /// </summary>
        [DllImport("lf_pos_dll.dll", EntryPoint = "lf_changeb3Ex")]
        private static extern Int16 lf_changeb3Ex(Int16 icdev, byte set, byte[] keyA, byte b0, byte b1, byte b2, byte b3,
                                                  byte bk, byte[] keyB);

        /// <summary>
        /// Callers use 10 to signal success and 50 to signal failure.
        /// </summary>
        [DllImport("lf_pos_dll.dll", EntryPoint = "lf_beep")]
        private static extern Int16 lf_beep(Int16 icdev, UInt16 p_time);

        #endregion

        #region Init

        /// <summary>
        /// 初始化读写程序
        /// </summary>
        /// <param name="port"></param>
        /// <param name="baudrate"></param>
        /// <param name="devRwPass"></param>
        public void Init(string port, int baudrate, string devRwPass)
        {
            Int16 ret = -1;
            try
            {
                // An empty port or "NONE" fails at once, and the catch below wraps the message.
                if (string.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    _PortNum = -1;
                    throw new ApplicationException("请先设置读卡器的接口数据!");
                }
                // The port is expected as a three-character prefix plus a number, so "COM2" parses
                // to 2. A string shorter than three characters makes Substring throw, which also
                // ends in the catch.
                if (!Int16.TryParse(port.Substring(3), out _PortNum))
                {
                    _PortNum = -1;
                }
                // Only numbers 1 to 4 are kept. Anything else becomes -1 and is clamped to index 0
                // two lines below.
                if (_PortNum < 1 || _PortNum > 4)
                {
                    _PortNum = -1;
                }
                // Converts to zero-based, so COM3 gives 2, while -1 gives -2 and is clamped to 0.
                Int16 iPort = Convert.ToInt16(_PortNum - 1);
                if (iPort < 0) iPort = 0;
                // This open only checks that the reader answers at this rate. The finally block
                // closes it, and each card operation reopens the reader itself.
                ret = lf_init(iPort, baudrate);
                if (ret < 0)
                {
                    lf_exit(ret);
                    Thread.Sleep(100);
                    throw new ApplicationException("初始化读卡器接口失败!");
                }
                // From here on, _PortNum holds the zero-based index rather than the COM number,
                // and PrepareRwCard opens that index.
                _PortNum = iPort;
                // The caller's baud rate is stored only after the handshake at that rate succeeds.
                _BaudRate = baudrate;
                // The key starts as the factory key, so an empty password leaves the configured
                // key identical to it.
                _DevRwPass = new byte[6] {0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};
                if (!string.IsNullOrEmpty(devRwPass))
                {
                    char[] arrChar = devRwPass.ToCharArray();
                    // Each character is cast to a byte, keeping its low eight bits, and characters
                    // past the sixth are ignored. For example, "abc" gives 0x61 0x62 0x63 0xFF
                    // 0xFF 0xFF.
                    for (int i = 0; i < arrChar.Length && i < 6; i++)
                    {
                        _DevRwPass[i] = (byte) arrChar[i];
                    }
                }
            }
            catch (Exception vError)
            {
                // Any failure, including the port checks above, marks the reader as uninitialised
                // so later card operations refuse to run.
                _PortNum = -1;
                throw new ApplicationException("读卡器参数初始失败\r\n\r\n" + vError.Message);
            }
            finally
            {
                // A non-negative ret is the open handle from lf_init, and it is closed whether or
                // not the steps after the open threw.
                if (ret >= 0)
                {
                    lf_exit(ret);
                    Thread.Sleep(100);
                }
            }
        }

        #endregion

        #region RwCard Func

        /// <summary>
        /// 准备读写卡
        /// </summary>
        /// <returns></returns>
        private UInt32 PrepareRwCard()
        {
            // Passing null makes the fallback authentication use the configured key _DevRwPass.
            return this.PrepareRwCard(null);
        }

        /// <summary>
        /// 准备读写卡
        /// </summary>
        /// <returns></returns>
        private UInt32 PrepareRwCard(byte[] keyPass)
        {
            // Leaves the reader open in _hDev for the caller, which must close it in its own
            // finally. Returns the serial that the last lf_card call reported.
            Int16 ret = -1;
            UInt32 cardSnr = 0;
            if (_PortNum < 0)
            {
                throw new ApplicationException("读写器参数未初始!");
            }
            // _PortNum is already zero-based here, because Init stored iPort in it.
            Int16 iPort = Convert.ToInt16(_PortNum);
            if (iPort < 0) iPort = 0;
            _hDev = lf_init(iPort, _BaudRate);
            // When the open fails, _hDev stays negative, so the caller's catch and finally skip
            // the beep and lf_exit.
            if (_hDev < 0)
            {
                throw new ApplicationException("初始读写器失败!");
            }

            //寻卡
            bool bFound = false;
            // Polls up to 100 times with no delay between tries. ret keeps the last failure code,
            // and the error message shows it.
            for (int iseek = 0; iseek < 100; iseek++)
            {
                ret = lf_card(_hDev, 0, ref cardSnr);
                if (ret == 0)
                {
                    bFound = true;
                    break;
                }
            }
            if (!bFound)
            {

                throw new ApplicationException(string.Format("寻卡失败，请将卡放置到刷卡区域{0}", ret));
            }

            //装入密码         
            ret = lf_load_key(_hDev, _LoadMode, 2, this._KeyPassNull);
            if (ret != 0)
            {
                throw new ApplicationException("载入密码失败!");
            }
            ret = lf_authentication(_hDev, _LoadMode, 2);
            // A refusal means sector 2 carries another key. The card is searched for again before
            // the second key is loaded and tried.
            if (ret != 0)
            {
                bFound = false;
                for (int iseek = 0; iseek < 100; iseek++)
                {
                    ret = lf_card(_hDev, 0, ref cardSnr);
                    if (ret == 0)
                    {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound)
                {
                    throw new ApplicationException(string.Format("寻卡失败，请将卡放置到刷卡区域{0}", ret));
                }
                // A key from the caller takes priority. MakCard passes the factory key, so for it
                // both attempts use the same key.
                if (keyPass != null)
                {
                    ret = lf_load_key(_hDev, _LoadMode, 2, keyPass); //装入设置的密码
                }
                else
                {
                    ret = lf_load_key(_hDev, _LoadMode, 2, this._DevRwPass); //装入设置的密码
                }
                if (ret != 0)
                {
                    throw new ApplicationException("载入密码失败!");
                }
                ret = lf_authentication(_hDev, _LoadMode, 2);
                if (ret != 0)
                {
                    throw new ApplicationException("验证卡密码失败!");
                }
            }

            return cardSnr;
        }

        #endregion

        #region ReadWriter IF

        /// <summary>
        /// 制卡
        /// </summary>
        /// <param name="cardId"></param>
        public void MakCard(string cardId)
        {
            try
            {
                // Authentication must succeed with the factory key, so a card already issued with
                // a different key fails here.
                this.PrepareRwCard(this._KeyPassNull);
                // Passes the configured key as keyA and the factory key as keyB for sector 2.
                // Later operations therefore authenticate through the fallback branch of
                // PrepareRwCard.
                Int16 ret = lf_changeb3Ex(_hDev, 2, this._DevRwPass, 0,
                                          0, 0, 1, 0, this._KeyPassNull);
                if (ret != 0)
                {
                    throw new ApplicationException("制卡更改读写密码失败!");
                }
                lf_beep(_hDev, 10);
            }
            catch (Exception vError)
            {
                // A long beep only when the reader was actually opened; an exception from
                // PrepareRwCard's open leaves _hDev at -1.
                if (_hDev >= 0)
                {
                    lf_beep(_hDev, 50);
                }
                throw vError;
            }
            finally
            {
                // Always closes the handle and resets _hDev to -1, so the next operation starts
                // with no open handle.
                if (_hDev >= 0)
                {
                    lf_exit(_hDev);
                    Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 读卡号
        /// </summary>
        /// <returns></returns>
        public string GetCardId()
        {
            try
            {
                this.PrepareRwCard();
                byte[] buffS = new byte[16];
                // SetCardId writes the card number to block 8, and this reads it back.
                Int16 ret = lf_read(_hDev, 8, buffS);
                if (ret != 0)
                {
                    throw new ApplicationException("读卡号失败!");
                }
                lf_beep(_hDev, 10);
                // Decoded with Encoding.Default, the same encoding SetCardId uses for writing.
                string theCardId = System.Text.Encoding.Default.GetString(buffS);
                // Cuts the text at the first NUL. If the first byte is NUL, iEnd is 0 and only
                // TrimEnd runs, so an all-zero block gives "".
                int iEnd = theCardId.IndexOf('\0');
                if (iEnd > 0)
                {
                    theCardId = theCardId.Substring(0, iEnd);
                }
                theCardId = theCardId.TrimEnd('\0');
                return theCardId;
            }
            catch (Exception vError)
            {
                if (_hDev >= 0)
                {
                    lf_beep(_hDev, 50);
                }
                throw vError;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    lf_exit(_hDev);
                    Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 写卡号
        /// </summary>
        /// <param name="cardId"></param>
        public void SetCardId(string cardId)
        {
            try
            {
                this.PrepareRwCard();
                byte[] buffCardId = new byte[16];
                // A null cardId throws here after the reader is already open, and the catch beeps
                // before rethrowing.
                byte[] buffS = System.Text.Encoding.Default.GetBytes(cardId.Trim());
                // Keeps at most 16 bytes. Shorter input is padded with zeros because the buffer
                // starts zeroed, so a 4-byte number is followed by twelve zero bytes.
                if (buffS.Length > 16)
                {
                    Array.Copy(buffS, buffCardId, 16);
                }
                else
                {
                    Array.Copy(buffS, buffCardId, buffS.Length);
                }
                Int16 ret = lf_write(_hDev, 8, buffCardId);
                if (ret != 0)
                {
                    throw new ApplicationException("写卡号失败!");
                }
                lf_beep(_hDev, 10);
            }
            catch (Exception vError)
            {
                if (_hDev >= 0)
                {
                    lf_beep(_hDev, 50);
                }
                throw vError;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    lf_exit(_hDev);
                    Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 读卡密码
        /// </summary>
        /// <returns></returns>
        public string GetCardPass()
        {
            try
            {
                this.PrepareRwCard();
                byte[] buffS = new byte[16];
                // SetCardPass writes the password to block 10. Unlike the card-number read, only
                // trailing NULs are removed here.
                Int16 ret = lf_read(_hDev, 10, buffS);
                if (ret != 0)
                {
                    throw new ApplicationException("读卡密码失败!");
                }
                lf_beep(_hDev, 10);
                return System.Text.Encoding.Default.GetString(buffS).TrimEnd('\0');
            }
            catch (Exception vError)
            {
                if (_hDev >= 0)
                {
                    lf_beep(_hDev, 50);
                }
                throw vError;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    lf_exit(_hDev);
                    Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 写卡密码
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="password"></param>
        public void SetCardPass(string cardId, string password)
        {
            try
            {
                byte[] buffCardId = new byte[16];
                // GetCardId opens, reads, beeps and closes the reader on its own, so the card is
                // found twice. If GetCardId throws, it has already beeped and closed, and _hDev is
                // -1 when this catch runs. The comparison ignores case.
                if (!this.GetCardId().Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException("要写的卡号与卡的卡号不一致，不能修改余额!");
                }
                this.PrepareRwCard();
                // Truncated or zero-padded to 16 bytes the same way as the card number, then
                // written to block 10.
                byte[] buffS = System.Text.Encoding.Default.GetBytes(password.Trim());
                if (buffS.Length > 16)
                {
                    Array.Copy(buffS, buffCardId, 16);
                }
                else
                {
                    Array.Copy(buffS, buffCardId, buffS.Length);
                }
                Int16 ret = lf_write(_hDev, 10, buffCardId);
                if (ret != 0)
                {
                    throw new ApplicationException("写卡余额失败!");
                }
                lf_beep(_hDev, 10);
            }
            catch (Exception vError)
            {
                if (_hDev >= 0)
                {
                    lf_beep(_hDev, 50);
                }
                throw vError;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    lf_exit(_hDev);
                    Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 读卡金额
        /// </summary>
        /// <returns></returns>
        public decimal GetCardAmt()
        {
            try
            {
                this.PrepareRwCard();
                byte[] buffS = new byte[16];
                // Block 9 holds the balance as the text that SetCardAmt produced with
                // Gfunc.Encrypt.
                Int16 ret = lf_read(_hDev, 9, buffS);
                if (ret != 0)
                {
                    throw new ApplicationException("读卡金额失败!");
                }
                lf_beep(_hDev, 10);
                string strData = System.Text.Encoding.Default.GetString(buffS);
                int iEnd = strData.IndexOf('\0');
                if (iEnd > 0)
                {
                    strData = strData.Substring(0, iEnd);
                }
                strData = strData.TrimEnd('\0');
                strData = Gfunc.Decrypt(strData).Trim();
                // Text containing "F" is parsed as a plain decimal after every F is removed, so
                // "12.5F" gives 12.5. Otherwise it is an integer count of ten-thousandths, so
                // "125000" gives 12.5. Failed parses return 0 rather than throwing.
                if (strData.IndexOf("F") != -1)
                {
                    strData = strData.Replace("F", "");
                    Decimal vAmnt;
                    Decimal.TryParse(strData, out vAmnt);
                    return vAmnt;
                }
                int i = 0;
                Int32.TryParse(strData, out i);
                return (Decimal) i/10000m;
            }
            catch (Exception vError)
            {
                if (_hDev >= 0)
                {
                    lf_beep(_hDev, 50);
                }
                throw vError;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    lf_exit(_hDev);
                    Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 写卡金额
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="amount"></param>
        public void SetCardAmt(string cardId, decimal amount)
        {
            try
            {
                string theCardId = null;
                byte[] buffS = new byte[16];
                // Unlike SetCardPass and BlankOut, this checks the card number on the same open
                // handle, so the card is found only once.
                this.PrepareRwCard();
                Int16 ret;
                ret = lf_read(_hDev, 8, buffS);
                if (ret != 0)
                {
                    throw new ApplicationException("读卡号失败!");
                }
                theCardId = System.Text.Encoding.Default.GetString(buffS);
                int iEnd = theCardId.IndexOf('\0');
                if (iEnd > 0)
                {
                    theCardId = theCardId.Substring(0, iEnd);
                }
                theCardId = theCardId.TrimEnd('\0');
                if (!theCardId.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException("要写的卡号与卡的卡号不一致，不能修改余额!");
                }
                // Stores the amount in ten-thousandths, so 12.3456 becomes 123456. The cast
                // truncates further digits toward zero, so 12.34567 also gives 123456. Amounts
                // beyond 214748.3647 in either sign throw OverflowException.
                Int32 iAmt = (Int32) (amount*10000);
                theCardId = Gfunc.Encrypt(iAmt.ToString());
                buffS = new byte[16];
                byte[] buffAmt = System.Text.Encoding.Default.GetBytes(theCardId);
                // Encrypted text longer than 16 bytes is cut to 16, and shorter text is padded
                // with zeros.
                if (buffAmt.Length > 16)
                {
                    Array.Copy(buffAmt, buffS, 16);
                }
                else
                {
                    Array.Copy(buffAmt, buffS, buffAmt.Length);
                }
                ret = lf_write(_hDev, 9, buffS);
                if (ret != 0)
                {
                    throw new ApplicationException("写卡金额失败!");
                }
                lf_beep(_hDev, 10);
            }
            catch (Exception vError)
            {
                if (_hDev >= 0)
                {
                    lf_beep(_hDev, 50);
                }
                throw vError;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    lf_exit(_hDev);
                    Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 卡复位
        /// </summary>
        /// <param name="cardId"></param>
        public void BlankOut(string cardId)
        {
            try
            {
                byte[] buffS = new byte[16];
                // The card is found twice here as well: once inside GetCardId and again in
                // PrepareRwCard. For an issued card, the second search authenticates through the
                // configured-key fallback.
                if (!this.GetCardId().Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException("要写的卡号与卡的卡号不一致，不能修改!");
                }
                // The key change below is MakCard's call with the two keys swapped. After it, the
                // factory key authenticates on the first attempt.
                this.PrepareRwCard();
                //还原出厂密码
                Int16 ret = lf_changeb3Ex(_hDev, 2, this._KeyPassNull, 0,
                                     0, 0, 1, 0, this._DevRwPass);
                if (ret != 0)
                {
                    throw new ApplicationException("还原出厂读写密码失败!");
                }
                // The keys are reset before the wipe. Because || short-circuits, a failed write
                // stops the remaining writes, leaving factory keys with only some blocks cleared.
                buffS = new byte[16];
                // The card-number, balance and password blocks are zeroed.
                if (lf_write(_hDev, 8, buffS) != 0 || lf_write(_hDev, 9, buffS) != 0 || lf_write(_hDev, 10, buffS) != 0)
                {
                    throw new ApplicationException("清卡失败!");
                }
                lf_beep(_hDev, 10);
            }
            catch (Exception vError)
            {
                if (_hDev >= 0)
                {
                    lf_beep(_hDev, 50);
                }
                throw vError;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    lf_exit(_hDev);
                    Thread.Sleep(100);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 更改卡号(必须重启创建新的工具)
        /// </summary>
        /// <returns></returns>
        public bool SetCardNumber(string cardId, int cardNum)
        {
            return true;
        }

        /// <summary>
        /// 设置管理密码(不能重复设置，和制卡设置一致)
        /// </summary>
        /// <returns></returns>
        public bool SetIcrwPass()
        {
            return true;
        }

        /// <summary>
        /// Returns a fixed display label for this reader type.
        /// </summary>
        public override string ToString()
        {
            return "龙飞RF-01";
        }

        /// <summary>
        /// 关闭接口
        /// </summary>
        public void Close()
        {
            // Closes a handle only if one is still open. Each card operation closes its own handle
            // in finally, so this normally finds -1. Exceptions from lf_exit are swallowed.
            if (_hDev >= 0)
            {
                try
                {
                    lf_exit(_hDev);
                    Thread.Sleep(100);
                }
                catch (Exception)
                {
                }
                _hDev = -1;
            }
        }

        #endregion



    }
}
