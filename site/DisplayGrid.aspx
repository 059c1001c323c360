<%@ Page Language="C#" MasterPageFile="app-frame.master" Title="MaxBlox" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    // The list of a page set's records (its master page's table), with View, Edit and Copy links to the menu's page
    // (sy_mnu.pageset_url) as the user's rights allow, and an Add link. A plain table: no paging, sorting or search.
    protected void Page_PreInit(object sender, EventArgs e)
    {
        Theme = Session["Theme"].ToString();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        security sec = new security();
        if (Session["userid"] == null || Session["userid"].ToString() == "") { Response.Redirect(sec.SessionExpiryURL); }
        string menuId = Request.QueryString["mn"] ?? "", pagesetId = Request.QueryString["pgs_id"] ?? "";
        if (!sec.checkObjectMenuAccess(menuId))
        {
            lblMessage.Text = "<div class=\"mbErrorMessage\"><img src=\"Images/info.gif\" alt=\"\"></img>&nbsp;You do not have sufficient access permission.</div>";
            return;
        }
        sec.logMenuClick(menuId);
        HDDatabase hdd = new HDDatabase();
        string target = hdd.GetColumnValue("sy_mnu", "pageset_url", "menu_id = '" + menuId.Replace("'", "''") + "'");
        DataSet dsPageInfo = new PageInfoLoad().GetPageSetPageCtrlInfo(pagesetId);
        if (target == "" || dsPageInfo.Tables["Page"].Rows.Count == 0) { lblMessage.Text = "<div class=\"mbErrorMessage\">Unknown menu or page set.</div>"; return; }
        DataRow drPage = dsPageInfo.Tables["Page"].Rows[0];
        lblTitle.Text = HttpUtility.HtmlEncode(drPage["page_name"].ToString());
        bool edit = false, preEdit = false, delete = false;
        sec.getPagesetRights(pagesetId, ref edit, ref preEdit, ref delete);
        string link = target + "?pgs_id=" + HttpUtility.UrlEncode(pagesetId) + "&mn=" + HttpUtility.UrlEncode(menuId);
        if (edit) { lnkAdd.NavigateUrl = link; lnkAdd.Visible = true; }

        DataRow[] columns = dsPageInfo.Tables["PageCtrl"].Select("page_id = '" + drPage["af_row_id"] + "' and control_html <> 'PW'", "control_seq");
        string filter = new SecurityFilter().QueryForCustodianFilter();
        DataTable dtRows = hdd.GetDataTable("select * from " + drPage["page_table_name"] + " p_obj" + (filter != "" ? " where " + filter : ""));
        System.Text.StringBuilder sb = new System.Text.StringBuilder("<table id=\"tblGrid\" class=\"displaygrid\" border=\"1\" cellspacing=\"0\" cellpadding=\"3\"><tr><th></th>");
        foreach (DataRow drCol in columns) { sb.Append("<th>" + HttpUtility.HtmlEncode(drCol["control_label"].ToString()) + "</th>"); }
        sb.Append("</tr>");
        foreach (DataRow dr in dtRows.Rows)
        {
            string pk = "&PK=" + HttpUtility.UrlEncode(dr["af_row_id"].ToString());
            sb.Append("<tr><td><a href=\"" + HttpUtility.HtmlAttributeEncode(link + pk + "&VMODE=1") + "\">View</a>");
            if (edit || preEdit) { sb.Append(" <a href=\"" + HttpUtility.HtmlAttributeEncode(link + pk) + "\">Edit</a>"); }
            if (edit) { sb.Append(" <a href=\"" + HttpUtility.HtmlAttributeEncode(link + pk + "&CPY=0") + "\">Copy</a>"); }
            sb.Append("</td>");
            foreach (DataRow drCol in columns)
            {
                string column = drCol["control_attrib_id"].ToString();
                sb.Append("<td>" + (dtRows.Columns.Contains(column) ? HttpUtility.HtmlEncode(dr[column].ToString()) : "") + "</td>");
            }
            sb.Append("</tr>");
        }
        litGrid.Text = sb.Append("</table>").ToString();
    }
</script>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder3" runat="server">
    <asp:Label ID="lblMessage" runat="server" EnableViewState="false" />
    <h3><asp:Label ID="lblTitle" runat="server" /></h3>
    <asp:HyperLink ID="lnkAdd" runat="server" Text="Add" Visible="false" />
    <asp:Literal ID="litGrid" runat="server" />
</asp:Content>
