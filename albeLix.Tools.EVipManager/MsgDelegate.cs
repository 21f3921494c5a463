using albeLix.Tools.EVipManager.Device;
using System.Windows.Forms;

namespace albeLix.Tools.EVipManager
{
    /// <summary>
    /// Callback with no arguments that asks the form to reload its grid, so worker code can refresh
    /// the view without holding a reference to the grid.
    /// </summary>
    public delegate void BindGridViewDelegate();

    /// <summary>
    /// 设置控件状态属性
    /// </summary>
    public delegate void SetControlEnableDelegate(string contName, bool value);

    /// <summary>
    /// 设置控件可见属性
    /// </summary>
    public delegate void SetControlVisibleDelegate(bool value);


    /// <summary>
    /// 设置控件文本
    /// </summary>
    public delegate void SetControlTextDelegate(string text);

    /// <summary>
    /// 设置lable标签文本
    /// </summary>
    public delegate void SetLableTextDelegate(string contName, string text);


    /// <summary>
    /// 设置GridView选中状态委托
    /// </summary>
    public delegate void SetGidViewSlectedDelegate(int index);


}
