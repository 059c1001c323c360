<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    // Sign-in: user id and password checked against the active users of sy_usr.
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["signout"] != null && !IsPostBack)
        {
            Session.Abandon();
        }
    }

    protected void btnSignIn_Click(object sender, EventArgs e)
    {
        HDDatabase hdd = new HDDatabase();
        DataRow drUser = hdd.GetTableRow("select af_row_id, user_id, theme, password from sy_usr where active = 1 and user_id = '"
            + txtUserId.Text.Trim().Replace("'", "''") + "'");
        if (txtUserId.Text.Trim() == "" || drUser == null || !security.verify(txtPassword.Text, drUser["password"].ToString()))
        {
            lblMessage.Text = "<div class=\"mbErrorMessage\">Invalid user id or password.</div>";
            return;
        }
        Session["userid"] = drUser["user_id"].ToString();
        Session["user_afrowid"] = drUser["af_row_id"].ToString();
        string theme = drUser["theme"].ToString();
        Session["Theme"] = theme != "" && System.IO.Directory.Exists(Server.MapPath("~/App_Themes/" + theme)) ? theme : ASP.global_asax.DefaultTheme;
        Session["servercon"] = System.Configuration.ConfigurationManager.ConnectionStrings["servercon"].ConnectionString;
        Session["URLs"] = null;
        Response.Redirect("~/Default.aspx");
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>MaxBlox - Sign in</title></head>
<body>
    <form id="frmLogin" runat="server" defaultbutton="btnSignIn">
        <h3>MaxBlox - Sign in</h3>
        <asp:Label ID="lblMessage" runat="server" EnableViewState="false" />
        <table>
            <tr><td>User ID</td><td><asp:TextBox ID="txtUserId" runat="server" /></td></tr>
            <tr><td>Password</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></td></tr>
            <tr><td></td><td><asp:Button ID="btnSignIn" runat="server" Text="Sign in" OnClick="btnSignIn_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
