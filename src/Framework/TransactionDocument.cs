/*
 * Builds the line grid of a master-detail document under the master page. The child page set comes
 * from sy_obj_mas_detail, matched to the master page's object. createChildPage loads the child's
 * page info, reads the existing lines for the PK in the query string, and adds a table of inputs
 * to the cell tdcPagedetail. Each input is named pageId_controlId_n, and each row also gets hidden
 * af_row_id and owner_id fields. It marks the page info as multiple_recs_page and stores the row
 * count in the session, so ScreenReader.CaptureData, given the returned DataSet, reads the same
 * rows back by the same ids.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Summary Description	: The lines of a transaction document: the child page set of the master page's object
///                       (sy_obj_mas_detail), rendered as a grid of line rows under the master, with the master's
///                       tax and grand-total fields under the grid.
/// </summary>
public class TransactionDocument
{
    /// <summary>Blank rows offered for new lines.</summary>
    public const int BlankRows = 2;

    /// <summary>
    /// The query runs again on every call, so getchildpagesetid and getChildSortBy each make their
    /// own query; null means no detail row.
    /// </summary>
    private DataRow GetDetail(string masterPageRowId)
    {
        HDDatabase hdd = new HDDatabase();
        return hdd.GetTableRow("select d.* from sy_obj_mas_detail d inner join sy_pg g on g.object_id = d.master_obj "
            + "where g.af_row_id = " + HDDatabase.Quote(masterPageRowId));
    }

    /// <summary>The child page set of the master page's object, or "".</summary>
    public string getchildpagesetid(string masterPageRowId)
    {
        DataRow dr = GetDetail(masterPageRowId);
        return dr == null ? "" : dr["detail_pageset_id"].ToString();
    }

    /// <summary>The attribute the lines are ordered by.</summary>
    public string getChildSortBy(string masterPageRowId)
    {
        DataRow dr = GetDetail(masterPageRowId);
        return dr == null ? "" : dr["sort_by"].ToString();
    }

    /// <summary>Renders the child set into tdcPagedetail: one row per existing line of the document (PK), then blank rows,
    /// inputs "child page_id_control_id_n"; stores the row count in Session["hfrowcount"]; renders the master's tax and
    /// grand-total fields (dsTax) under the grid. Returns the child set's page info.</summary>
    public DataSet createChildPage(string masterPageRowId, ref HtmlForm form, string sortBy, DataSet dsTax)
    {
        HttpContext context = HttpContext.Current;
        HDDatabase hdd = new HDDatabase();
        DynamicDisplayI ddi = new DynamicDisplayI();
        // VMODE=1 shows the lines read-only and offers no blank rows.
        bool readOnly = context.Request.QueryString["VMODE"] == "1";
        // Stored values go into the inputs only on a first request, so on a post they do not
        // overwrite what was posted.
        bool firstRequest = context.Request.HttpMethod != "POST";
        DataSet dsChild = new PageInfoLoad().GetPageSetPageCtrlInfo(getchildpagesetid(masterPageRowId));
        DataRow drPage = dsChild.Tables["Page"].Rows[0];
        // Forcing the flag makes CaptureData read numbered line rows from the returned page info.
        drPage["multiple_recs_page"] = "true";
        string pageId = drPage["page_id"].ToString();
        DataRow[] controls = dsChild.Tables["PageCtrl"].Select("page_id = " + HDDatabase.Quote(drPage["af_row_id"].ToString()));

        DataTable dtLines = new DataTable();
        string pk = context.Request.QueryString["PK"];
        // Lines are read only for an existing document whose child page has a key; the first key
        // is the column holding the master's PK.
        if (pk != null && dsChild.Tables["PageKeys"].Rows.Count > 0)
        {
            string fk = dsChild.Tables["PageKeys"].Rows[0]["attrib_id"].ToString();
            // With no sort attribute, the lines come in rowid order.
            dtLines = hdd.GetDataTable("select * from " + drPage["page_table_name"] + " where " + fk + " = " + HDDatabase.Quote(pk)
                + " order by " + (sortBy != "" ? sortBy : "rowid"));
        }
        // Three lines being edited give 5 rows; the same in view mode give 3; a new document gives
        // 2 blank rows.
        int rowCount = dtLines.Rows.Count + (readOnly ? 0 : BlankRows);
        // This is CaptureData's fallback when the hidden hfrowcount field is missing or
        // unreadable.
        context.Session["hfrowcount"] = rowCount;

        HtmlTable grid = new HtmlTable();
        grid.ID = "tbl_" + pageId;
        grid.Width = "100%";
        grid.Attributes["class"] = "Dynamic_HtmlTable";
        HtmlTableRow header = new HtmlTableRow();
        header.Attributes["class"] = "displaygrid_header";
        foreach (DataRow drCtrl in controls)
        {
            HtmlTableCell th = new HtmlTableCell("th");
            th.InnerText = drCtrl["control_label"].ToString();
            header.Cells.Add(th);
        }
        grid.Rows.Add(header);
        // Rows are numbered from 1, which matches CaptureData's loop from 1 to hfrowcount.
        for (int n = 1; n <= rowCount; n++)
        {
            // Rows past the stored lines are blank rows.
            DataRow line = n <= dtLines.Rows.Count ? dtLines.Rows[n - 1] : null;
            HtmlTableRow row = new HtmlTableRow();
            foreach (DataRow drCtrl in controls)
            {
                HtmlTableCell cell = new HtmlTableCell();
                Control input = ddi.CreateInput(drCtrl, pageId + "_" + drCtrl["control_id"] + "_" + n, readOnly);
                cell.Controls.Add(input);
                row.Cells.Add(cell);
                string column = drCtrl["control_attrib_id"].ToString();
                // Only columns that the line table actually has are copied.
                if (firstRequest && line != null && line.Table.Columns.Contains(column)) { ddi.SetValue(input, line[column]); }
            }
            HtmlTableCell keys = new HtmlTableCell();
            // The key and owner fields are hidden from view but still posted with the form.
            keys.Style["display"] = "none";
            HiddenField hfKey = new HiddenField();
            hfKey.ID = pageId + "_af_row_id_" + n;
            keys.Controls.Add(hfKey);
            ddi.AddOwnerFields(keys, pageId + "_owner_id_" + n, "txt_" + pageId + "_owner_id_" + n);
            row.Cells.Add(keys);
            if (firstRequest && line != null)
            {
                // A stored line keeps its key through a post, so CaptureData updates it; blank
                // rows post an empty key and get a new one.
                hfKey.Value = line["af_row_id"].ToString();
                if (line.Table.Columns.Contains("owner_id")) { ddi.SetValue(ddi.FindControl(keys.Controls, pageId + "_owner_id_" + n), line["owner_id"]); }
            }
            grid.Rows.Add(row);
        }

        // The form must hold a cell with this id, or the Add below throws on null.
        HtmlTableCell tdcPagedetail = (HtmlTableCell)ddi.FindControl(form.Controls, "tdcPagedetail");
        tdcPagedetail.Controls.Add(grid);
        // The totals table appears only when the master's tax info has control rows.
        if (dsTax != null && dsTax.Tables["PageCtrl"] != null && dsTax.Tables["PageCtrl"].Rows.Count > 0)
        {
            string masterPageId = dsTax.Tables["Page"].Rows[0]["page_id"].ToString();
            HtmlTable totals = new HtmlTable();
            totals.Attributes["class"] = "Dynamic_HtmlTable";
            totals.Align = "right";
            foreach (DataRow drCtrl in dsTax.Tables["PageCtrl"].Rows)
            {
                HtmlTableRow row = new HtmlTableRow();
                HtmlTableCell label = new HtmlTableCell();
                label.InnerText = drCtrl["control_label"].ToString();
                label.Attributes["class"] = "ControlLabelFont";
                HtmlTableCell value = new HtmlTableCell();
                // These ids carry the master's page_id and no line suffix, matching the
                // single-record names CaptureData reads for the master page.
                value.Controls.Add(ddi.CreateInput(drCtrl, masterPageId + "_" + drCtrl["control_id"], readOnly));
                row.Cells.Add(label);
                row.Cells.Add(value);
                totals.Rows.Add(row);
            }
            tdcPagedetail.Controls.Add(totals);
        }
        return dsChild;
    }
}
