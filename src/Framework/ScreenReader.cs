/*
 * Turns the inputs of a posted form into a DataSet ready for saving. That DataSet holds one table,
 * named after the page's page_id, with a column for each control attribute and each page key, plus
 * af_row_id, owner_id, created_by and created_at. CaptureData builds the table through
 * CreatePageDataTable. It then fills either one row or, for a multiple-records page, one row per
 * line number from 1 to the row count, each through ReadRow. ReadRow copies the values from the
 * inputs found by their ids and appends any problems to errormessage.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Summary Description	: Reads what a screen holds into tables ready for maxProcess.Master: a table per page
///                       (named after page_id) with a column for each attribute, af_row_id and owner_id.
/// </summary>
public class ScreenReader
{
    /// <summary>
    /// Messages only accumulate; nothing in this class clears them, so one instance reused across
    /// calls keeps earlier messages.
    /// </summary>
    public string errormessage = "";

    /// <summary>
    /// A single generator is shared by every instance and request, which is why getHashKey locks it
    /// before use.
    /// </summary>
    private static Random objRandom = new Random();

    /// <summary>A new unique key of 16 hex digits.</summary>
    public string getHashKey()
    {
        byte[] bytes = new byte[8];
        lock (objRandom) { objRandom.NextBytes(bytes); }
        // Eight bytes print as "AB-CD-..." with dashes; removing the dashes leaves 16 lower-case
        // hex digits.
        return BitConverter.ToString(bytes).Replace("-", "").ToLower();
    }

    /// <summary>Adds a table named after the page with its attributes and af_row_id, owner_id, created_by, created_at.</summary>
    public DataTable CreatePageDataTable(DataSet dataSet, DataTable dtPage, DataTable dtPageCtrl)
    {
        DataRow drPage = dtPage.Rows[0];
        DataTable dt = new DataTable(drPage["page_id"].ToString());
        // Control rows point at the page through its af_row_id; quotes are doubled so the value
        // stays one literal in the filter expression.
        foreach (DataRow drCtrl in dtPageCtrl.Select("page_id = '" + drPage["af_row_id"].ToString().Replace("'", "''") + "'"))
        {
            AddColumn(dt, drCtrl["control_attrib_id"].ToString());
        }
        // The fixed columns come after the attributes; AddColumn skips a name already present, so
        // an attribute with the same name shares the one column.
        foreach (string col in new string[] { "af_row_id", "owner_id", "created_by", "created_at" })
        {
            AddColumn(dt, col);
        }
        dataSet.Tables.Add(dt);
        return dt;
    }

    private static void AddColumn(DataTable dt, string name)
    {
        // Empty names are skipped, and columns are typed object so they can hold whatever the
        // inputs return, text or bool.
        if (name != "" && !dt.Columns.Contains(name)) { dt.Columns.Add(name, typeof(object)); }
    }

    /// <summary>Reads the page's inputs. A page flagged multiple_recs_page gives one row per filled line 1..hfrowcount.</summary>
    public DataSet CaptureData(string pagesetId, HtmlForm form, DataSet dsPageInfo, bool isInsert)
    {
        HttpContext context = HttpContext.Current;
        DynamicDisplayI ddi = new DynamicDisplayI();
        DataSet dsInput = new DataSet();
        DataTable dtPage = dsPageInfo.Tables["Page"];
        DataTable dt = CreatePageDataTable(dsInput, dtPage, dsPageInfo.Tables["PageCtrl"]);
        DataRow drPage = dtPage.Rows[0];
        string pageId = drPage["page_id"].ToString();
        DataRow[] controls = dsPageInfo.Tables["PageCtrl"].Select("page_id = '" + drPage["af_row_id"].ToString().Replace("'", "''") + "'");
        foreach (DataRow drKey in dsPageInfo.Tables["PageKeys"].Rows)
        {
            AddColumn(dt, drKey["attrib_id"].ToString());
        }
        // Requires a signed-in session; without user_afrowid, ToString on the missing value
        // throws.
        string user = context.Session["user_afrowid"].ToString();
        // One timestamp is taken for the whole capture, so every row gets the same created_at.
        string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        // The flag is compared as lower-case text, so a stored bool True matches as well as the
        // string "true".
        if (drPage["multiple_recs_page"].ToString().ToLower() == "true")
        {
            int rows = 0;
            Control hfRows = ddi.FindControl(form.Controls, "hfrowcount");
            // The hidden field's count is preferred; if it is missing or not a number, the count
            // stored in the session when the grid was drawn is used, and if that fails too, rows
            // stays 0 and no line is read.
            if (hfRows == null || !Int32.TryParse(((HiddenField)hfRows).Value, out rows))
            {
                Int32.TryParse(Convert.ToString(context.Session["hfrowcount"]), out rows);
            }
            for (int n = 1; n <= rows; n++)
            {
                DataRow dr = dt.NewRow();
                if (!ReadRow(ddi, form, controls, dr, pageId, "_" + n)) { continue; }
                // A missing hidden field is replaced by an empty one, so GetValue always receives
                // a control.
                string key = Convert.ToString(ddi.GetValue(ddi.FindControl(form.Controls, pageId + "_af_row_id_" + n) ?? new HiddenField()));
                // A line without a key, such as a blank row filled in while editing, gets a new
                // key even on update.
                dr["af_row_id"] = isInsert || key == "" ? getHashKey() : key;
                dr["owner_id"] = ddi.GetValue(ddi.FindControl(form.Controls, pageId + "_owner_id_" + n) ?? new HiddenField());
                dr["created_by"] = user;
                dr["created_at"] = now;
                dt.Rows.Add(dr);
            }
        }
        else
        {
            DataRow dr = dt.NewRow();
            ReadRow(ddi, form, controls, dr, pageId, "");
            // A single-record update takes its key from the PK in the query string.
            dr["af_row_id"] = isInsert ? getHashKey() : context.Request.QueryString["PK"];
            dr["owner_id"] = ddi.GetValue(ddi.FindControl(form.Controls, pageId + "_owner_id") ?? new HiddenField());
            dr["created_by"] = user;
            dr["created_at"] = now;
            dt.Rows.Add(dr);
        }
        // Update rows keep only the page's fields; the creation columns are filled only for
        // inserts.
        if (!isInsert)
        {
            dt.Columns.Remove("created_by");
            dt.Columns.Remove("created_at");
        }
        return dsInput;
    }

    /// <summary>Reads one row of inputs (suffix "" or "_n"); false when a line row is left blank.
    /// Records in errormessage a required value left empty or a value not of its attribute's type.</summary>
    private bool ReadRow(DynamicDisplayI ddi, HtmlForm form, DataRow[] controls, DataRow dr, string pageId, string suffix)
    {
        bool filled = false;
        foreach (DataRow drCtrl in controls)
        {
            Control input = ddi.FindControl(form.Controls, pageId + "_" + drCtrl["control_id"] + suffix);
            if (input == null) { continue; }
            object value = ddi.GetValue(input);
            // Bool values, from check boxes, never count as filled, so a line with only a ticked
            // box is still blank.
            if (!(value is bool) && value.ToString() != "") { filled = true; }
            dr[drCtrl["control_attrib_id"].ToString()] = value;
        }
        // Only line rows can be skipped; the single-record row always comes back.
        if (suffix != "" && !filled) { return false; }
        foreach (DataRow drCtrl in controls)
        {
            string column = drCtrl["control_attrib_id"].ToString();
            string label = drCtrl["control_label"].ToString() + (suffix == "" ? "" : " (line " + suffix.Substring(1) + ")");
            object value = dr[column];
            // Inputs that were not found left the column null and are not checked.
            if (value == DBNull.Value) { continue; }
            if (value is string && (string)value == "")
            {
                if (drCtrl["is_required"] != DBNull.Value && Convert.ToBoolean(drCtrl["is_required"])) { AddError(label + " is required."); }
                // Empty text is stored as null, not as an empty string.
                dr[column] = DBNull.Value;
            }
            else if (!FitsType(value.ToString(), drCtrl["data_type"].ToString()))
            {
                AddError(label + " must be a valid " + drCtrl["data_type"] + ".");
            }
        }
        return true;
    }

    private void AddError(string message)
    {
        // Messages are joined with a single space.
        errormessage = errormessage == "" ? message : errormessage + " " + message;
    }

    /// <summary>
    /// "12.5" fails int but passes decimal; "1,234.50" passes decimal because thousands separators
    /// are allowed; an unknown type accepts any text.
    /// </summary>
    private static bool FitsType(string value, string dataType)
    {
        long l;
        decimal d;
        DateTime t;
        switch (dataType.ToLower())
        {
            case "int":
            case "integer":
                return Int64.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l);
            case "decimal":
            case "numeric":
            case "money":
                return Decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out d);
            case "date":
            case "datetime":
                // Dates are parsed under the invariant culture, not the server's, so month and day
                // order follows that culture.
                return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out t);
            default:
                return true;
        }
    }
}
