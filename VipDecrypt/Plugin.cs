/*
 * Implements IPlugin so that loading the plugin opens FrmDecrypt modally, returning only after the
 * form closes.
 */
using albeLix.Tools.Infrastructure;

namespace VipDecrypt
{
    public class Plugin : IPlugin
    {
        public void LoadPlugin()
        {
            new FrmDecrypt().ShowDialog();
        }

        public string PluginName
        {
            get { return "会员余额加解密"; }
        }
    }
}
