using System;
using System.Drawing;
using System.Windows.Forms;
using albeLix.Tools.EVipManager;
using albeLix.Tools.Infrastructure;

namespace albeLix.Tools.Main
{
    /// <summary>
    /// 主窗口：每个插件一个按钮，另有服务器设置
    /// </summary>
    public class FrmMain : Form
    {
        /// <summary>
        /// These are factories, not instances: every caption and every click builds a new plugin.
        /// </summary>
        private readonly Func<IPlugin>[] plugins =
        {
            () => new FrmWrite(),
            () => new FrmStorage(),
            () => new FrmReCardPwd(),
            () => new global::VipDecrypt.Plugin()
        };

        public FrmMain()
        {
            Text = AppInfo.AppName;
            StartPosition = FormStartPosition.CenterScreen;
            // Each plugin button takes 50 px, plus 70 for the settings button and margins; four
            // plugins give a height of 270.
            ClientSize = new Size(260, 50 * plugins.Length + 70);
            int top = 15;
            foreach (var create in plugins)
            {
                // Each iteration has its own create variable, so every button calls its own
                // factory.
                AddButton(PluginCaption(create), top, delegate { create().LoadPlugin(); });
                top += 50;
            }
            AddButton("服务器设置", top, delegate { new FrmVersionSetup().ShowDialog(); });
        }

        private static string PluginCaption(Func<IPlugin> create)
        {
            try
            {
                // A throwaway instance supplies the caption and is disposed if it can be; a
                // constructor failure shows its message as the caption.
                var plugin = create();
                string name = plugin.PluginName;
                var disposable = plugin as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
                return name;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        private void AddButton(string text, int top, EventHandler click)
        {
            var btn = new Button { Text = text, Location = new Point(30, top), Size = new Size(200, 38) };
            btn.Click += delegate(object sender, EventArgs e)
            {
                try
                {
                    click(sender, e);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, AppInfo.AppName);
                }
            };
            Controls.Add(btn);
        }
    }
}
