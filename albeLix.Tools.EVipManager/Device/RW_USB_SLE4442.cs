using System;
using System.Text;
using albeLix.Tools.Infrastructure;

namespace albeLix.Tools.EVipManager.Device
{
    /// <summary>
    /// USB接口SLE4442读写器，调用Kit_SRD_U100(Mwic_32_0607)；卡号存放与串口RW_SLE4442相同：
    /// 偏移32起32字节，加密，以"/"结尾
    /// </summary>
    public class RW_USB_SLE4442 : IReadWriter
    {
        /// <summary>
        /// Init does nothing here, so every read or write goes through Open on its own.
        /// </summary>
        public void Init(string port, int baudrate, string devRwPass)
        {
        }

        /// <summary>
        /// Open returns a new device handle, but only after the card's security code is checked.
        /// The caller owns the handle and must release it with ic_exit. Every read or write is
        /// therefore a full open, verify and close cycle.
        /// </summary>
        private int Open()
        {
            int icdev = Kit_SRD_U100.ic_usbinit();
            if (icdev < 0)
            {
                throw new ApplicationException(icdev.ToString() + ",初始读写器失败!");
            }
            byte[] hex = new byte[3];
            // The six ASCII hex digits are packed into the 3-byte code that csc_4442 verifies. The
            // byte count 3 must be the same in both calls.
            Kit_SRD_U100.asc_hex(Encoding.ASCII.GetBytes("362438"), hex, 3);
            if (Kit_SRD_U100.csc_4442(icdev, 3, hex) != 0)
            {
                // Open releases the handle itself here, because it throws before the caller ever
                // receives it.
                Kit_SRD_U100.dv_beep(icdev, 20);
                Kit_SRD_U100.ic_exit(icdev);
                throw new ApplicationException("密码校验失败! 非法卡!");
            }
            return icdev;
        }

        public string GetCardId()
        {
            int icdev = Open();
            try
            {
                StringBuilder data = new StringBuilder(64);
                if (Kit_SRD_U100.srd_4442(icdev, 32, 32, data) != 0)
                {
                    Kit_SRD_U100.dv_beep(icdev, 20);
                    throw new ApplicationException("读卡号失败!");
                }
                string text = data.ToString();
                // Anything from the first NUL onward is dropped before decryption.
                if (text.IndexOf('\0') >= 0)
                    text = text.Substring(0, text.IndexOf('\0'));
                text = Gfunc.Decrypt(text).Trim();
                // Only a decrypted value ending in "/" counts as a card number. Anything else,
                // such as a blank card, gives "". For example, "A1001", then padding, then "/"
                // gives "A1001".
                return text.EndsWith("/") ? text.Remove(text.Length - 1).Trim() : "";
            }
            finally
            {
                Kit_SRD_U100.ic_exit(icdev);
            }
        }

        public void SetCardId(string cardId)
        {
            int icdev = Open();
            try
            {
                // cardId is padded to 31 characters and "/" is added, giving the 32 characters
                // that GetCardId reads back at offset 32. A longer cardId is not cut here.
                byte[] data = Encoding.Default.GetBytes(Gfunc.Encrypt(cardId.PadRight(31) + "/"));
                if (Kit_SRD_U100.swr_4442(icdev, 32, 32, data) != 0)
                {
                    Kit_SRD_U100.dv_beep(icdev, 20);
                    throw new ApplicationException("写卡号失败!");
                }
            }
            finally
            {
                Kit_SRD_U100.ic_exit(icdev);
            }
        }

        public void MakCard(string cardId)
        {
            throw new NotImplementedException();
        }

        public string GetCardPass()
        {
            throw new NotImplementedException();
        }

        public void SetCardPass(string cardId, string password)
        {
            throw new NotImplementedException();
        }

        public decimal GetCardAmt()
        {
            throw new NotImplementedException();
        }

        public void SetCardAmt(string cardId, decimal amount)
        {
            throw new NotImplementedException();
        }

        public void BlankOut(string cardId)
        {
            throw new NotImplementedException();
        }

        public bool SetIcrwPass()
        {
            throw new NotImplementedException();
        }

        public void Close()
        {
        }
    }
}
