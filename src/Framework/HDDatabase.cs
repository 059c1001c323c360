/*
 * Runs SQL through whichever DbProviderFactory the "maxblox" connection string's providerName
 * names, so callers work only with DbConnection and DbCommand. The GetDataTable, GetColumnValue
 * and Execute methods each open and dispose their own connection. Master instead opens one with
 * OpenConnection and builds commands with CreateCommand and AddParameter inside its own
 * transaction. Quote builds the string literals that other classes concatenate into SQL text.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

/// <summary>
/// Summary Description	: Data access of the application: runs SQL on the database named by the
///                       "maxblox" connection string, through the ADO.NET provider that web.config names.
/// </summary>
public class HDDatabase
{
    private string strConnection;
    private DbProviderFactory objFactory;

    /// <summary>
    /// A missing "maxblox" entry makes this throw a NullReferenceException.
    /// </summary>
    public HDDatabase() : this(ConfigurationManager.ConnectionStrings["maxblox"].ConnectionString)
    {
    }

    public HDDatabase(string connectionString)
    {
        strConnection = connectionString;
        // The provider always comes from the "maxblox" entry, even when another connection string
        // is passed in.
        objFactory = DbProviderFactories.GetFactory(ConfigurationManager.ConnectionStrings["maxblox"].ProviderName);
    }

    /// <summary>The value as a quoted SQL string literal.</summary>
    public static string Quote(string value)
    {
        // null gives ''; O'Neil gives 'O''Neil'.
        return "'" + (value ?? "").Replace("'", "''") + "'";
    }

    public DbConnection OpenConnection()
    {
        // The caller owns the open connection and must dispose it.
        DbConnection con = objFactory.CreateConnection();
        con.ConnectionString = strConnection;
        con.Open();
        return con;
    }

    public DbCommand CreateCommand(DbConnection con, string sql)
    {
        // No transaction is attached; callers inside a transaction set cmd.Transaction themselves.
        DbCommand cmd = con.CreateCommand();
        cmd.CommandText = sql;
        return cmd;
    }

    public void AddParameter(DbCommand cmd, string name, object value)
    {
        DbParameter par = cmd.CreateParameter();
        par.ParameterName = name;
        // null is sent as DBNull.Value, the form ADO.NET uses for SQL NULL.
        par.Value = value ?? DBNull.Value;
        cmd.Parameters.Add(par);
    }

    public DataTable GetDataTable(string sql)
    {
        return GetDataTable(sql, "Table");
    }

    public DataTable GetDataTable(string sql, string tableName)
    {
        // Naming the table lets callers look it up by name in a DataSet, such as "Page" or
        // "PageCtrl".
        DataTable dt = new DataTable(tableName);
        using (DbConnection con = OpenConnection())
        using (DbCommand cmd = CreateCommand(con, sql))
        {
            DbDataAdapter adapter = objFactory.CreateDataAdapter();
            adapter.SelectCommand = cmd;
            adapter.Fill(dt);
        }
        return dt;
    }

    public DataSet GetDataset(string sql)
    {
        DataSet ds = new DataSet();
        ds.Tables.Add(GetDataTable(sql));
        return ds;
    }

    /// <summary>First row of the query, or null.</summary>
    public DataRow GetTableRow(string sql)
    {
        DataTable dt = GetDataTable(sql);
        return dt.Rows.Count > 0 ? dt.Rows[0] : null;
    }

    /// <summary>First value of the query as text, or "".</summary>
    public string GetColumnValue(string sql)
    {
        DataTable dt = GetDataTable(sql);
        // "" when no rows come back; a NULL first value also gives "", because DBNull prints as
        // empty.
        return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
    }

    public string GetColumnValue(string table, string column, string where)
    {
        return GetColumnValue("select " + column + " from " + table + " where " + where);
    }

    /// <summary>Runs the text and parameters of a SqlCommand on the configured provider.</summary>
    public int ExecuteCmdObj(SqlCommand sqlCmd)
    {
        using (DbConnection con = OpenConnection())
        using (DbCommand cmd = CreateCommand(con, sqlCmd.CommandText))
        {
            // Only name and value are copied; type, size and direction are dropped.
            foreach (SqlParameter par in sqlCmd.Parameters)
            {
                AddParameter(cmd, par.ParameterName, par.Value);
            }
            return cmd.ExecuteNonQuery();
        }
    }

    public int ExecuteNonQuery(string sql)
    {
        using (DbConnection con = OpenConnection())
        using (DbCommand cmd = CreateCommand(con, sql))
        {
            return cmd.ExecuteNonQuery();
        }
    }
}
