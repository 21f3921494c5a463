/*
 * A settings dialog that records which retail edition is used and the merchant server address,
 * then restarts the application so the new settings take effect. Loading fills the fields from
 * stored configuration values. The check and save buttons both validate the address and call
 * CheckURL, which posts to the server's API and then queries the database version. Saving writes
 * the edition, address and a saved flag, sets ProductID and sometimes ProductType, rewrites the
 * Product node of the XML config file and closes the form. The FormClosed handler then restarts
 * the application, but only when isReStart was set by a successful save.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using albeLix.Tools.Infrastructure;
using albeLix.Tools.Infrastructure.WebApi;
using albeLix.Tools.Main.Comm;
using Newtonsoft.Json;

namespace albeLix.Tools.Main
{
    public class FrmVersionSetup : Form
    {
        public string _web_dbname = string.Empty;
        /// <summary>
        /// Set only by btnSave_Click just before Close; FrmVersionSetup_FormClosed reads it to
        /// decide whether to restart, so a cancelled or failed save closes without restarting.
        /// </summary>
        private bool isReStart = false;
        private IContainer components = null;
        private Button btnCancel;
        private Button btnSave;
        private Button btnCheck;
        private TextBox txtDbName;
        private TextBox txtServerURL;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label label7;
        private ComboBox cmbVersion;
        private TextBox txtServerPort;
        private TextBox txtPwd;
        private TextBox txtUser;
        private Label label1;
        private Label label2;
        private Label label6;
        private TextBox txtServerIP;

        /// <summary>
        /// Maps the selected edition index to a database name in the hidden txtDbName box; any
        /// index outside 1 to 4, including 0, gives the bakery default.
        /// </summary>
        private void cmbVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cmbVersion.SelectedIndex)
            {
                case 1: txtDbName.Text = "eWeight5"; break;
                case 2: txtDbName.Text = "eShopfs5"; break;
                case 3: txtDbName.Text = "EYBaby6"; break;
                case 4: txtDbName.Text = "eBeauty5.5"; break;
                default: txtDbName.Text = "eShop5"; break;
            }
        }

        public FrmVersionSetup()
        {
            InitializeComponent();
            // Setting the index here raises cmbVersion_SelectedIndexChanged, so txtDbName already
            // holds the index-0 name before Load runs.
            cmbVersion.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns true only when both stages pass: the API call must report success, and the
        /// server's database version must reach Database.MinVersion. Each failure path shows its
        /// own message box and returns false, so callers can simply return without a further
        /// message.
        /// </summary>
        private bool CheckURL()
        {
            try
            {
                string cookie = "";
                var rstData = global::VipDecrypt.HttpHelper.HttpPost(txtServerURL.Text.Trim() + "/api/eShopAPI/GetConnection", "", ref cookie, 10000);
                ApiResult result = JsonConvert.DeserializeObject<ApiResult>(rstData);
                // A reply that parses but reports success as false stops the check here, before
                // any database query is made.
                if (!result.success)
                {
                    MessageBox.Show("网站连接失败！", AppInfo.AppName);
                    return false;
                }

                //检查服务器版本是否可以连接
                try
                {
                  // Anything this lookup throws is caught by the inner catch below, which shows
                  // the minimum-version message instead of the generic connection-failure message.
                  string _version =  SIString.TryStr(new DbHelper(txtServerURL.Text.Trim()).GetSingle("SELECT sys_var_value FROM dbo.t_sys_system WHERE sys_var_id = 'DataBase_Version'"));
                  if (_version!="" && _version.Length>=11)
                  {
                      // Takes the eight characters from index 3 through 10, so at least 11
                      // characters are required; for example "V5.12345678" yields "12345678",
                      // which is then compared numerically with the minimum.
                      string bakVer = _version.Substring(3, 8);
                      if (SIString.TryInt(bakVer) < SIString.TryInt(Database.MinVersion))
                      {
                          MessageBox.Show(string.Format("当前辅助工具支持的烘焙e家最低版本为[{0}],此商户服务器版本为[{1}],请先升级！", Database.MinVersion, bakVer), AppInfo.AppName);
                          return false;
                      }

                  }
                  else
                  {
                      MessageBox.Show(string.Format("获取服务器版本[{0}]异常，请检查服务器版本！", _version), AppInfo.AppName);
                      return false;
                  }
                }
                catch (Exception)
                {
                    MessageBox.Show(string.Format("当前辅助工具支持的烘焙e家最低版本为[{0}],请确认连接商户版本是否正常！", Database.MinVersion), AppInfo.AppName);
                    return false;
                   
                }
              
            }
            catch (Exception err)
            {
                MessageBox.Show("服务器地址连接失败！" + err.ToString(), AppInfo.AppName);
                return false;
            }

            return true;
        }

        private void btnCheck_Click(object sender, EventArgs e)
        {
            string message = string.Empty;
            // ValidateInput only requires a non-blank server address; the other fields are never
            // checked.
            if (!ValidateInput(ref message))
            {
                MessageBox.Show(message, AppInfo.AppName);
                return;
            }
            try
            {
                // CheckURL has already shown why it failed, so this returns silently.
                if (!CheckURL())
                    return;

               MessageBox.Show("连接成功！", AppInfo.AppName);
            }
            catch (Exception ex)
            {
                MessageBox.Show("连接出错：" + ex.Message, AppInfo.AppName);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string message = string.Empty;

            if (!ValidateInput(ref message))
            {
                MessageBox.Show(message, AppInfo.AppName);
                return;
            }
            try
            {
                if (!CheckURL())
                    return;
                string server = txtServerURL.Text.Trim();
                string version = GetChooseVersion();
                // The bakery edition gets its own product ID and ProductType 0; any other edition
                // gets the tool's ID and leaves ProductType as it was.
                if (version.Trim().Equals("思迅烘焙e家管理系统"))
                {
                    AppInfo.ProductID = "soldabex11";
                }
                else
                {
                    AppInfo.ProductID = "albeLix.Tools";
                }
                if (version.Trim().Equals("思迅烘焙e家管理系统"))
                {
                    AppInfo.ProductType = 0;
                }
                Gfunc.SaveConfigValue("ServerUrl", server);
                Gfunc.SaveConfigValue("Version", version);
                Gfunc.SaveConfigValue("ConfigSave", "1");

                // Must be set before Close, because Close raises FormClosed and that handler
                // decides whether to restart from this flag.
                isReStart = true;
                SaveConfig();
                Close();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, AppInfo.AppName);
            }
        }

        /// <summary>
        /// Turns the combo index into the edition name that is stored as "Version" and that
        /// FrmVersionSetup_Load and SaveConfig match on, so these strings must stay identical in
        /// all three places.
        /// </summary>
        private string GetChooseVersion()
        {
            string version = String.Empty;
            switch (cmbVersion.SelectedIndex)
            {
                case 1:
                    version = "思迅eShop小象称重管理系统5";
                    break;
                case 2:
                    version = "思迅eShop服装管理系统5";
                    break;
                case 3:
                    version = "思迅eShop考拉母婴管理系统6";
                    break;
                case 4:
                    version = "思迅eShop美丽管家管理系统5.5";
                    break;
                default:
                    version = "思迅烘焙e家管理系统";
                    break;
            }
            return version;
        }

        private bool ValidateInput(ref String errMsg)
        {
            errMsg = String.Empty;
            if (String.IsNullOrEmpty(this.txtServerURL.Text.Trim()))
            {
                errMsg = "请输入服务器地址！";
                return false;
            }

            // errMsg can only be empty at this point, so reaching here always returns true.
            return string.IsNullOrEmpty(errMsg);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private string InitSettings()
        {
            // Reads the Product node under MMSSETTINGS from the config file next to the
            // executable; an empty string is passed as the fallback value.
            return SIXmlEditor.GetXmlNode(Application.StartupPath + @"\" + AppInfo.ConfigFile, "MMSSETTINGS", "Product", "");
        }

        /// <summary>
        /// Matches on the name from GetChooseVersion, resets the combo to the matching index and
        /// writes that edition's product code into the XML config.
        /// </summary>
        public void SaveConfig()
        {
            switch (GetChooseVersion())
            {
                case "思迅eShop小象称重管理系统5":
                    cmbVersion.SelectedIndex = 1;
                    SIXmlEditor.SetXmlNode(Application.StartupPath + @"\" + AppInfo.ConfigFile, "MMSSETTINGS", "Product", "eWeight5");
                    break;
                case "思迅eShop服装管理系统5":
                    cmbVersion.SelectedIndex = 2;
                    SIXmlEditor.SetXmlNode(Application.StartupPath + @"\" + AppInfo.ConfigFile, "MMSSETTINGS", "Product", "eShopfs5");
                    break;
                case "思迅eShop考拉母婴管理系统6":
                    cmbVersion.SelectedIndex = 3;
                    SIXmlEditor.SetXmlNode(Application.StartupPath + @"\" + AppInfo.ConfigFile, "MMSSETTINGS", "Product", "EYBaby6");
                    break;
                case "思迅eShop美丽管家管理系统5.5":
                    cmbVersion.SelectedIndex = 4;
                    SIXmlEditor.SetXmlNode(Application.StartupPath + @"\" + AppInfo.ConfigFile, "MMSSETTINGS", "Product", "eBeauty5.5");
                    break;
                default:
                    cmbVersion.SelectedIndex = 0;
                    SIXmlEditor.SetXmlNode(Application.StartupPath + @"\" + AppInfo.ConfigFile, "MMSSETTINGS", "Product", "eshop5");
                    break;
            }
        }

        private void FrmVersionSetup_Load(object sender, EventArgs e)
        {
            InitSettings();
            // The server IP, port, user and password are loaded into hidden boxes, and this form
            // never writes them back to the configuration.
            string _ip = Gfunc.GetConfigValue("DbServer", "127.0.0.1");
            string _port = Gfunc.GetConfigValue("DbPort", "1433");
            string dbName = "";
            string userName = Gfunc.GetConfigValue("DbUser", "starishop");
            // The stored password is decrypted only when it is non-empty, so a missing value
            // becomes an empty box and DESDecrypt is never called with an empty string.
            string pwd = Gfunc.GetConfigValue("DbPass", "") == "" ? "" : Gfunc.DESDecrypt(Gfunc.GetConfigValue("DbPass", ""));
            // The fallback "sa" is not in the combo list, so the check below turns it into "" and
            // the default bakery branch is used.
            string version = Gfunc.GetConfigValue("Version", "sa");
            string comboSave = Gfunc.GetConfigValue("ConfigSave", "0");
            // An edition that the list doesn't hold is shown as the bakery edition.
            if (cmbVersion.Items.IndexOf(version) < 0) version = "";

            txtServerIP.Text = _ip;
            txtServerPort.Text = _port;
            txtUser.Text = userName;
            txtPwd.Text = pwd;
            string _svrurl = Gfunc.GetConfigValue("ServerUrl", "http://localhost:8588/albelix/");
            txtServerURL.Text = _svrurl;
            switch (version)
            {
                case "思迅eShop小象称重管理系统5":
                    cmbVersion.SelectedIndex = 1;
                    dbName = Gfunc.GetConfigValue("DbName", "eWeight5");
                    break;
                case "思迅eShop服装管理系统5":
                    cmbVersion.SelectedIndex = 2;
                    dbName = Gfunc.GetConfigValue("DbName", "eShopfs5");
                    break;
                case "思迅eShop考拉母婴管理系统6":
                    cmbVersion.SelectedIndex = 3;
                    dbName = Gfunc.GetConfigValue("DbName", "EYBaby6");
                    break;
                case "思迅eShop美丽管家管理系统5.5":
                    cmbVersion.SelectedIndex = 4;
                    dbName = Gfunc.GetConfigValue("DbName", "eBeauty5.5");
                    break;
                default:
                    cmbVersion.SelectedIndex = 0;
                    dbName = Gfunc.GetConfigValue("DbName", "albelix");
                    break;
            }
            // Assigned after the switch, so the stored DbName (or the branch default) replaces
            // whatever the SelectedIndexChanged handler wrote while the index was being set.
            txtDbName.Text = dbName;
        }

        private void FrmVersionSetup_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (isReStart)
            {
                // The flag is written before Application.Restart, so the restarted process can
                // read it on start-up.
                Gfunc.SaveConfigValue("IsReStart", "true");
                Application.Restart();
            }
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base Form
        /// release its own controls and handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the combo is a drop-down list holding only the bakery edition, the
        /// cancel button and the IP, port, user, password and database-name fields are hidden, and
        /// the Load and FormClosed handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmVersionSetup));
            this.btnCancel = new Button();
            this.btnSave = new Button();
            this.btnCheck = new Button();
            this.txtDbName = new TextBox();
            this.txtServerURL = new TextBox();
            this.label5 = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label7 = new Label();
            this.cmbVersion = new ComboBox();
            this.txtServerPort = new TextBox();
            this.txtPwd = new TextBox();
            this.txtUser = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label6 = new Label();
            this.txtServerIP = new TextBox();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.DialogResult = DialogResult.No;
            this.btnCancel.Location = new Point(464, 149);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 34);
            this.btnCancel.TabIndex = 53;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = Color.Transparent;
            this.btnSave.Location = new Point(312, 113);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(114, 34);
            this.btnSave.TabIndex = 52;
            this.btnSave.Text = "确定";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCheck
            // 
            this.btnCheck.BackColor = Color.Transparent;
            this.btnCheck.Location = new Point(125, 113);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new Size(85, 34);
            this.btnCheck.TabIndex = 51;
            this.btnCheck.Text = "连接测试";
            this.btnCheck.UseVisualStyleBackColor = false;
            this.btnCheck.Click += new EventHandler(this.btnCheck_Click);
            // 
            // txtDbName
            // 
            this.txtDbName.Location = new Point(590, 247);
            this.txtDbName.Name = "txtDbName";
            this.txtDbName.Size = new Size(205, 21);
            this.txtDbName.TabIndex = 50;
            this.txtDbName.TabStop = false;
            this.txtDbName.Visible = false;
            // 
            // txtServerURL
            // 
            this.txtServerURL.Location = new Point(125, 68);
            this.txtServerURL.Name = "txtServerURL";
            this.txtServerURL.Size = new Size(301, 21);
            this.txtServerURL.TabIndex = 46;
            this.txtServerURL.TabStop = false;
            this.txtServerURL.Text = "http://127.0.0.1:8588/test/";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Location = new Point(530, 155);
            this.label5.Name = "label5";
            this.label5.Size = new Size(53, 12);
            this.label5.TabIndex = 42;
            this.label5.Text = "端口号：";
            this.label5.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Location = new Point(506, 251);
            this.label4.Name = "label4";
            this.label4.Size = new Size(77, 12);
            this.label4.TabIndex = 41;
            this.label4.Text = "数据库名称：";
            this.label4.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(41, 72);
            this.label3.Name = "label3";
            this.label3.Size = new Size(65, 12);
            this.label3.TabIndex = 40;
            this.label3.Text = "商户地址：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = Color.Transparent;
            this.label7.Location = new Point(17, 28);
            this.label7.Name = "label7";
            this.label7.Size = new Size(101, 12);
            this.label7.TabIndex = 42;
            this.label7.Text = "请选择行业软件：";
            // 
            // cmbVersion
            // 
            this.cmbVersion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbVersion.FormattingEnabled = true;
            this.cmbVersion.Items.AddRange(new object[] {
            "思迅烘焙e家管理系统"});
            this.cmbVersion.Location = new Point(125, 24);
            this.cmbVersion.Name = "cmbVersion";
            this.cmbVersion.Size = new Size(301, 20);
            this.cmbVersion.TabIndex = 45;
            this.cmbVersion.SelectedIndexChanged += new EventHandler(this.cmbVersion_SelectedIndexChanged);
            // 
            // txtServerPort
            // 
            this.txtServerPort.Location = new Point(590, 151);
            this.txtServerPort.Name = "txtServerPort";
            this.txtServerPort.Size = new Size(205, 21);
            this.txtServerPort.TabIndex = 47;
            this.txtServerPort.TabStop = false;
            this.txtServerPort.Text = "1433";
            this.txtServerPort.Visible = false;
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new Point(590, 215);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.Size = new Size(205, 21);
            this.txtPwd.TabIndex = 49;
            this.txtPwd.TabStop = false;
            this.txtPwd.UseSystemPasswordChar = true;
            this.txtPwd.Visible = false;
            // 
            // txtUser
            // 
            this.txtUser.Location = new Point(590, 183);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new Size(205, 21);
            this.txtUser.TabIndex = 48;
            this.txtUser.TabStop = false;
            this.txtUser.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(542, 219);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 12);
            this.label1.TabIndex = 49;
            this.label1.Text = "密码：";
            this.label1.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(530, 187);
            this.label2.Name = "label2";
            this.label2.Size = new Size(53, 12);
            this.label2.TabIndex = 48;
            this.label2.Text = "用户名：";
            this.label2.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = Color.Transparent;
            this.label6.Location = new Point(518, 124);
            this.label6.Name = "label6";
            this.label6.Size = new Size(65, 12);
            this.label6.TabIndex = 57;
            this.label6.Text = "服务器IP：";
            this.label6.Visible = false;
            // 
            // txtServerIP
            // 
            this.txtServerIP.Location = new Point(590, 121);
            this.txtServerIP.Name = "txtServerIP";
            this.txtServerIP.Size = new Size(205, 21);
            this.txtServerIP.TabIndex = 58;
            this.txtServerIP.TabStop = false;
            this.txtServerIP.Visible = false;
            // 
            // FrmVersionSetup
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(191, 219, 255);
            this.ClientSize = new Size(476, 179);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtServerIP);
            this.Controls.Add(this.txtDbName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtPwd);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmbVersion);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtServerURL);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.txtServerPort);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmVersionSetup";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "数据库连接";
            this.FormClosed += new FormClosedEventHandler(this.FrmVersionSetup_FormClosed);
            this.Load += new EventHandler(this.FrmVersionSetup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
