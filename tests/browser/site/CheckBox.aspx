<%@ Page Language="C#" %>
<%@ Register TagPrefix="zx" Namespace="Zalsavex.Web.UI.WebControls" Assembly="Zalsavex.WebControls" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>CheckBoxThreeState cases</title></head>
<body>
    <form id="form1" runat="server">
        <zx:CheckBoxThreeState ID="Disabled" runat="server" Text="Disabled" Enabled="false" CheckState="Checked" />
        <zx:CheckBoxThreeState ID="TwoStates" runat="server" Text="Two states" ThreeState="false" />
        <asp:Button ID="Submit" runat="server" Text="Submit" />
        <asp:Label ID="Result" runat="server" Text='<%# TwoStates.CheckState + "," + TwoStates.Checked %>' />
    </form>
</body>
</html>
<script runat="server">
    protected override void OnPreRender(EventArgs e) { base.OnPreRender(e); Result.DataBind(); }
</script>
