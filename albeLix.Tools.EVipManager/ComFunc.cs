/*
 * Static helpers that drive IC card readers and supply shared database and logging utilities for
 * the member-card screens. CheckICParm resolves four reader settings (card type, reader model,
 * baud, port), each from local config first, then the t_sys_system table through GetSysParm, then
 * a default. Each card operation calls it first, builds an IReadWriter implementation from card
 * type and reader model, calls Init with port, baud and the stored "M1" password, and then runs
 * one card call. Failures come back as false with text in the ref msg string. GetSheetNo and
 * GetSheetValue issue daily four-digit serial numbers kept in t_sys_sheetno_flow, and WriteLog
 * appends timestamped lines to a daily file.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

using albeLix.Tools.Infrastructure;
using albeLix.Tools.EVipManager.Device;
using albeLix.Tools.Infrastructure.WebApi;

namespace albeLix.Tools.EVipManager
{
    /// <summary>
    /// All members are static and the class keeps no fields, so calls share only the local config,
    /// the database and the log file.
    /// </summary>
    public class ComFunc
    {
        /// <summary>
        /// 系统参数
        /// </summary>
        /// <param name="icType"></param>
        /// <param name="rdType"></param>
        /// <param name="rdbaud"></param>
        /// <param name="rdcom"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool CheckICParm(ref string icType, ref string rdType, ref int rdbaud, ref string rdcom, ref string msg)
        {
            // Each setting is resolved the same way: a non-empty config value wins, otherwise the
            // t_sys_system row, otherwise a default. The first missing or invalid setting sets msg
            // and returns false, and ref outputs for the settings after it keep their incoming
            // values.
            string parmValue = "";

            // The config value is trimmed, so a whitespace-only entry counts as empty and falls
            // through to the database.
            string cfg = Gfunc.GetConfigValue("pos_save_ictype", "").Trim();
            if (cfg.Length>0)
            {
                parmValue = cfg;
            }
            else
            {
                parmValue = ComFunc.GetSysParm("pos_save_ictype", "NONE").Trim();
            }
            
            // "NONE" is both the database default and a value FrmCardSetup can save to config; a
            // saved "NONE" is used as-is and rejected here rather than falling back to the
            // database.
            if (parmValue == "NONE")
            {
                msg = "IC卡类型不能为空，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }

            icType = parmValue;

            // The reader model resolved here picks the reader class in every card method below.
            cfg = Gfunc.GetConfigValue("pos_save_Read_type", "").Trim();
            if (cfg.Length>0)
            {
                parmValue = cfg;
            }
            else
            {
                parmValue = ComFunc.GetSysParm("pos_save_Read_type", "NONE").Trim();
            }

            if (parmValue == "NONE")
            {
                msg = "读卡器类型不能为空，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }

            rdType = parmValue;

            int tmp;
            // Unlike the other three settings, this config value is not trimmed but must parse as
            // an integer; a non-numeric config value falls back to the database, whose default is
            // "9600".
            cfg = Gfunc.GetConfigValue("pos_save_Read_s", "");
            if (cfg.Length > 0 && int.TryParse(cfg, out tmp))
            {
               parmValue = cfg;
            }else
            {
                parmValue = ComFunc.GetSysParm("pos_save_Read_s", "9600").Trim();
            }
            

            // Reached when the database value is empty; a null from GetSingle yields "9600"
            // instead.
            if (string.IsNullOrEmpty(parmValue))
            {
                msg = "IC卡波特率不能为空，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }
            
            // The database value gets its integer check only here, so a non-numeric row stops the
            // lookup; on failure TryParse leaves rdbaud at 0.
            if (!int.TryParse(parmValue, out rdbaud))
            {
                msg = "IC卡波特率须为整数，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }

            // The port is compared case-insensitively with "usb" by the card methods, e.g. "USB"
            // or "COM1" from the setup form.
            cfg = Gfunc.GetConfigValue("pos_save_Read_Coe", "");
            if (cfg.Length>0)
            {
                parmValue = cfg;
            }
            else
            {
                parmValue = ComFunc.GetSysParm("pos_save_Read_Coe", "NONE").Trim();
            }

            if (parmValue == "NONE")
            {
                msg = "读卡器接口不能为空，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }
            // On success all four outputs are set and msg is left as the caller passed it.
            rdcom = parmValue;
            return true;
        }

        /// <summary>
        /// 写卡
        /// </summary>
        /// <param name="cardNo"></param>
        public static bool WriteCardNoToIC(ref string cardNo, ref string msg)
        {
            // Resolves reader settings, chooses a reader class from card type and reader model,
            // calls Init, then MakCard and SetCardId with the same cardNo. cardNo itself is not
            // changed.
            string icType = string.Empty;
            string rdType = string.Empty;
            string rdcom = string.Empty;
            string m1Pass = string.Empty;
            int rdbaud = 0;

            if (!CheckICParm(ref icType, ref rdType, ref rdbaud, ref rdcom, ref msg))
            {
                return false;
            }

            // The stored password is read only for M1 here, so SLE cards are initialised with an
            // empty password.
            if (icType=="M1")
            {
               m1Pass= ComFunc.GetSysParm("M1", "").Trim();
            }

            IReadWriter rw = null;
            try
            {
                if (icType == "M1")
                {
                    // The MW RF35LT class is the fallback for M1; the two model checks below
                    // replace it for the matching names offered by the setup form.
                    rw = new RW_X86_MW_RF35LT_M1();
                    if (rdType=="龙飞RF-01")
                    {
                        rw = new RW_X86_LF_M1();
                    }
                    if (rdType == "德卡D3")
                    {
                        rw = new D3_M1();
                    }
                }
                else if (icType == "SLE4442")
                {
                    
                    // An SLE4442 card on a USB port gets the USB class; any other port value uses
                    // the serial class.
                    if (rdcom.ToLower()=="usb")
                    {
                        rw = new RW_USB_SLE4442();
                        rw.Init(rdcom, rdbaud, m1Pass);                     
                    }
                    else
                    {
                        rw = new RW_SLE4442();
                        rw.Init(rdcom, rdbaud, m1Pass);
                    }

                    // The SLE4442 path only sets the id, with no MakCard, and returns at once; the
                    // finally block still closes the reader.
                    rw.SetCardId(cardNo);
                    return true;
                }
                else if (icType == "SLE4428")
                {
                    rw = new RW_SLE4428();
                }
                else if (rdType == "非接触IC卡(YLE-280)")
                {
                    // Reached only when the card type is none of M1, SLE4442 or SLE4428, e.g. the
                    // "MF1" that the setup form saves for this model. The card is then handled as
                    // M1 with the stored password.
                    icType = "M1";
                    m1Pass = ComFunc.GetSysParm("M1", "").Trim();
                    rw = new RW_YLE_280();
                }

                // Init receives port, baud and password before the card is formatted and its id is
                // written.
                rw.Init(rdcom, rdbaud, m1Pass);
                rw.MakCard(cardNo);
                rw.SetCardId(cardNo);
            }
            catch (Exception ex)
            {
                // Exceptions are logged in full, shown in a message box and copied into msg.
                ComFunc.WriteLog("写卡出错L:" + ex.ToString());
                MessageBox.Show(ex.Message, AppInfo.AppName);
                msg = ex.Message;
                return false;
            }
            finally
            {
                // Close runs after success, after the SLE4442 early return and after an exception.
                if (rw != null)
                {
                    rw.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// readOrWrite is compared only with "Write"; any other value reads. On success cardNo
        /// holds the id read from the card, and amount is left as passed in.
        /// </summary>
        public static bool GetCardNoFromIC(ref string cardNo, ref decimal amount, ref string msg, string pwd, string readOrWrite)
        {
   
            // Reader selection matches WriteCardNoToIC, but the id is read with GetCardId. For M1
            // and YLE-280 cards, pwd is compared with the stored "M1" password after Init.
            string icType = string.Empty;
            string rdType = string.Empty;
            string rdcom = string.Empty;
            string m1Pass = string.Empty;
            int rdbaud = 0;

            if (!CheckICParm(ref icType, ref rdType, ref rdbaud, ref rdcom, ref msg))
            {
                return false;
            }

            IReadWriter rw = null;

            try
            {
                if (icType == "M1")
                {
                    m1Pass = ComFunc.GetSysParm("M1", "").Trim();
                    rw = new RW_X86_MW_RF35LT_M1();
                    if (rdType == "龙飞RF-01")
                    {
                        rw = new RW_X86_LF_M1();
                    }
                    if (rdType == "德卡D3")
                    {
                        rw = new D3_M1();
                    }
                    rw.Init(rdcom, rdbaud, m1Pass);

                    // The comparison runs only when both are non-empty, so an empty pwd or no
                    // stored password passes. For example, stored "123" with pwd "" passes, while
                    // stored "123" with pwd "124" fails.
                    if (m1Pass.Trim() != "" && pwd.Trim() != "")
                    {
                        if (m1Pass.Trim()!= pwd.Trim())
                        {
                            msg = "后台设置卡密码和输入的卡密码不符合！";
                            return false;
                        }
                    }
                }
                else if (icType == "SLE4442")
                {
                    if (rdcom.ToLower() == "usb")
                    {
                        rw = new RW_USB_SLE4442();
                        rw.Init(rdcom, rdbaud, m1Pass);
                    }
                    else
                    {
                        // For a serial SLE4442 reader a "Write" request returns true before any
                        // reader is created, so cardNo is not read.
                        if (readOrWrite == "Write")
                        {
                            //如果是写卡再执行 会引发怪异问题
                            return true;
                        }
                        rw = new RW_SLE4442();
                        rw.Init(rdcom, rdbaud, m1Pass);
                    }
                }
                else if (icType == "SLE4428")
                {
                    rw = new RW_SLE4428();
                    rw.Init(rdcom, rdbaud, m1Pass);
                    // For SLE4428 a "Write" request first calls SetIcrwPass; a false result fails
                    // with a fixed message.
                    if (readOrWrite == "Write") 
                    {
                        try
                        {
                            if (!rw.SetIcrwPass())
                            {
                                //防止0480读卡器返回的信息和0481读卡器返回的信息不一致
                                msg = "写卡失败！";
                                return false;
                            }
                        }
                        catch(Exception ex)
                        {
                            // An exception with exactly this message text is tolerated and the id
                            // is still read; any other exception fails with its own message.
                            if (!ex.Message.Equals("已发卡或是不合法卡，请换卡！") ) 
                            {
                                msg = ex.Message;
                                return false;
                            }
                        }
                    }
                }
                else if (rdType == "非接触IC卡(YLE-280)")
                {
                    // Same handling as in WriteCardNoToIC: any card type not matched above is read
                    // as M1 on this model, with the same password check.
                    icType = "M1";
                    m1Pass = ComFunc.GetSysParm("M1", "").Trim();
                    rw = new RW_YLE_280();
                    rw.Init(rdcom, rdbaud, m1Pass);

                    if (m1Pass.Trim() != "" && pwd.Trim() != "")
                    {
                        if (m1Pass.Trim() != pwd.Trim())
                        {
                            msg = "后台设置卡密码和输入的卡密码不符合！";
                            return false;
                        }
                    }
                }

                if (readOrWrite == "Write")
                {
                    if (icType == "SLE4442" && rdcom.ToLower() != "usb")
                    {
                        //写卡请求的时候 不执行 会引出怪异问题
                        return true;
                    }
                }

                // cardNo is overwritten only here, after every check has passed.
                cardNo = rw.GetCardId();
            }
            catch (Exception exc)
            {
                // Unlike WriteCardNoToIC, errors here are neither logged nor shown; they appear
                // only in msg.
                msg = exc.Message;
                return false;
            }
            finally
            {
                if (rw!=null)
                {
                    rw.Close();
                }                
            }

            return true;
        }

        /// <summary>
        /// 清卡
        /// </summary>
        /// <returns></returns>
        public static bool BlankOut(string cardNo, ref string msg)
        {
            // Clears the card numbered cardNo. The reader class depends only on the reader model,
            // whatever card type is saved: the LF class for 龙飞RF-01, the YLE-280 class for that
            // model, and the MW RF35LT class for every other model, 德卡D3 included.
            string icType = string.Empty;
            string rdType = string.Empty;
            string rdcom = string.Empty;
            string m1Pass = string.Empty;
            int rdbaud = 0;

            if (!CheckICParm(ref icType, ref rdType, ref rdbaud, ref rdcom, ref msg))
            {
                return false;
            }

            // The stored password is read for every card type here, not only for M1.
            m1Pass=ComFunc.GetSysParm("M1", "").Trim();

            try
            {
                IReadWriter rw = new RW_X86_MW_RF35LT_M1();
                if (rdType == "龙飞RF-01")
                {
                    rw= new RW_X86_LF_M1();
                }else if (rdType == "非接触IC卡(YLE-280)")
                {
                    icType = "M1";
                    m1Pass = ComFunc.GetSysParm("M1", "").Trim();
                    rw = new RW_YLE_280();
                }
                rw.Init(rdcom, rdbaud, m1Pass);
                // Init must succeed before BlankOut runs; any exception from either call ends up
                // in msg.
                rw.BlankOut(cardNo);
            }
            catch (Exception exc)
            {
                msg = exc.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 读系统参数
        /// </summary>
        /// <param name="sysVarId"></param>
        /// <returns></returns>
        public static string GetSysParm(string sysVarId, string defaultStr)
        {
            // 参数类型和参数 返回结果  
            string strSQL = string.Format("select top 1 sys_var_value from t_sys_system where sys_var_id='{0}' ", SqlText(sysVarId));
            // The id is quote-escaped into a single-row lookup. If GetSingle returns null, the
            // default is used, and TryStr turns the result into a string. For example,
            // GetSysParm("M1", "") with no row gives "".
            return (DbHelper.Instance.GetSingle(strSQL) ?? defaultStr).TryStr();
        }

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubling single quotes keeps the value inside a T-SQL string literal, e.g. it's
            // becomes it''s; null is returned unchanged.
            return value == null ? null : value.Replace("'", "''");
        }


        public static bool GetCardPwd(ref string cardpwd, ref string msg)
        {

            // Reads the password stored on an M1-style card into cardpwd. Reader selection is the
            // same as in BlankOut.
            string icType = string.Empty;
            string rdType = string.Empty;
            string rdcom = string.Empty;
            string m1Pass = string.Empty;
            int rdbaud = 0;

            if (!CheckICParm(ref icType, ref rdType, ref rdbaud, ref rdcom, ref msg))
            {
                return false;
            }

            // SLE cards report success at once and leave cardpwd and msg unchanged.
            if (icType == "SLE4442"|| icType == "SLE4428")
            {
                return true;
            }

            m1Pass = ComFunc.GetSysParm("M1", "").Trim();

            try
            {
                IReadWriter rw = new RW_X86_MW_RF35LT_M1();
                if (rdType == "龙飞RF-01")
                {
                    rw = new RW_X86_LF_M1();
                }
                else if (rdType == "非接触IC卡(YLE-280)")
                {
                    icType = "M1";
                    m1Pass = ComFunc.GetSysParm("M1", "").Trim();
                    rw = new RW_YLE_280();
                }


                rw.Init(rdcom, rdbaud, m1Pass);

                // cardpwd is overwritten only when Init and GetCardPass both succeed.
                cardpwd= rw.GetCardPass();
            }
            catch (Exception exc)
            {
                msg = exc.Message;
                return false;
            }

            return true;
        }

        public static bool ClearCardPwd(ref string cardId, ref string msg, string pwd)
        {

            // Checks the password, then clears the card with BlankOut, using the same MW RF35LT
            // and 龙飞RF-01 choice as elsewhere.
            string icType = string.Empty;
            string rdType = string.Empty;
            string rdcom = string.Empty;
            string m1Pass = string.Empty;
            int rdbaud = 0;

            if (!CheckICParm(ref icType, ref rdType, ref rdbaud, ref rdcom, ref msg))
            {
                return false;
            }

            // SLE cards are refused with a message, before any database or reader access.
            if (icType == "SLE4442" || icType == "SLE4428")
            {
                msg = "SLE4442、SLE4428类型卡不支持此功能！";
                return false ;
            }

            m1Pass = ComFunc.GetSysParm("M1", "").Trim();

            // Here the passwords must match whenever either one is non-empty. For example, stored
            // "" with pwd "1" fails, whereas GetCardNoFromIC compares only when both are set.
            if (m1Pass.Trim() != "" || pwd.Trim() != "")
            {
                if (m1Pass.Trim() != pwd.Trim())
                {
                    msg = "后台设置卡密码和输入的卡密码不符合！";
                    return false;
                }
            }

            try
            {

                // Only 龙飞RF-01 gets the LF class; every other model, YLE-280 included, uses the MW
                // RF35LT class.
                if (rdType == "龙飞RF-01")
                {
                    IReadWriter rw = new RW_X86_LF_M1();
                    rw.Init(rdcom, rdbaud, m1Pass);
                    rw.BlankOut(cardId);
                }
                else
                {
                    RW_X86_MW_RF35LT_M1 rw = new RW_X86_MW_RF35LT_M1();
                    rw.Init(rdcom, rdbaud, m1Pass);
                    rw.BlankOut(cardId);
                }

 
            }
            catch (Exception exc)
            {
                msg = exc.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获取流水号
        /// </summary>
        /// <param name="sheetId"></param>
        /// <param name="branchID"></param>
        /// <returns></returns>
        public static string GetSheetValue(string sheetId, string  branchID)
        {
            // Returns the next value of the daily sequence for the sheetId and branch pair as a
            // bare number string, and stores it back in t_sys_sheetno_flow. An empty sheetId
            // returns "" without touching the database.
            int iValue = 1;
            string sheetNo = "";
            string returnValue = string.Empty;
            string strSQL = "";
            System.Text.StringBuilder strSB = new System.Text.StringBuilder();
                if (sheetId != "")
                {
                    strSB.Append(" SELECT sheet_value ");
                    strSB.Append(" FROM t_sys_sheetno_flow    ");
                    strSB.Append(" WHERE sheet_id ='" + SqlText(sheetId) + "' ");
                    strSB.Append(" and branch_no='"+SqlText(branchID)+"' ");

                    //防止sheet_value为空
                    if (DbHelper.Instance.GetSingle(strSB.ToString()) == null)
                    {
                        // The first call for a pair inserts a row with sheet_value 1 and the
                        // current time, and the sequence starts at "1".
                        string insertSql = "insert into t_sys_sheetno_flow(sheet_id,branch_no,sheet_value,temp_value,last_time)";
                        insertSql += "values('" + SqlText(sheetId) + "','" + SqlText(branchID) + "','1','0',getdate())";
                        DbHelper.Instance.GetSingle(insertSql);

                        //返回值重新赋值
                        sheetNo = sheetId + branchID + DateTime.Now.ToString("yyMMdd") + "0001";
                        returnValue = "1";
                    }
                    else
                    {

                        returnValue = DbHelper.Instance.GetSingle(strSB.ToString()).ToString();

                        string nowDate = System.DateTime.Now.ToString("yyyy-MM-dd");
                        // Style 121 cut to 10 characters gives yyyy-MM-dd, so the row's last date
                        // can be compared as a string with today's local date.
                        string dbDate = DbHelper.Instance.GetSingle("SELECT convert(char(10),last_time,121) FROM t_sys_sheetno_flow  WHERE sheet_id ='" + SqlText(sheetId) + "' and branch_no='"+SqlText(branchID)+"'").ToString();
                        if (nowDate == dbDate)
                        {
                            // On the same day a stored 0 counts as 1, and the value then
                            // increments, wrapping after 9999. For example, stored 41 gives 42
                            // (suffix "0042"), stored 0 gives 2, and stored 9999 gives 1.
                            iValue = int.Parse(returnValue);
                            if (iValue == 0)
                            {
                                iValue = 1;
                            }
                            if (iValue < 9999)
                            {
                                strSQL = "Update t_sys_sheetno_flow set sheet_value = " + (iValue + 1).ToString() + ",last_time=getdate()  WHERE sheet_id ='" + SqlText(sheetId) + "'" +
                            "and branch_no='" + SqlText(branchID) + "'";
                                returnValue = (iValue + 1).ToString();
                            }
                            else
                            {
                                strSQL = "Update t_sys_sheetno_flow set sheet_value = 1,last_time=getdate() WHERE sheet_id ='" + SqlText(sheetId) + "'" +
                            "and branch_no='" + SqlText(branchID) + "'";
                                returnValue = "1";
                            }
                            sheetNo = sheetId + branchID + DateTime.Now.ToString("yyMMdd") + returnValue.PadLeft(4, '0');
                        }
                        else
                        {
                            // The first call on a new day resets the sequence to 1.
                            sheetNo = sheetId + branchID + DateTime.Now.ToString("yyMMdd") + "0001";
                            strSQL = "Update t_sys_sheetno_flow set sheet_value = 1,last_time=getdate() WHERE sheet_id ='" + SqlText(sheetId) + "'" +
                        "and branch_no='" + SqlText(branchID) + "'";
                            returnValue = "1";
                        }
                    }

                    string validateTable = "t_rm_payflow";
                    string validateField = "flow_no";

                    //防止发生重复
                    string validateSql = "select count(1) from " + validateTable + " where " + validateField + "='" + SqlText(sheetNo) + "'";
                    // When the built number already exists as a flow_no in t_rm_payflow, the
                    // largest flow_no with today's prefix is found and the digits after the prefix
                    // are parsed and incremented. That value becomes both the returned number and
                    // the stored sheet_value. For example, a largest suffix of 0042 gives 43.
                    if (DbHelper.Instance.Exists(validateSql))
                    {
                        string getMaxNumSql = "select max(" + validateField + ") from " + validateTable + " where " + validateField + " like'" + SqlText(sheetId) + SqlText(branchID) + System.DateTime.Now.ToString("yyMMdd") + "%'";

                        // The suffix starts after the sheetId, branch and six-digit date prefix,
                        // so that prefix length must match the stored flow numbers.
                        int iMaxValue = int.Parse(DbHelper.Instance.GetSingle(getMaxNumSql).ToString().Trim().Substring((sheetId + branchID + System.DateTime.Now.ToString("yyMMdd")).Length)) + 1;

                        sheetNo = sheetId + branchID + DateTime.Now.ToString("yyMMdd") + iMaxValue.ToString().PadLeft(4, '0');

                        strSQL = "Update t_sys_sheetno_flow set sheet_value = '" + iMaxValue.ToString() + "',last_time=getdate() WHERE sheet_id ='" + SqlText(sheetId) + "'" +
                                                "and branch_no='" + SqlText(branchID) + "'";
                        returnValue = iMaxValue.ToString();
                    }

                    //执行
                    DbHelper.Instance.ExecuteSql(strSQL);
                }
            // Only the bare number is returned; GetSheetNo adds the prefix and padding.
            return returnValue;
        }

        /// <summary>
        /// 获取开卡号
        /// </summary>
        /// <param name="sheetType"></param>
        /// <param name="branchID"></param>
        /// <returns></returns>
        public static string GetSheetNo(string sheetType, string branchID)
        {
            // This default applies when GetSheetValue returns "", which happens for an empty
            // sheetType.
            string sheetNo = sheetType + branchID + System.DateTime.Now.ToString("yyMMdd") + "0001";

            string tmpvalue = GetSheetValue(sheetType, branchID);
            if (tmpvalue.Trim() != "")
            {
                // The number is prefix, branch, yyMMdd and the value padded to four digits. For
                // example, "K", "01" and value 7 give "K01" + yyMMdd + "0007". PadLeft does not
                // shorten, so a value of 10000 stays five digits.
                sheetNo = sheetType + branchID + DateTime.Now.ToString("yyMMdd") + tmpvalue.PadLeft(4, '0');
            }

            return sheetNo;
        }

        #region 日志记录
        /// <summary>
        /// 输出日志
        /// </summary>
        public static void WriteLog(string strLog)
        {
            // Only an exactly empty string is skipped.
            if (strLog == string.Empty)
                return;
            // One file per day, EvipLog + yyyyMMdd + .txt, in a log folder under the application
            // startup path.
            string logPath = Application.StartupPath + "\\log\\EvipLog" + System.DateTime.Now.ToString("yyyyMMdd") + ".txt";
            FileStream fs = null;
            StreamWriter sw = null;
            try
            {
                // The folder is everything before the last backslash of the path and is created
                // when absent.
                string logDir = logPath.Substring(0, logPath.LastIndexOf("\\"));
                if (!Directory.Exists(logDir))//如果不存在则创建
                {
                    Directory.CreateDirectory(logDir);
                }
                // Any attribute set other than exactly Normal, such as ReadOnly or Archive, is
                // replaced with Normal before appending.
                if (File.Exists(logPath) && File.GetAttributes(logPath) != FileAttributes.Normal)
                    File.SetAttributes(logPath, FileAttributes.Normal);
                // Append mode creates the file when it does not exist.
                fs = new FileStream(logPath, FileMode.Append, FileAccess.Write);
                sw = new StreamWriter(fs);
                sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "   " + strLog);
                sw.Close();
                fs.Close();
            }
            catch
            {
                // Logging errors are swallowed; the writer and stream are closed if they were
                // opened.
                if (sw != null)
                    sw.Close();
                if (fs != null)
                    fs.Close();
            }
        }
        #endregion
    }
}
