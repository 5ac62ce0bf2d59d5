<%@ Page Language="C#" %>
<%@ Register TagPrefix="zx" Namespace="Zalsavex.Web.UI.WebControls" Assembly="Zalsavex.WebControls" %>
<script runat="server">
    bool checkStateChanged;

    void Check_CheckStateChanged(object sender, EventArgs e)
    {
        checkStateChanged = true;
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        if (IsPostBack)
            Result.Text = string.Format("CheckState={0}; CheckStateChanged={1}; Collapsed={2}; SelectedIndex={3}; SelectedDate={4:dd/MM/yyyy}",
                Check.CheckState, checkStateChanged, Panel.Collapsed, Tabs.SelectedIndex, Calendar.SelectedDate);
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Zalsavex web controls</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>CheckBoxThreeState</h3>
        <zx:CheckBoxThreeState ID="Check" runat="server" Text="Three states" AutoPostBack="true" OnCheckStateChanged="Check_CheckStateChanged" />

        <h3>CollapsablePanel</h3>
        <zx:CollapsablePanel ID="Panel" runat="server" Title="Details" Width="300px">
            <ContentTemplate>
                <p>Content of the collapsable panel.</p>
            </ContentTemplate>
        </zx:CollapsablePanel>

        <h3>TabStrip</h3>
        <zx:TabStrip ID="Tabs" runat="server" Width="300px" Height="80px">
            <Tabs>
                <zx:TabItem ID="FirstTab" runat="server" Text="First">
                    <ContentTemplate>Content of the first tab.</ContentTemplate>
                </zx:TabItem>
                <zx:TabItem ID="SecondTab" runat="server" Text="Second">
                    <ContentTemplate>Content of the second tab.</ContentTemplate>
                </zx:TabItem>
                <zx:TabItem ID="ThirdTab" runat="server" Text="Third">
                    <ContentTemplate>Content of the third tab.</ContentTemplate>
                </zx:TabItem>
            </Tabs>
        </zx:TabStrip>

        <h3>SpeackyCalendar</h3>
        <zx:SpeackyCalendar ID="Calendar" runat="server" Lang="English" Format="dd mmmm yyyy" Width="150px" />

        <p><asp:Button ID="Submit" runat="server" Text="Submit" /></p>
        <p><asp:Label ID="Result" runat="server" /></p>
    </form>
</body>
</html>
