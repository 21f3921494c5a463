/*
 * Scans member cards for stored balances that a remote service cannot decrypt, and rewrites the
 * flagged ones. A search builds a parameterised query from the filter controls, loads the cards on
 * a background task, then posts each stored residual_amt to the service's decrypt endpoint and
 * writes the outcome into that row's state column. When the scan ends or is stopped, rows whose
 * state is neither "正常" nor empty are copied into a second table for the problem tab. The repair
 * button takes each checked card's amount from VipDAL, encrypts it through the same endpoint and
 * saves it back. Both workers touch the grids only through Invoke, and the finish flag tells the
 * paint handlers when they may draw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using albeLix.Tools.Infrastructure;
using Newtonsoft.Json;

namespace VipDecrypt
{
    public partial class FrmDecrypt : Form
    {
        /// <summary>
        /// Rows of the latest search; the worker replaces this reference with the query result, and
        /// the grid and CopyDataToFix read it afterwards.
        /// </summary>
        DataTable dtAll;
        /// <summary>
        /// Copy of the flagged rows plus a bool checked column, bound to dgvFix and rebuilt after
        /// each finished scan.
        /// </summary>
        DataTable dtNeedFix;
        /// <summary>
        /// Checked by the scan loop before each row; btnStop_Click cancels it, and a cancelled
        /// source is replaced with a new one before it is used again.
        /// </summary>
        private CancellationTokenSource source = new CancellationTokenSource();
        /// <summary>
        /// Token handed to the scan continuation when a search starts.
        /// </summary>
        private CancellationToken token;
        private string baseUrl = "";
        /// <summary>
        /// Start time of the current scan, read by timer1_Tick for the elapsed-time label.
        /// </summary>
        DateTime scanStart = DateTime.Now;

        public FrmDecrypt()
        {
            InitializeComponent();
            this.dtAll = new DataTable();
            this.dtNeedFix = new DataTable();
            // The result grid is display-only; the scan moves its selection in code to show the
            // current row.
            dgvAll.Enabled = false;
        }

        public void InitData()
        {
            // Empties the previous result and rebinds it before a new search; setting finish lets
            // the paint handlers draw again until the worker clears it.
            if (dtAll != null)
            {
                this.dtAll.Clear();
                GC.Collect();
            }
            this.dgvAll.DataSource = dtAll;
            dgvAll.Invalidate();
            finish = true;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (!CheckUrl())
            {
                txtvipshopurl.Focus();
                return;
            }

            // Resets the toolbar counters, then runs the scan as three chained tasks: query,
            // per-row decryption, and UI cleanup.
            btnSearch.Enabled = false;
            lblPrg.Text = "0/0";
            ctlPrg.Value = 0;
            ctlPrg.Maximum = 0;
            lblErrCount.Text = "0";
            tbControl.SelectedTab = tpAll;
            InitData();
            btnStop.Visible = true;
            this.ctlPrg.Style = ProgressBarStyle.Continuous;
            baseUrl = txtvipshopurl.Text.Trim().TrimEnd('/');
            List<SqlParameter> sqlParams;
            // The WHERE text holds only parameter names; the values travel in sqlParams.
            string sqlWhere = BuildWhere(out sqlParams);
            // A source cancelled by the stop button cannot be reused, so a fresh one and its token
            // are created here.
            if (source.IsCancellationRequested)
            {
                source = new CancellationTokenSource();
                token = source.Token;
            }
            // First task: loads the cards off the UI thread and binds them; a null result throws
            // so the final step shows the error.
            Task.Factory.StartNew(() =>
            {
                this.scanStart = DateTime.Now;
                // Restarting the timer on the UI thread makes the elapsed label count from the
                // scanStart just set.
                this.Invoke(new MethodInvoker(() =>
                {
                    timer1.Stop();
                    timer1.Start();
                }));
                // While false, both RowPostPaint handlers skip drawing, so rows are not numbered
                // or coloured as they fill in.
                finish = false;
                this.dtAll = VipDAL.GetVipData(sqlWhere, sqlParams.ToArray());
                if (this.dtAll == null)
                {
                    throw new Exception("查询会员数据失败！");
                }
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        // The progress bar switches from continuous to blocks once the row count
                        // is known; e.g. 250 cards set Maximum to 250.
                        ctlPrg.Style = ProgressBarStyle.Blocks;
                        if (dtAll != null)
                        {
                            ctlPrg.Maximum = dtAll.Rows.Count;
                        }
                        ctlPrg.Value = 0;
                        this.dgvAll.DataSource = dtAll;
                        this.dgvAll.Invalidate();
                    }));
                }

            }).ContinueWith((task) =>
            {
                // Rethrows a failed query, so the last step reports it.
                task.Wait();
                int recordCount;
                // An empty result ends the scan here; the last step still runs and CopyDataToFix
                // returns at once.
                if (dtAll.Rows.Count <= 0)
                {
                    finish = true;
                    return;
                }
                for (int i = 0; i < dtAll.Rows.Count; i++)
                {
                    // Stop is honoured between rows: the loop resets the source and returns, and
                    // the last step then copies only the rows already scanned.
                    if (source.IsCancellationRequested)
                    {
                        source = new CancellationTokenSource();
                        token = source.Token;
                        finish = true;
                        return;
                    }
                    recordCount = dtAll.Rows.Count;
                    DataRow row = dtAll.Rows[i];
                    // The query fills state with '' for every card, so each row is decrypted once;
                    // the decrypted text is discarded and only msg, "正常" or an error text, is kept
                    // as the row's state.
                    if (row["state"].ToString() == "")
                    {
                        string msg = "";
                        DecryptResidual(baseUrl, row["residual_amt"].ToString(), out msg);
                        // The grid is bound to this table, so the row changes on the UI thread.
                        this.Invoke(new MethodInvoker(() =>
                        {
                            row["state"] = msg;
                            row.Table.AcceptChanges();
                        }));
                        if (this.toolbar1.InvokeRequired)
                        {
                            this.toolbar1.Invoke(new MethodInvoker(() =>
                            {
                                // Shows a 1-based position, e.g. the 5th of 250 rows gives
                                // "5/250"; each row whose msg is not "正常" adds one to the red
                                // error count.
                                this.lblPrg.Text = (i + 1).ToString() + "/" + recordCount.ToString();
                                this.ctlPrg.Maximum = recordCount;
                                this.ctlPrg.Value = i + 1;
                                if (msg != "正常")
                                {
                                    lblErrCount.Text = (Int32.Parse(this.lblErrCount.Text) + 1).ToString();
                                }
                                this.toolbar1.Invalidate();
                            }));
                        }
                        if (dgvAll.InvokeRequired)
                        {
                            this.dgvAll.Invoke(new MethodInvoker(() =>
                            {
                                if (this.dgvAll.Rows.Count > 0)
                                {
                                    // Selecting row i and making its first cell current scrolls
                                    // the grid to the card being checked.
                                    this.dgvAll.Rows[i].Selected = true;
                                    this.dgvAll.CurrentCell = this.dgvAll.Rows[i].Cells[0];
                                }
                            }));
                        }
                    }

                }

            }, token).ContinueWith((task) =>
            {
                // Runs after the scan task whether it finished, failed or was cancelled, since no
                // continuation option limits it.
                finish = true;
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        timer1.Stop();
                        if (task.Exception != null)
                        {
                            // GetBaseException digs through the nested AggregateExceptions, so a
                            // failed query shows "查询会员数据失败！" itself.
                            MessageBox.Show(task.Exception.GetBaseException().Message);
                        }
                        // Builds the problem tab from whatever rows received a state, including
                        // after a stop.
                        CopyDataToFix();
                        btnSearch.Enabled = true;
                        btnStop.Visible = false;
                    }));
                }
            }
            );
        }

        /// <summary>
        /// Shared between the workers and the paint handlers; true whenever no scan is filling
        /// rows.
        /// </summary>
        private bool finish = false;
        private void dgvAll_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (!finish)
            {
                return;
            }
            // Draws the 1-based row number right-aligned in the row header, 4 pixels short of the
            // header width.
            var rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, dgvAll.RowHeadersWidth - 4, e.RowBounds.Height);

            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                dgvAll.RowHeadersDefaultCellStyle.Font,
                rectangle,
                dgvAll.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);

            if (e.RowIndex >= 0)
            {
                DataGridViewRow row = dgvAll.Rows[e.RowIndex];
                if (row.IsNewRow)
                    return;
                //显示出错行
                DataGridViewCell cell = dgvAll.Rows[e.RowIndex].Cells["colState"];
                // Any state other than "正常" turns dark red; the HasStyle test sets the colour once
                // per cell rather than on every repaint.
                if ((cell.Value != DBNull.Value) && cell.Value != null && cell.Value.ToString().Trim() != "正常" && !cell.HasStyle)
                {
                    dgvAll.Rows[e.RowIndex].Cells["colState"].Style.ForeColor = Color.DarkRed;
                }
            }
        }

        /// <summary>
        /// 批量修复数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFix_Click(object sender, EventArgs e)
        {
            int selectCount = 0;
            int successCount = 0;
            if (string.IsNullOrEmpty(txtvipshopurl.Text.Trim()))
            {
                MessageBox.Show("请先输入商户地址") ;
                txtvipshopurl.Focus();
                return;
            }

            // Commits a checkbox still in edit mode so its value counts in the selection below.
            dgvFix.EndEdit();

            foreach (DataGridViewRow row in dgvFix.Rows)
            {
                // Clears earlier outcomes so the state column shows only this run's results.
                row.Cells["colFixState"].Value = "";
            }

            // Evaluated once here on the UI thread, so the worker below reads no checkboxes.
            var selectedRows = (from DataGridViewRow row in dgvFix.Rows
                               let cell = row.Cells["colChecked"]
                               where cell.Value != null && cell.Value != DBNull.Value && Convert.ToBoolean(cell.Value)
                               select row).ToList();

            if (selectedRows.Count() <= 0)
            {
                MessageBox.Show("没有待修复的数据");
                return;
            }

            selectCount = selectedRows.Count();
            //处理数据
            dgvFix.EndEdit();
            btnSearch.Enabled = false;
            baseUrl = txtvipshopurl.Text.Trim().TrimEnd('/');
            // Worker: checked cards are processed in order, with outcomes sent back to the grid
            // through Invoke; an encryption or save failure is recorded on the row and the loop
            // moves on, while an exception ends the whole run in the catch.
            Task.Factory.StartNew(() =>
           {
               try
               {
                   foreach (DataGridViewRow row in selectedRows)
                   {
                       string cardId = row.Cells["colFixCardId"].Value.ToString().Trim();
                       if (this.InvokeRequired)
                       {
                           this.dgvFix.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                           {
                               this.dgvFix.CurrentCell = row.Cells[0];
                               row.Selected = true;
                           }));
                       }
                       string msg = "";
                       // The new balance comes from VipDAL by card id; no value is treated as 0,
                       // so such a card is written with an encrypted zero.
                       decimal? amt = VipDAL.GetVipRemainAmtBySaveList(cardId);
                       if (!amt.HasValue)
                       {
                           amt = 0;
                       }
                       //加密余额
                       // The amount is sent as the decimal's ToString text in the current culture.
                       string strEncryption = EncryptResidual(baseUrl, amt.ToString(), out msg);
                       // An encryption failure marks the row "加密失败" and skips the save for that
                       // card.
                       if (msg != "正常")
                       {
                           if (this.dgvFix.InvokeRequired)
                           {
                               this.dgvFix.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                               {
                                   row.Cells["colFixState"].Value = "加密失败";
                               }));
                           }
                           continue;
                       }

                       // The old stored residual_amt is read from the bound DataRow and passed
                       // with the new encrypted value to the save.
                       DataRow dr = (row.DataBoundItem as DataRowView).Row;
                       if (VipDAL.ResetVipResidualAmt(cardId, dr["residual_amt"].ToString(), strEncryption))
                       {
                           successCount++;
                           if (this.dgvFix.InvokeRequired)
                           {
                               this.dgvFix.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                               {
                                   row.Cells["colFixState"].Value = "执行成功";
                                   // The balance column then shows the plain amount that was
                                   // encrypted and saved.
                                   row.Cells["colFixResidual"].Value = amt.Value;
                               }));
                           }
                       }
                       else
                       {
                           if (this.InvokeRequired)
                           {
                               this.dgvFix.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                               {
                                   row.Cells["colFixState"].Value = "执行失败";
                               }));
                           }
                       }
                   }
               }
               catch (Exception ex)
               {
                   // Shown from the worker thread; the finally block still restores the UI and
                   // reports the counts.
                   MessageBox.Show("加密异常：" + ex.ToString());
               }
               finally
               {

                   if (this.InvokeRequired)
                   {
                       this.Invoke(new MethodInvoker(() =>
                       {
                           btnSearch.Enabled = true;
                           // e.g. 10 checked cards with 8 successful saves gives a summary with
                           // [10] and [8].
                           MessageBox.Show(string.Format("修复完成,选中[{0}]项,修复[{1}]项", selectCount, successCount));

                           this.dgvFix.EndEdit();
                           // Removes rows whose State is "执行成功" from the problem list once the
                           // run has finished.
                           foreach (DataRow dr in dtNeedFix.Rows)
                           {
                               // "State" reaches the "state" column because DataTable column
                               // lookup ignores case when names are unique.
                               if (dr["State"] != null && dr["State"] != DBNull.Value)
                               {
                                   if (dr["State"].ToString() == "执行成功")
                                   {
                                       // Delete on a row that is not newly added only marks it, so
                                       // the foreach can keep enumerating; AcceptChanges below
                                       // then removes the marked rows.
                                       dr.Delete();
                                   }
                               }
                           }
                           dtNeedFix.AcceptChanges();
                           this.dgvFix.Invalidate();
                       }));
                   }
               }
           });
        }

        /// <summary>
        /// 解密余额
        /// </summary>
        /// <param name="baseUrl"></param>
        /// <param name="srcStr"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static string DecryptResidual(string baseUrl, string srcStr, out string msg)
        {
            // Posts amount and stype "1" as JSON to the service and returns its message as the
            // plain text; msg is "正常" on success.
            msg = "正常";
            try
            {
                string requestMsg = "";
                string url = baseUrl + "/api/eShopAPI/GetCardAmtDesOrEn";
                ApiRequestModel model = new ApiRequestModel();
                model.amount = srcStr.Trim();
                model.stype = "1";//1、解密2、加密
                string returnData = HttpHelper.HttpPost(url, JsonConvert.SerializeObject(model), ref requestMsg, 10000);
                ApiResultModel result = JsonConvert.DeserializeObject<ApiResultModel>(returnData);
                // Code 1 is the service's failure signal; the caller sees the message prefixed and
                // an empty return.
                if (result.Code == 1)
                {
                    msg = "调用连接失败！" + result.message;
                    return "";
                }

                msg = "正常";
                return result.message;
            }
            catch (Exception ex)
            {
                // A failed post, unreadable JSON or a null result all land here, and every failure
                // returns "".
                msg = "解密异常：" + (ex.Message ?? "");
            }

            return "";
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="baseUrl"></param>
        /// <param name="srcStr"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static string EncryptResidual(string baseUrl, string srcStr, out string msg)
        {
            // Same request as DecryptResidual with stype "2"; the returned message is the
            // encrypted text that btnFix_Click saves, and msg stays "正常" unless Code is 1 or an
            // exception occurs.
            msg = "正常";
            try
            {
                string requestMsg = "";
                string url = baseUrl + "/api/eShopAPI/GetCardAmtDesOrEn";
                ApiRequestModel model = new ApiRequestModel();
                model.amount = srcStr.Trim();
                model.stype = "2";//1、解密2、加密
                string returnData = HttpHelper.HttpPost(url, JsonConvert.SerializeObject(model), ref requestMsg, 10000);
                ApiResultModel result = JsonConvert.DeserializeObject<ApiResultModel>(returnData);
                if (result.Code == 1)
                {
                    msg = "调用连接失败！" + result.message;
                    return "";
                }

                return result.message;
            }
            catch (Exception ex)
            {
                msg = "加密异常：" + (ex.Message ?? "");
            }
            return "";
        }

        /// <summary>
        /// 启动、停用修复按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvFix_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header-row changes are ignored; otherwise the repair button is enabled only while at
            // least one row is checked, found by scanning every row.
            if (e.RowIndex < 0)
            {
                return;
            }
            bool isEnable = false;
            foreach (DataGridViewRow row in dgvFix.Rows)
            {
                DataGridViewCell cell = row.Cells["colChecked"];
                if (cell.Value != null && cell.Value != DBNull.Value && Convert.ToBoolean(cell.Value))
                {
                    isEnable = true;
                }
            }
            btnRepaire.Enabled = isEnable;
        }

        private void btnCheckedAll_Click(object sender, EventArgs e)
        {
            // The first EndEdit commits a cell being edited so that pending edit cannot replace
            // the values set below; each set fires CellValueChanged, which enables the repair
            // button.
            dgvFix.EndEdit();
            foreach (DataGridViewRow row in dgvFix.Rows)
            {
                row.Cells["colChecked"].Value = true;
            }
            dgvFix.EndEdit();
        }

        private void dgvFix_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (!finish)
            {
                return;
            }
            var rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, dgvFix.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                dgvFix.RowHeadersDefaultCellStyle.Font,
                rectangle,
                dgvFix.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);

            if (e.RowIndex >= 0)
            {
                DataGridViewRow row = dgvFix.Rows[e.RowIndex];
                if (row.IsNewRow)
                    return;
                //显示出错行
                DataGridViewCell cell = dgvFix.Rows[e.RowIndex].Cells["colFixState"];
                // Only states containing "成功" turn green, so "执行成功" rows stand out until they are
                // removed.
                if ((cell.Value != DBNull.Value) && cell.Value != null && cell.Value.ToString().Contains("成功") && !cell.HasStyle)
                {
                    dgvFix.Rows[e.RowIndex].Cells["colFixState"].Style.ForeColor = Color.Green;
                }
            }
        }

        private string BuildWhere(out List<SqlParameter> sqlParams)
        {
            sqlParams = new List<SqlParameter>();
            // The literal '' state column gives every row an empty status for the scan to fill;
            // 1=1 lets each filter below start with AND.
            StringBuilder sb = new StringBuilder("select '' state, card_id,card_no,type_name card_type,vip_name,mobile,residual_amt from t_rm_vip_info with(nolock) left join t_rm_vip_type on t_rm_vip_info.card_type=type_id  where 1=1 ");

            if (!string.IsNullOrEmpty(txtBranch.Text))
            {
                sb.Append(" AND branch_no like @branch_no");
                // Prefix match on the trimmed branch text, e.g. "01" becomes "01%".
                sqlParams.Add(new SqlParameter("@branch_no", txtBranch.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(txtCardId.Text))
            {
                // One parameter is compared with both card_id and card_no.
                sb.Append(" AND (card_id=@card_id or card_no=@card_id)");
                sqlParams.Add(new SqlParameter("@card_id", txtCardId.Text.Trim()));
            }
            if (chkEnable.Checked)
            {
                // Limits the scan to cards whose card_status is '0'.
                sb.Append(" AND (card_status='0')");
            }
            if (chkType.CheckedItems.Count > 0)
            {//选择会员类型
                List<string> typeParams = new List<string>();
                int typeIndex = 0;
                foreach (t_rm_vip_type x in chkType.CheckedItems)
                {
                    // Each checked type gets its own parameter; two checked types give "in
                    // (@card_type0,@card_type1)".
                    string paramName = "@card_type" + typeIndex++;
                    typeParams.Add(paramName);
                    sqlParams.Add(new SqlParameter(paramName, x.type_id + ""));
                }
                string strType = String.Join(",", typeParams);
                sb.AppendFormat(" AND (t_rm_vip_info.card_type in ({0}))", strType);
            }
            return sb.ToString();
        }

        private void FrmDecrypt_Load(object sender, EventArgs e)
        {
            // ServerUrl from configuration overrides the designer's default address; the type list
            // is loaded once here and a null list adds nothing.
            string url = Gfunc.GetConfigValue("ServerUrl", "http://localhost:56789");
            txtvipshopurl.Text = url;
            List<t_rm_vip_type> types = VipDAL.GetVipTypes();
            foreach (var x in types ?? new List<t_rm_vip_type>())
            {
                chkType.Items.Add(x);
            }
        }

        private void btnUnselectAll_Click(object sender, EventArgs e)
        {
            dgvFix.EndEdit();
            foreach (DataGridViewRow row in dgvFix.Rows)
            {
                row.Cells["colChecked"].Value = false;
            }
            dgvFix.EndEdit();
        }

        private void btnStr_Click(object sender, EventArgs e)
        {
            if (!CheckUrl())
            {
                return;
            }
            baseUrl = txtvipshopurl.Text.Trim().TrimEnd('/');
            // The string tool gets the same trimmed base URL; using disposes the dialog once it
            // closes.
            using (var frm = new FrmStrDecrypt() { BaseUrl = baseUrl, MaximizeBox = false, StartPosition = FormStartPosition.CenterScreen })
            {
                frm.ShowDialog();
            }
        }

        private bool CheckUrl()
        {
            if (string.IsNullOrEmpty(txtvipshopurl.Text.Trim()))
            {
                MessageBox.Show("请先输入商户地址");
                return false;
            }
            return true;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            timer1.Stop();
            // Cancel only flags the source; the running loop sees it before its next row, and the
            // final step later repeats these UI resets and fills the problem tab.
            source.Cancel();
            btnSearch.Enabled = true;
            btnStop.Visible = false;
        }

        public void CopyDataToFix()
        {
            if (dtAll == null || dtAll.Rows.Count <= 0)
            {
                return;
            }
            dgvAll.Refresh();
            // Rows still '' were not scanned before a stop and are left out together with the "正常"
            // ones.
            DataRow[] arr = dtAll.Select("State<>'正常' AND State<>''");
            if (arr.Length <= 0)
            {
                MessageBox.Show("扫描完成，无问题数据！");
                return;
            }
            MessageBox.Show("扫描完成，共[" + arr.Length + "]条问题数据，请处理！");
            //问题数据
            dtNeedFix = dtAll.Clone();
            dtNeedFix.Columns.Add("checked", typeof(bool));
            foreach (DataRow row in arr)
            {
                dtNeedFix.Rows.Add(row.ItemArray);
            }
            // AcceptChanges marks the copied rows unchanged, which lets btnFix_Click delete them
            // in place later.
            dtNeedFix.AcceptChanges();
            tbControl.SelectedTab = tpNeedFix;
            this.dgvFix.DataSource = dtNeedFix;
            this.dgvFix.Invalidate();

            // Checks every problem row, which also enables the repair button through
            // CellValueChanged.
            btnCheckedAll.PerformClick();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Elapsed time is turned into a time of day, e.g. 3725 seconds shows "01:02:05"; past
            // 24 hours it wraps.
            this.lblTime.Text = new DateTime((DateTime.Now - scanStart).Ticks).ToString("HH:mm:ss");
        }

        private void dgvFix_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Commits a checkbox click at once, so CellValueChanged fires on the click rather than
            // when the cell loses focus.
            if (this.dgvFix.IsCurrentCellInEditMode)
            {
                dgvFix.EndEdit();
            }
        }
    }
}
