/*
 * Stores screen data in the tables behind a page set and loads it back. The first ProcessOperation
 * matches each input DataTable to a Page row by name and inserts or updates its rows with
 * parameterized commands in one transaction, adding sy_audit rows from GlobalValues.dsAudit on
 * UPDATE. The other overload deletes a record of the first page along with the detail rows linked
 * through sy_obj_mas_detail. EditOperation reads a record and puts its values into the controls
 * DynamicDisplayI built. Failures return false, with the text in ErrorMessage or DeleteMessage,
 * and both ProcessOperation overloads log through LogWriter.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace maxProcess
{
    /// <summary>
    /// Summary Description	: Writes what ScreenReader captured to the tables of its pages (INSERT, UPDATE, DELETE
    ///                       with detail records) and fills a screen from a stored record (EditOperation).
    /// </summary>
    public class Master
    {
        private string strErrMessage = "";

        public string ErrorMessage
        {
            get { return strErrMessage; }
        }

        /// <summary>A message about a delete, kept in the session until a page shows it.</summary>
        public string DeleteMessage
        {
            get
            {
                // Kept in the session so it survives a redirect; "" when nothing is set.
                object o = HttpContext.Current.Session["DeleteMessage"];
                return o == null ? "" : o.ToString();
            }
            set { HttpContext.Current.Session["DeleteMessage"] = value; }
        }

        /// <summary>The page row of an input table: the table is named after its page_id.</summary>
        private static DataRow FindPage(DataSet dsPageInfo, string pageId)
        {
            // The input table's name must equal a page_id; the first match wins, and null makes
            // the caller skip that table.
            foreach (DataRow dr in dsPageInfo.Tables["Page"].Rows)
            {
                if (dr["page_id"].ToString() == pageId) { return dr; }
            }
            return null;
        }

        private static ArrayList TableColumns(DbConnection con, string table)
        {
            ArrayList columns = new ArrayList();
            using (DbCommand cmd = con.CreateCommand())
            {
                // "where 1 = 0" returns no rows but still gives the column names, which are
                // lower-cased so the later comparison ignores case.
                cmd.CommandText = "select * from " + table + " where 1 = 0";
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++) { columns.Add(reader.GetName(i).ToLower()); }
                }
            }
            return columns;
        }

        /// <summary>Writes each input table to its page's table in one transaction. UPDATE updates by af_row_id and,
        /// on a page flagged multiple_recs_page, inserts the rows that are not there; it also audits GlobalValues.dsAudit.</summary>
        public bool ProcessOperation(DataSet dsPageInfo, DataSet dsInput, string operation)
        {
            HDDatabase hdd = new HDDatabase();
            strErrMessage = "";
            try
            {
                using (DbConnection con = hdd.OpenConnection())
                using (DbTransaction trans = con.BeginTransaction())
                {
                    foreach (DataTable dtInput in dsInput.Tables)
                    {
                        DataRow drPage = FindPage(dsPageInfo, dtInput.TableName);
                        if (drPage == null) { continue; }
                        string table = drPage["page_table_name"].ToString();
                        // Compared as text; PageInfoLoad sets 'false' for every page, so its sets
                        // are treated as single-record.
                        bool multiple = drPage["multiple_recs_page"].ToString().ToLower() == "true";
                        // Only input columns that the target table really has are written.
                        ArrayList columns = TableColumns(con, table);
                        foreach (DataRow dr in dtInput.Rows)
                        {
                            // Trace: UPDATE with an existing key updates one row and moves on;
                            // UPDATE with no match inserts only on a multiple page; INSERT always
                            // inserts; any other operation writes nothing.
                            if (operation == "UPDATE" && WriteRow(hdd, con, trans, table, columns, dr, true) > 0) { continue; }
                            if (operation == "INSERT" || multiple) { WriteRow(hdd, con, trans, table, columns, dr, false); }
                        }
                    }
                    // The audit rows go in the same transaction, so they commit or roll back with
                    // the change.
                    if (operation == "UPDATE") { WriteAudit(hdd, con, trans); }
                    trans.Commit();
                }
                return true;
            }
            catch (Exception ex)
            {
                strErrMessage = ex.Message;
                LogWriter.WriteLog("ProcessOperation " + operation + " : Error : " + ex.Message);
                return false;
            }
            finally
            {
                // The old rows are cleared on success or failure, so a later UPDATE in the same
                // request does not audit them again.
                if (operation == "UPDATE") { GlobalValues.dsAudit.Tables.Clear(); }
            }
        }

        private static int WriteRow(HDDatabase hdd, DbConnection con, DbTransaction trans, string table, ArrayList columns, DataRow dr, bool update)
        {
            using (DbCommand cmd = hdd.CreateCommand(con, ""))
            {
                cmd.Transaction = trans;
                StringBuilder names = new StringBuilder();
                StringBuilder values = new StringBuilder();
                int i = 0;
                foreach (DataColumn col in dr.Table.Columns)
                {
                    // On update af_row_id is left out of SET because it is the WHERE key.
                    if (!columns.Contains(col.ColumnName.ToLower()) || (update && col.ColumnName == "af_row_id")) { continue; }
                    // Parameters are numbered only for written columns, giving @p0, @p1 and so on.
                    string par = "@p" + i++;
                    if (names.Length > 0) { names.Append(", "); values.Append(", "); }
                    // Update gives "a = @p0, b = @p1"; insert gives "a, b" and, alongside, "@p0,
                    // @p1".
                    names.Append(update ? col.ColumnName + " = " + par : col.ColumnName);
                    values.Append(par);
                    hdd.AddParameter(cmd, par, dr[col]);
                }
                if (update)
                {
                    // With nothing to set it reports 1, so the caller treats the row as present
                    // and does not insert it.
                    if (names.Length == 0) { return 1; }
                    cmd.CommandText = "update " + table + " set " + names + " where af_row_id = @pk";
                    hdd.AddParameter(cmd, "@pk", dr["af_row_id"]);
                }
                else
                {
                    cmd.CommandText = "insert into " + table + " (" + names + ") values (" + values + ")";
                }
                // Affected rows; 0 on update means no record has that af_row_id.
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Records the old rows that GlobalValues.dsAudit holds in sy_audit.</summary>
        private static void WriteAudit(HDDatabase hdd, DbConnection con, DbTransaction trans)
        {
            foreach (DataTable dt in GlobalValues.dsAudit.Tables)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    StringBuilder old = new StringBuilder();
                    foreach (DataColumn col in dt.Columns)
                    {
                        // Each column is written as name=value; with DBNull shown empty, for
                        // example "a=1;b=;".
                        old.Append(col.ColumnName).Append('=').Append(dr[col]).Append(';');
                    }
                    using (DbCommand cmd = hdd.CreateCommand(con, "insert into sy_audit (table_name, record_id, old_values, modified_by, modified_at) "
                        + "values (@t, @r, @o, @b, @a)"))
                    {
                        cmd.Transaction = trans;
                        hdd.AddParameter(cmd, "@t", dt.TableName);
                        // DBNull when the audited table has no af_row_id column.
                        hdd.AddParameter(cmd, "@r", dt.Columns.Contains("af_row_id") ? dr["af_row_id"] : DBNull.Value);
                        hdd.AddParameter(cmd, "@o", old.ToString());
                        hdd.AddParameter(cmd, "@b", HttpContext.Current.Session["user_afrowid"]);
                        // Stored as local time in text form.
                        hdd.AddParameter(cmd, "@a", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>Deletes the record of the set's first page with that af_row_id and its detail records (sy_obj_mas_detail).</summary>
        public bool ProcessOperation(DataSet dsPageInfo, string pk, string operation)
        {
            HDDatabase hdd = new HDDatabase();
            try
            {
                DataRow drPage = dsPageInfo.Tables["Page"].Rows[0];
                string table = drPage["page_table_name"].ToString();
                // count(*) comes back as text, and "0" means nothing to delete: the message is set
                // and false returned.
                if (hdd.GetColumnValue("select count(*) from " + table + " where af_row_id = " + HDDatabase.Quote(pk)) == "0")
                {
                    DeleteMessage = "The record no longer exists.";
                    return false;
                }
                // For each detail object of the master's object, this finds its table and its
                // first key attribute by attrib_seq; that column is matched against the master's
                // af_row_id.
                DataTable dtDetails = hdd.GetDataTable("select o.object_table, (select a.attrib_id from sy_obj_att a where a.object_id = o.af_row_id "
                    + "and a.is_key = 1 order by a.attrib_seq limit 1) as fk from sy_obj_mas_detail d inner join sy_obj o on o.object_id = d.object_id "
                    + "where d.master_obj = " + HDDatabase.Quote(drPage["object_id"].ToString()));
                // Details are deleted before the master in one transaction, so a failure leaves
                // both.
                using (DbConnection con = hdd.OpenConnection())
                using (DbTransaction trans = con.BeginTransaction())
                {
                    foreach (DataRow dr in dtDetails.Rows)
                    {
                        Execute(hdd, con, trans, "delete from " + dr["object_table"] + " where " + dr["fk"] + " = " + HDDatabase.Quote(pk));
                    }
                    Execute(hdd, con, trans, "delete from " + table + " where af_row_id = " + HDDatabase.Quote(pk));
                    trans.Commit();
                }
                return true;
            }
            catch (Exception ex)
            {
                // The exception text goes into the message the next page shows.
                DeleteMessage = "The record could not be deleted: " + ex.Message;
                LogWriter.WriteLog("ProcessOperation DELETE : Error : " + ex.Message);
                return false;
            }
        }

        private static void Execute(HDDatabase hdd, DbConnection con, DbTransaction trans, string sql)
        {
            using (DbCommand cmd = hdd.CreateCommand(con, sql))
            {
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Fills every control of the set's pages that the form holds from the record with that af_row_id.</summary>
        public bool EditOperation(DataSet dsPageInfo, HtmlForm form, string pk)
        {
            HDDatabase hdd = new HDDatabase();
            DynamicDisplayI ddi = new DynamicDisplayI();
            DataRow drPage = dsPageInfo.Tables["Page"].Rows[0];
            string pageId = drPage["page_id"].ToString();
            // null when no row has that af_row_id; select * makes every column available to the
            // controls.
            DataRow record = hdd.GetTableRow("select * from " + drPage["page_table_name"] + " where af_row_id = " + HDDatabase.Quote(pk));
            if (record == null)
            {
                strErrMessage = "The record was not found.";
                return false;
            }
            // The same af_row_id filter as DynamicDisplayI.Load, so the same controls are matched.
            foreach (DataRow drCtrl in dsPageInfo.Tables["PageCtrl"].Select("page_id = '" + drPage["af_row_id"].ToString().Replace("'", "''") + "'"))
            {
                Control input = ddi.FindControl(form.Controls, pageId + "_" + drCtrl["control_id"]);
                string column = drCtrl["control_attrib_id"].ToString();
                // Controls not on the form and columns not in the record are skipped.
                if (input != null && record.Table.Columns.Contains(column)) { ddi.SetValue(input, record[column]); }
            }
            // The owner fields are filled only when the table has an owner_id column.
            if (record.Table.Columns.Contains("owner_id"))
            {
                Control hf = ddi.FindControl(form.Controls, pageId + "_owner_id");
                Control txt = ddi.FindControl(form.Controls, "txt_" + pageId + "_owner_id");
                if (hf != null) { ddi.SetValue(hf, record["owner_id"]); }
                // The text box shows the user id that LoadEditPage finds for the owner's
                // af_row_id.
                if (txt != null) { ddi.SetValue(txt, new LoadEditPage().GetUserIDFromAfrowid(record["owner_id"].ToString())); }
            }
            return true;
        }
    }
}
