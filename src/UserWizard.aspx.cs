/*
 * Drives an ASP.NET Web Forms wizard that collects a new user's details and saves them as one
 * record. Page_Load lets a request through when it has an InnerJob query parameter or a logged-in
 * session, replays a search click named in __EVENTTARGET, and on first load fills labels, tooltips
 * and lists through BindDropDown. User_Wizard_FinishButtonClick settles the active flag, checks
 * the chosen owner, builds a delimited descriptor of columns and values, turns it into XML,
 * re-checks permissions and input, writes the XML, saves the row and redirects with a result
 * message held in the session. GetBaseCurrency fills lblBaseCurrency, which the finish handler
 * reads next. Cancel sends the user to the menu URL of the current page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Configuration;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Globalization;

    public partial class UserWizard : System.Web.UI.Page
    {

        #region Global Variable Declaration
        public DataSet ds_controllbl = new DataSet();
        public DataSet ds_translation = new DataSet();
        public DataSet ds_customised = new DataSet();

        public string search_val = null;

        public string search_user_id = null;
        public string compname = null;
        public string search_last_name = null;
        public string search_status = null;
        public string search_role = null;
        public string search_custodian = null;
        public string search_vendor = null;


        /// <summary>
        /// Holds the base currency code found by GetBaseCurrency. It starts empty on every request,
        /// and the finish handler copies it into the session only when it is non-empty.
        /// </summary>
        string lblBaseCurrency = "";
        #endregion
        #region Form Load

        /// <summary>
        /// Runs on every request. A request with an InnerJob query parameter skips the login check
        /// and restores earlier values. Any other request from a session that is not logged in is
        /// sent to login.aspx. Any exception is caught and shown in lblMessage with its message
        /// text, so a failed lookup still renders the page.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Clears any message left from a previous postback, so the page shows only
                // messages raised during this request.
                lblMessage.Text = "";
                
                // Registers the page's client script files. Both calls run on every request,
                // postback or not.
                IncludeJavaScript("jsfunctions1.js"); 
                IncludeJavaScript("Calendar_Control.js");

                if ((Request.QueryString["InnerJob"] != null))
                {
                    RememberOldValues();
                    // Resets the hidden postback_value field to 0 whenever the page is opened with
                    // InnerJob.
                    postback_value.Value = "0";
                }
                else
                {
                    if (Sessions.application_status != "logged")
                    {
                        // Passing true ends the response, so nothing below runs for a session that
                        // is not logged in.
                        Response.Redirect("login.aspx", true);
                    }
                    // The search postback is replayed only when the session holds a non-empty
                    // namespace value.
                    if (Session[ProjectConstants.SESSION_name_space] != null && ((string)Session[ProjectConstants.SESSION_name_space])!="")
                    {
                        // __EVENTTARGET is the form field ASP.NET fills with the ID of the control
                        // that raised the postback. When it names imgsearch, the search handler is
                        // called directly from here, before the first-load and postback steps
                        // below.
                        if (Request.Form["__EVENTTARGET"] != null)
                        {
                            if ((Request.Form["__EVENTTARGET"].ToString() == "imgsearch"))
                            {
                                imgsearch_Click(sender, e);
                            }

                        }
                    }
                }
                

                // Setup on first load: tooltips, focus on the user ID box, labels, pixel sizes and
                // list contents. BindDropDown is not called again on postbacks.
                if (!IsPostBack)
                {
                    Page_ToopTip_setup();
                    TB_user_id.Focus();
                    DisplayLables();
                    PixelDD_setup_values();
                    BindDropDown();
                }
                else
                {
                    // On postbacks, the first wizard step's processing runs instead of the setup.
                    processUserWizardStep1IfPostBack();
                }
                // TB_EVENT_VALIDATION is cleared on every request. It is set to yes only when the
                // posted form carries a TB_user_id value, after that value has been registered for
                // event validation under this page's UniqueID.
                TB_EVENT_VALIDATION.Text = "";
                if (Request.Form["TB_user_id"] != null)
                {
                    Page.ClientScript.RegisterForEventValidation(this.UniqueID, "TB_user_id");
                    TB_EVENT_VALIDATION.Text = "yes";
                }
                resertpwdreq("resetPassword", true); 

            }
            catch (Exception ex)
            {
                // The exception message is joined into the label's HTML inside an errorfont
                // element, and the full exception is also written to the console.
                lblMessage.Text = "<font class='errorfont'>Error occurred while loading data." + ex.Message + "</font>";
                Console.WriteLine(ex);
            }
        }
    
        #endregion

        #region Support Functions

    

        /// <summary>
        /// This function BindDropDown
        /// </summary>
        private void BindDropDown()
        {
            // Fills the page's lists from lookup queries. The country and time-zone lists are
            // bound on every call; roles, currencies, locales, reporting users, custodians and
            // owners are bound only while the wizard shows its first step. An exception anywhere
            // in here, such as a missing row for the logged-in user, sends the browser to
            // login.aspx.
            try
            {
                // Each country item's value packs the row key, base currency, base country, time
                // zone, locale and LockBase into one underscore-joined string. ISNULL turns
                // missing parts into empty text and a missing LockBase into 0. For example, key 5,
                // currency 2, country 7, zone 3, locale 4 and LockBase 1 give 5_2_7_3_4_1, while a
                // row without a currency gives 5__7_3_4_1.
                DataView dv = sql_function.SqlHelper.Ace_ExecuteDataView("select ISNULL(ROW_KEY, '') + '_' + (ISNULL(base_currency, '') + '_' + ISNULL(base_country, '') + '_' + ISNULL(time_zone, '') + '_' + ISNULL(locale, '')+ '_' +CAST(ISNULL(LockBase,0) As NVARCHAR)) as row_key1,#country.alpha2 as alpha2_code,#country.alpha3 as alpha3_code,#country.NAME as country_desc_lang_1,#country.NAME as country_desc,* from #country");
                DD_country.DataSource = dv;
                DD_country.DataTextField = "country_desc_lang_1";
                DD_country.DataValueField = "row_key1";
                DD_country.DataBind();
                // Time zones show their description and post their row_key.
                DataView dv_timezon = sql_function.SqlHelper.Ace_ExecuteDataView("select row_key, description, time_zone_desc from #time_zone ");
                DD_time_zone.DataSource = dv_timezon;
                DD_time_zone.DataTextField = "description";
                DD_time_zone.DataValueField = "row_key";
                DD_time_zone.DataBind();
                // Index 0 is the wizard's first step. On any other step, only the country and
                // time-zone lists are refreshed.
                if (User_Wizard.ActiveStepIndex == 0)
                {
                    // Lists only active roles, sorted by label, with row_key as the posted value.
                    DataView dvDashboard = sql_function.SqlHelper.Ace_ExecuteDataView("select row_key,label from #user_role where active='Y' order by label");
                    DD_role_id.DataSource = dvDashboard;
                    DD_role_id.DataTextField = "label";
                    DD_role_id.DataValueField = "row_key";
                    DD_role_id.DataBind();

                    // Currencies show their description and post their row_key. The isocode and
                    // description_lang_1 columns come back as empty text and are not bound.
                    DataView dv_curr = sql_function.SqlHelper.Ace_ExecuteDataView("select '' AS isocode,row_key, description, '' isocode, '' AS description_lang_1 ,symbol from #currency");
                    DD_currency_id.DataSource = dv_curr;
                    DD_currency_id.DataTextField = "description";
                    DD_currency_id.DataValueField = "row_key";
                    DD_currency_id.DataBind();
                    DataView dv_Locale;
                    // When the session holds no locale code list (null, empty or 0), the full
                    // locale table is shown, each item reading culture, then " - ", then the
                    // description. Otherwise a query is bound that selects only country rows whose
                    // alpha2 is NULL, and every row it returns has an empty row_key and the text
                    // null values.
                    if (Session[ProjectConstants.SESSION_ps_locale_isocodes] == null || Session[ProjectConstants.SESSION_ps_locale_isocodes].ToString() == "" || Session[ProjectConstants.SESSION_ps_locale_isocodes].ToString() == "0") 
                    {
                        dv_Locale = sql_function.SqlHelper.Ace_ExecuteDataView("select '' AS isocode,row_key,culture, culture + ' - ' + culture_desc description, culture + ' - ' + culture_desc description_lang_1 from #locale");
                    }
                    else
                    {
                        dv_Locale = sql_function.SqlHelper.Ace_ExecuteDataView("select '' AS isocode,'' AS row_key,'null values' as culture, 'null values' description, 'null values' description_lang_1 from #country WHERE alpha2 IS NULL");
                        
                    }
                    DD_Locale.DataSource = dv_Locale;
                    DD_Locale.DataTextField = "description";
                    DD_Locale.DataValueField = "row_key";
                    DD_Locale.DataBind();

                
                    // Lists only users whose first, middle and last names, each made empty by
                    // ISNULL and joined by single spaces in SQL, equal the text of the three name
                    // boxes joined with ProjectConstants.SINGLE_SPACE. That text goes through
                    // Replace_Quotes before it is placed between the quotes of the IN list.
                    DataView dv_Reporting = sql_function.SqlHelper.Ace_ExecuteDataView("select '' AS isocode,row_key, ISNULL(first_name,'') + ' ' + ISNULL(middle_name,'') + ' ' + ISNULL(last_name,'') AS description,ISNULL(first_name,'') + ' ' + ISNULL(middle_name,'') + ' ' + ISNULL(last_name,'')  AS description_lang_1,first_name,middle_name,last_name,user_id from #users where (ISNULL(first_name,'') + ' ' + ISNULL(middle_name,'') + ' ' + ISNULL(last_name,'')) IN ('" + sql_function.InputValidations.Replace_Quotes(TB_first_name.Text + ProjectConstants.SINGLE_SPACE + TB_mid_initial.Text + ProjectConstants.SINGLE_SPACE + TB_last_name.Text) + "') order by first_name,middle_name,last_name ");
                    DD_reporting_to.DataSource = dv_Reporting;
                    DD_reporting_to.DataTextField = "description";
                    DD_reporting_to.DataValueField = "row_key";
                    DD_reporting_to.DataBind();
                   
                   
                    // Active companies flagged as custodian or broker, ordered by company_id. Each
                    // item's text joins the company ID and display name with " - ".
                    DataView dv_custfilter = sql_function.SqlHelper.Ace_ExecuteDataView("select '' AS isocode,ISNULL(row_key,'') as row_key, ISNULL(company_id,'') + ' - ' + ISNULL(display_name,'') AS description, ISNULL(company_id,'') + ' - ' + ISNULL(display_name,'') AS description_lang_1, company_id, display_name from #companies where active = 'Y' and (is_custodian = 'Y' OR is_broker = 'Y') and (company_id IS NOT NULL OR company_id != '') ORDER BY company_id ");
                    // The list is emptied before items are added by hand, so repeated calls do not
                    // pile up entries.
                    DD_custodian_filter.Items.Clear();
                    if (dv_custfilter.Count != 0)
                    {

                        if (DD_custodian_filter.Items.Count > 0)
                            DD_custodian_filter.Items.Clear();

                        // A --Select-- entry with an empty value always comes first.
                        DD_custodian_filter.Items.Add(new ListItem("--Select--", ""));
                        DataView dv_cust_value = dv_custfilter;
                        foreach (DataRow dr_customer in dv_cust_value.Table.Rows)
                        {
                            // Columns are read by position, counting from isocode at 0: index 5 is
                            // display_name, used as the text, and index 1 is row_key, used as the
                            // value. Reordering the SELECT list would change which columns land
                            // here. The loop reads the view's underlying table rows directly.
                            DD_custodian_filter.Items.Add(new ListItem(dr_customer[5].ToString(), dr_customer[1].ToString()));
                        }
                        DD_custodian_filter.DataBind();

                    }
                    else
                    {
                        // With no matching companies, the list gets --Select-- and a not-found
                        // entry. Both have empty values, so either choice posts an empty
                        // custodian.
                        DD_custodian_filter.Items.Add(new ListItem("--Select--", ""));
                        DD_custodian_filter.Items.Add(new ListItem("Custodian Filter '.NOT FOUND.'", ""));
                        DD_custodian_filter.DataBind();
                    }                   

                    string readSecurityQuery = "";
                    string strEProAdmin = "";
                    // Owner candidates are the company rows of the reference dimension table, with
                    // the reference ID aliased to company_id and the reference name to
                    // display_name.
                    DataView owner_id = sql_function.SqlHelper.Ace_ExecuteDataView("SELECT REFERENCE_ID as company_id,REFERENCE_NAME as display_name FROM #ref_data_dimention WHERE REFERENCE_TABLE = 'COMPANIES' ");

                    // When the Spirit.Service.Enable.ODS app setting is exactly Y, the same query
                    // runs again, its rows are copied to a table and passed to
                    // SqlHelperDAL.GetOdsDataAllUnique, and the result replaces owner_id. If that
                    // result is not a DataView, the cast throws and the catch below redirects to
                    // login.aspx.
                    string spritServiceEnableODS = ConfigurationManager.AppSettings["Spirit.Service.Enable.ODS"];
                    if (spritServiceEnableODS == "Y")
                    {
                        DataView owner_id1 = sql_function.SqlHelper.Ace_ExecuteDataView("SELECT REFERENCE_ID as company_id,REFERENCE_NAME as display_name FROM #ref_data_dimention WHERE REFERENCE_TABLE = 'COMPANIES'");
                        DataTable dv_return = owner_id1.ToTable();
                        owner_id = (DataView)SqlHelperDAL.GetOdsDataAllUnique(dv_return);
                    }

                    // Owner handling runs only when at least one owner row came back. Only the
                    // first row's company_id is used.
                    if (owner_id != null && owner_id.Count > 0)
                    {
                        string ownerID = Convert.ToString(owner_id.Table.Rows[0]["company_id"]);
                        // Loads the logged-in user's row and builds FULLNAME with +. Under SQL
                        // Server's default settings, adding NULL to a string gives NULL, so a
                        // missing middle name makes FULLNAME NULL, and Convert.ToString turns that
                        // DBNull into an empty string. If no user row matches, Rows[0] throws and
                        // the catch redirects to login.aspx.
                        DataView owner_name = sql_function.SqlHelper.Ace_ExecuteDataView("SELECT first_name + ' ' + middle_name + ' ' + last_name FULLNAME,* FROM #users WHERE user_id = '" + sql_function.InputValidations.Replace_Quotes(Convert.ToString(Session[ProjectConstants.SESSION_user_id])) + "' ");
                        string str_assetmanager_senior_releationship_manager_fullname = Convert.ToString(owner_name.Table.Rows[0]["FULLNAME"]);
                        // Builds a VIEW security query for the first owner company and runs it.
                        // Whether that returns any rows decides below whether the owner is offered
                        // as the selected option.
                        readSecurityQuery = sql_function.utility.getSecurityQuery("VIEW", "ADMIN DM", "COMPANIES", ownerID);
                        DataView dv_update_ownerid = sql_function.SqlHelper.Ace_ExecuteDataView(readSecurityQuery);
                        // When the EDMS API is configured and the request has no
                        // UserWizardValAction parameter, strEProAdmin becomes a dummy option whose
                        // inner text is the current value of strEProAdmin. That value is still
                        // empty at this point, so the option has no label.
                        if (IsEDMSAPIConfigure())
                        {
                            if (Request.QueryString.Keys != null && Request.QueryString.Keys.Count > 0 && Request.QueryString["UserWizardValAction"] != null)
                            {
                                strEProAdmin = "";
                            }
                            else
                            {
                                strEProAdmin = "<option value=" + "dummy" + ">" + strEProAdmin + "</option>";
                            }
                        }
                        // From here on, readSecurityQuery holds an HTML fragment of option tags
                        // rather than a query.
                        readSecurityQuery = "";
                        if (dv_update_ownerid != null && dv_update_ownerid.Count > 0)
                        {
                            // The owner option is marked selected, with ownerID as its value and
                            // the logged-in user's full name as its text. It follows the optional
                            // dummy option.
                            readSecurityQuery = strEProAdmin + "<option selected=" + "selected" + " value=" + ownerID + ">" + str_assetmanager_senior_releationship_manager_fullname + "</option>";
                        }
                        else
                        {
                            readSecurityQuery = strEProAdmin;
                        }
                        // The list is reset to a single EDMS Admin entry with value 0. getOwnerID
                        // then receives the option fragment and the list by reference.
                        ddownerid_dd.Items.Clear();
                        ddownerid_dd.Items.Add(new ListItem("EDMS Admin", "0"));
                        sql_function.utility.getOwnerID(ref readSecurityQuery, ref ddownerid_dd);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while binding sends the browser to login.aspx and ends the response.
                Response.Redirect("login.aspx", true);
            }
        }

        /// <summary>
        /// Returns true when at least one check fails, so true means there are errors. Each failed
        /// check appends an &lt;LI&gt; item to error_Message. The checks are: first and last name
        /// not null or empty (whitespace passes), the rev_email validator reporting valid, and a
        /// user ID of at most 20 characters. rev_email.IsValid is read as it stands; this method
        /// does not call Validate.
        /// </summary>
        protected bool ValidateData(ref string error_Message)
        {
            bool bln_error_Check = false;
            if (string.IsNullOrEmpty(TB_first_name.Text))
            {
                bln_error_Check = true;
                error_Message = error_Message + "<LI>First name cannot be empty.";
            }

            if (string.IsNullOrEmpty(TB_last_name.Text))
            {
                bln_error_Check = true;
                error_Message = error_Message + "<LI>Last name cannot be empty.";
            }
            if (!rev_email.IsValid)
            {
                bln_error_Check = true;
                error_Message = error_Message + "<LI>Invalid Email.";
            }
            if (TB_user_id.Text.Length > 20)
            {
                bln_error_Check = true;
                error_Message = error_Message + "<LI>User ID too long.";
            }
            return bln_error_Check;
        }

        /// <summary>
        /// Returns the word visible only for the text EDMS_SM_TAB_WIZARD_MODIFY, compared with case
        /// ignored under the invariant culture. A null argument, any other text, or an exception
        /// from ToString gives hidden.
        /// </summary>
        protected string getVisibleString(object objEDMS_SM_TAB)
        {
            String rs = "hidden";
            string temp = "";
            try
            {
                if (objEDMS_SM_TAB != null)
                {
                    temp = objEDMS_SM_TAB.ToString();
                    if (temp.Equals("EDMS_SM_TAB_WIZARD_MODIFY", StringComparison.InvariantCultureIgnoreCase    ))
                    {
                        rs = "visible";
                    }
                }
            }
            catch {
                rs = "hidden";
            }
            return rs;
        }

        /// <summary>
        /// Handles the wizard's Finish button. A request with MAIN_PAGE saves nothing. Otherwise
        /// the handler restores posted values, settles the active flag, checks the chosen owner,
        /// builds the descriptor and XML, re-checks the record and the user's ADD permission,
        /// validates input, writes the XML, saves the posted row and redirects to
        /// login.aspx?INNER_PAGE=T with a message in the session. Several early returns leave the
        /// user on the page with only lblMessage set.
        /// </summary>
        protected void User_Wizard_FinishButtonClick(object sender, WizardNavigationEventArgs e)
        {

            string post_security_query = null;
            string xml_data = null;

            object custoIDsQuery = null;
            bool custoIDsExist = false;
            string log_Message;
            string acetablecolumnnames = null;
            object logging_flag = null;
            string readAPIEProAdmin = "";
            // Read once here and used again later to force the company visibility value.
            string spritServiceEnableODS = ConfigurationManager.AppSettings["Spirit.Service.Enable.ODS"];
            // Starts as the result of getLoggingFlag. It may later be replaced by a token INSERT
            // statement, and at the end it is executed only if its text is not F.
            logging_flag = sql_function.utility.getLoggingFlag();

            // With MAIN_PAGE in the query string, earlier values are restored and the handler ends
            // without saving.
            if ((Request.QueryString["MAIN_PAGE"] != null))
            {
                RememberOldValues();
            }
            else
            {
                // Restores previously posted values before any control is read below.
                RetrievePreviousPostedValuesAndSaveState();
                // wizarderror holds F while nothing has failed; T, or any other value returned by
                // the writer, marks the save as failed.
                string wizarderror = "F";
                string error_Message = "";

                // A session LockBase of Y forces the record to active Y. Otherwise, when the
                // session has a user ID: no selection becomes N and inactive, N stays inactive,
                // and any other value becomes Y and active. Without a session user ID, the
                // checkbox is checked and the radio list is set to N.
                if (Session[ProjectConstants.SESSION_LockBase] != null && Session[ProjectConstants.SESSION_LockBase].ToString() == "Y")
                {
                    radiolist.SelectedValue = "Y";
                    CB_Active.Checked = true;
                }
                else
                {
                    if (Session[ProjectConstants.SESSION_user_id] != null && Session[ProjectConstants.SESSION_user_id].ToString() != "")
                    {
                        if (radiolist.SelectedValue == "")
                        {
                            CB_Active.Checked = false;
                            radiolist.SelectedValue = "N";
                        }
                        else if (radiolist.SelectedValue == "N")
                        {
                            CB_Active.Checked = false;
                        }
                        else
                        {
                            CB_Active.Checked = true;
                            radiolist.SelectedValue = "Y";
                        }
                    }
                    else
                    {
                        CB_Active.Checked = true;
                        radiolist.SelectedValue = "N";
                    }
                }

                string error_message_temp = "";
                // A non-empty default path triggers loading of the customised file XMLs. Their
                // error text goes into error_message_temp, which the next statement clears without
                // reading.
                if (txtDefaultPath != null && txtDefaultPath.Text != "" && txtDefaultPath.Text != string.Empty)
                {
                    getCustomizedFilesXmls(txtDefaultPath.Text, ref error_message_temp);
                }

                error_message_temp = "";
                string rowKey = "";
                string dataType = "";

                // Comma-separated target column names, ending with a trailing comma. Configured
                // UDF column names from the session are appended below. The list is passed
                // together with dataType to GenerateXMLNONDB.
                string clmns = "user_id,first_name,middle_name,last_name,email1,time_zone,locale,created_by,created_at,last_updated_by,last_update,REC_VERSION,EDMS_USER_COMPANY,is_exported,UDF_CHAR01,UDF_CHAR02,UDF_CHAR03,UDF_CHAR04,UDF_CHAR05,UDF_CHAR06,UDF_CHAR07,UDF_CHAR08,UDF_CHAR09,UDF_CHAR10,UDF_CHAR11,UDF_CHAR12,UDF_CHAR13,UDF_CHAR14,UDF_CHAR15,UDF_CHAR16,UDF_CHAR17,UDF_CHAR18,UDF_CHAR19,UDF_CHAR20,UDF_CHAR21,UDF_CHAR22,UDF_CHAR23,UDF_DATE01,UDF_DATE02,UDF_DATE03,UDF_DATE04,UDF_DATE05,UDF_DEC01,UDF_DEC02,UDF_DEC03,UDF_DEC04,UDF_DEC05,save_rowkey,";

                string str_UDF_CHAR, udfcolumn;
                // A missing or DBNull company in the session, or the value EDMS-ADMIN after
                // trimming, is replaced by the text dummy.
                if((Session[ProjectConstants.SESSION_EDMS_USER_COMPANY] == null || Session[ProjectConstants.SESSION_EDMS_USER_COMPANY] == DBNull.Value  ))
                {
                    Session[ProjectConstants.SESSION_EDMS_USER_COMPANY] = "dummy";
                }
                if(Convert.ToString(Session[ProjectConstants.SESSION_EDMS_USER_COMPANY]).Trim() == "EDMS-ADMIN")
                {
                    Session[ProjectConstants.SESSION_EDMS_USER_COMPANY] = "dummy";
                }
                // i runs from 1 to 23. The session keys are str_UDF_CHAR1 to str_UDF_CHAR23,
                // without zero padding. Each non-blank value is appended to clmns with a trailing
                // comma. For example, if only str_UDF_CHAR3 holds X, clmns ends with
                // save_rowkey,X,.
                for (int i = 1; i < 24; i++)
                {
                    str_UDF_CHAR = "str_UDF_CHAR" + i;
                    udfcolumn = "UDF_CHAR" + i;
                    if (Session[str_UDF_CHAR] != null && Session[str_UDF_CHAR] != DBNull.Value && Session[str_UDF_CHAR].ToString().Trim() != "")
                    {
                        clmns += Session[str_UDF_CHAR] + ",";
                    }
                }
                // Defaulting to dummy means that, when the session has no filter, the custodian
                // check further down treats it like an empty filter and lets the save continue.
                if (Session[ProjectConstants.SESSION_ps_custodian_filter] == null || Session[ProjectConstants.SESSION_ps_custodian_filter] == DBNull.Value )
                {
                    Session[ProjectConstants.SESSION_ps_custodian_filter] = "dummy";
                }

                // Loads the logged-in user's own #users rows. They feed the edms_user_company
                // check and are passed to the save call near the end.
                string assetGP_Pull = "select * from #users where user_id = '" + sql_function.InputValidations.Replace_Quotes(Convert.ToString(Session[ProjectConstants.SESSION_user_id])) + "'";

                DataView assetGP_View = sql_function.SqlHelper.Ace_ExecuteDataView(assetGP_Pull);
                

                string readSecurityQuery = "";
                string rowKeys = null;
                // Stays true when the owner label reads Owner, because all owner checks are then
                // skipped.
                bool writeAccess = true;

                // The owner checks run only when lbl_ownerid's text is something other than Owner,
                // compared with case ignored. A blank hidden ownerid then blocks the save; a
                // non-blank value is trimmed and used as the company key.
                if (!lbl_ownerid.Text.Equals("Owner", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (ownerid.Value == null || ownerid.Value.ToString().Trim() == "")
                    {
                        writeAccess = false;
                        lblMessage.Text += "wrong owner id!";
                    }
                    else
                    {
                        rowKeys = ownerid.Value.ToString().Trim();
                    }

                    if (writeAccess)
                    {
                        if (!string.IsNullOrEmpty(rowKeys))
                        {
                            readSecurityQuery = sql_function.utility.getSecurityQuery("ADD", "", "COMPANIES", rowKeys);
                            
                            if (IsEDMSAPIConfigure())
                            {
                                // Every user row is visited and the last one decides:
                                // readAPIEProAdmin becomes VISIBLE when that row's trimmed
                                // edms_user_company is exactly VISIBLE, and HIDDEN otherwise.
                                if (assetGP_View.Table.Rows.Count > 0)
                                {
                                    foreach (DataRow assetGP_Rows in assetGP_View.Table.Rows)
                                    {
                                        string retrievedAssetManagerSession = Convert.ToString(assetGP_Rows["edms_user_company"]).Trim();

                                        if ((retrievedAssetManagerSession == "VISIBLE")) { readAPIEProAdmin = "VISIBLE"; }
                                        else
                                        {
                                            readAPIEProAdmin = "HIDDEN";
                                        }
                                    }
                                }
                                string assetAdminRoleuserid = sql_function.InputValidations.Replace_Quotes(Convert.ToString(Session[ProjectConstants.SESSION_senior_asset_manager_user_id]).Trim());
                                // Allows owner rows whose REFERENCE_ID equals the senior asset
                                // manager user ID held in the session. It also allows USERS-type
                                // rows whose REFERENCE_ID is a token user that matches both the
                                // session's user row key and that manager ID.
                                string accessListhome_Query = "AND ( r.REFERENCE_ID = '" 
                                + sql_function.InputValidations.Replace_Quotes(Convert.ToString(Session[ProjectConstants.SESSION_senior_asset_manager_user_id])) 
                                + "' OR (r.REFERENCE_ID IN (SELECT ut.USER_ID FROM #user_Token ut WHERE ut.ROW_KEY IN ('" + sql_function.InputValidations.Replace_Quotes(Convert.ToString(Session[ProjectConstants.SESSION_user_rowkey])) + "') AND ut.user_id = '"+ assetAdminRoleuserid +"' )  AND r.Reference_Type = 'USERS'))";
                                // Checks that the owner ID typed in txt_ownerid is a COMPANIES
                                // reference allowed by the condition above.
                                string accesscheckQuery =  "Select * from #ref_data_dimention r where r.reference_table = 'COMPANIES' "+ accessListhome_Query + " AND r.REFERENCE_ID = '" + sql_function.InputValidations.Replace_Quotes(txt_ownerid.Text) + "'";
                                DataView dvbranch = sql_function.SqlHelper.Ace_ExecuteDataView(accesscheckQuery);
                                
                                // No matching row stops the save with an unauthorised message.
                                // When a row matches and the manager ID is admin, the company
                                // value is forced to VISIBLE.
                                if ((dvbranch == null || dvbranch.Count < 1)) 
                                { 
                                    lblMessage.Text = "Record Selected UnAuth."; 
                                    return; 
                                }
                                else if (assetAdminRoleuserid == "admin")
                                {
                                    readAPIEProAdmin = "VISIBLE";
                                }
                             }
                        }
                    }
                }

                // dataType becomes a list of entries, each ending in a semicolon and laid out as
                // column, value, type, extra. For plain columns the extra part is rowKey, which is
                // empty here, so a first name of abc gives first_name,abc,VARCHAR,;.
                if (writeAccess)
                {
                    rowKey = "";
                    dataType = "user_id," + TB_user_id.Text + ",VARCHAR," + rowKey + ';';
                    dataType += "first_name," + TB_first_name.Text + ",VARCHAR," + rowKey + ';';
                    dataType += "middle_name," + TB_mid_initial.Text + ",VARCHAR," + rowKey + ';';
                    dataType += "last_name," + TB_last_name.Text + ",VARCHAR," + rowKey + ';';
                    dataType += "email1," + TB_email_id.Text + ",VARCHAR," + rowKey + ';';
                    // ListControl.Text returns the selected value. With an empty list, the null
                    // concatenates as empty text, giving time_zone,,VARCHAR,;.
                    if (DD_time_zone.Items.Count > 0)
                    {
                        dataType += "time_zone," + DD_time_zone.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "time_zone," + null + ",VARCHAR," + rowKey + ';';
                    }

                    if (DD_Locale.Items.Count > 0)
                    {
                        dataType += "locale," + DD_Locale.SelectedValue + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "locale," + null + ",VARCHAR," + rowKey + ';';
                    }
                    dataType += "created_by," + Session[ProjectConstants.SESSION_user_id] + ",VARCHAR," + rowKey + ';';
                    // Both dates come from DateTime.Today.ToString(), so the time part is midnight
                    // and the text format follows the current thread culture.
                    dataType += "created_at," + System.DateTime.Today.ToString() + ",DATE," + rowKey + ';';
                    dataType += "last_updated_by," + Session[ProjectConstants.SESSION_user_id] + ",VARCHAR," + rowKey + ';';
                    dataType += "last_update," + System.DateTime.Today.ToString() + ",DATE," + rowKey + ';';
                    // These entries carry fixed values and a labelled type, with an empty fourth
                    // part, for example REC_VERSION,1,INT-REC VERSION,;.
                    dataType += "is_exported," + "--," + "VARCHAR-Is Exported," + ';';
                    dataType += "REC_VERSION," + "1," + "INT-REC VERSION," + ';';
                    // When the ODS setting is Y, the company value is VISIBLE regardless of the
                    // owner checks above.
                    if (spritServiceEnableODS == "Y")
                    {
                        readAPIEProAdmin = "VISIBLE";
                    }
                    // This entry has a space after the value and gets its semicolon on the next
                    // line, so with VISIBLE it reads EDMS_USER_COMPANY,VISIBLE ,VARCHAR,;. If no
                    // branch above set readAPIEProAdmin, it stays empty.
                    dataType += "EDMS_USER_COMPANY," + readAPIEProAdmin + " ,VARCHAR,";
                    dataType += ";";

                    // Each fixed UDF box contributes its text when visible and -- when hidden. As
                    // a result, all 23 character entries, 5 date entries and 5 decimal entries are
                    // present in dataType whatever the page layout.
                    if (TB_UDF_CHAR01.Visible == true)
                    {
                        dataType += "UDF_CHAR01," + TB_UDF_CHAR01.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR01," + "--" + ",VARCHAR," + rowKey + ';';
                    }
                    if (TB_UDF_CHAR02.Visible == true)
                    {
                        dataType += "UDF_CHAR02," + TB_UDF_CHAR02.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR02," + "--" + ",VARCHAR," + rowKey + ';';
                    }
                    if (TB_UDF_CHAR03.Visible == true)
                    {
                        dataType += "UDF_CHAR03," + TB_UDF_CHAR03.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR03," + "--" + ",VARCHAR," + rowKey + ';';
                    }

                    if (TB_UDF_CHAR04.Visible == true)
                    {
                        dataType += "UDF_CHAR04," + TB_UDF_CHAR04.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR04," + "--" + ",VARCHAR," + rowKey + ';';
                    }
                    if (TB_UDF_CHAR05.Visible == true)
                    {
                        dataType += "UDF_CHAR05," + TB_UDF_CHAR05.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR05," + "--" + ",VARCHAR," + rowKey + ';';
                    }

                    if (TB_UDF_CHAR06.Visible == true)
                    {
                        dataType += "UDF_CHAR06," + TB_UDF_CHAR06.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR06," + "--" + ",VARCHAR," + rowKey + ';';
                    }
                    if (TB_UDF_CHAR07.Visible == true)
                    {
                        dataType += "UDF_CHAR07," + TB_UDF_CHAR07.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR07," + "--" + ",VARCHAR," + rowKey + ';';
                    }

                    if (TB_UDF_CHAR08.Visible == true)
                    {
                        dataType += "UDF_CHAR08," + TB_UDF_CHAR08.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR08," + "--" + ",VARCHAR," + rowKey + ';';
                    }
                    if (TB_UDF_CHAR09.Visible == true)
                    {
                        dataType += "UDF_CHAR09," + TB_UDF_CHAR09.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR09," + "--" + ",VARCHAR," + rowKey + ';';
                    }

                    if (TB_UDF_CHAR10.Visible == true)
                    {
                        dataType += "UDF_CHAR10," + TB_UDF_CHAR10.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR10," + "--" + ",VARCHAR," + rowKey + ';';
                    }

                    if (TB_UDF_CHAR11.Visible == true)
                    {
                        dataType += "UDF_CHAR11," + TB_UDF_CHAR11.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR11," + "--" + ",VARCHAR," + rowKey + ';';
                    }

                    if (TB_UDF_CHAR12.Visible == true)
                    {
                        dataType += "UDF_CHAR12," + TB_UDF_CHAR12.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR12," + "--" + ",VARCHAR," + rowKey + ';';
                    }
                    if (TB_UDF_CHAR13.Visible == true)
                    {
                        dataType += "UDF_CHAR13," + TB_UDF_CHAR13.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR13," + "--" + ",VARCHAR," + rowKey + ';';
                    }

                    if (TB_UDF_CHAR14.Visible == true)
                    {
                        dataType += "UDF_CHAR14," + TB_UDF_CHAR14.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR14," + "--" + ",VARCHAR," + rowKey + ';';
                    }
                    if (TB_UDF_CHAR15.Visible == true)
                    {
                        dataType += "UDF_CHAR15," + TB_UDF_CHAR15.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR15," + "--" + ",VARCHAR," + rowKey + ';';
                    }

                    if (TB_UDF_CHAR16.Visible == true)
                    {
                        dataType += "UDF_CHAR16," + TB_UDF_CHAR16.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR16," + "--" + ",VARCHAR," + rowKey + ';';
                    }
                    if (TB_UDF_CHAR17.Visible == true)
                    {
                        dataType += "UDF_CHAR17," + TB_UDF_CHAR17.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR17," + "--" + ",VARCHAR," + rowKey + ';';
                    }

                    if (TB_UDF_CHAR18.Visible == true)
                    {
                        dataType += "UDF_CHAR18," + TB_UDF_CHAR18.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR18," + "--" + ",VARCHAR," + rowKey + ';';
                    }
                    if (TB_UDF_CHAR19.Visible == true)
                    {
                        dataType += "UDF_CHAR19," + TB_UDF_CHAR19.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR19," + "--" + ",VARCHAR," + rowKey + ';';
                    }

                    if (TB_UDF_CHAR20.Visible == true)
                    {
                        dataType += "UDF_CHAR20," + TB_UDF_CHAR20.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR20," + "--" + ",VARCHAR," + rowKey + ';';
                    }

                    if (TB_UDF_CHAR21.Visible == true)
                    {
                        dataType += "UDF_CHAR21," + TB_UDF_CHAR21.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR21," + "--" + ",VARCHAR," + rowKey + ';';
                    }
                    if (TB_UDF_CHAR22.Visible == true)
                    {
                        dataType += "UDF_CHAR22," + TB_UDF_CHAR22.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR22," + "--" + ",VARCHAR," + rowKey + ';';
                    }

                    if (TB_UDF_CHAR23.Visible == true)
                    {
                        dataType += "UDF_CHAR23," + TB_UDF_CHAR23.Text + ",VARCHAR," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_CHAR23," + "--" + ",VARCHAR," + rowKey + ';';
                    }

                    if (TB_UDF_DATE01.Visible == true)
                    {
                        dataType += "UDF_DATE01," + TB_UDF_DATE01.Text + ",DATE," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_DATE01," + "--" + ",DATE," + rowKey + ';';
                    }

                    if (TB_UDF_DATE02.Visible == true)
                    {
                        dataType += "UDF_DATE02," + TB_UDF_DATE02.Text + ",DATE," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_DATE02," + "--" + ",DATE," + rowKey + ';';
                    }
                    if (TB_UDF_DATE03.Visible == true)
                    {
                        dataType += "UDF_DATE03," + TB_UDF_DATE03.Text + ",DATE," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_DATE03," + "--" + ",DATE," + rowKey + ';';
                    }

                    if (TB_UDF_DATE04.Visible == true)
                    {
                        dataType += "UDF_DATE04," + TB_UDF_DATE04.Text + ",DATE," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_DATE04," + "--" + ",DATE," + rowKey + ';';
                    }

                    if (TB_UDF_DATE05.Visible == true)
                    {
                        dataType += "UDF_DATE05," + TB_UDF_DATE05.Text + ",DATE," + rowKey + ';';
                    }
                    else
                    {
                        dataType += "UDF_DATE05," + "--" + ",DATE," + rowKey + ';';
                    }
                    // For decimal boxes, the fourth part counts the digits after the first dot in
                    // the trimmed text. For example, 12.345 has length 6 and its dot at index 2,
                    // giving 6 - 2 - 1 = 3; 42 has no dot and gives 0. A hidden decimal box sends
                    // -- with 0.
                    if (TB_UDF_DEC01.Visible == true)
                    {
                        dataType += "UDF_DEC01," + TB_UDF_DEC01.Text + ",DECIMAL," + (TB_UDF_DEC01.Text.Trim().IndexOf(".") < 0 ? 0 : TB_UDF_DEC01.Text.Trim().Length - TB_UDF_DEC01.Text.Trim().IndexOf(".") - 1).ToString() + ';';
                    }
                    else
                    {
                        dataType += "UDF_DEC01," + "--" + ",DECIMAL," + "0" + ';';
                    }
                    if (TB_UDF_DEC02.Visible == true)
                    {
                        dataType += "UDF_DEC02," + TB_UDF_DEC02.Text + ",DECIMAL," + (TB_UDF_DEC02.Text.Trim().IndexOf(".") < 0 ? 0 : TB_UDF_DEC02.Text.Trim().Length - TB_UDF_DEC02.Text.Trim().IndexOf(".") - 1).ToString() + ';';
                    }
                    else
                    {
                        dataType += "UDF_DEC02," + "--" + ",DECIMAL," + "0" + ';';
                    }

                    if (TB_UDF_DEC03.Visible == true)
                    {
                        dataType += "UDF_DEC03," + TB_UDF_DEC03.Text + ",DECIMAL," + (TB_UDF_DEC03.Text.Trim().IndexOf(".") < 0 ? 0 : TB_UDF_DEC03.Text.Trim().Length - TB_UDF_DEC03.Text.Trim().IndexOf(".") - 1).ToString() + ';';
                    }
                    else
                    {
                        dataType += "UDF_DEC03," + "--" + ",DECIMAL," + "0" + ';';
                    }

                    if (TB_UDF_DEC04.Visible == true)
                    {
                        dataType += "UDF_DEC04," + TB_UDF_DEC04.Text + ",DECIMAL," + (TB_UDF_DEC04.Text.Trim().IndexOf(".") < 0 ? 0 : TB_UDF_DEC04.Text.Trim().Length - TB_UDF_DEC04.Text.Trim().IndexOf(".") - 1).ToString() + ';';
                    }
                    else
                    {
                        dataType += "UDF_DEC04," + "--" + ",DECIMAL," + "0" + ';';
                    }

                    if (TB_UDF_DEC05.Visible == true)
                    {
                        dataType += "UDF_DEC05," + TB_UDF_DEC05.Text + ",DECIMAL," + (TB_UDF_DEC05.Text.Trim().IndexOf(".") < 0 ? 0 : TB_UDF_DEC05.Text.Trim().Length - TB_UDF_DEC05.Text.Trim().IndexOf(".") - 1).ToString() + ';';
                    }
                    else
                    {
                        dataType += "UDF_DEC05," + "--" + ",DECIMAL," + "0" + ';';
                    }

                    // The save_rowkey entry carries ProjectConstants.rowkey_holder as its value
                    // and SAVE_ROW_KEY as its type.
                    dataType += "save_rowkey," + ProjectConstants.rowkey_holder + ",SAVE_ROW_KEY," + ';';

                    string str_UDF_CHAR_type, str_UDF_CHAR_size, str_UDF_CHAR_format, str_UDF_CHAR_TYPE_VAL;
                    object str_UDF_CHAR_SIZE_VAL;
                    // Adds one entry for each configured UDF name in the session, in the order of
                    // i. The value is read from a form control named TB_UDF_CHAR followed by i
                    // without padding, such as TB_UDF_CHAR3, and is empty when no such TextBox is
                    // found. The type comes from the session key str_UDF_CHARi_TYPE and the size
                    // from UDF_CHARi_SIZE.
                    for (int i = 1; i < 24; i++)
                    {
                        str_UDF_CHAR_type = "str_UDF_CHAR" + i + "_TYPE";
                        str_UDF_CHAR_size = "UDF_CHAR" + i + "_SIZE";
                        str_UDF_CHAR_format = "str_UDF_CHAR" + i + "_FORMAT";
                        str_UDF_CHAR = "str_UDF_CHAR" + i;
                        udfcolumn = "UDF_CHAR" + i;

                        if (Session[str_UDF_CHAR_format] != DBNull.Value  || Session[str_UDF_CHAR_format] != null || Session[str_UDF_CHAR_format] != "")
                        {
                            str_UDF_CHAR_TYPE_VAL = (string)(Session[str_UDF_CHAR_type]);
                        }
                        else
                        { str_UDF_CHAR_TYPE_VAL = null; }


                        if (Session[str_UDF_CHAR_size] != DBNull.Value  || Session[str_UDF_CHAR_size] != null || Session[str_UDF_CHAR_size] != "")
                        {
                            str_UDF_CHAR_SIZE_VAL = Session[str_UDF_CHAR_size];
                        }
                        else
                        { str_UDF_CHAR_SIZE_VAL = null; }

                        if (Session[str_UDF_CHAR] != null && Session[str_UDF_CHAR] != DBNull.Value && Session[str_UDF_CHAR].ToString().Trim() != "")
                        {
                            string value = (this.Page.Form.FindControl("TB_" + udfcolumn) as TextBox) == null ? "" : (this.Page.Form.FindControl("TB_" + udfcolumn) as TextBox).Text;
                            dataType += Session[str_UDF_CHAR] + "," + value + "," + str_UDF_CHAR_TYPE_VAL + "," + Convert.ToString(str_UDF_CHAR_SIZE_VAL) + ';';
                        }
                    }

                    // This USERS ADD security query is the one placed in the KEYFIELDS element
                    // below.
                    readSecurityQuery = sql_function.utility.getSecurityQuery("ADD", "ENT EDIT", "USERS", ProjectConstants.rowkey_holder);
                    acetablecolumnnames = "USERS";
                    // When IsAuthorizedUsers returns false, the EDMS_USER_COMPANY column name is
                    // removed from clmns, while dataType keeps its EDMS_USER_COMPANY entry.
                    if(IsAuthorizedUsers() == false && clmns.Contains("EDMS_USER_COMPANY"))
                    {
                        clmns = clmns.Replace("EDMS_USER_COMPANY,", "");
                    }                    
                    // Opens the ACE_USERS document with the generated column XML. The OPERATION
                    // element is completed after this if-else.
                    xml_data = "<ACE_USERS>" + sql_function.m_fortress_security.GenerateXMLNONDB(ref clmns, ref dataType) + "<OPERATION>";
                }
                else
                { lblMessage.Text += "Wrongly selected owner id!";
                    Console.WriteLine("Error writing owner id.");
                    return;
                }         

                // KEYFIELDS carries row_key, ProjectConstants.rowkey_holder, INSERT and the
                // security query, and UPD_INS is given as the logic hint.
                xml_data += "<KEYFIELDS>row_key," + ProjectConstants.rowkey_holder + ",INSERT," + readSecurityQuery + "</KEYFIELDS>" + "<LOGIC_HINT>UPD_INS</LOGIC_HINT></OPERATION></ACE_USERS>";
                string rowInProgress;
                // When Verify_data_on_Save returns true, the user is sent back with a
                // record-updated message. Only false continues to the save.
                if (!Verify_data_on_Save())
                {
                    // The ADD permission is fetched again. The text NOT AVAILABLE means the user
                    // may not add users, and only an error label is set.
                    post_security_query = sql_function.utility.getSecurityQuery("ADD", "ENT EDIT", "USERS", ProjectConstants.rowkey_holder);
                    readSecurityQuery = post_security_query;
                    if (post_security_query != "NOT AVAILABLE")
                    {
                        // True from ValidateData means there are errors, so the wizard is marked
                        // as failed and nothing is written.
                        if (ValidateData(ref error_Message))
                        {
                            wizarderror = "T";
                        }
                        else
                        {
                            // Every effective date on the wizard must pass
                            // DataChecker.IsAllEffectiveDatesValid before the save can continue.
                            if (DataChecker.IsAllEffectiveDatesValid(this.User_Wizard))
                            {
                                // The save continues only when the session custodian filter is
                                // empty, null or dummy. Any other filter value falls through to
                                // the generic add-user error.
                                if (((string)(Session[ProjectConstants.SESSION_ps_custodian_filter])) == "" || ((string)(Session[ProjectConstants.SESSION_ps_custodian_filter])) == null || ((string)(Session[ProjectConstants.SESSION_ps_custodian_filter])) == "dummy")
                                {
                                    // Reads severity codes 3 and 4 from LOGGING_SETTINGS.
                                    // custoIDsExist becomes true only if a returned code reads -1.
                                    // When it is true, the save stops and a message followed by
                                    // the query text is shown.
                                    custoIDsQuery = "SELECT SEVERITY_CODE FROM LOGGING_SETTINGS WHERE SEVERITY_CODE = 3 OR SEVERITY_CODE = 4";
                                    DataView dvCustoIDs = sql_function.SqlHelper.Ace_ExecuteDataView(((string)custoIDsQuery));
                                    custoIDsExist = false;
                                    foreach (DataRow dr in dvCustoIDs.ToTable().Rows)
                                    {
                                        if (Convert.ToString(dr["SEVERITY_CODE"]) == "-1")
                                        {
                                            custoIDsExist = true;
                                        }
                                    }

                                    // txtSaved goes back to F whenever this check is reached.
                                    txtSaved.Value = "F";
                                    if (!custoIDsExist)
                                    {
                                        string latestUserToken;
                                        // Looks for a token row keyed by the session's user row
                                        // key. When none exists, an INSERT statement for
                                        // #USER_TOKEN is built and stored in logging_flag. It is
                                        // not run here; it runs only after a successful save.
                                        latestUserToken = "SELECT * FROM #user_Token WHERE ROW_KEY ='" + sql_function.InputValidations.Replace_Quotes(Convert.ToString(Session[ProjectConstants.SESSION_user_rowkey])) + "'";
                                        DataView dvUserlogged;
                                        dvUserlogged = sql_function.SqlHelper.Ace_ExecuteDataView(latestUserToken);
                                        if (dvUserlogged.Count == 0)
                                        {
                                            latestUserToken = "INSERT INTO #USER_TOKEN (ROW_KEY,PASSWORD,CREATED_BY,LAST_UPDATED_BY,CREATED_AT,LAST_UPDATED,REC_VERSION,STATUS,CREATED_SITE,USER_ID,"
                                            + "VALIDITY_TIME,LOGIN_DATE,LOGOUT_DATE,VIEW_ACCESS,EDIT_ACCESS,DELETE_ACCESS,REPORT_ACCESS,ADMIN_ACCESS,DEFAULT_WIDTH,DEFAULT_HEIGHT,LAST_ACCESS_POINT,ROLE) VALUES" 
                                            + "('" + sql_function.InputValidations.Replace_Quotes(Convert.ToString(Session[ProjectConstants.SESSION_user_rowkey])) + "','" + sql_function.InputValidations.Replace_Quotes(hdnApplnPwd.Value.ToString()) + "','" + sql_function.InputValidations.Replace_Quotes(Convert.ToString(Session[ProjectConstants.SESSION_user_id])) 
                                            + "','" + sql_function.InputValidations.Replace_Quotes(Convert.ToString(Session[ProjectConstants.SESSION_user_id])) + "',GETDATE(),getdate(),"+ "1" + ",'LIVE'," + "''"
                                            + ",'" + sql_function.InputValidations.Replace_Quotes(Convert.ToString(Session[ProjectConstants.SESSION_user_rowkey])) + "'," + "360" + ",getdate()," + 0 + ",'Y','Y','Y','Y','Y'," + "0" + "," + 0 + ",NULL" + ",NULL)";
                                            logging_flag = latestUserToken;
                                        }


                                        // For the roles CUST_ADMIN1, ADMIN_SUP1 and PROC_SUP, the
                                        // users XML is replaced by one carrying only USER_ID
                                        // inside an ACE_CUSTODIAN_USERS element, keyed on USER_ID
                                        // with a CUSTODIAN_USERS ADD security query, and the cache
                                        // key becomes ACE_USERS. dataType and clmns are
                                        // overwritten too, so the later save call receives only
                                        // the USER_ID entry.
                                        if (DD_role_id.Text == "CUST_ADMIN1" || DD_role_id.Text == "ADMIN_SUP1" || DD_role_id.Text == "PROC_SUP")
                                        {
                                            acetablecolumnnames = "ACE_USERS";
                                            readSecurityQuery = sql_function.utility.getSecurityQuery("ADD", "ENT EDIT", "CUSTODIAN_USERS", ProjectConstants.rowkey_holder);
                                            dataType = "";
                                            clmns = "USER_ID";
                                            dataType = "USER_ID," + TB_user_id.Text + "," + "VARCHAR," + rowKey + ';';
                                            xml_data = "<ACE_USERS><ACE_CUSTODIAN_USERS>" + sql_function.m_fortress_security.GenerateXMLNONDB(ref clmns, ref dataType) + "</ACE_CUSTODIAN_USERS>";
                                            xml_data += "<OPERATION>";
                                            xml_data += "<KEYFIELDS>USER_ID," + TB_user_id.Text + ",INSERT," + readSecurityQuery + "</KEYFIELDS>" + "<LOGIC_HINT>UPD_INS</LOGIC_HINT>";
                                            xml_data += "</OPERATION></ACE_USERS>";
                                        }

                                        // Removes the cached entry for the target name, either
                                        // USERS or ACE_USERS, before anything is written.
                                        AppCache.Remove(acetablecolumnnames);
                                        if (ProjectConstants.IS_UDF_DEBUG_MODE) { logger.LogInformation("MESSAGE: ");}
                                        logger.LogInformation("Xml Data :" + xml_data);
                                        // Taken when the EDMS API is configured, the XML contains
                                        // the delete-file-path marker and a default path is set.
                                        // getxml first rewrites the INS_DT element with the
                                        // current UTC date string, then the XML is written. The
                                        // writer's return value is not kept on this path, so
                                        // wizarderror stays F.
                                        if (IsEDMSAPIConfigure() && xml_data.Contains(ProjectConstants.XMLCOL_DELETE_FILE_PATH) && txtDefaultPath.Text.ToString().Trim() != "")
                                        {
                                            if(txtDefaultPath != null && txtDefaultPath.Text != "" && txtDefaultPath.Text != string.Empty)
                                            {
                                                log_Message = "";
                                                sql_function.utility.writexmldata(getxml(ref xml_data, Convert.ToString(sql_function.utility.getSQLDateString(System.DateTime.UtcNow))), ref log_Message, Session[ProjectConstants.SESSION_user_id].ToString(), "");
                                            }
                                        }
                                        else
                                        {
                                            // Otherwise, the base currency is read and stored in
                                            // the session only when one was found. The writer's
                                            // return value then becomes wizarderror, so anything
                                            // other than F marks the save as failed.
                                            GetBaseCurrency();
                                            if(!String.IsNullOrEmpty(lblBaseCurrency))
                                            {
                                                Session[ProjectConstants.SESSION_base_currency] = lblBaseCurrency;
                                            }
                                            log_Message = "";
                                            wizarderror = sql_function.utility.writexmldata(xml_data, ref log_Message, Session[ProjectConstants.SESSION_user_id].ToString(), "");
                                            Console.WriteLine("has to be removed....start");
                                            // Locale caches are rebuilt only when the current
                                            // culture is not the RTL culture constant, the session
                                            // holds a locale code list and a locale is selected.
                                            // loadtranslations receives the first two characters
                                            // of the selected value.
                                            if (CultureInfo.CurrentCulture.Name != ProjectConstants.RTL_CULTURE_CULTURENAME && Session[ProjectConstants.SESSION_ps_locale_isocodes] != null && Session[ProjectConstants.SESSION_ps_locale_isocodes].ToString() != "" && Session[ProjectConstants.SESSION_ps_locale_isocodes].ToString() != "0" )
                                            {
                                                if ((DD_Locale.Items.Count > 0 && DD_Locale.SelectedValue.ToString() != ""))
                                                {
                                                    CacheUtility.ResetInMemoryLocaleRefDataTable();
                                                    CacheUtility.RefreshLocaleMappingTableinMemory();
                                                    loadtranslations(DD_Locale.SelectedValue.ToString().Substring(0, 2));
                                                }
                                            }
                                            Console.WriteLine("Has to be removed......END");
                                        }

                                        // Saves the posted values against the logged-in user's own
                                        // #users rows. A return of F means the save failed; any
                                        // other value counts as success.
                                        rowInProgress = sql_function.utility.savePostedDataWithKeyValuesAndWithoutSlides(assetGP_View.Table, dataType, "USERS", TB_user_id.Text);
                                        
                                        if (ProjectConstants.IS_MENU_DEBUG_MODE) { logger.LogInformation("rowInProgress: " + rowInProgress); }

                                        if (rowInProgress != "F")
                                        {
                                            // After a successful save, a token for the new user ID
                                            // is set up for the corporate branch using the senior
                                            // asset manager ID, and the page details are
                                            // repopulated.
                                            sql_function.utility.userTokenForCorporateBranch(TB_user_id.Text, "USERS", Session[ProjectConstants.SESSION_senior_asset_manager_user_id].ToString());

                                            populatedetails();
                                        }
                                        else
                                        {
                                            lblMessage.Text = "<font class='errorfont'>Error occurred while saving data." + "</font>";
                                            wizarderror = "T";
                                        }

                                        // On success, the deferred logging_flag statement runs
                                        // unless it reads F, the parent's lblMessage is cleared,
                                        // pageEventTracker is set to 1, and a success message is
                                        // stored in the session before the redirect. The parent is
                                        // searched with FindControl and the result cast to Label,
                                        // so the wizard's parent must hold a Label with that ID.
                                        if (wizarderror == "F")
                                        {
                                            if (Convert.ToString(logging_flag) != "F")
                                            {
                                                sql_function.utility.executeNonQuery(logging_flag);
                                            }
                                            ((Label)User_Wizard.Parent.FindControl("lblMessage")).Text = "";
                                            pageEventTracker.Value = "1";
                                            // The success message joins a timestamp constant, the
                                            // acting user ID, operation constants and the new user
                                            // ID.
                                            Session[ProjectConstants.SESSION_SUCCESS_MESSAGE] = ProjectConstants.DateAndTime_stamp + " - " + Session[ProjectConstants.SESSION_user_id] + ProjectConstants.OPERATION_ADD + ProjectConstants.RECORD_FOR_TABLE + TB_user_id.Text + ProjectConstants.SINGLE_SPACE + "in table USERS.";
                                            Session[ProjectConstants.SESSION_INNER_PAGE] = "T";
                                            Response.Redirect("login.aspx?INNER_PAGE=T", true);
                                        }
                                        else
                                        {
                                            ((Label)User_Wizard.Parent.FindControl("lblMessage")).Text = "<font class='controlfont'>" + ProjectConstants.ERROR_ADD_USER_OPERATION + "</font>";
                                            // On failure, the session message and the redirect
                                            // mirror the success path, so the user lands on the
                                            // same page either way.
                                            Session[ProjectConstants.SESSION_SUCCESS_MESSAGE] = "PASSWORD INVALID,therefore failed to add user.";
                                            Session[ProjectConstants.SESSION_INNER_PAGE] = "T";
                                            Response.Redirect("login.aspx?INNER_PAGE=T", true);
                                        }
                                    }
                                    else
                                    {
                                        // txtSaved becomes T the first time this message is shown,
                                        // so while that hidden value is posted back, later
                                        // attempts do not set the message again.
                                        if (txtSaved.Value != "T")
                                        {
                                            txtSaved.Value = "T";
                                            lblMessage.Text = "<font class='controlfont'>" + ProjectConstants.HAVE_ERROR_IN_CUSTODIA_ID + custoIDsQuery + " </font>";
                                        }
                                    }
                                }
                                else
                                {

                                    // Reached when a real custodian filter value is present in the
                                    // session.
                                    lblMessage.Text = "<font class='controlfont'>" + ProjectConstants.ERROR_ADD_USER_OPERATION + "</font>";
                                }
                            }
                            else
                            {
                                // Shows the collected error_Message and marks the wizard as
                                // failed.
                                lblMessage.Text = error_Message;
                                wizarderror = "T";
                            }
                        }
                        // Any state other than F that did not redirect overwrites the parent label
                        // with the generic add-user error.
                        if (wizarderror != "F")
                        {
                            ((Label)User_Wizard.Parent.FindControl("lblMessage")).Text = "<font class='errorfont'>" + ProjectConstants.ERROR_ADD_USER_OPERATION + "</font>";
                        }
                    }
                    else
                    {
                        ((Label)User_Wizard.Parent.FindControl("lblMessage")).Text = "<font class='errorfont'>" + ProjectConstants.ERROR_ADD_USER_OPERATION + ProjectConstants.NOT_AUTH_TO_ADD + "</font>";
                    }
                }
                else
                {
                    // Reached when Verify_data_on_Save reports the record as already changed. The
                    // typed user ID is shown, and the same message is stored in the session before
                    // the redirect.
                    rowInProgress = TB_user_id.Text;
                    ((Label)User_Wizard.Parent.FindControl("lblMessage")).Text = "<font class='controlfont'>" + ProjectConstants.RECORD_BEEN_UPDATED_BY_SOMEONE + rowInProgress + "</font>";
                    Session[ProjectConstants.SESSION_SUCCESS_MESSAGE] = ProjectConstants.RECORD_BEEN_UPDATED_BY_SOMEONE + rowInProgress + "</font>";
                    Session[ProjectConstants.SESSION_INNER_PAGE] = "T";
                    Response.Redirect("login.aspx?INNER_PAGE=T", true);
                }
            }
            
        }

        /// <summary>
        /// Reads the CURRENCY rows of #system_parameters and stores parm_2 of the first row whose
        /// trimmed parm_3 is N in lblBaseCurrency, then stops looking. Any error, such as a DBNull
        /// parm_3 failing the string cast, is swallowed and leaves lblBaseCurrency unchanged.
        /// </summary>
        public void GetBaseCurrency()
        {
            DataView dv;
            try
            {
                dv = sql_function.SqlHelper.Ace_ExecuteDataView("select parm_1, parm_2, parm_3, parm_4, parm_5 from #system_parameters where parm_category ='CURRENCY'");

                foreach (DataRow dr in dv.Table.Rows)
                {
                    if (((string)(dr["parm_3"])).Trim() == "N")
                    {
                        lblBaseCurrency = dr["parm_2"].ToString();
                        break;
                    }
                }
            }
            catch
            { }

        }

       
        /// <summary>
        /// When the chosen title is U_Admin or Su_User and the session's senior asset manager ID is
        /// not admin, the selection is reset to User and an error is shown. The --Select-- entry is
        /// ignored.
        /// </summary>
        protected void DD_title_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (DD_title.Text != "--Select--")
            {
                if (DD_title.Text == "U_Admin" || DD_title.Text == "Su_User")
                {
                   
                    if(Session[ProjectConstants.SESSION_senior_asset_manager_user_id].ToString() != "admin")
                    {
                        DD_title.SelectedValue = "User";
                        lblMessage.Text = "<font class='errorfont'>" + ProjectConstants.ERROR_ADD_USER_CANNOT_ADMIN_OPERATION + "</font>";
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the INS_DT element in strxml with one holding rowKey after Replace_Quotes,
        /// updates strxml by reference and returns it. The 9 added to the index is the length of
        /// the closing tag, so the cut covers the whole element. For example, in
        /// &lt;A&gt;&lt;INS_DT&gt;x&lt;/INS_DT&gt;&lt;/A&gt; the start is 3 and the closing tag is
        /// at 12, giving a length of 12 + 9 - 3 = 18.
        /// </summary>
        public string getxml(ref string strxml, string rowKey)
        {
            int firstIndxof = strxml.IndexOf("<INS_DT>");
            int firstLastindxof = strxml.IndexOf("</INS_DT>");
            // This Substring sits outside the try, so XML without an INS_DT element makes IndexOf
            // return -1 and the exception reaches the caller. String.Replace then swaps every copy
            // of the cut text, not just the first one.
            string valueToReplaceIn = strxml.Substring(firstIndxof, firstLastindxof + 9 - firstIndxof);
            try
            {
                string assetDate = rowKey;
                string secondTest = sql_function.InputValidations.Replace_Quotes(assetDate);
                string testValue = "<INS_DT>" + secondTest + "</INS_DT>";
                strxml = strxml.Replace(valueToReplaceIn, testValue);
                return strxml;
            }
            catch (Exception)
            {
                // Only a failure during the replace step returns the text No Results.
                return "No Results";
            }
        }

        /// <summary>
        /// Sets pageEventTracker to 0. Then it either restores values for InnerJob requests or
        /// redirects to the URL of the menu item whose label matches the current page.
        /// </summary>
        protected void User_Wizard_CancelButtonClick(object sender, EventArgs e)
        {
            DataSet ds = null;
            string page_name = null;
            object new_page_name = null;
            pageEventTracker.Value = "0";
            if ((Request.QueryString["InnerJob"] != null))
            {
                RememberOldValues();
            }
            else
            {
                ds = (DataSet)Session[ProjectConstants.SESSION_REFERENCE_DATA];
                page_name = Convert.ToString(Session[ProjectConstants.SESSION_CURRENT_PAGE]);
                // The filter expression is the label constant followed by the page name and a
                // closing quote and parenthesis, run against the first table of the session
                // reference data. Only the URL column of the first matching row is used. With no
                // reference data or no match, an exception is thrown.
                new_page_name = ds.Tables[0].Select(ProjectConstants.DATABASE_MENUITEM_LABEL + page_name + "')")[0][ProjectConstants.SPIRIT_RECORD_MENUITEM_URL];
                Response.Redirect((string)new_page_name, true);
            }
            
        }    
      

        #endregion
    }
