/*
 * Builds an entry form for a page set from its metadata DataSet and moves values between those
 * inputs and stored data. Load takes the first "Page" row and adds a header row with a title and
 * three empty named cells. It then adds one label-and-input row for each "PageCtrl" row of that
 * page, made by CreateInput, and a final owner row from AddOwnerFields, all inside the form's
 * tdcPage cell. On a first request Load fills the inputs through SetValue, and GetValue reads them
 * back. Input IDs join page_id and control_id, the same names Master.EditOperation later looks up
 * with FindControl.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Summary Description	: Renders a page set's master page from its metadata into the content cell tdcPage:
///                       a header row (addButtons, td_action, td_action_div), then a label and an input for
///                       each control, IDs "page_id_control_id", and the owner fields.
/// </summary>
public class DynamicDisplayI
{
    /// <summary>Renders the first page of the set. defaultValues (control id to value) and record (column to value)
    /// fill the new inputs on the first request.</summary>
    public void Load(string pagesetId, HtmlForm form, ref DataSet dsPageInfo, Hashtable defaultValues, DataRow record)
    {
        HttpContext context = HttpContext.Current;
        // VMODE=1 makes text boxes read-only and disables lists and check boxes; hidden fields are
        // not affected.
        bool readOnly = context.Request.QueryString["VMODE"] == "1";
        // Any method other than POST counts as the first request, so stored or default values are
        // not written over the inputs on a postback.
        bool firstRequest = context.Request.HttpMethod != "POST";
        // The form must contain a tdcPage cell; without it the Controls.Add on the finished table
        // throws a NullReferenceException.
        HtmlTableCell tdcPage = (HtmlTableCell)FindControl(form.Controls, "tdcPage");
        // Only the first Page row is rendered; PageInfoLoad orders pages by page_seq, so this is
        // the lowest-sequence member, and an empty table throws.
        DataRow drPage = dsPageInfo.Tables["Page"].Rows[0];
        string pageId = drPage["page_id"].ToString();

        HtmlTable table = new HtmlTable();
        table.Width = "100%";
        table.Attributes["class"] = "Dynamic_HtmlTable";
        HtmlTableRow header = new HtmlTableRow();
        header.Attributes["class"] = "displaygrid_mnuBar";
        HtmlTableCell title = new HtmlTableCell();
        title.InnerHtml = "<span class=\"pgForm_title\">" + HttpUtility.HtmlEncode(drPage["page_name"].ToString()) + "</span>";
        header.Cells.Add(title);
        // Header cells come in the order title, td_action, td_action_div, addButtons, and the
        // fixed IDs let them be found later with FindControl.
        foreach (string cellId in new string[] { "td_action", "td_action_div", "addButtons" })
        {
            HtmlTableCell cell = new HtmlTableCell();
            cell.ID = cellId;
            header.Cells.Add(cell);
        }
        table.Rows.Add(header);

        // The hidden field is optional; when it is absent the list of required IDs is simply not
        // written.
        HiddenField hfRequired = (HiddenField)FindControl(form.Controls, "hfrequiredfield");
        ArrayList required = new ArrayList();
        // PageCtrl.page_id holds the page's af_row_id, not its page_id, so the filter uses
        // af_row_id; single quotes are doubled for the DataTable.Select expression, and rows
        // arrive in control_seq order.
        foreach (DataRow drCtrl in dsPageInfo.Tables["PageCtrl"].Select("page_id = '" + drPage["af_row_id"].ToString().Replace("'", "''") + "'"))
        {
            // For example, page_id "P1" and control_id "C2" give the input ID "P1_C2".
            Control input = CreateInput(drCtrl, pageId + "_" + drCtrl["control_id"], readOnly);
            HtmlTableRow row = new HtmlTableRow();
            HtmlTableCell label = new HtmlTableCell();
            label.InnerHtml = HttpUtility.HtmlEncode(drCtrl["control_label"].ToString()) + (IsRequired(drCtrl) ? "<span style=\"color:red\">*</span>" : "");
            label.Attributes["class"] = "ControlLabelFont";
            HtmlTableCell value = new HtmlTableCell();
            // Spans the three header cells after the title so the input lines up with the
            // four-cell header.
            value.ColSpan = 3;
            value.Controls.Add(input);
            row.Cells.Add(label);
            row.Cells.Add(value);
            table.Rows.Add(row);
            if (IsRequired(drCtrl)) { required.Add(input); }
            if (firstRequest)
            {
                // control_attrib_id names the record column; a record value wins over a default,
                // and defaults are keyed by the full input ID, not by control_id.
                string column = drCtrl["control_attrib_id"].ToString();
                if (record != null && record.Table.Columns.Contains(column)) { SetValue(input, record[column]); }
                else if (defaultValues != null && defaultValues.ContainsKey(input.ID)) { SetValue(input, defaultValues[input.ID]); }
            }
        }

        HtmlTableRow ownerRow = new HtmlTableRow();
        HtmlTableCell ownerLabel = new HtmlTableCell();
        ownerLabel.InnerText = "Owner";
        ownerLabel.Attributes["class"] = "ControlLabelFont";
        HtmlTableCell ownerCell = new HtmlTableCell();
        ownerCell.ColSpan = 3;
        // These IDs match what Master.EditOperation searches when it sets the stored owner.
        AddOwnerFields(ownerCell, pageId + "_owner_id", "txt_" + pageId + "_owner_id");
        ownerRow.Cells.Add(ownerLabel);
        ownerRow.Cells.Add(ownerCell);
        table.Rows.Add(ownerRow);
        tdcPage.Controls.Add(table);

        // ClientID is read only after the table sits in tdcPage, because it depends on the naming
        // containers above the control; IDs are joined with commas, such as "a,b".
        if (hfRequired != null && required.Count > 0)
        {
            ArrayList ids = new ArrayList();
            foreach (Control c in required) { ids.Add(c.ClientID); }
            hfRequired.Value = String.Join(",", (string[])ids.ToArray(typeof(string)));
        }
    }

    private static bool IsRequired(DataRow drCtrl)
    {
        // DBNull counts as not required; other values go through Convert.ToBoolean, so 1, 0,
        // "true" or "false" work, and other text throws a FormatException.
        return drCtrl["is_required"] != DBNull.Value && Convert.ToBoolean(drCtrl["is_required"]);
    }

    /// <summary>The owner of the record: a hidden af_row_id and the owner's user id, the signed-in user by default.</summary>
    public void AddOwnerFields(Control container, string hiddenId, string textId)
    {
        HttpContext context = HttpContext.Current;
        HiddenField hf = new HiddenField();
        hf.ID = hiddenId;
        TextBox txt = new TextBox();
        txt.ID = textId;
        txt.ReadOnly = true;
        txt.CssClass = "controlfont";
        container.Controls.Add(hf);
        container.Controls.Add(txt);
        // Seeded only on a non-POST request; Session["user_afrowid"] and Session["userid"] must be
        // set, or ToString on null throws.
        if (context.Request.HttpMethod != "POST")
        {
            hf.Value = context.Session["user_afrowid"].ToString();
            txt.Text = context.Session["userid"].ToString();
        }
    }

    /// <summary>The input a control row asks for (control_html): TB text, PW password, DD list, CB check box, HF hidden.</summary>
    public Control CreateInput(DataRow drCtrl, string id, bool readOnly)
    {
        Control input;
        // Codes are upper-cased, so "dd" also gives a list; any code other than DD, CB or HF,
        // including TB and PW, becomes a text box.
        switch (drCtrl["control_html"].ToString().ToUpper())
        {
            case "DD":
                DropDownList ddl = new DropDownList();
                // The blank first item keeps nothing chosen and gives "" as a selectable value.
                ddl.Items.Add(new ListItem("", ""));
                // With no bind_id the list holds only the blank item; the bound query must return
                // columns named fld (shown text) and val (value).
                if (drCtrl["bind_id"].ToString() != "")
                {
                    HDDatabase hdd = new HDDatabase();
                    DataTable dtList = hdd.GetDataTable(new BindControl().GetBindSql(drCtrl["bind_id"].ToString()));
                    foreach (DataRow dr in dtList.Rows)
                    {
                        ddl.Items.Add(new ListItem(dr["fld"].ToString(), dr["val"].ToString()));
                    }
                }
                ddl.Enabled = !readOnly;
                input = ddl;
                break;
            case "CB":
                CheckBox cb = new CheckBox();
                cb.Enabled = !readOnly;
                input = cb;
                break;
            case "HF":
                input = new HiddenField();
                break;
            default:
                TextBox txt = new TextBox();
                if (drCtrl["control_html"].ToString().ToUpper() == "PW") { txt.TextMode = TextBoxMode.Password; }
                txt.ReadOnly = readOnly;
                txt.CssClass = "controlfont";
                input = txt;
                break;
        }
        input.ID = id;
        return input;
    }

    /// <summary>Puts a stored value into an input.</summary>
    public void SetValue(Control input, object value)
    {
        // null and DBNull become ""; a check box is ticked only for "1" or "true" in any letter
        // case.
        string text = value == null || value == DBNull.Value ? "" : value.ToString();
        if (input is TextBox) { ((TextBox)input).Text = text; }
        else if (input is DropDownList)
        {
            DropDownList ddl = (DropDownList)input;
            // A value not in the list leaves the selection as it was; ClearSelection comes first
            // because a DropDownList with two selected items throws when it renders.
            if (ddl.Items.FindByValue(text) != null) { ddl.ClearSelection(); ddl.Items.FindByValue(text).Selected = true; }
        }
        else if (input is CheckBox) { ((CheckBox)input).Checked = text == "1" || text.ToLower() == "true"; }
        else if (input is HiddenField) { ((HiddenField)input).Value = text; }
    }

    /// <summary>The value an input holds, as the database takes it.</summary>
    public object GetValue(Control input)
    {
        // Text is trimmed and a check box gives a bool, not a string; any other control gives "".
        if (input is TextBox) { return ((TextBox)input).Text.Trim(); }
        if (input is DropDownList) { return ((DropDownList)input).SelectedValue; }
        if (input is CheckBox) { return ((CheckBox)input).Checked; }
        if (input is HiddenField) { return ((HiddenField)input).Value; }
        return "";
    }

    /// <summary>Finds a control by ID anywhere below the collection.</summary>
    public Control FindControl(ControlCollection controls, string id)
    {
        // Depth-first search in control order; the first match on ID (not ClientID) wins, and null
        // means no match.
        foreach (Control c in controls)
        {
            if (c.ID == id) { return c; }
            if (c.HasControls())
            {
                Control found = FindControl(c.Controls, id);
                if (found != null) { return found; }
            }
        }
        return null;
    }

    /// <summary>Disables every input below the control.</summary>
    public void disableControls(Control parent)
    {
        foreach (Control c in parent.Controls)
        {
            // HiddenField and non-WebControl controls stay untouched; recursion reaches the
            // children of every control.
            if (c is WebControl && (c is TextBox || c is DropDownList || c is CheckBox || c is Button || c is ImageButton || c is ListControl))
            {
                ((WebControl)c).Enabled = false;
            }
            if (c.HasControls()) { disableControls(c); }
        }
    }
}
