/*
 * Card reader/writer operations: opening a port, reading and writing a card's id, password and
 * amount, blanking a card, and closing.
 */
using System;

namespace albeLix.Tools.EVipManager.Device
{
    //设备操作方法
    public interface IReadWriter
	{
        void Init(String port, Int32 baudrate, String devRwPass);
        void MakCard(String cardId);
        String GetCardId();
        void SetCardId(String cardId);
        String GetCardPass();
        void SetCardPass(String cardId, String password);
        Decimal GetCardAmt();
        void SetCardAmt(String cardId, Decimal amount);
        void BlankOut(String cardId);
        /// <summary>
        /// This is the only member that returns a Boolean; the others return card data or nothing.
        /// </summary>
        Boolean SetIcrwPass();
        void Close();
	}
}
