using System.Web.UI.Design.WebControls;

namespace Zalsavex.Web.UI.WebControls
{
    /// <summary>
    /// Design-time designers of the composite controls; the base class draws them from their
    /// child controls.
    /// </summary>
    public class CollapsablePanelDesgner : CompositeControlDesigner { }

    public class TabStripDesgner : CompositeControlDesigner { }

    public class SpeackyCalendarDesgner : CompositeControlDesigner { }
}
