namespace ASP
{
    using System;
    using System.Web;

    /// <summary>
    /// Summary Description	: The application class (Global.asax). A new session gets the default theme, which both
    ///                       screens apply in Page_PreInit before any sign-in check.
    /// </summary>
    public class global_asax : System.Web.HttpApplication
    {
        public const string DefaultTheme = "Default";

        /// <summary>MAXBLOX_DATA, where set, is the folder of the database (|DataDirectory|).</summary>
        protected void Application_Start(object sender, EventArgs e)
        {
            string data = Environment.GetEnvironmentVariable("MAXBLOX_DATA");
            if (!String.IsNullOrEmpty(data)) { AppDomain.CurrentDomain.SetData("DataDirectory", data); }
        }

        protected void Session_Start(object sender, EventArgs e)
        {
            Session["Theme"] = DefaultTheme;
        }
    }
}
