using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class UserWizard : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    
    #line hidden
    
    /// <summary>
    /// lblMessage control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblMessage;
    
    /// <summary>
    /// lblHeader control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblHeader;
    
    /// <summary>
    /// td_Page_ToopTip control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlTableCell td_Page_ToopTip;
    
    /// <summary>
    /// Label1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label1;
    
    /// <summary>
    /// TB_user_id control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox TB_user_id;
    
    /// <summary>
    /// RequiredFieldValidator2 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    
    /// <summary>
    /// hc_TB_user_id control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlTableCell hc_TB_user_id;
    
    /// <summary>
    /// Label5 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label5;
    
    /// <summary>
    /// TB_first_name control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox TB_first_name;
    
    /// <summary>
    /// RequiredFieldValidator3 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
    
    /// <summary>
    /// Label10 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label10;
    
    /// <summary>
    /// TB_mid_initial control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox TB_mid_initial;
    
    /// <summary>
    /// Label8 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label8;
    
    /// <summary>
    /// TB_last_name control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox TB_last_name;
    
    /// <summary>
    /// RequiredFieldValidator1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    
    /// <summary>
    /// Label11 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label11;
    
    /// <summary>
    /// TB_email_id control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox TB_email_id;
    
    /// <summary>
    /// RegularExpressionValidator1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
    
    /// <summary>
    /// Label19 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label19;
    
    /// <summary>
    /// DD_home_page_menu control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList DD_home_page_menu;
    
    /// <summary>
    /// Label6 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label6;
    
    /// <summary>
    /// DD_country control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList DD_country;
    
    /// <summary>
    /// Label9 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label9;
    
    /// <summary>
    /// DD_time_zone control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList DD_time_zone;
    
    /// <summary>
    /// Label13 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label13;
    
    /// <summary>
    /// DD_currency_id control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList DD_currency_id;
    
    /// <summary>
    /// Label2 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label2;
    
    /// <summary>
    /// DD_Locale control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList DD_Locale;
    
    /// <summary>
    /// Label20 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label20;
    
    /// <summary>
    /// DD_hint_question control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList DD_hint_question;
    
    /// <summary>
    /// Label21 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label21;
    
    /// <summary>
    /// TB_hint_answer control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox TB_hint_answer;
    
    /// <summary>
    /// Label15 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label15;
    
    /// <summary>
    /// DD_title control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList DD_title;
    
    /// <summary>
    /// Label16 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label16;
    
    /// <summary>
    /// DD_reporting_to control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList DD_reporting_to;
    
    /// <summary>
    /// Label17 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label17;
    
    /// <summary>
    /// DD_theme control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList DD_theme;
    
    /// <summary>
    /// Label18 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label18;
    
    /// <summary>
    /// DD_custodian_filter control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList DD_custodian_filter;
    
    /// <summary>
    /// Label22 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label22;
    
    /// <summary>
    /// DD_role_id control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList DD_role_id;
    
    /// <summary>
    /// lblDefaultDashboard control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblDefaultDashboard;
    
    /// <summary>
    /// DD_Default_Dashboard control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList DD_Default_Dashboard;
    
    /// <summary>
    /// Label7 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label7;
    
    /// <summary>
    /// CB_Active control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.CheckBox CB_Active;
    
    /// <summary>
    /// Label4 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label4;
    
    /// <summary>
    /// ddownerid_dd control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddownerid_dd;
    
    /// <summary>
    /// ownerid control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.HiddenField ownerid;
    
    /// <summary>
    /// txt_ownerid control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txt_ownerid;
    
    /// <summary>
    /// imgsearch control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Image imgsearch;
    
    /// <summary>
    /// tdownerid control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdownerid;
    
    /// <summary>
    /// lbl_password control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lbl_password;
    
    /// <summary>
    /// TB_password control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox TB_password;
    
    /// <summary>
    /// img_pass control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Image img_pass;
    
    /// <summary>
    /// RequiredFieldValidator4 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
    
    /// <summary>
    /// Td2 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlTableCell Td2;
    
    /// <summary>
    /// Td1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlTableCell Td1;
    
    /// <summary>
    /// Td3 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlTableCell Td3;
    
    /// <summary>
    /// ps_rowkey control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.HiddenField ps_rowkey;
    
    /// <summary>
    /// HF_created_by control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.HiddenField HF_created_by;
    
    /// <summary>
    /// HF_created_at control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.HiddenField HF_created_at;
    
    /// <summary>
    /// HF_owner_id control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.HiddenField HF_owner_id;
    
    /// <summary>
    /// HF_user_role_rowkey control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.HiddenField HF_user_role_rowkey;
    
    /// <summary>
    /// HF_password control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.HiddenField HF_password;
    
    /// <summary>
    /// UserWizardStep1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.WizardStep UserWizardStep1;
    
    /// <summary>
    /// User_Wizard control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Wizard User_Wizard;
    
    /// <summary>
    /// Profile property.
    /// </summary>
    protected new global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance property.
    /// </summary>
    protected new global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    #line default
    
    private HDDatabase HDD;
    private HtmlForm frmObj;
    private DynamicDisplayI DDI;
    private DataSet dseInputInfo;
    private bool IsEdit;
    private bool IsCopy;
    private DataRow drpage;
    private DataSet dsePageInfo = new DataSet();
    private DataSet dseTempInputInfo = new DataSet();
    private string strErrMessage = "";
    private string strPageKey = "";
    
    protected void Page_Load(object sender, EventArgs e) {
        security objSecurity = new security();
        // Response.Redirect(url) ends the request, so the ToString check below is never reached
        // with a null session value.
        if (Session["userid"] == null) {
            Response.Redirect(objSecurity.SessionExpiryURL);
        }
        if (Session["userid"].ToString() == "") {
            Response.Redirect(objSecurity.SessionExpiryURL);
        }
        // A failed check hides the wizard and returns before any list is loaded. The check runs
        // only when the query string carries mn.
        if (Request.QueryString["mn"] != null && !objSecurity.checkObjectMenuAccess(Request.QueryString["mn"])) {
            lblMessage.Text = wrapItAsMessage("<img src=\"Images/info.gif\" alt=\"\"></img>&nbsp;You do not have sufficient access permission.", true);
            User_Wizard.Visible = false;
            return;
        }
        // The record check runs only when both PK and pgs_id are present.
        if (Request.QueryString["PK"] != null && Request.QueryString["pgs_id"] != null && !objSecurity.checkRecordAccess(Request.QueryString["PK"], Request.QueryString["pgs_id"])) {
            lblMessage.Text = wrapItAsMessage("<img src=\"Images/info.gif\" alt=\"\"></img>&nbsp;You do not have sufficient access permission.", true);
            User_Wizard.Visible = false;
            return;
        }
        // HDD must be set before the first-load fills below, because LoadParentDD and
        // LoadReportingTo query through it without creating their own.
        HDD = new HDDatabase();
        User_Wizard.DisplaySideBar = false;
        if (this.Master.FindControl("Form1") != null) {
            frmObj = (HtmlForm)this.Master.FindControl("Form1");
        }
        if (!Page.IsPostBack) {
            // LoadParentDD must come before LoadReportingTo, which starts from the title list's
            // selected value. These lists are filled only on the first request and kept from view
            // state on postbacks.
            LoadParentDD();
            LoadReportingTo();
            loadLocales();
            GlobalValues.loadwizard = false;
            GlobalValues.loadeventwizard = false;
            loadOwneridDropDown();
            LoadDashboards();
        }
        // This runs on every request, so the owner field is locked again after each postback.
        CheckForChangeOwner();
        string strPK = "";
        if (Request.QueryString["PK"] != null) {
            strPK = Request.QueryString["PK"];
        }
        // The page-set id is required here. The lookup id 92 is the same one validateOwnerid uses,
        // so the lookup offers the owners that validation accepts. Both values are
        // JavaScript-encoded so quotes cannot end the string literals.
        imgsearch.Attributes.Add("onclick", "javascript:openlookupwindow('User_Wizard_ownerid','User_Wizard_txt_ownerid','92','" + HttpUtility.JavaScriptStringEncode(strPK) + "','" + HttpUtility.JavaScriptStringEncode(HttpContext.Current.Request.QueryString["pgs_id"].ToString()) + "');");
        ScreenReader objScreenReader = new ScreenReader();
        if (Request.QueryString["PK"] != null) {
            IsEdit = true;
            strPageKey = HDD.GetColumnValue("sy_usr", "user_id", "af_row_id = '" + Request.QueryString["PK"].Replace("'", "''") + "'");
            // strPageKey holds the login id of record PK, and ps_rowkey is read back from it. The
            // password fields are hidden because an edit keeps the stored hash (see GetGridRows).
            ps_rowkey.Value = HDD.GetColumnValue("sy_usr", "af_row_id", "user_id = '" + strPageKey.Replace("'", "''") + "'");
            lbl_password.Visible = false;
            TB_password.Visible = false;
            RequiredFieldValidator4.Display = ValidatorDisplay.None;
            RequiredFieldValidator4.Enabled = false;
            img_pass.Visible = false;
            if (!Page.IsPostBack) {
                LoadWizardUserEdit();
            }
            User_Wizard.HeaderText = "Users - Edit";
            lblHeader.Text = "Users - Edit";
        } else {
            // In add mode new keys are generated on every request, postbacks included. The keys
            // saved are therefore the ones made while loading the Finish postback.
            ps_rowkey.Value = objScreenReader.getHashKey();
            HF_user_role_rowkey.Value = objScreenReader.getHashKey();
            if (!Page.IsPostBack) {
                CB_Active.Checked = true;
            }
        }
        // Copy runs after the edit branch, so IsEdit is already true and PK must be present. New
        // row keys replace the loaded ones, and because IsCopy is set, SaveData sends INSERT
        // rather than UPDATE.
        if (Request.QueryString["CPY"] != null) {
            User_Wizard.HeaderText = "Users - Copy";
            lblHeader.Text = "Users - Copy";
            IsCopy = true;
            strPageKey = HDD.GetColumnValue("sy_usr", "user_id", "af_row_id = '" + Request.QueryString["PK"].Replace("'", "''") + "'");
            ps_rowkey.Value = objScreenReader.getHashKey();
            HF_user_role_rowkey.Value = objScreenReader.getHashKey();
            lbl_password.Visible = true;
            TB_password.Visible = true;
            img_pass.Visible = true;
            CB_Active.Checked = true;
        }
        drpage = GetPageDataRow();
        isViewMode();
        showResetPassword();
        // The header text set here is what getpageicons later prefixes with the page-set icon, so
        // this call must come first.
        setHeaderText();
        if (!Page.IsPostBack) {
            getpageicons();
        }
        // The settings-driven lock applies only when the second built-in account edits its own
        // record. It does not apply when copying it or when another user opens it.
        if (IsEdit && Request.QueryString["CPY"] == null && Session["user_afrowid"].ToString() == "650a333596bbf348" && Request.QueryString["PK"] == "650a333596bbf348") {
            disableControlsforAdmin();
        }
        // For the ipp client application, identity, role and hint fields are read-only.
        if (Session["client_application"] != null && Session["client_application"].ToString().ToLower() == "ipp") {
            disableControls();
        }
    }
    
    private void disableControlsforAdmin() {
        HDD = new HDDatabase();
        try {
            DataTable dtMembers = HDD.GetDataTable("select mem_id, mem_value1 from sy_acr_mem where acr_id='6b9bb62d272105f1' and mem_value1='false' order by mem_seq");
            // Members whose mem_value1 is 'false' name the fields to lock. An unrecognised mem_id
            // is ignored.
            if (dtMembers == null || dtMembers.Rows.Count == 0) {
                return;
            }
            foreach (DataRow drMember in dtMembers.Rows) {
                switch (drMember["mem_id"].ToString().ToLower()) {
                    case "user_id":
                        TB_user_id.Enabled = false;
                        break;
                    case "title":
                        DD_title.Enabled = false;
                        break;
                    case "reporting_to":
                        DD_reporting_to.Enabled = false;
                        break;
                    case "custodian_filter":
                        DD_custodian_filter.Enabled = false;
                        break;
                    case "active":
                        CB_Active.Enabled = false;
                        break;
                    case "role_id":
                        DD_role_id.Enabled = false;
                        break;
                    case "owner_id":
                        imgsearch.Visible = false;
                        txt_ownerid.Enabled = false;
                        break;
                }
            }
        } catch (Exception ex) {
            // On an error the fields that were not yet reached stay enabled.
            LogWriter.WriteLog("disableControlsforAdmin: Error:  " + ex.Message);
        }
    }
    
    private void disableControls() {
        try {
            TB_first_name.Enabled = false;
            TB_last_name.Enabled = false;
            TB_mid_initial.Enabled = false;
            TB_user_id.Enabled = false;
            TB_password.Enabled = false;
            DD_title.Enabled = false;
            DD_role_id.Enabled = false;
            DD_custodian_filter.Enabled = false;
            DD_hint_question.Enabled = false;
            TB_hint_answer.Enabled = false;
        } catch (Exception ex) {
            LogWriter.WriteLog("disableControls: Error:  " + ex.Message);
        }
    }
    
    private bool showResetPasswordFlag() {
        bool blnShow = false;
        bool blnIsAdd = Request.QueryString["CPY"] == null && Request.QueryString["PK"] == null;
        // The reset option is offered only when editing an existing user, never when adding,
        // copying or viewing.
        if (!blnIsAdd && HttpContext.Current.Request.QueryString["VMODE"] == null && Request.QueryString["CPY"] == null) {
            string strCurrentUser = Session["user_afrowid"].ToString();
            string strPK = Request.QueryString["PK"];
            if (strCurrentUser == "e51e0327224a2eb9") {
                blnShow = true;
            } else if (strCurrentUser == "650a333596bbf348") {
                // The second built-in account may reset any password except those of the two
                // built-in accounts. Other users may reset any password except their own.
                blnShow = strPK != "650a333596bbf348" && strPK != "e51e0327224a2eb9";
            } else if (strPK != strCurrentUser) {
                blnShow = true;
            } else if (strPK == "650a333596bbf348") {
                blnShow = true;
            }
        }
        return blnShow;
    }
    
    private void showResetPassword() {
        try {
            DynamicDisplayI objDisplay = new DynamicDisplayI();
            Control ctlTrigger = objDisplay.FindControl(this.Controls, "resetPassworddivtrigger");
            Control ctlResetDiv = objDisplay.FindControl(this.Controls, "div_reset_password");
            objDisplay = null;
            if (ctlResetDiv == null || ctlTrigger == null) {
                return;
            }
            // Visibility is decided on the first request and kept from view state afterwards.
            if (IsPostBack) {
                return;
            }
            bool blnShow = showResetPasswordFlag();
            HDDatabase objDatabase = new HDDatabase();
            DataTable dtSetting = objDatabase.GetDataTable("select * from sy_acr_mem where af_row_id='9e89a0a2844689f6'");
            objDatabase = null;
            // The option is shown only when the settings row holds "true" or "1". If that row is
            // missing, both controls keep their markup visibility.
            if (dtSetting != null && dtSetting.Rows.Count > 0) {
                string strValue = dtSetting.Rows[0]["mem_value1"].ToString();
                if (strValue == "true" || strValue == "1") {
                    ctlTrigger.Visible = blnShow;
                    ctlResetDiv.Visible = blnShow;
                } else {
                    ctlTrigger.Visible = false;
                    ctlResetDiv.Visible = false;
                }
            }
        } catch (Exception ex) {
            LogWriter.WriteLog("Error in showResetPassword. " + ex.Message);
        }
    }
    
    private void loadLocales() {
        DataTable dtLocales = new DataTable();
        // Locales come from the server connection in the session, not from the application
        // database.
        HDDatabase objDatabase = new HDDatabase(HttpContext.Current.Session["servercon"].ToString());
        DD_Locale.Items.Clear();
        try {
            dtLocales = objDatabase.GetDataTable("Select locale_id,locale_name,is_default from sy_locales where is_neutral=0");
            string strDefaultLocale = "";
            if (dtLocales.Rows.Count > 0) {
                foreach (DataRow drLocale in dtLocales.Rows) {
                    if (drLocale["is_default"].ToString().ToLower() == "true") {
                        strDefaultLocale = drLocale["locale_id"].ToString();
                    }
                    DD_Locale.Items.Add(new ListItem(drLocale["locale_name"].ToString(), drLocale["locale_id"].ToString()));
                }
            }
            // If several locales are flagged default, the last one read is selected. FindByValue
            // always succeeds because every locale was added above.
            if (strDefaultLocale.Length > 0) {
                DD_Locale.Items.FindByValue(strDefaultLocale).Selected = true;
            }
        } catch (Exception ex) {
            LogWriter.WriteLog("Error in loadLocales. " + ex.Message);
        } finally {
            objDatabase = null;
            dtLocales = null;
        }
    }
    
    private void isViewMode() {
        // Only VMODE=1 disables the controls. setHeaderText shows "View" whenever Vmode is present
        // with any value, since query-string keys are case-insensitive.
        if (HttpContext.Current.Request.QueryString["VMODE"] != null && HttpContext.Current.Request.QueryString["VMODE"] == "1") {
            DynamicDisplayI objDisplay = new DynamicDisplayI();
            objDisplay.disableControls(this);
            objDisplay = null;
            User_Wizard.HeaderText = "Users - View";
            imgsearch.Visible = false;
        }
    }
    
    public void LoadParentDD() {
        string strSql = "select p_obj.timezone_id as [TimeID], p_obj.name as [TimeName] from sy_timezone p_obj where 1=1 order by TimeName";
        DD_time_zone.DataSource = HDD.GetDataTable(strSql);
        DD_time_zone.DataTextField = "TimeName";
        DD_time_zone.DataValueField = "TimeID";
        DD_time_zone.DataBind();

        strSql = "select p_obj.code as [ConID], p_obj.name as [ConName] from sy_country p_obj where 1=1 order by ConName";
        DD_country.DataSource = HDD.GetDataTable(strSql);
        DD_country.DataTextField = "ConName";
        DD_country.DataValueField = "ConID";
        DD_country.DataBind();

        strSql = "select p_obj.c_code as [CurrID], p_obj.c_name as [CurrName] from sy_currency p_obj where 1=1 order by CurrName";
        DD_currency_id.DataSource = HDD.GetDataTable(strSql);
        DD_currency_id.DataTextField = "CurrName";
        DD_currency_id.DataValueField = "CurrID";
        DD_currency_id.DataBind();

        strSql = "select p_obj.af_row_id as [TitleID], p_obj.title as [TitleName] from sy_org_structure p_obj where 1=1 order by TitleName";
        DD_title.DataSource = HDD.GetDataTable(strSql);
        DD_title.DataTextField = "TitleName";
        DD_title.DataValueField = "TitleID";
        DD_title.DataBind();

        // The theme, custodian-filter and hint-question lists are the members of sy_acr entries
        // 26, 27 and 28.
        strSql = "select p_obj.mem_id as [CurrID], p_obj.mem_name as [CurrName] from sy_acr p inner join sy_acr_mem p_obj on p.af_row_id = p_obj.acr_id where p.acr_id = 26 order by CurrName";
        DD_theme.DataSource = HDD.GetDataTable(strSql);
        DD_theme.DataTextField = "CurrName";
        DD_theme.DataValueField = "CurrID";
        DD_theme.DataBind();

        strSql = "select p_obj.mem_id as [CurrID], p_obj.mem_name as [CurrName] from sy_acr p inner join sy_acr_mem p_obj on p.af_row_id = p_obj.acr_id where p.acr_id = 27 order by CurrName";
        DD_custodian_filter.DataSource = HDD.GetDataTable(strSql);
        DD_custodian_filter.DataTextField = "CurrName";
        DD_custodian_filter.DataValueField = "CurrID";
        DD_custodian_filter.DataBind();

        strSql = "select p_obj.af_row_id as [ID], p_obj.menu_name as [Name] from sy_mnu p_obj order by Name";
        // An empty setting means no filtering. Text that is not a boolean makes Convert.ToBoolean
        // throw.
        string strSecurityApplied = HDD.GetColumnValue("select is_security_applied from sy_bnd where af_row_id ='cc76a8f63812dcc9'").Trim();
        bool blnApplySecurity = strSecurityApplied.Trim() != "" && Convert.ToBoolean(strSecurityApplied);
        if (blnApplySecurity) {
            strSql = applysecurity(strSql);
        }
        DD_home_page_menu.DataSource = HDD.GetDataTable(strSql);
        DD_home_page_menu.DataTextField = "Name";
        DD_home_page_menu.DataValueField = "ID";
        DD_home_page_menu.DataBind();
        // The appended blank item is selected so that a new user has no home page menu.
        DD_home_page_menu.Items.Add(new ListItem("", ""));
        DD_home_page_menu.SelectedValue = "";

        strSql = "select p_obj.mem_id as [ID], p_obj.mem_name as [Name] from sy_acr p inner join sy_acr_mem p_obj on p.af_row_id = p_obj.acr_id where p.acr_id = 28 order by Name";
        DD_hint_question.DataSource = HDD.GetDataTable(strSql);
        DD_hint_question.DataTextField = "Name";
        DD_hint_question.DataValueField = "ID";
        DD_hint_question.DataBind();

        strSql = "select p_obj.af_row_id as [ID], p_obj.role_id as [Name] from sy_rol p_obj where 1=1 order by Name";
        DD_role_id.DataSource = HDD.GetDataTable(strSql);
        DD_role_id.DataTextField = "Name";
        DD_role_id.DataValueField = "ID";
        DD_role_id.DataBind();
        // The afadmin:accessrights role is offered only to the first built-in account, and it is
        // matched by its display text.
        if (Session["user_afrowid"].ToString() != "e51e0327224a2eb9" && DD_role_id.Items.FindByText("afadmin:accessrights") != null) {
            DD_role_id.Items.Remove(DD_role_id.Items.FindByText("afadmin:accessrights"));
        }
        LoadFormatMask();
    }
    
    private void LoadWizardUserEdit() {
        HDD = new HDDatabase();
        TB_user_id.Text = Server.HtmlDecode(strPageKey);
        if (Request.QueryString["CPY"] != null) {
            TB_user_id.Enabled = true;
            CB_Active.Checked = true;
        } else {
            TB_user_id.Enabled = true;
        }
        string strSql = "Select * from sy_usr where user_id = '" + strPageKey.Replace("'", "''") + "'";
        DataRow drUser = HDD.GetTableRow(strSql);
        if (drUser == null) {
            return;
        }
        TB_last_name.Text = drUser["last_name"].ToString();
        TB_first_name.Text = drUser["first_name"].ToString();
        TB_mid_initial.Text = drUser["mid_initial"].ToString();
        DD_country.SelectedValue = drUser["country"].ToString();
        try {
            // A saved locale that is not in the list is ignored. Every other value set below must
            // be present in its list.
            if (drUser["locale"].ToString().Length > 0) {
                DD_Locale.SelectedValue = drUser["locale"].ToString();
            }
        } catch (Exception) {
        }
        DD_time_zone.SelectedValue = drUser["time_zone"].ToString();
        DD_currency_id.SelectedValue = drUser["currency_id"].ToString();
        DD_title.SelectedValue = drUser["title"].ToString();
        DD_theme.SelectedValue = drUser["Theme"].ToString();
        DD_custodian_filter.SelectedValue = drUser["custodian_filter"].ToString();
        DD_home_page_menu.SelectedValue = drUser["home_page_menu"].ToString();
        HF_created_by.Value = drUser["created_by"].ToString();
        HF_owner_id.Value = drUser["owner_id"].ToString();
        ownerid.Value = drUser["owner_id"].ToString();
        HF_created_at.Value = drUser["created_at"].ToString();
        DD_Default_Dashboard.SelectedValue = drUser["default_dashboard"].ToString();
        TB_email_id.Text = drUser["email_id"].ToString();
        if (Request.QueryString["PK"] != null) {
            CB_Active.Checked = Convert2Bool(drUser["active"].ToString());
            ownerid.Value = drUser["owner_id"].ToString();
            LoadEditPage objEditPage = new LoadEditPage();
            txt_ownerid.Text = objEditPage.GetUserIDFromAfrowid(drUser["owner_id"].ToString());
            objEditPage = null;
            // A copy is owned by the signed-in user, not by the owner of the source record.
            if (Request.QueryString["CPY"] != null) {
                ownerid.Value = Session["user_afrowid"].ToString();
                txt_ownerid.Text = Session["userid"].ToString();
            }
        } else {
            ownerid.Value = Session["user_afrowid"].ToString();
            txt_ownerid.Text = Session["userid"].ToString();
            CB_Active.Checked = true;
        }
        TB_password.Text = drUser["password"].ToString();
        DD_hint_question.SelectedValue = drUser["hint_question"].ToString();
        TB_hint_answer.Text = drUser["hint_answer"].ToString();

        // sy_usr_rol.user_id holds the user's af_row_id, not the login id.
        strSql = "Select * from sy_usr_rol where user_id = '" + ps_rowkey.Value.Replace("'", "''") + "'";
        DataRow drUserRole = HDD.GetTableRow(strSql);
        if (drUserRole != null) {
            DD_role_id.SelectedValue = drUserRole["role_id"].ToString();
            HF_user_role_rowkey.Value = drUserRole["af_row_id"].ToString();
        }

        strSql = " Select p_obj.af_row_id as [CurrID], p_obj.user_id as [CurrName] from sy_usr p_obj where  title in (Select sy_org_structure.reporting_title  from sy_org_structure where sy_org_structure.af_row_id = '" + DD_title.SelectedValue.Replace("'", "''") + "') order by CurrName";
        DD_reporting_to.DataSource = HDD.GetDataTable(strSql);
        DD_reporting_to.DataTextField = "CurrName";
        DD_reporting_to.DataValueField = "CurrID";
        DD_reporting_to.DataBind();
        DD_reporting_to.Items.Add("");

        DataTable dtOrgStructure = HDD.GetDataTable("Select * from sy_org_structure");
        string strTitles = "";
        string strCurrentTitle = DD_title.SelectedValue;
        bool blnDone = false;
        int intCount = 0;
        // This walks up the reporting_title chain from the selected title and collects each
        // ancestor. For example, if A reports to B, B to C and C to nobody, the result is 'B','C'.
        // intCount stops the walk after at most one pass per org-structure row, so a cycle in the
        // chain still ends.
        do {
            DataRow[] drTitles = dtOrgStructure.Select("af_row_id = '" + strCurrentTitle + "'");
            if (drTitles.Length > 0 && drTitles[0]["reporting_title"].ToString() != "") {
                strTitles = strTitles + "'" + drTitles[0]["reporting_title"].ToString() + "',";
                strCurrentTitle = drTitles[0]["reporting_title"].ToString();
            } else {
                blnDone = true;
            }
            if (intCount >= dtOrgStructure.Rows.Count) {
                blnDone = true;
            }
            intCount++;
        } while (!blnDone);
        if (strTitles.Length > 0) {
            strTitles = strTitles.Substring(0, strTitles.LastIndexOf(","));
        }
        // This binding replaces the one above, so only managers anywhere up the chain are offered.
        strSql = "Select p_obj.af_row_id as [CurrID], p_obj.user_id as [CurrName] from sy_usr p_obj where  title in (" + strTitles + ")";
        DD_reporting_to.DataSource = HDD.GetDataTable(strSql);
        DD_reporting_to.DataTextField = "CurrName";
        DD_reporting_to.DataValueField = "CurrID";
        DD_reporting_to.DataBind();
        DD_reporting_to.Items.Add("");
        // The saved manager is kept only if that user is still a candidate; otherwise the
        // selection is blank.
        DD_reporting_to.SelectedValue = DD_reporting_to.Items.FindByValue(drUser["reporting_to"].ToString()) != null ? drUser["reporting_to"].ToString() : "";
    }
    
    private void LoadFormatMask() {
        try {
            HDD = new HDDatabase();
            PageCommonFunctions objCommon = new PageCommonFunctions();
            string strPageId = "p_usr";
            DDI = new DynamicDisplayI();
            string strSql = "select A.* from sy_pg_ctr A INNER JOIN sy_pg B on A.page_id = B.af_row_id where B.page_id = '" + strPageId.Replace("'", "''") + "' order by page_id,control_seq asc";
            DataTable dtControls = HDD.GetDataTable(strSql);
            foreach (DataRow drControl in dtControls.Rows) {
                string strMask = drControl["input_mask_format"].ToString();
                if (strMask == "") {
                    continue;
                }
                // The control id is control_html joined to control_attrib_id. For example, TB and
                // user_id give TB_user_id inside the cell hc_TB_user_id.
                string strControlId = drControl["control_html"].ToString() + "_" + drControl["control_attrib_id"].ToString();
                HtmlTableCell hcCell = (HtmlTableCell)DDI.FindControl(frmObj.Controls, "hc_" + strControlId);
                if (hcCell == null) {
                    continue;
                }
                string strControlHtml = drControl["control_html"].ToString().ToUpper();
                // Only text and password inputs receive a mask.
                if (strControlHtml == "TB" || strControlHtml == "PW") {
                    TextBox txtControl = (TextBox)DDI.FindControl(frmObj.Controls, strControlId);
                    objCommon.processInputMask(ref hcCell, txtControl, strMask);
                }
            }
            objCommon = null;
            dtControls = null;
        } catch (Exception ex) {
            // If Form1 or a cell is missing, the error is logged and the remaining masks are
            // skipped.
            LogWriter.WriteLog("Error in LoadFormatMask: " + ex.Message);
        }
    }
    
    /// <summary>
    /// The manager candidates depend on the title, so they are rebuilt whenever the title changes.
    /// </summary>
    protected void DD_title_SelectedIndexChanged(object sender, EventArgs e) {
        LoadReportingTo();
    }
    
    private void LoadReportingTo() {
        try {
            DD_reporting_to.Items.Clear();
            DataTable dtOrgStructure = HDD.GetDataTable("Select * from sy_org_structure");
            string strTitles = "";
            string strCurrentTitle = DD_title.SelectedValue;
            bool blnDone = false;
            int intCount = 0;
            do {
                DataRow[] drTitles = dtOrgStructure.Select("af_row_id = '" + strCurrentTitle + "'");
                if (drTitles.Length > 0 && drTitles[0]["reporting_title"].ToString() != "") {
                    strTitles = strTitles + "'" + drTitles[0]["reporting_title"].ToString() + "',";
                    strCurrentTitle = drTitles[0]["reporting_title"].ToString();
                } else {
                    blnDone = true;
                }
                if (intCount >= dtOrgStructure.Rows.Count) {
                    blnDone = true;
                }
                intCount++;
            } while (!blnDone);
            if (strTitles.Length > 0) {
                strTitles = strTitles.Substring(0, strTitles.LastIndexOf(","));
            }
            string strSql = "Select p_obj.af_row_id as [CurrID], p_obj.user_id as [CurrName] from sy_usr p_obj where  title in (" + strTitles + ") order by CurrName";
            DD_reporting_to.DataSource = HDD.GetDataTable(strSql);
            DD_reporting_to.DataTextField = "CurrName";
            DD_reporting_to.DataValueField = "CurrID";
            DD_reporting_to.DataBind();
            DD_reporting_to.Items.Add("");
        } catch (Exception ex) {
            LogWriter.WriteLog("LoadReportingTo : Error : " + ex.Message);
        }
    }
    
    protected void Page_PreInit(object sender, EventArgs e) {
        // A page theme can only be set during PreInit, and Session["Theme"] must already exist
        // here.
        Theme = Session["Theme"].ToString();
        Title = "BrineFen";
    }
    
    private Label getMessageLabel() {
        DynamicDisplayI objDisplay = null;
        Label lblResult = new Label();
        try {
            objDisplay = new DynamicDisplayI();
            // If lblMessage is not found, a detached label is returned. Callers can still set
            // Text, but nothing is shown.
            Control ctlMessage = objDisplay.FindControl(User_Wizard.Parent.Controls, "lblMessage");
            if (ctlMessage != null && ctlMessage is Label) {
                lblResult = (Label)ctlMessage;
            }
        } catch (Exception ex) {
            LogWriter.WriteLog("Error :getMessageLabel " + ex.Message);
        } finally {
            objDisplay = null;
        }
        return lblResult;
    }
    
    protected void User_Wizard_FinishButtonClick(object sender, WizardNavigationEventArgs e) {
        Label lblResult = getMessageLabel();
        // The owner is validated first so that a rejected owner stops the save before any
        // duplicate lookup.
        if (!validateOwnerid(ref lblResult)) {
            return;
        }
        string strExistingUser = HDD.GetColumnValue("sy_usr", "user_id", "user_id = '" + TB_user_id.Text.Replace("'", "''") + "'");
        string strCompanyCheck = HDD.GetColumnValue("select mem_value1 from sy_acr_mem where af_row_id='ddb82473faa8c2c2'");
        // When the company check setting is "true", duplicates are looked up in ngcompanyuser on
        // the server connection, and that result replaces the local one.
        if (strCompanyCheck.ToLower() == "true") {
            HDDatabase objServerDatabase = new HDDatabase(Session["servercon"].ToString());
            strExistingUser = objServerDatabase.GetColumnValue("select user_id from ngcompanyuser where user_id='" + TB_user_id.Text.Replace("'", "''") + "'");
        }
        if (IsCopy || !IsEdit) {
            if (strExistingUser.Trim().Length > 0) {
                lblResult.Text = wrapItAsMessage("&nbsp;<img src='Images/Error.gif' border='0'>&nbsp;User already exists.", true);
                e.Cancel = true;
                return;
            }
        } else if (strCompanyCheck.ToLower() == "true") {
            HDDatabase objServerDatabase = new HDDatabase(Session["servercon"].ToString());
            string strOldUserId = HDD.GetColumnValue("sy_usr", "user_id", "af_row_id = '" + Request.QueryString["PK"].Replace("'", "''") + "'");
            if (TB_user_id.Text != strOldUserId) {
                if (objServerDatabase.GetDataTable("select user_id from ngcompanyuser where user_id='" + TB_user_id.Text.Replace("'", "''") + "'").Rows.Count > 0) {
                    lblResult.Text = wrapItAsMessage("&nbsp;<img src='Images/Error.gif' border='0'>&nbsp;User already exists.", true);
                    objServerDatabase = null;
                    return;
                }
                objServerDatabase = null;
            }
        }
        // GetGridRows must fill dseTempInputInfo before SaveData merges it into the input set.
        GetGridRows();
        if (SaveData(ref lblResult)) {
            lblResult.Text = wrapItAsMessage("&nbsp;<img src='Images/info.gif' border='0'>&nbsp;Data Inserted Successfully", false);
            Session["dseTempInputInfo"] = null;
            // After a successful save the browser returns to the user grid, so the success text is
            // never seen on this page.
            Response.Redirect("DisplayGrid.aspx?mn=" + HDD.GetColumnValue("sy_mnu", "menu_id", "pageset_id = 'ps_user' and pageset_url = 'UserWizard.aspx'") + "&pgs_id=ps_user");
            return;
        }
        lblResult.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Insert not successful. " + ErrorMessage, true);
    }
    
    public bool GetGridRows() {
        bool blnResult = true;
        HDD = new HDDatabase();
        DDI = new DynamicDisplayI();
        // The first entry of each pair is not read.
        string[,] arrPageSets = new string[,] { { "User", "ps_user" }, { "User", "ps_user_rol" } };
        for (int intSet = 0; intSet <= arrPageSets.GetUpperBound(0); intSet++) {
            string strPageSetId = arrPageSets[intSet, 1];
            ScreenReader objScreenReader = new ScreenReader();
            PageInfoLoad objPageInfo = new PageInfoLoad();
            dsePageInfo = objPageInfo.GetPageSetPageCtrlInfo(strPageSetId);
            DataTable dtPage = dsePageInfo.Tables["Page"];
            DataTable dtPageCtrl = dsePageInfo.Tables["PageCtrl"];
            // Tables are created once per page set, keyed by its first page.
            if (!dseTempInputInfo.Tables.Contains(dtPage.Rows[0]["page_id"].ToString())) {
                objScreenReader.CreatePageDataTable(dseTempInputInfo, dtPage, dtPageCtrl);
            }
            for (int intPage = 0; intPage < dtPage.Rows.Count; intPage++) {
                string strPageId = dtPage.Rows[intPage]["page_id"].ToString();
                DataRow drNew;
                if (strPageId == "p_usr") {
                    // Each table is cleared first, so it always holds exactly one row.
                    dseTempInputInfo.Tables[strPageId].Clear();
                    drNew = dseTempInputInfo.Tables[strPageId].NewRow();
                    drNew["af_row_id"] = ps_rowkey.Value == "" ? objScreenReader.getHashKey() : ps_rowkey.Value;
                    drNew["user_id"] = TB_user_id.Text;
                    drNew["last_name"] = TB_last_name.Text;
                    drNew["first_name"] = TB_first_name.Text;
                    drNew["mid_initial"] = TB_mid_initial.Text;
                    drNew["country"] = DD_country.SelectedValue;
                    drNew["locale"] = DD_Locale.SelectedValue;
                    // An edit keeps the stored password hash. Add and copy hash the typed password
                    // with security.encrypt.
                    if (IsEdit && !IsCopy) {
                        drNew["password"] = HDD.GetColumnValue("sy_usr", "password", "user_id = '" + strPageKey.Replace("'", "''") + "'");
                    } else {
                        drNew["password"] = security.encrypt(TB_password.Text);
                    }
                    drNew["time_zone"] = DD_time_zone.SelectedValue;
                    drNew["currency_id"] = DD_currency_id.SelectedValue;
                    drNew["theme"] = DD_theme.SelectedValue;
                    drNew["title"] = DD_title.SelectedValue;
                    drNew["reporting_to"] = DD_reporting_to.SelectedValue;
                    drNew["custodian_filter"] = DD_custodian_filter.SelectedValue;
                    drNew["home_page_menu"] = DD_home_page_menu.SelectedValue;
                    drNew["hint_question"] = DD_hint_question.SelectedValue;
                    drNew["hint_answer"] = TB_hint_answer.Text;
                    drNew["created_by"] = HF_created_by.Value == "" ? objScreenReader.getHashKey() : HF_created_by.Value;
                    drNew["owner_id"] = ownerid.Value;
                    // On add and copy, DefaultColumnUpdate overwrites created_at and created_by.
                    // On edit, the values read from the record are kept.
                    drNew["created_at"] = HF_created_at.Value == "" ? objScreenReader.getHashKey() : HF_created_at.Value;
                    drNew["active"] = CB_Active.Checked;
                    drNew["email_id"] = TB_email_id.Text;
                    drNew["default_dashboard"] = DD_Default_Dashboard.SelectedValue;
                    dseTempInputInfo.Tables[strPageId].Rows.Add(drNew);
                } else if (strPageId == "p_usr_rol") {
                    dseTempInputInfo.Tables[strPageId].Clear();
                    drNew = dseTempInputInfo.Tables[strPageId].NewRow();
                    drNew["af_row_id"] = HF_user_role_rowkey.Value == "" ? objScreenReader.getHashKey() : HF_user_role_rowkey.Value;
                    // The role row links to the user through the same key saved as the user row's
                    // af_row_id.
                    drNew["user_id"] = ps_rowkey.Value;
                    drNew["role_id"] = DD_role_id.SelectedValue;
                    drNew["created_by"] = HF_created_by.Value == "" ? objScreenReader.getHashKey() : HF_created_by.Value;
                    drNew["owner_id"] = ownerid.Value;
                    drNew["created_at"] = HF_created_at.Value == "" ? objScreenReader.getHashKey() : HF_created_at.Value;
                    dseTempInputInfo.Tables[strPageId].Rows.Add(drNew);
                }
            }
        }
        // The row set is kept in the session until Finish succeeds or Cancel clears it.
        Session["dseTempInputInfo"] = dseTempInputInfo;
        return blnResult;
    }
    
    private bool SaveData(ref Label lbl_message) {
        if (!validateOwnerid(ref lbl_message)) {
            return false;
        }
        bool blnResult = true;
        maxProcess.Master objMaster = new maxProcess.Master();
        string[,] arrPageSets = new string[,] { { "User", "ps_user" }, { "User", "ps_user_rol" } };
        PageInfoLoad objPageInfo = new PageInfoLoad();
        dsePageInfo = new DataSet();
        dseInputInfo = new DataSet();
        dsePageInfo = objPageInfo.GetPageSetPageCtrlInfo("ps_user");
        // Index 0 is ps_user, which is already loaded above, so the merge starts at the second
        // page set.
        for (int intSet = 1; intSet <= arrPageSets.GetUpperBound(0); intSet++) {
            string strPageSetId = arrPageSets[intSet, 1];
            DataSet dsPageSet = objPageInfo.GetPageSetPageCtrlInfo(strPageSetId);
            dsePageInfo.Tables["Page"].Merge(dsPageSet.Tables["Page"]);
            dsePageInfo.Tables["PageCtrl"].Merge(dsPageSet.Tables["PageCtrl"]);
            dsePageInfo.Tables["PageKeys"].Merge(dsPageSet.Tables["PageKeys"]);
        }
        dseInputInfo.Merge(dseTempInputInfo, true);
        DefaultColumnUpdate();
        if (IsEdit && !IsCopy) {
            // Copies of the current user and role rows are placed in the audit set before UPDATE
            // changes them.
            GlobalValues.dsAudit.Tables.Add(HDD.GetDataTable("Select * from sy_usr where user_id = '" + strPageKey.Replace("'", "''") + "'", "p_usr").Copy());
            GlobalValues.dsAudit.Tables.Add(HDD.GetDataTable("Select * from sy_usr_rol where user_id = '" + ps_rowkey.Value.Replace("'", "''") + "'", "p_usr_rol").Copy());
            dsePageInfo.Tables["Page"].Select("page_id = 'p_usr_rol'")[0]["multiple_recs_page"] = "true";
            blnResult = objMaster.ProcessOperation(dsePageInfo, dseInputInfo, "UPDATE");
        } else {
            blnResult = objMaster.ProcessOperation(dsePageInfo, dseInputInfo, "INSERT");
        }
        strErrMessage = objMaster.ErrorMessage;
        return blnResult;
    }
    
    private void DefaultColumnUpdate() {
        string[] arrPages = new string[] { "p_usr", "p_usr_rol" };
        foreach (string strPageId in arrPages) {
            DataTable dtPage = dseInputInfo.Tables[strPageId];
            foreach (DataRow drRow in dtPage.Rows) {
                // modified_date is preferred and modified_at is used only when the table lacks it.
                // The time is stored in the current culture's text format.
                if (dtPage.Columns.Contains("modified_date")) {
                    drRow["modified_date"] = DateTime.Now.ToString();
                } else if (dtPage.Columns.Contains("modified_at")) {
                    drRow["modified_at"] = DateTime.Now.ToString();
                }
                // Creation fields are stamped only on add and copy, so an edit never changes them.
                if (!IsEdit || IsCopy) {
                    if (dtPage.Columns.Contains("created_date")) {
                        drRow["created_date"] = DateTime.Now.ToString();
                    } else if (dtPage.Columns.Contains("created_at")) {
                        drRow["created_at"] = DateTime.Now.ToString();
                    }
                }
                if (dtPage.Columns.Contains("modified_by")) {
                    drRow["modified_by"] = HttpContext.Current.Session["user_afrowid"].ToString();
                }
                if (!IsEdit || IsCopy) {
                    if (dtPage.Columns.Contains("created_by")) {
                        drRow["created_by"] = HttpContext.Current.Session["user_afrowid"].ToString();
                    }
                }
            }
        }
    }
    
    public string ErrorMessage {
        get {
            return strErrMessage;
        }
    }
    
    /// <summary>
    /// Clearing the session row set here keeps a later wizard from reusing it.
    /// </summary>
    protected void User_Wizard_CancelButtonClick(object sender, EventArgs e) {
        Session["dseTempInputInfo"] = null;
        Response.Redirect("DisplayGrid.aspx?mn=" + HDD.GetColumnValue("sy_mnu", "menu_id", "pageset_id = 'ps_user' and pageset_url = 'UserWizard.aspx'") + "&pgs_id=ps_user");
    }
    
    private void getpageicons() {
        PageIcons objPageIcons = new PageIcons();
        try {
            // The header label is found by its full generated id. If it is missing, the error is
            // logged and the icon is skipped.
            Label lblTopHeader = (Label)this.Master.FindControl("ctl00$ContentPlaceHolder3$User_Wizard$HeaderContainer$lblTopHeader");
            lblTopHeader.Text = "&nbsp;" + objPageIcons.geticontextfrompageset(Request.QueryString["pgs_id"].ToString(), 2) + "&nbsp;" + lblTopHeader.Text;
        } catch (Exception ex) {
            LogWriter.WriteLog("Error :getpageicons() " + ex.Message);
        } finally {
            objPageIcons = null;
        }
    }
    
    private void loadOwneridDropDown() {
        try {
            // Add and copy default the owner to the signed-in user. An edit leaves the owner to
            // LoadWizardUserEdit.
            if (Request.QueryString["PK"] == null) {
                ownerid.Value = Session["user_afrowid"].ToString();
                txt_ownerid.Text = Session["userid"].ToString();
            }
            if (Request.QueryString["PK"] != null && Request.QueryString["CPY"] != null) {
                ownerid.Value = Session["user_afrowid"].ToString();
                txt_ownerid.Text = Session["userid"].ToString();
            }
        } catch (Exception ex) {
            LogWriter.WriteLog("Error : loadOwneridDropDown :" + ex.Message);
        }
    }
    
    private bool validateOwnerid(ref Label lbl_message) {
        bool blnValid = false;
        BindControl objBind = new BindControl();
        // Lookup 92 returns rows with fld as the shown text and val as the stored owner id.
        string strBindSql = objBind.GetBindSql("92");
        DataSet dsOwners = HDD.GetDataset(strBindSql);
        if (dsOwners != null && dsOwners.Tables.Count > 0) {
            if (dsOwners.Tables[0].Rows.Count > 0) {
                if (txt_ownerid.Text != "") {
                    DataRow[] drOwners = dsOwners.Tables[0].Select("fld = '" + txt_ownerid.Text.Trim().Replace("'", "''") + "'");
                    if (drOwners.Length > 0) {
                        ownerid.Value = drOwners[0]["val"].ToString();
                        blnValid = true;
                    } else if (txt_ownerid.Text.ToLower() == Session["userid"].ToString().ToLower()) {
                        ownerid.Value = Session["user_afrowid"].ToString();
                        txt_ownerid.Text = Session["userid"].ToString();
                        blnValid = true;
                    }
                } else {
                    // A blank owner text, or an empty lookup result, saves no owner and counts as
                    // valid. A null dataset, or one with no tables, is invalid.
                    ownerid.Value = "";
                    blnValid = true;
                }
            } else {
                ownerid.Value = "";
                blnValid = true;
            }
        }
        if (!blnValid) {
            lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp; Error: Invalid data for Owner :" + HttpUtility.HtmlEncode(txt_ownerid.Text), true);
        }
        return blnValid;
    }
    
    /// <summary>
    /// msg is inserted as markup without encoding, so callers pass HTML and must encode any user
    /// text themselves.
    /// </summary>
    private string wrapItAsMessage(string msg, bool isError) {
        return "<div class=\"" + (isError ? "mbErrorMessage" : "mbMessage") + "\">" + msg + "</div>";
    }
    
    private void CheckForChangeOwner() {
        try {
            security objSecurity = new security();
            bool blnCanChangeOwner = objSecurity.getRightsForMRUObjects(HttpContext.Current.Request.QueryString["pgs_id"].ToString(), "change_owner");
            if (!blnCanChangeOwner) {
                // Without the change_owner right the owner can be neither typed nor looked up. Any
                // exception here leaves both controls as they were.
                txt_ownerid.Enabled = false;
                imgsearch.Visible = false;
            }
            objSecurity = null;
        } catch {
        }
    }
    
    private string applysecurity(string sql) {
        try {
            SecurityFilter objFilter = new SecurityFilter();
            string strFilter = objFilter.QueryForAFAdmin();
            string strCustodianFilter = objFilter.QueryForCustodianFilter();
            if (strCustodianFilter.Trim() != "") {
                // A custodian filter that begins with "or" widens the admin filter inside
                // parentheses. Any other custodian filter narrows it with "and".
                if (!strCustodianFilter.StartsWith("or")) {
                    strFilter = strFilter + " and " + strCustodianFilter;
                } else {
                    strFilter = "(" + strFilter + " " + strCustodianFilter + ") ";
                }
            }
            if (sql.Contains("order by")) {
                if (strFilter.Trim() != "") {
                    // The filter goes before order by. For example, "... from sy_mnu p_obj order
                    // by Name" becomes "... from sy_mnu p_obj where <filter> order by Name". The
                    // query passed in must not already have a where clause.
                    sql = sql.Replace("order by", "where " + strFilter + " order by");
                }
            } else if (strFilter.Trim() != "") {
                sql = sql + " where " + strFilter;
            }
        } catch {
        }
        return sql;
    }
    
    /// <summary>
    /// Empty or non-boolean text gives false.
    /// </summary>
    private bool Convert2Bool(string strdata) {
        bool blnResult = false;
        try {
            if (strdata != "") {
                blnResult = Convert.ToBoolean(strdata);
            }
        } catch (Exception) {
        }
        return blnResult;
    }
    
    /// <summary>
    /// A missing file or a read error gives an empty string.
    /// </summary>
    private string getContent(string fileName) {
        try {
            if (!System.IO.File.Exists(fileName)) {
                return "";
            }
            string strContent = "";
            System.IO.StreamReader objReader = new System.IO.StreamReader(fileName);
            strContent = objReader.ReadToEnd();
            objReader.Close();
            objReader = null;
            return strContent;
        } catch (Exception) {
            return "";
        }
    }
    
    private void setHeaderText() {
        if (this.Master.FindControl("ctl00$ContentPlaceHolder3$User_Wizard$HeaderContainer$lblTopHeader") != null) {
            Label lblTopHeader = (Label)this.Master.FindControl("ctl00$ContentPlaceHolder3$User_Wizard$HeaderContainer$lblTopHeader");
            if (Request.QueryString["PK"] != null) {
                lblTopHeader.Text = "Users - Edit";
            } else {
                lblTopHeader.Text = "Users - Add";
            }
            if (Request.QueryString["CPY"] != null) {
                lblTopHeader.Text = "Users - Copy";
            }
            if (Request.QueryString["Vmode"] != null) {
                lblTopHeader.Text = "Users - View";
            }
            // Both the tooltip icon and its content appear only when the page row has a non-empty
            // page_desc.
            if (drpage != null) {
                AddPageToolTip(drpage, ref lblTopHeader);
            }
        }
    }
    
    private void AddPageToolTip(DataRow drpage, ref Label lblHeader) {
        if (drpage != null) {
            lblHeader.Text = lblHeader.Text + getTooltipIcon(drpage);
            Literal litTooltip = new Literal();
            litTooltip.Text = getTooltipContent(drpage);
            td_Page_ToopTip.Controls.Add(litTooltip);
        }
    }
    
    private string getTooltipIcon(DataRow droPage) {
        try {
            if (!droPage.Table.Columns.Contains("page_desc")) {
                return "";
            }
            if (droPage["page_desc"].ToString().Trim() == "") {
                return "";
            }
            return "&nbsp;<img id=\"page_tooltip_img\" style=\"cursor:pointer;\" src=\"Images/collapse3.gif\" onClick=\"javascript:showHideTooltipDIV();\" border=\"0\"></img>";
        } catch (Exception) {
            return "";
        }
    }
    
    private string getTooltipContent(DataRow droPage) {
        if (!droPage.Table.Columns.Contains("page_desc")) {
            return "";
        }
        if (droPage["page_desc"].ToString().Trim() == "") {
            return "";
        }
        // The template's <<content>> marker is replaced with the encoded page description. A
        // missing template yields no tooltip.
        return getContent(System.IO.Path.Combine(HttpContext.Current.Server.MapPath(""), "scripts", "pagetooltipcontent.txt")).Replace("<<content>>", CommonFunctions.SafeEncode(droPage["page_desc"].ToString()));
    }
    
    /// <summary>
    /// A fixed sy_pg row supplies the page description. On an error the result is null and no
    /// tooltip is added.
    /// </summary>
    private DataRow GetPageDataRow() {
        DataRow drPage = null;
        HDDatabase objDatabase = new HDDatabase();
        try {
            string strSql = "select * From sy_pg where af_row_id = 'c835cefdea0d7518'";
            drPage = objDatabase.GetTableRow(strSql);
        } catch (Exception ex) {
            LogWriter.WriteLog("Error : GetPageDataRow : " + ex.Message);
        } finally {
            objDatabase = null;
        }
        return drPage;
    }
    
    private void LoadDashboards() {
        HDDatabase objDatabase = new HDDatabase();
        DataTable dtDashboards = new DataTable();
        try {
            // Only active dashboards are listed, and the blank first item stands for no default
            // dashboard.
            string strSql = "select Name,af_row_id from sy_dashboard_master where active = 1 order by Name";
            dtDashboards = objDatabase.GetDataTable(strSql);
            if (dtDashboards != null) {
                DD_Default_Dashboard.DataSource = dtDashboards;
                DD_Default_Dashboard.DataTextField = "Name";
                DD_Default_Dashboard.DataValueField = "af_row_id";
                DD_Default_Dashboard.DataBind();
                DD_Default_Dashboard.Items.Insert(0, "");
            }
        } catch (Exception ex) {
            LogWriter.WriteLog("Error : LoadDashboards :" + ex.Message);
        } finally {
            objDatabase = null;
            dtDashboards = null;
        }
    }
}
