namespace albeLix.Tools.EVipManager.Device
{
    /// <summary>
    /// 德卡D3读写器(M1卡)，与明华RF-35LT使用同一套mwrf32接口
    /// </summary>
    public class D3_M1 : RW_X86_MW_RF35LT_M1
    {
    }
}
