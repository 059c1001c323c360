/*
 * Appends one line per call, prefixed with local time, to maxblox.log in the DataDirectory folder
 * or the application base folder; a static lock serializes writers in the process, and any failure
 * is swallowed.
 */
using System;
using System.IO;
using System.Web;

/// <summary>
/// Summary Description	: Appends time-stamped lines to the application's log file (App_Data/maxblox.log).
/// </summary>
public class LogWriter
{
    private static object objLock = new object();

    public static void WriteLog(string message)
    {
        try
        {
            string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
            if (string.IsNullOrEmpty(dir)) { dir = AppDomain.CurrentDomain.BaseDirectory; }
            lock (objLock)
            {
                File.AppendAllText(Path.Combine(dir, "maxblox.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
            }
        }
        catch
        {
        }
    }
}
