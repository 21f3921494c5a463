/*
 * Reads VIP type ids and names from t_rm_vip_type into a DataTable through the shared DbHelper
 * instance.
 */
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using albeLix.Tools.Infrastructure;

namespace albeLix.Tools.EVipManager.BLL
{
    public class VipTypeBLL
    {
        public DataTable GetVipTypeList()
        {
            string SQLString = "select type_id,type_name from t_rm_vip_type";
            // The query has no placeholders, so it passes an empty parameter array.
            return DbHelper.Instance.GetData(SQLString, new SqlParameter[0]);
        }
    }
}
