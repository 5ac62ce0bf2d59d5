/*
 * Three check states: off, on, or partly (indeterminate) checked.
 */
namespace Zalsavex.Web.UI.WebControls
{
    public enum CheckState { Unchecked, Checked, Indeterminate };

}
