/*
 * Builds the metadata DataSet that DynamicDisplayI and Master read, with tables named PageSet,
 * Page, PageCtrl, PageKeys, ControlEvents and "Page Actions". Each query runs on its own through
 * HDDatabase with the page set id quoted. The member pages' af_row_id is the page_id used by the
 * control, key and action tables.
 */
using System;
using System.Data;

/// <summary>
/// Summary Description	: Loads the metadata of a page set: the set, its member pages, their controls, keys,
///                       control events and page actions. Every table is always there, so they merge.
/// </summary>
public class PageInfoLoad
{
    public DataSet GetPageSetPageCtrlInfo(string pagesetId)
    {
        HDDatabase hdd = new HDDatabase();
        DataSet ds = new DataSet();
        // A subquery of the set's member page af_row_ids, reused in the IN clauses below.
        string pages = "select g.af_row_id from sy_pgs s inner join sy_pgs_mem m on m.pageset_id = s.af_row_id "
            + "inner join sy_pg g on g.page_id = m.page_id where s.pageset_id = " + HDDatabase.Quote(pagesetId);

        ds.Tables.Add(hdd.GetDataTable("select af_row_id, pageset_id, pageset_name, pageset_icon from sy_pgs where pageset_id = "
            + HDDatabase.Quote(pagesetId), "PageSet"));
        // page_view and multiple_recs_page are constants, and page_seq ordering makes Rows[0] the
        // first page.
        DataTable dtPage = hdd.GetDataTable("select g.af_row_id, g.page_id, g.page_name, g.page_table_name, g.object_id, g.page_desc, "
            + "'0' as page_view, 'false' as multiple_recs_page from sy_pgs s inner join sy_pgs_mem m on m.pageset_id = s.af_row_id "
            + "inner join sy_pg g on g.page_id = m.page_id where s.pageset_id = " + HDDatabase.Quote(pagesetId) + " order by m.page_seq", "Page");
        ds.Tables.Add(dtPage);
        // Left joins keep a control with no matching attribute, leaving its data_type NULL.
        ds.Tables.Add(hdd.GetDataTable("select c.page_id, c.control_id, c.control_label, c.control_html, c.control_attrib_id, "
            + "c.control_seq, c.is_required, c.bind_id, c.input_mask_format, a.data_type from sy_pg_ctr c "
            + "inner join sy_pg g on g.af_row_id = c.page_id left join sy_obj o on o.object_id = g.object_id "
            + "left join sy_obj_att a on a.object_id = o.af_row_id and a.attrib_id = c.control_attrib_id "
            + "where c.page_id in (" + pages + ") order by c.control_seq", "PageCtrl"));
        // af_row_id is aliased to page_id so the keys match PageCtrl.page_id.
        ds.Tables.Add(hdd.GetDataTable("select g.af_row_id as page_id, a.attrib_id from sy_obj_att a "
            + "inner join sy_obj o on o.af_row_id = a.object_id inner join sy_pg g on g.object_id = o.object_id "
            + "where a.is_key = 1 and g.af_row_id in (" + pages + ") order by a.attrib_seq", "PageKeys"));

        // Built empty with four text columns; it only gives the schema.
        DataTable dtEvents = new DataTable("ControlEvents");
        foreach (string col in new string[] { "page_id", "control_id", "event_name", "event_script" })
        {
            dtEvents.Columns.Add(col, typeof(string));
        }
        ds.Tables.Add(dtEvents);

        DataTable dtActions = hdd.GetDataTable("select page_id, action_label, action_url from sy_pg_act where page_id in ("
            + pages + ") order by action_seq", "Page Actions");
        // "Page Actions" is added only when the set has at least one action.
        if (dtActions.Rows.Count > 0)
        {
            ds.Tables.Add(dtActions);
        }
        return ds;
    }
}
