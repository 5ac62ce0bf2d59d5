using System.Web.UI;
using System.Web.UI.WebControls;
using JavaScriptManager;
using Page = System.Web.UI.Page;

namespace Zalsavex.Web.UI.WebControls
{
}
