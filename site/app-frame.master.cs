using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// Summary Description	: The application frame: the menu of the signed-in user's sy_mnu entries and the list of
///                       visited URLs kept in Session["URLs"] (where a screen returns to, see Navigator).
/// </summary>
public partial class app_frame : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ArrayList urls = Session["URLs"] as ArrayList;
            if (urls == null)
            {
                urls = new ArrayList();
                Session["URLs"] = urls;
            }
            string url = Request.Url.ToString();
            if (urls.Count == 0 || urls[urls.Count - 1].ToString() != url) { urls.Add(url); }
        }
        if (Session["userid"] == null) { return; }

        security sec = new security();
        HDDatabase hdd = new HDDatabase();
        DataTable dtMenu = hdd.GetDataTable("select menu_id, menu_name, pageset_id from sy_mnu order by menu_seq, menu_name");
        dtMenu.Columns.Add("url", typeof(string));
        for (int i = dtMenu.Rows.Count - 1; i >= 0; i--)
        {
            DataRow dr = dtMenu.Rows[i];
            if (!sec.checkObjectMenuAccess(dr["menu_id"].ToString())) { dtMenu.Rows.RemoveAt(i); continue; }
            dr["url"] = "DisplayGrid.aspx?mn=" + HttpUtility.UrlEncode(dr["menu_id"].ToString()) + "&pgs_id=" + HttpUtility.UrlEncode(dr["pageset_id"].ToString());
        }
        rptMenu.DataSource = dtMenu;
        rptMenu.DataBind();
    }
}
