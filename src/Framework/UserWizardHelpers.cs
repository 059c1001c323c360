using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>The SQL of a bind (sy_bnd): rows with the columns fld (text shown) and val (key).</summary>
public class BindControl
{
    public string GetBindSql(string bindId)
    {
        return new HDDatabase().GetColumnValue("select bind_sql from sy_bnd where bind_id = '" + bindId.Replace("'", "''") + "'");
    }
}

/// <summary>Filter clauses (on alias p_obj) that limit lists to what the signed-in user may see;
/// empty for the built-in administrators.</summary>
public class SecurityFilter
{
    private string UserRowId
    {
        get { return HttpContext.Current.Session["user_afrowid"].ToString().Replace("'", "''"); }
    }

    private bool IsBuiltIn
    {
        get { return Array.IndexOf(security.BuiltInAccounts, HttpContext.Current.Session["user_afrowid"].ToString()) >= 0; }
    }

    /// <summary>Menus the user's roles may view.</summary>
    public string QueryForAFAdmin()
    {
        if (IsBuiltIn) { return ""; }
        return "p_obj.menu_id in (select a.menu_id from sy_rol_acc a inner join sy_usr_rol r on r.role_id = a.role_id "
            + "where r.user_id = '" + UserRowId + "' and a.can_view = 1)";
    }

    /// <summary>With the custodian filter "own", only the user's own records.</summary>
    public string QueryForCustodianFilter()
    {
        if (IsBuiltIn) { return ""; }
        string filter = new HDDatabase().GetColumnValue("select custodian_filter from sy_usr where af_row_id = '" + UserRowId + "'");
        return filter == "own" ? "p_obj.owner_id = '" + UserRowId + "'" : "";
    }
}

public class LoadEditPage
{
    public string GetUserIDFromAfrowid(string afrowid)
    {
        return new HDDatabase().GetColumnValue("select user_id from sy_usr where af_row_id = '" + afrowid.Replace("'", "''") + "'");
    }
}

/// <summary>Input masks: 9 a digit, A a letter, X a letter or digit, any other character itself.</summary>
public class PageCommonFunctions
{
    public static string MaskToRegex(string mask)
    {
        StringBuilder sb = new StringBuilder("^");
        foreach (char c in mask)
        {
            if (c == '9') { sb.Append("[0-9]"); }
            else if (c == 'A') { sb.Append("[A-Za-z]"); }
            else if (c == 'X') { sb.Append("[A-Za-z0-9]"); }
            else { sb.Append(Regex.Escape(c.ToString())); }
        }
        return sb.Append("$").ToString();
    }

    /// <summary>Shows the mask in the cell and checks the text against it in the page and on the server.</summary>
    public void processInputMask(ref HtmlTableCell cell, TextBox textBox, string mask)
    {
        RegularExpressionValidator validator = new RegularExpressionValidator();
        validator.ID = "rev_" + textBox.ID;
        validator.ControlToValidate = textBox.ID;
        validator.ValidationExpression = MaskToRegex(mask);
        validator.ErrorMessage = "Format: " + mask;
        validator.Display = ValidatorDisplay.Dynamic;
        validator.CssClass = "defaultFont";
        cell.Controls.Add(new LiteralControl("<span class=\"mbMask\">(" + HttpUtility.HtmlEncode(mask) + ")</span>"));
        cell.Controls.Add(validator);
        textBox.ToolTip = mask;
        textBox.Attributes["data-mask"] = mask;
    }

    /// <summary>The server's check of the masks processInputMask set (kept in the text boxes' state): false, with the
    /// mask shown beside each text box that does not match.</summary>
    public static bool CheckInputMasks(Control parent)
    {
        bool valid = true;
        Control[] controls = new Control[parent.Controls.Count];
        parent.Controls.CopyTo(controls, 0);
        foreach (Control c in controls)
        {
            TextBox txt = c as TextBox;
            string mask = txt == null ? null : txt.Attributes["data-mask"];
            if (mask != null && txt.Text != "" && !Regex.IsMatch(txt.Text, MaskToRegex(mask)))
            {
                txt.Parent.Controls.Add(new LiteralControl("<span class=\"mbErrorMessage\">Format: " + HttpUtility.HtmlEncode(mask) + "</span>"));
                valid = false;
            }
            if (c.HasControls() && !CheckInputMasks(c)) { valid = false; }
        }
        return valid;
    }
}

public class PageIcons
{
    /// <summary>The page set's icon as an img tag (size 1 is 16 pixels, 2 is 24), or "".</summary>
    public string geticontextfrompageset(string pagesetId, int size)
    {
        string icon = new HDDatabase().GetColumnValue("select pageset_icon from sy_pgs where pageset_id = '" + pagesetId.Replace("'", "''") + "'");
        if (icon == "") { return ""; }
        int px = size > 1 ? 24 : 16;
        return "<img src=\"" + HttpUtility.HtmlAttributeEncode(icon) + "\" width=\"" + px + "\" height=\"" + px + "\" border=\"0\" alt=\"\" />";
    }
}

public class CommonFunctions
{
    public static string SafeEncode(string text)
    {
        return HttpUtility.HtmlEncode(text);
    }
}
