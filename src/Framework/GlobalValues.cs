using System;
using System.Data;
using System.Web;

/// <summary>
/// Summary Description	: Values shared by the screens: the wizard flags and, for the request, the old rows
///                       that maxProcess.Master audits on UPDATE (dsAudit).
/// </summary>
public class GlobalValues
{
    public static bool loadwizard;
    public static bool loadeventwizard;

    public static DataSet dsAudit
    {
        get
        {
            DataSet ds = HttpContext.Current.Items["dsAudit"] as DataSet;
            if (ds == null)
            {
                ds = new DataSet();
                HttpContext.Current.Items["dsAudit"] = ds;
            }
            return ds;
        }
    }
}

/// <summary>Display of a transaction document; Default2 only holds a field of it.</summary>
public class TransactionDocDisplayI
{
}
