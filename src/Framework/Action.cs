using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

/// <summary>
/// Summary Description	: The page actions of a record ("Page Actions": action_label, action_url): an image in the
///                       header that shows or hides a div listing them, each leading to its target for the record.
/// </summary>
public class Action
{
    public void CreateActionImage(string imageId, ref HtmlTableCell cell)
    {
        cell.Controls.Add(new LiteralControl("<img id=\"" + imageId + "\" src=\"Images/action.gif\" alt=\"Actions\" title=\"Actions\" "
            + "style=\"cursor:pointer\" onclick=\"var d=document.getElementById('div_" + imageId + "');"
            + "d.style.display=(d.style.display=='none')?'block':'none';\" />"));
    }

    public void CreateActionDIV(ref HtmlTableCell cell, DataRow[] actions, string imageId, string pk, bool hidden)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<div id=\"div_" + imageId + "\" class=\"mbActions\" style=\"display:" + (hidden ? "none" : "block") + "\"><ul>");
        foreach (DataRow dr in actions)
        {
            string url = dr["action_url"].ToString();
            url += (url.Contains("?") ? "&" : "?") + "PK=" + HttpUtility.UrlEncode(pk);
            sb.Append("<li><a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\">" + HttpUtility.HtmlEncode(dr["action_label"].ToString()) + "</a></li>");
        }
        sb.Append("</ul></div>");
        cell.Controls.Add(new LiteralControl(sb.ToString()));
    }
}
