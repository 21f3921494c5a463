/*
 * Drives a card reader through native calls to issue, read, write and wipe member cards. Init
 * checks the port name and builds the six-byte reader key without touching the hardware. Each card
 * operation first calls PrepareRwCard, which opens the device, finds and selects a card, loads a
 * key and authenticates, and only then reads or writes a 16-byte block. Block 8 holds the card id,
 * block 9 the amount and block 10 the password. _hDev records whether the device is open. Every
 * operation's finally block closes the device and resets _hDev to -1, so each call opens its own
 * session.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using albeLix.Tools.Infrastructure;

namespace albeLix.Tools.EVipManager.Device
{
    public class RW_YLE_280 : IReadWriter
    {
        /// <summary>
        /// _hDev holds the last open result, where 0 means the device is open and -1 means no
        /// session. Beep and the close logic test this value.
        /// </summary>
        int _hDev = -1;
        /// <summary>
        /// _PortNum stays -1 until Init accepts a port, and PrepareRwCard refuses to run while it
        /// is negative.
        /// </summary>
        short _PortNum = -1;
        int _BaudRate = 9600;

        /// <summary>
        /// The value 0 is passed as the key mode to every authentication, key change, read and
        /// write. Per the declaration comment on YLE280_Authentication, 0 selects key A.
        /// </summary>
        private readonly byte _LoadMode = 0;
        /// <summary>
        /// This six-byte key is built by Init, installed on the card by MakCard, and loaded by
        /// PrepareRwCard whenever no other key is given.
        /// </summary>
        private byte[] _DevRwPass;
        private byte[] _KeyPassNull = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff }; //空卡密码
        /// <summary>
        /// Set by Init and passed unchanged to both key changes, in MakCard and in BlankOut.
        /// </summary>
        private byte[] _inCtrlWord;
        public int icdev;                       //结果
        public int ICstate;                     //结果值.11选卡，寻卡成功
        
        [DllImport("YLE280_API.dll")]
        static extern public int YLE280_Open(short port);

        [DllImport("YLE280_API.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern public int YLE280_Close();

        [DllImport("YLE280_API.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern public int YLE280_GetSerialNo(
         [Out, MarshalAs(UnmanagedType.LPArray)]byte[] SerialNo);

        [DllImport("YLE280_API.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern public int YLE280_SelectCard(
            [MarshalAs(UnmanagedType.LPArray)]byte[] SerialNo);

        [DllImport("YLE280_API.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern public int YLE280_Request(int InMode);      //1:标准寻卡(不寻睡眠卡), 0:全寻卡(寻睡眠卡)

        [DllImport("YLE280_API.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern public int YLE280_Authentication(int InSectorNo,
            int InBlockNo, int InMode); //0 : 认证 A 密钥  1 : 认证 B 密钥

        [DllImport("YLE280_API.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        static extern public int YLE280_TransKey(int InSectorNo,           //扇区密匙号) 
            [MarshalAs(UnmanagedType.LPArray)]byte[] InKey);

        [DllImport("YLE280_API.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        static extern public int YLE280_ModifyKey(int InBlockNo,
            [MarshalAs(UnmanagedType.LPArray)]byte[] InKeyA,//旧密码
            [MarshalAs(UnmanagedType.LPArray)]byte[] InKeyB,
            [MarshalAs(UnmanagedType.LPArray)]byte[] InCtrlWord,//密钥控制字
            int InMode);

        [DllImport("YLE280_API.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        static extern public int YLE280_ReadBlock(int InBlockNo,
         [Out, MarshalAs(UnmanagedType.LPArray)]byte[] ReadBuf, //需16个字节
            int InMode);

        [DllImport("YLE280_API.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern public int YLE280_WriteBlock(int InBlockNo, [MarshalAs(UnmanagedType.LPArray)]byte[] WriteBuf,
            int InMode);

        [DllImport("YLE280_API.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern public int YLE280_BuzzerOn();

        [DllImport("YLE280_API.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern public int YLE280_BuzzerOff();

        [DllImport("YLE280_API.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern public int YLE280_PlayBuzzer(int InTime);

        public void Init(string port, int baudrate, string devRwPass)
        {
            Init(port, baudrate, devRwPass, string.Empty);
        }

        /// <summary>
        /// Accepted port names are empty or "NONE", which disable the reader, "USB", which maps to
        /// 1, and "COM1" to "COM4". For example, "COM3" gives 3, while "COM5" and "COMX" leave the
        /// reader disabled without any error.
        /// </summary>
        public void Init(string port, int baudrate, string devRwPass, string keyPass)
        {
            try
            {
                LogHelper.Info(string.Format("YLE_280读卡器初始化：{0}  {1}", port, baudrate.ToString()));
                // Returns quietly with _PortNum at -1, so later card operations fail with the
                // not-initialised message instead of Init throwing.
                if (string.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))  //没有读写器
                {
                    _PortNum = -1;
                    return;
                }
                if (port != "USB")
                {
                    // For a name of exactly three characters such as "COM", Substring(3) is empty
                    // and TryParse fails. A name shorter than three characters makes Substring
                    // throw, which is reported by the catch below.
                    if (!short.TryParse(port.Substring(3), out _PortNum))  //COMx,port.Substring(3)即取端口数值
                    {
                        _PortNum = -1;
                        return;
                    }
                    if (_PortNum < 1 || _PortNum > 4)   //COM口范围
                    {
                        _PortNum = -1;
                        return;
                    }
                }
                else  //USB接口没有具体端口号
                {
                    _PortNum = 1;  //USB接口的端口号固定
                }


                Convert.ToInt16(_PortNum);
                _BaudRate = baudrate;

                // Starts from six 0xFF bytes, the same bytes as _KeyPassNull, so an empty
                // devRwPass yields a reader key equal to the blank-card key.
                _DevRwPass = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff }; //设备未指定密码

                if (!string.IsNullOrEmpty(devRwPass))   //指定设备密码
                {
                    char[] pwd = devRwPass.ToCharArray();
                    // Each of the first six characters becomes one byte from the low 8 bits of its
                    // char code. For example, "1234" gives 0x31 0x32 0x33 0x34 0xFF 0xFF, and
                    // characters past the sixth are ignored.
                    for (int i = 0; i < pwd.Length && i < 6; i++)
                    {
                        _DevRwPass[i] = (byte)pwd[i];
                    }
                }
                _inCtrlWord = new byte[] { 0xff, 0x07, 0x80, 0x69 };

                LogHelper.Info("密码加载");

            }
            catch (Exception ex)
            {
                LogHelper.Info(string.Format("读卡器参数初始失败：{0}", ex.ToString()));
                _PortNum = -1;
                // Any failure leaves the reader disabled and is rethrown as ApplicationException
                // carrying the original message.
                throw new ApplicationException("读卡器参数初始失败!\r\n\r\n" + ex.Message);
            }
        }

        private uint PrepareRwCard()
        {
            return PrepareRwCard(null);
        }

        /// <summary>
        /// Runs the session setup every card operation needs, in this order: open, request a card,
        /// read the serial number, select that card, load a key into slot 2, and authenticate
        /// sector 2, block 8. Each step throws ApplicationException on a non-zero return. Once the
        /// open has been attempted, _hDev is set, so the caller's catch and finally can close the
        /// device. A null keyPass falls back to _DevRwPass. The method returns 1 whenever it does
        /// not throw.
        /// </summary>
        private uint PrepareRwCard(byte[] keyPass)
        {
            int retValue = -1;

            // This ten-byte buffer receives the serial number and is passed straight back to
            // select the same card.
            byte[] CardUID = new byte[10];

            //2打开设备
            if (_PortNum < 0)
            {
                throw new ApplicationException("读写器参数未初始!");
            }
            short int_comm = Convert.ToInt16(_PortNum);
            _hDev = YLE280_Open(int_comm);
            // Only 0 counts as opened. The result stays in _hDev, where Beep and the callers'
            // close logic look for it.
            if (_hDev != 0)
            {
                throw new ApplicationException("初始读写器失败!");
            }

            //3点击寻卡。如没有，就放置一张。如旧卡移动，有源卡冲突，寻空卡没有。如有，第2步可以省略。摆放位置要注意。
            retValue = YLE280_Request(1);
            if (retValue != 0)
            {
                throw new ApplicationException("寻卡失败，请将卡放置到刷卡区域!");
            }

            //4读卡序列号。(序列号用字符串表示，为卡的物理唯一标志)
            retValue = YLE280_GetSerialNo(CardUID);
            if (retValue != 0)
            {
                throw new ApplicationException("读取卡序列号失败!");
            }

            //5选卡
            retValue = YLE280_SelectCard(CardUID);
            if (retValue != 0)
            {
                throw new ApplicationException("选择卡片失败!");
            }

            if (keyPass != null)
            {
                LogHelper.Info("载入卡密码1");
                retValue = YLE280_TransKey(2, keyPass);  //2――密钥读入密钥控制寄存器KEYREG中
            }
            else
            {
                LogHelper.Info("载入卡密码2");

                retValue = YLE280_TransKey(2, _DevRwPass);
            }
            if (retValue != 0)
            {
                throw new ApplicationException("装载密钥失败!");
            }

            // After this single authentication, callers read and write blocks 8, 9 and 10 without
            // authenticating again.
            retValue = YLE280_Authentication(2, 8, _LoadMode);
            if (retValue != 0)
            {
                throw new ApplicationException("验证卡密码失败!");
            }
            return 1;
        }


        /// <summary>
        /// Issues a blank card. The session is prepared with the six-0xFF blank key instead of
        /// _DevRwPass, then the sector 2 keys are rewritten with _DevRwPass as the InKeyA argument
        /// and the blank key as InKeyB. The card id is written separately, by SetCardId.
        /// </summary>
        public void MakCard(string cardId)
        {
            try
            {
                //通讯，选卡，验证
                PrepareRwCard(_KeyPassNull);

                //6更改密码（读写卡密码）(EEPROM)
                if (YLE280_ModifyKey(2, _DevRwPass, _KeyPassNull, _inCtrlWord, _LoadMode) != 0)
                {
                    throw new ApplicationException("制卡更改读写密码失败!");
                }
                //关闭设备并提示声音
                Beep(10);
                return;
            }
            catch (Exception ex)
            {
                LogHelper.Info(string.Format("制卡失败：{0}", ex.ToString()));
                //出现异常，响声提示三下。
                if (_hDev >= 0) Beep(50);
                if (_hDev >= 0) YLE280_Close();
                throw ex;
            }
            finally
            {
                YLE280_Close();//无论是否成功都要关闭设备。
                _hDev = -1;
            }
        }

        /// <summary>
        /// Reads block 8, decodes it with the system default encoding, and cuts the text at the
        /// first NUL. For example, "A1001" followed by 11 zero bytes returns "A1001", and an
        /// all-zero block, as BlankOut leaves it, returns an empty string.
        /// </summary>
        public string GetCardId()
        {
            try
            {
                PrepareRwCard();
                //7读块内容（读卡号）
                byte[] ReadBuf = new byte[16];
                if (YLE280_ReadBlock((byte)(8), ReadBuf, _LoadMode) != 0)
                {
                    throw new ApplicationException("读卡号失败!");
                }
                Beep(10);
                string cardID = Encoding.Default.GetString(ReadBuf);
                int index = cardID.IndexOf('\0');
                if (index > 0)
                {
                    cardID = cardID.Substring(0, index);
                }
                cardID = cardID.TrimEnd('\0');
                LogHelper.Info(string.Format("读卡成功：{0}", cardID.ToString()));
                return cardID;
            }
            catch (Exception ex)
            {
                LogHelper.Info(string.Format("读卡号失败：{0}", ex.ToString()));
                if (_hDev >= 0)
                {
                    Beep(50);
                }
                if (_hDev >= 0)
                {
                    YLE280_Close();
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    YLE280_Close();
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// Sounds the buzzer only while _hDev is 0, that is, while a session is open, and otherwise
        /// does nothing. Callers pass 10 after success and 50 after a failure.
        /// </summary>
        public void Beep(int InTime)
        {
            if (_hDev != 0) return;
            YLE280_BuzzerOn();
            YLE280_PlayBuzzer(InTime);
            YLE280_BuzzerOff();
        }

        /// <summary>
        /// Writes the trimmed id to block 8 as default-encoding bytes, zero-padded to 16. Longer
        /// encodings are cut to their first 16 bytes, so "A1001" is stored as 5 bytes plus 11
        /// zeros.
        /// </summary>
        public void SetCardId(string cardId)
        {
            try
            {
                LogHelper.Info(string.Format("开始写会员卡号码：{0}", cardId.ToString()));

                PrepareRwCard();

                //7写块内容（写卡号）
                byte[] tmpbff = new byte[16];
                // Encoding.Default follows the machine's code page, so non-ASCII characters may
                // take more than one byte each and count against the 16-byte limit.
                byte[] iCardID = Encoding.Default.GetBytes(cardId.Trim());
                if (iCardID.Length > 16)
                {
                    Array.Copy(iCardID, tmpbff, 16);
                }
                else
                {
                    Array.Copy(iCardID, tmpbff, iCardID.Length);
                }
                if (YLE280_WriteBlock((byte)(8), tmpbff, _LoadMode) != 0)
                {
                    throw new ApplicationException("写卡号失败!");
                }

                Beep(10);
                LogHelper.Info(string.Format("写会员卡号码成功：{0}", cardId.ToString()));
                return;
            }
            catch (Exception ex)
            {
                LogHelper.Info(string.Format("写会员卡号码失败：{0}", ex.ToString()));

                if (_hDev >= 0)
                {
                    Beep(50);
                }
                if (_hDev >= 0)
                {
                    YLE280_Close();
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    YLE280_Close();
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// Reads block 10 and strips only trailing NULs. Unlike GetCardId, it does not cut the text
        /// at the first NUL.
        /// </summary>
        public string GetCardPass()
        {
            try
            {
                PrepareRwCard();

                //7读块内容（读卡号）
                byte[] ReadBuf = new byte[16];
                if (YLE280_ReadBlock((byte)(10), ReadBuf, _LoadMode) != 0)
                {
                    throw new ApplicationException("读卡密码失败!");
                }

                Beep(10);
                return Encoding.Default.GetString(ReadBuf).TrimEnd('\0');
            }
            catch (Exception ex)
            {
                LogHelper.Info(string.Format("读会员卡密码失败：{0}", ex.ToString()));

                Beep(50);
                if (_hDev >= 0)
                {
                    YLE280_Close();
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    YLE280_Close();
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// Writes the password only if block 8 matches cardId, compared after trimming and without
        /// regard to case. The password is then stored in block 10, padded or cut to 16 bytes in
        /// the same way SetCardId stores the id.
        /// </summary>
        public void SetCardPass(string cardId, string password)
        {
            try
            {
                byte[] ReadBuf = new byte[16];

                PrepareRwCard();

                string retrieve_id = null;   //返回的卡ID
                if (YLE280_ReadBlock((byte)(8), ReadBuf, _LoadMode) != 0)  //读卡ID
                {
                    throw new ApplicationException("读卡号失败!");
                }
                // TakeWhile stops at the first zero byte before decoding, so the comparison never
                // sees the padding.
                retrieve_id = Encoding.Default.GetString(ReadBuf.TakeWhile(x => x != '\0').ToArray());
                if (string.Compare(cardId.Trim(), retrieve_id.Trim(), true) != 0)
                {
                    throw new ApplicationException("要写的卡号与卡的卡号不一致，不能修改余额!");
                }

                ReadBuf = new byte[16];
                byte[] Buf = Encoding.Default.GetBytes(password.Trim());
                if (Buf.Length > 16)
                {
                    Array.Copy(Buf, ReadBuf, 16);
                }
                else
                {
                    Array.Copy(Buf, ReadBuf, Buf.Length);
                }
                if (YLE280_WriteBlock((byte)(10), ReadBuf, _LoadMode) != 0)
                {
                    throw new ApplicationException("写卡密码失败!");
                }

                Beep(10);
                return;
            }
            catch (Exception ex)
            {
                LogHelper.Info(string.Format("写卡密码失败：{0}", ex.ToString()));

                Beep(50);
                if (_hDev >= 0)
                {
                    YLE280_Close();
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    YLE280_Close();
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// Block 9 holds the amount as decimal digits in units of 1/10000. For example, "125000"
        /// returns 12.5. An empty block, or any text that int.TryParse rejects, returns 0 instead
        /// of failing.
        /// </summary>
        public decimal GetCardAmt()
        {
            try
            {
                PrepareRwCard();

                //7读块内容（读卡金额）
                byte[] ReadBuf = new byte[16];
                if (YLE280_ReadBlock((byte)(9), ReadBuf, _LoadMode) != 0)
                {
                    throw new ApplicationException("读卡金额失败!");
                }

                Beep(10);
                string amt = Encoding.Default.GetString(ReadBuf);

                int index = amt.IndexOf('\0');
                if (index > 0)
                {
                    amt = amt.Substring(0, index);
                }
                amt = amt.TrimEnd('\0');

                int i_amt = 0;
                int.TryParse(amt, out i_amt);
                return i_amt / (10000.0M);
            }
            catch (Exception ex)
            {
                LogHelper.Info(string.Format("读卡金额失败：{0}", ex.ToString()));

                Beep(50);
                if (_hDev >= 0)
                {
                    YLE280_Close();
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    YLE280_Close();
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// Writes an absolute balance, not a change to the existing one, and only after block 8 has
        /// matched cardId.
        /// </summary>
        public void SetCardAmt(string cardId, decimal amount)
        {
            try
            {
                string retrieve_id = null;   //返回的卡ID
                byte[] ReadBuf = new byte[16];

                PrepareRwCard();
                if (YLE280_ReadBlock((byte)(8), ReadBuf, _LoadMode) != 0)  //读卡ID
                {
                    throw new ApplicationException("读卡号失败!");
                }

                retrieve_id = Encoding.Default.GetString(ReadBuf);
                int index = retrieve_id.IndexOf('\0');
                if (index > 0)
                {
                    retrieve_id = retrieve_id.Substring(0, index);
                }
                retrieve_id = retrieve_id.TrimEnd('\0');

                //对比卡号一致才能修改余额
                if (string.Compare(cardId.Trim(), retrieve_id.Trim(), true) != 0)
                {
                    throw new ApplicationException("要写的卡号与卡的卡号不一致，不能修改余额!");
                }

                // Scales to 1/10000 units and truncates toward zero. For example, 12.34567 becomes
                // 123456 and is stored as the text "123456". Amounts outside int range make this
                // cast throw an OverflowException.
                int total = (int)(amount * 10000);

                ReadBuf = new byte[16];
                byte[] Buf = Encoding.Default.GetBytes(total.ToString());
                if (Buf.Length > 16)
                {
                    Array.Copy(Buf, ReadBuf, 16);
                }
                else
                {
                    Array.Copy(Buf, ReadBuf, Buf.Length);
                }
                if (YLE280_WriteBlock((byte)(9), ReadBuf, _LoadMode) != 0)
                {
                    throw new ApplicationException("写卡金额失败!");
                }

                Beep(10);
                return;
            }
            catch (Exception ex)
            {
                LogHelper.Info(string.Format("写卡金额失败：{0}", ex.ToString()));

                Beep(50);
                if (_hDev >= 0)
                {
                    YLE280_Close();
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    YLE280_Close();
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// Returns a card to the blank state. After the block 8 id check, the sector 2 keys are
        /// rewritten with the blank key as InKeyA and _DevRwPass as InKeyB, the reverse of MakCard.
        /// Blocks 8, 9 and 10 are then zeroed.
        /// </summary>
        public void BlankOut(string cardId)
        {
            try
            {
                //操作过程中读到的卡ID暂存
                byte[] ReadBuf = new byte[16];
                string retrieve_id = null;   //返回的卡ID

                //通讯，选卡等等
                PrepareRwCard();

                if (YLE280_ReadBlock((byte)(8), ReadBuf, _LoadMode) != 0)  //读卡ID
                {
                    throw new ApplicationException("读卡号失败!");
                }

                retrieve_id = Encoding.Default.GetString(ReadBuf.TakeWhile(x => x != '\0').ToArray());
                retrieve_id = retrieve_id.TrimEnd('\0');

                //对比卡号一致才清空读写密码
                if (string.Compare(cardId.Trim(), retrieve_id.Trim(), true) != 0)
                {
                    throw new ApplicationException("要写的卡号与卡的卡号不一致，不能修改!");
                }

                //更改密码（读写卡密码）(EEPROM)
                if (YLE280_ModifyKey(2, _KeyPassNull, _DevRwPass, _inCtrlWord, _LoadMode) != 0)
                {
                    throw new ApplicationException("还原出厂读写密码失败!");
                }

                //清空卡内容设置为默认（只清卡号，余额，密码，其他卡内容图片都不清空）
                ReadBuf = new byte[16];
                // The three writes run in order, and the short-circuit || stops at the first
                // failure. A failure can therefore leave earlier blocks already cleared.
                if (YLE280_WriteBlock((byte)(8), ReadBuf, _LoadMode) != 0 || YLE280_WriteBlock((byte)(9), ReadBuf, _LoadMode) != 0 || YLE280_WriteBlock((byte)(10), ReadBuf, _LoadMode) != 0)
                {
                    throw new ApplicationException("清卡失败!");
                }

                Beep(10);
                return;
            }
            catch (Exception ex)
            {
                LogHelper.Info(string.Format("清空卡读写密码失败：{0}", ex.ToString()));

                if (_hDev >= 0)
                {
                    Beep(50);
                }
                if (_hDev >= 0)
                {
                    YLE280_Close();
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    YLE280_Close();
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// Does nothing and reports success.
        /// </summary>
        public bool SetCardNumber(string cardId, int cardNum)
        {
            return true;
        }

        public bool SetIcrwPass()
        {
            return true;
        }

        /// <summary>
        /// Closes only while _hDev is non-negative and then resets it to -1, so a second call does
        /// not close the device again.
        /// </summary>
        public void Close()
        {
            if (_hDev >= 0)
            {
                YLE280_Close();
                Thread.Sleep(100);   //必须要有，一定要至少1次打开设备成功后，才能关闭设备
            }
            _hDev = -1;
        }


    }
}
