<%@ Page Language="C#" %>
<%@ Register TagPrefix="zx" Namespace="Zalsavex.Web.UI.WebControls" Assembly="Zalsavex.WebControls" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>SpeackyCalendar cases</title></head>
<body>
    <form id="form1" runat="server">
        <zx:SpeackyCalendar ID="Calendar" runat="server" ShowWeekNumber="true" Format="dddd dd\mm\yyyy" Width="200px" />
        <asp:Button ID="Submit" runat="server" Text="Submit" />
        <asp:Label ID="Result" runat="server" Text='<%# Calendar.SelectedDate.ToString("dd/MM/yyyy") %>' />
    </form>
</body>
</html>
<script runat="server">
    void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
            Calendar.SelectedDate = new DateTime(2024, 2, 29);
    }

    protected override void OnPreRender(EventArgs e) { base.OnPreRender(e); Result.DataBind(); }
</script>
