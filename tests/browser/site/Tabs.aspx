<%@ Page Language="C#" %>
<%@ Register TagPrefix="zx" Namespace="Zalsavex.Web.UI.WebControls" Assembly="Zalsavex.WebControls" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>TabStrip cases</title>
    <script type="text/javascript">
        var tabEvents = [];
        function tabChanged(strip) { tabEvents.push(strip.SelectedIndex); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <zx:TabStrip ID="Empty" runat="server" />
        <zx:TabStrip ID="Added" runat="server" ClientSideOnSelectedIndexChange="tabChanged">
            <Tabs>
                <zx:TabItem ID="Declared" runat="server" Text="Declared">
                    <ContentTemplate>Declared content</ContentTemplate>
                </zx:TabItem>
            </Tabs>
        </zx:TabStrip>
        <asp:Button ID="Submit" runat="server" Text="Submit" />
        <asp:Label ID="Result" runat="server" Text='<%# Added.SelectedIndex %>' />
    </form>
</body>
</html>
<script runat="server">
    void Page_Load(object sender, EventArgs e)
    {
        TabItem item = new TabItem();
        item.ID = "InCode";
        item.Text = "Added in code";
        Added.Tabs.Add(item);
    }

    protected override void OnPreRender(EventArgs e) { base.OnPreRender(e); Result.DataBind(); }
</script>
