using albeLix.Tools.Infrastructure.WebApi;
using CaldeTro;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace albeLix.Tools.Infrastructure
{
    /// <summary>
    /// 条码录入更新类型
    /// </summary>
    public enum EBarcodeRule
    {
        /// <summary>
        /// itemno+color+size
        /// </summary>
        ItmeNoColorSize = 0,
        /// <summary>
        /// itemno+size+color
        /// </summary>
        ItmeNoSizeColor = 1,
        /// <summary>
        /// itemno+size
        /// </summary>
        ItmeNoSize = 2,
        /// <summary>
        /// itemno+color
        /// </summary>
        ItmeNoColor = 4,
        /// <summary>
        /// itemno
        /// </summary>
        ItmeNo = 3,
    }

    /// <summary>
    /// 接口
    /// </summary>
    public interface IPlugin
    {
        void LoadPlugin();
        String PluginName { get; }
    }

    /// <summary>
    /// 当前操作的数据库切换的枚举类型
    /// </summary>
    public enum EDbName
    {
        /// <summary>
        /// 图书、百货库
        /// </summary>
        eShopFS5=6,
        /// <summary>
        /// 母婴孕婴店服装库
        /// </summary>
        EYBaby6= 7,
        
        /// <summary>
        /// 美妆
        /// </summary>
        eBeauty5_5 = 8
    }

    /// <summary>
    /// 继续下一步类型
    /// </summary>
    public enum EffentNextType
    {
        /// <summary>
        /// 继续下一步(不管怎么样)
        /// </summary>
        None = 0,

        /// <summary>
        /// 当有数据时继续下一步
        /// </summary>
        WhenHaveContine = 1,

        /// <summary>
        /// 当无数据时继续下一步
        /// </summary>
        WhenNoHaveContine = 2,

        /// <summary>
        /// 当有执行效果时继续下一步
        /// </summary>
        ExcuteEffectRows = 3,
        /// <summary>
        /// 终止后续操作，并弹出提示框提示用户
        /// </summary>
        SolicitationEvent = 4
    }
}
