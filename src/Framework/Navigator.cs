using System;
using System.Collections;
using System.Web;

/// <summary>
/// Summary Description	: Where a screen returns to: the pages visited in this session (Session["URLs"]).
/// </summary>
public class Navigator
{
    /// <summary>The latest visited URL whose page is not the current one, or "".</summary>
    public static string getURL(string currentUrl)
    {
        ArrayList urls = HttpContext.Current.Session["URLs"] as ArrayList;
        if (urls == null) { return ""; }
        string current = new Uri(currentUrl).AbsolutePath;
        for (int i = urls.Count - 1; i >= 0; i--)
        {
            string url = urls[i].ToString();
            if (String.Compare(new Uri(url).AbsolutePath, current, StringComparison.OrdinalIgnoreCase) != 0) { return url; }
        }
        return "";
    }
}
