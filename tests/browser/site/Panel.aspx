<%@ Page Language="C#" %>
<%@ Register TagPrefix="zx" Namespace="Zalsavex.Web.UI.WebControls" Assembly="Zalsavex.WebControls" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>CollapsablePanel cases</title>
    <script type="text/javascript">
        var panelEvents = [];
        function panelCollapsed(panel) { panelEvents.push('collapsed ' + panel.ID); }
        function panelExpanded(panel) { panelEvents.push('expanded ' + panel.ID); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <zx:CollapsablePanel ID="Panel" runat="server" Title="Starts collapsed" Collapsed="true"
            MinimizeImageUrl="~/min.gif" MaximizeImageUrl="~/max.gif"
            ClientSideOnCollapsed="panelCollapsed" ClientSideOnExpanded="panelExpanded">
            <ContentTemplate>Panel content</ContentTemplate>
        </zx:CollapsablePanel>
        <%-- A form larger than nginx's 16 KB in-memory request body buffer. --%>
        <input type="hidden" name="Filler" value="<%= new string('x', 20000) %>" />
        <asp:Button ID="Submit" runat="server" Text="Submit" />
        <asp:Label ID="Result" runat="server" Text='<%# Panel.Collapsed %>' />
    </form>
</body>
</html>
<script runat="server">
    protected override void OnPreRender(EventArgs e) { base.OnPreRender(e); Result.DataBind(); }
</script>
