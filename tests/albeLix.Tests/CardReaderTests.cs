using System;
using System.IO;
using System.Runtime.InteropServices;
using albeLix.Tools.EVipManager;
using albeLix.Tools.Infrastructure;
using Xunit;

namespace albeLix.Tests
{
    /// <summary>
    /// Card jobs through ComFunc against the card reader stand-in, with the reader settings saved as
    /// FrmCardSetup saves them and a new card file for each test.
    /// </summary>
    [Collection("service")]
    public class CardReaderTests : IDisposable
    {
        [DllImport("Mwic_32.dll")]
        private static extern int auto_init(int port, int baud);

        [DllImport("Mwic_32.dll")]
        private static extern short csc_4442(int icdev, int len, byte[] psc);

        [DllImport("Mwic_32.dll")]
        private static extern int wsc_4442(int icdev, int len, byte[] psc);

        public CardReaderTests(ServiceFixture fx)
        {
            // xUnit builds a new class instance for each test, so every test gets its own card
            // file and a card written in one test is never read in another.
            Environment.SetEnvironmentVariable("ALBELIX_CARD", Path.Combine(Path.GetTempPath(), "card-" + Guid.NewGuid().ToString("N")));
        }

        public void Dispose()
        {
            // The M1 password in t_sys_system and the four reader keys are cleared, so later tests
            // in the shared "service" collection start with no password and no reader set up.
            SetM1Password("");
            foreach (var k in new[] { "pos_save_Read_type", "pos_save_ictype", "pos_save_Read_s", "pos_save_Read_Coe" })
                Gfunc.SaveConfigValue(k, "");
        }

        private static void Setup(string reader, string cardType, string port)
        {
            Gfunc.SaveConfigValue("pos_save_Read_Coe", port);
            Gfunc.SaveConfigValue("pos_save_Read_s", "9600");
            Gfunc.SaveConfigValue("pos_save_ictype", cardType);
            Gfunc.SaveConfigValue("pos_save_Read_type", reader);
        }

        private static void SetM1Password(string pwd)
        {
            DbHelper.Instance.ExecuteSql("update t_sys_system set sys_var_value = @v where sys_var_id = 'M1'", new System.Data.SqlClient.SqlParameter("@v", pwd));
        }

        private static string Read(string pwd = "")
        {
            string cardNo = "", msg = "";
            decimal amount = 0;
            Assert.True(ComFunc.GetCardNoFromIC(ref cardNo, ref amount, ref msg, pwd, "Red"), msg);
            return cardNo;
        }

        private static void Write(string id)
        {
            string msg = "";
            Assert.True(ComFunc.WriteCardNoToIC(ref id, ref msg), msg);
        }

        [Theory]
        [InlineData("明华RF-35LT", "M1", "COM1")]
        [InlineData("龙飞RF-01", "M1", "COM2")]
        [InlineData("德卡D3", "M1", "COM3")]
        [InlineData("非接触IC卡(YLE-280)", "MF1", "USB")]
        public void M1Readers_WriteReadAndClear(string reader, string cardType, string port)
        {
            Setup(reader, cardType, port);
            // A new card file reads back as an empty card number, not as a failure.
            Assert.Equal("", Read());
            Write("A1001");
            Assert.Equal("A1001", Read());
            string msg = "";
            // BlankOut is refused when the number given differs from the one on the card, and the
            // card keeps its number.
            Assert.False(ComFunc.BlankOut("B2002", ref msg));
            Assert.Equal("A1001", Read());
            Assert.True(ComFunc.BlankOut("A1001", ref msg), msg);
            Assert.Equal("", Read());
        }

        [Fact]
        public void M1Password_CheckedOnReadAndCleared()
        {
            SetM1Password("k12345");
            Setup("明华RF-35LT", "M1", "COM4");
            Write("P3003");
            Assert.Equal("P3003", Read("k12345"));
            string cardNo = "", msg = "";
            decimal amount = 0;
            Assert.False(ComFunc.GetCardNoFromIC(ref cardNo, ref amount, ref msg, "other", "Red"));
            Assert.Equal("后台设置卡密码和输入的卡密码不符合！", msg);
            // With the password set, an empty entered password still reads the card while "other"
            // is refused. ClearCardPwd below refuses the empty one.
            string id = Read();
            Assert.False(ComFunc.ClearCardPwd(ref id, ref msg, ""));
            Assert.Equal("后台设置卡密码和输入的卡密码不符合！", msg);
            Assert.True(ComFunc.ClearCardPwd(ref id, ref msg, "k12345"), msg);
            SetM1Password("");
            // Once ClearCardPwd succeeds and the system password is cleared, the card reads back
            // an empty number.
            Assert.Equal("", Read());
        }

        [Theory]
        [InlineData("COM1")]
        [InlineData("USB")]
        public void Sle4442_WriteReadAndWrongPscRefused(string port)
        {
            Setup("明华澳汉", "SLE4442", port);
            Assert.Equal("", Read());
            Write("S4442001");
            Assert.Equal("S4442001", Read());

            // The reader is opened directly, bypassing ComFunc. csc_4442 checks the card's current
            // PSC and wsc_4442 then writes a different one, so ComFunc's own check must fail.
            int dev = auto_init(0, 9600);
            Assert.Equal(0, csc_4442(dev, 3, new byte[] { 0x36, 0x24, 0x38 }));
            Assert.Equal(0, wsc_4442(dev, 3, new byte[] { 0x11, 0x22, 0x33 }));
            string cardNo = "", msg = "";
            decimal amount = 0;
            Assert.False(ComFunc.GetCardNoFromIC(ref cardNo, ref amount, ref msg, "", "Red"));
            Assert.Equal("密码校验失败! 非法卡!", msg);
        }

        [Fact]
        public void ReaderNotSetUp_Refused()
        {
            // "NONE" counts as not set up. The card type is checked first, so its message leads.
            Setup("NONE", "NONE", "NONE");
            string id = "X1", msg = "";
            Assert.False(ComFunc.WriteCardNoToIC(ref id, ref msg));
            Assert.StartsWith("IC卡类型不能为空", msg);
        }
    }
}
