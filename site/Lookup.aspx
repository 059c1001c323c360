<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    // The lookup window of openlookupwindow: the rows of a bind (sy_bnd: fld shown, val the key); picking one fills
    // the opener's hidden and text fields and closes the window.
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["userid"] == null) { Response.Redirect(new security().SessionExpiryURL); }
        string sql = new BindControl().GetBindSql(Request.QueryString["bind"] ?? "");
        if (sql == "") { litRows.Text = "Unknown list."; return; }
        string hid = HttpUtility.JavaScriptStringEncode(Request.QueryString["hid"] ?? "");
        string tid = HttpUtility.JavaScriptStringEncode(Request.QueryString["tid"] ?? "");
        System.Text.StringBuilder sb = new System.Text.StringBuilder("<ul id=\"lookupRows\">");
        foreach (DataRow dr in new HDDatabase().GetDataTable(sql).Rows)
        {
            string script = "window.opener.mbLookupPicked('" + hid + "','" + tid + "','" + HttpUtility.JavaScriptStringEncode(dr["val"].ToString())
                + "','" + HttpUtility.JavaScriptStringEncode(dr["fld"].ToString()) + "');window.close();return false;";
            sb.Append("<li><a href=\"#\" data-val=\"" + HttpUtility.HtmlAttributeEncode(dr["val"].ToString()) + "\" onclick=\""
                + HttpUtility.HtmlAttributeEncode(script) + "\">" + HttpUtility.HtmlEncode(dr["fld"].ToString()) + "</a></li>");
        }
        litRows.Text = sb.Append("</ul>").ToString();
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Lookup</title></head>
<body>
    <asp:Literal ID="litRows" runat="server" />
</body>
</html>
