<%@ Page Language="C#" MasterPageFile="app-frame.master" Title="MaxBlox" %>
<script runat="server">
    // The home page after sign-in: the frame shows the menu.
    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (Session["userid"] == null) { Response.Redirect(new security().SessionExpiryURL); }
        Theme = Session["Theme"].ToString();
    }
</script>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder3" runat="server">
    <div class="mbMessage">Welcome, <%= HttpUtility.HtmlEncode(Session["userid"].ToString()) %>. Choose a menu above.</div>
</asp:Content>
