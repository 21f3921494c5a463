/*
 * Holds a card type's identifier and display name.
 */
namespace VipDecrypt
{
    /// <summary>
    /// 会员卡类型
    /// </summary>
    public class t_rm_vip_type
    {
        public string type_id { get; set; }
        public string type_name { get; set; }

        /// <summary>
        /// Returns only the name, which is null until type_name is set.
        /// </summary>
        public override string ToString()
        {
            return type_name;
        }
    }
}
