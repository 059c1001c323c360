/*
 * Builds and drives a data-entry screen from page metadata for the page set named by the pgs_id
 * query value, with an optional child (detail) page set, and handles insert, update, copy, edit
 * and delete. Page_Load checks the session and access rights, loads the page metadata, moves tax
 * and grand-total controls into a separate dataset, renders the screen through DynamicDisplayI and
 * the child page through TransactionDocument, and chooses which buttons show from the VMODE, CPY
 * and PK query values. The save and update handlers rebuild the variable hashtable, capture master
 * and detail rows with ScreenReader, stamp the master's af_row_id and owner_id into every detail
 * row, and send the merged metadata and rows to the processing object. Fields such as
 * strPageSetId, frmObj, dsePageInfo, dsePageChildInfo and childpagesetid are filled in Page_Load
 * and read by the click handlers, which the page lifecycle runs after Load.
 */
#region USING DIRECTIVES

using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Collections.Generic;


using maxProcess;

#endregion

/// <summary>
/// Summary Description	: This Screen is responsible for the Display Mode transactions.
/// </summary>
public class Default2 : System.Web.UI.Page
{

    #region "Controls"
    protected Label lbl_message;
    protected UpdatePanel UpdatePanel2;
    protected HtmlTableCell tdcPage;
    /// <summary>
    /// Holds the number of detail rows; Page_Load copies it from Session["hfrowcount"] and
    /// UpdateOwnerIDinDetail uses it as the upper bound of its row loop.
    /// </summary>
    protected HiddenField hfrowcount;
    protected HiddenField hfeventsender;
    protected HiddenField hfrequiredfield;
    /// <summary>
    /// Receives the child page's page_id in Page_Load when a child page set exists.
    /// </summary>
    protected HiddenField hfchildpageid;
    protected HiddenField hfRequestURL;
    protected HiddenField hfSort;
    protected HiddenField hfdelafrowids;
    protected HtmlTableCell tdcPagedetail;
    protected Label lblKey;
    protected Label lblKeyAttr;
    protected HtmlInputHidden hih_DelRowId;
    protected HtmlInputHidden hih_DelPageId;
    protected HtmlInputHidden hih_DelafrowIds;
    /// <summary>
    /// Running count that GetTaxDataSet raises on the first request, once per tax row with a
    /// percentage or master field and once per grand-total row with an attribute; it must hold an
    /// integer string, or Convert.ToInt32 throws and GetTaxDataSet's catch skips the tables still
    /// to be added.
    /// </summary>
    protected HtmlInputHidden hfdeladditionalrows;
    protected UpdatePanel UpdatePanel1;
    /// <summary>
    /// Receives the pipe- and comma-separated field list built by UpdateTransDocInfo.
    /// </summary>
    protected HiddenField hfTransdocInfo;
    protected HiddenField hfdoPostback;
    protected Button btnSave;
    protected Button btnSaveNew;
    protected Button btnUpdate;
    protected Button btnReset;
    protected HtmlTableCell td1;
    #endregion

    #region "Private Variables"
    /// <summary>
    /// Page set id from the pgs_id query value; stays empty when that value is absent.
    /// </summary>
    private string strPageSetId = "";
    private DataSet dseInputInfo = new DataSet();
    /// <summary>
    /// Metadata used to render the screen; Page_Load sets page_view on its first Page row and
    /// strips the tax controls from its PageCtrl table before rendering.
    /// </summary>
    private DataSet dsePageInfo = new DataSet();
    /// <summary>
    /// Second, untouched load of the same metadata, so CheckEditOperation fills every control, the
    /// tax ones included.
    /// </summary>
    private DataSet dsePageInfoFull = new DataSet();
    private string strErrMessage = "";
    /// <summary>
    /// Lookup used by ReplaceVariables: system variables are keyed "{!name}" and page control
    /// values "table.control"; loadAllVariables rebuilds it and stores it in Session["SysVar"].
    /// </summary>
    private Hashtable sysVar = new Hashtable();
    /// <summary>
    /// Child page set id found in Page_Load; the empty string means the screen has no detail part,
    /// and SaveData and UpdateData test for that.
    /// </summary>
    private string childpagesetid = "";
    private DataSet dsePageChildInfo = new DataSet();
    private DataSet dseInputChildInfo = new DataSet();
    /// <summary>
    /// Tax, grand-total, page and object tables built by GetTaxDataSet, handed to createChildPage
    /// and read by UpdateTransDocInfo.
    /// </summary>
    private DataSet dsTax = new DataSet();

    /// <summary>
    /// The master page's "Form1" form, into which the dynamic controls are built and from which
    /// ScreenReader captures values.
    /// </summary>
    private HtmlForm frmObj;

    /// <summary>
    /// Created at the start of Page_Load; loadAllVariables and ReplaceVariables call it, so they
    /// depend on Page_Load having run first.
    /// </summary>
    private security objSecurity = null;

    private TransactionDocDisplayI TDDI; 

    #endregion PrivateVariables end

    #region "Page Methods"

    /// <summary>
    /// Summary description	: This function is used to generate an event before page is initialized.
    ///                       This will apply the theme held in the session.
    /// Return Value	    : void
    /// Arguments	        : object, event arg
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        // Themes can only be assigned during PreInit; Session["Theme"] must be set beforehand,
        // because a missing entry makes ToString throw.
        this.Theme = Session["Theme"].ToString();
        this.Title = "MaxBlox";              
    }    
    
    /// <summary>
    /// Runs on every request, postbacks included, because the dynamic controls and the buttons
    /// wired to click handlers have to be rebuilt with the same IDs before their events can fire.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) 
    {
        objSecurity = new security();
        lbl_message.Text = "";

        // Response.Redirect with one argument ends the request, so the second check only runs when
        // the session value exists.
        if (Session["userid"] == null) { Response.Redirect(objSecurity.SessionExpiryURL); }
        if (Session["userid"].ToString() == "") { Response.Redirect(objSecurity.SessionExpiryURL); }

        // Menu access is checked only when an mn value is present; on refusal the content cell is
        // hidden and nothing below is built.
        if (Request.QueryString["mn"] != null && !objSecurity.checkObjectMenuAccess(Request.QueryString["mn"]))
        {
            td1.Visible = false;
            lbl_message.Text = wrapItAsMessage("<img src=\"Images/info.gif\" alt=\"\"></img>&nbsp;You do not have sufficient access permission.", true);
            return;
        }

        // Record-level access is checked only when both the record key and the page set id are in
        // the query string.
        if (Request.QueryString["PK"] != null && Request.QueryString["pgs_id"] != null && !objSecurity.checkRecordAccess(Request.QueryString["PK"], Request.QueryString["pgs_id"]))
        {
            td1.Visible = false;
            lbl_message.Text = wrapItAsMessage("<img src=\"Images/info.gif\" alt=\"\"></img>&nbsp;You do not have sufficient access permission.", true);
            return;
        }
         
        // The menu click is logged only after both access checks have passed.
        if (Request.QueryString["mn"] != null) objSecurity.logMenuClick(Request.QueryString["mn"]);  

        if (Request.QueryString["pgs_id"] != null)
        {
            strPageSetId = Request.QueryString["pgs_id"];
        }      
        maxProcess.Master maxProcessObj = new maxProcess.Master();                
        // Shows and clears a pending delete message; when the message is empty the else branch
        // writes that same empty text, so the label stays cleared as at the top.
        if (maxProcessObj.DeleteMessage != "")
        {
            lbl_message.Text = maxProcessObj.DeleteMessage;
            maxProcessObj.DeleteMessage = "";
        }
        else
        {
            lbl_message.Text = maxProcessObj.DeleteMessage;
        }
        // All screen building is skipped when the master page has no control named "Form1".
        if (this.Master.FindControl("Form1") != null)
        {           

            // At this point dsePageInfo is still the empty DataSet from its initializer, so only
            // system variables are loaded; the click handlers call loadAllVariables again after
            // this method, when page control values are available.
            loadAllVariables();            
            frmObj = (HtmlForm)this.Master.FindControl("Form1");

            PageInfoLoad objPageInfoLoad = new PageInfoLoad();
            dsePageInfo = objPageInfoLoad.GetPageSetPageCtrlInfo(strPageSetId);
            // A separate load rather than a reference to the first, so the later changes to
            // dsePageInfo do not reach the copy used for editing.
            dsePageInfoFull = objPageInfoLoad.GetPageSetPageCtrlInfo(strPageSetId);
            
            // btnDel_Click sets Session["DPK"] around its own delete and clears it afterwards;
            // while it holds a key, each load runs a DELETE for that key with single quotes
            // doubled.
            if (Session["DPK"] != null)
            {
               string PK = Session["DPK"].ToString().Replace("'", "''");
               maxProcessObj.ProcessOperation(dsePageInfo, PK, "DELETE");
            }
            
            if (dsePageInfo != null && dsePageInfo.Tables["Page"] != null)
                dsePageInfo.Tables["Page"].Rows[0]["page_view"] = "1";

            // Must run before DynamicDisplayI.Load: it removes the tax and grand-total controls
            // from dsePageInfo, so the generic loader does not build them, and keeps the removed
            // rows in dsTax for the child page.
            dsTax = GetTaxDataSet(ref dsePageInfo);
                   

            DynamicDisplayI objDynamicDisplayI = new DynamicDisplayI();
            objDynamicDisplayI.Load(strPageSetId, frmObj, ref dsePageInfo, null, null);
            
            // Without a VMODE value the screen is in entry mode and gets Save, Save & Next, Update
            // or Reset buttons; with it, edit, copy and delete image buttons appear according to
            // the user's rights on the page set.
            if (Request.QueryString["VMODE"] == null)
            {
                putHeaderButtons(objDynamicDisplayI);
            }
            else
            {
                security sec = new security();
                bool edit_rights = false;
                bool preEdit_rights = false;
                bool delete_rights = false;
                sec.getPagesetRights(strPageSetId, ref edit_rights, ref preEdit_rights, ref delete_rights);

                // Passed by reference so the first put method that finds the "addButtons" cell
                // hands it to the others, and they append to the same cell.
                System.Web.UI.Control cCell = null ;
                if (edit_rights || preEdit_rights) putEditButtons(ref objDynamicDisplayI, ref cCell);
                if (edit_rights) putCpyButtons(ref objDynamicDisplayI, ref cCell);
                if (delete_rights) putDelButtons(ref objDynamicDisplayI, ref cCell);

                if (edit_rights || preEdit_rights || delete_rights)
                {
                    if (cCell != null)
                        cCell.Controls.Add(new LiteralControl("&nbsp;&nbsp;&nbsp;"));
                }
            }

            TransactionDocument objTDoc = new TransactionDocument();

            // The child page set is looked up through the master page's af_row_id; an empty result
            // means there is no detail grid.
            childpagesetid = objTDoc.getchildpagesetid(dsePageInfo.Tables["Page"].Rows[0]["af_row_id"].ToString());

            if (childpagesetid != "")
            {
                string sort_by = objTDoc.getChildSortBy(dsePageInfo.Tables["Page"].Rows[0]["af_row_id"].ToString());
                dsePageChildInfo = objTDoc.createChildPage(dsePageInfo.Tables["Page"].Rows[0]["af_row_id"].ToString(), ref frmObj, sort_by, dsTax);
                // createChildPage adds the detail controls to the form and returns their metadata;
                // Session["hfrowcount"] must be set by then, or ToString throws.
                hfchildpageid.Value = dsePageChildInfo.Tables["Page"].Rows[0]["page_id"].ToString();
                hfrowcount.Value = Session["hfrowcount"].ToString();
            }

            // Record values are loaded only on the first request, so on a postback the values the
            // user posted are not overwritten by database values.
            if (!(this.Page.IsPostBack))
                CheckEditOperation(dsePageInfoFull);     

            // Query string lookups ignore case, so VMode here and VMODE above read the same value;
            // VMode=1 hides all four bottom buttons.
            if (Request.QueryString["VMode"] != null && Request.QueryString["VMode"] == "1") {
                btnSave.Visible = false; 
                btnSaveNew.Visible = false;
                btnUpdate.Visible = false;
                btnReset.Visible = false;
            }

            // Without CPY an existing record (PK present) keeps only Update, while a new record
            // keeps Save and Save & New; for example pgs_id plus PK shows Update and Reset.
            if (Request.QueryString["CPY"] == null)
            {
                if (Request.QueryString["PK"] != null)
                {
                    btnSave.Visible = false;
                    btnSaveNew.Visible = false;
                }
                else
                {
                    btnUpdate.Visible = false;
                }                
            }
            
            // A copy (CPY=0) is saved as a new record, so Update is hidden and the Save buttons
            // stay.
            if (Request.QueryString["CPY"] != null && Request.QueryString["CPY"] == "0")
            {
                btnUpdate.Visible = false;
            }

            if (!(this.Page.IsPostBack))
            {
                hfeventsender.Value = "";
            }
            
            // Action buttons are added only for an existing record that is not being copied; see
            // UpdateActionButton.
            UpdateActionButton(dsePageInfo);
            // Fills hfTransdocInfo on the first request only, and only when child metadata was
            // loaded.
            UpdateTransDocHiddenField();
        }


        if (IsPostBack)
        {
            // After every postback the browser recalculates the total fields, since the posted
            // page is rendered again.
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "updateTotals", "transdoc_refreshTotalFieldsWithArg(true);", true);
        }
    }
    
    /// <summary>
    /// Summary description	: This function is used to do edit operation of current page.
    /// Return Value	    : boolean
    /// Arguments	        : data set
    /// </summary>
    private bool CheckEditOperation(DataSet dsePageInfo)
    {
        // Returns true when there is no record key, so a new-record screen counts as a success;
        // with a key it asks the processing object to fill frmObj from the record and writes any
        // error straight into the response.
        bool boolRtn = true;
        string gstrPK = "";
        bool isPreEditDone = false;
        if (Request.QueryString["PK"] != null)
        {
            gstrPK = Request.QueryString["PK"];
            isPreEditDone = true;
        }                
        
        if (isPreEditDone)
        {
            maxProcess.Master maxProcessObj = new maxProcess.Master();
            // Called with the full metadata, so tax controls are filled as well.
            boolRtn = maxProcessObj.EditOperation(dsePageInfo, frmObj, gstrPK);
            if (!boolRtn)
            {
                
                strErrMessage = maxProcessObj.ErrorMessage;       
                Response.Write("<font color='red'>Error : " + strErrMessage + "</font>");
            }                                                                        
        }

        return boolRtn;
    }

    #endregion page methods ends

    #region "User defined Methods"
    
    /// <summary>
    /// Summary description	: This functions is used to generate all described variables.
    /// Return value        : void
    /// </summary>
    private void loadAllVariables()
    {
        // Rebuilds sysVar from scratch each time, so values from earlier calls never remain.
        Hashtable HashApp = new Hashtable();
        objSecurity.loadAppVariables(ref HashApp);

        sysVar = new Hashtable();            
       
        // Page values are added before system variables because the DQ system variables pass their
        // queries through ReplaceVariables, which can then substitute the page values already in
        // sysVar.
        if (dsePageInfo.Tables.Count > 0)
        {
            loadPageVariables(dsePageInfo);
        }
        loadSystemVariables();
        // Stored in the session so the rebuilt table is available beyond this page object.
        Session["SysVar"] = sysVar;
        
    }

    /// <summary>
    /// Summary description : This functions is used to load all system variables defined in the database in the hashtable of system variables. 
    /// Return value        : void
    /// </summary>
    private void loadSystemVariables()
    {

        try
        {

            // Reads every row of sy_var; only types DQ and CO are handled and other types are
            // skipped.
            DataSet dsValues = new DataSet();
            string strValue = "";
            HDDatabase hdd = new HDDatabase();
            dsValues = hdd.GetDataset("select * from sy_var");
            if (dsValues.Tables.Count > 0)
            {
                foreach (DataRow drVar in dsValues.Tables[0].Rows)
                {
                    switch (drVar["sy_var_type"].ToString())
                    {
                        // DQ: the stored value is a query whose variables are substituted and
                        // whose single result becomes the value; rows are read in table order, so
                        // a DQ query can only use "{!x}" variables added before it.
                        case "DQ":
                            strValue = hdd.GetColumnValue(ReplaceVariables(drVar["sy_var_value"].ToString()));
                            sysVar.Add("{!" + drVar["sy_var_name"].ToString() + "}", strValue);
                            break;
                        // CO: a constant; when its value is empty the default value is used, so a
                        // variable named rate with empty value and default 5 is stored as
                        // "{!rate}" = 5.
                        case "CO":
                            if (drVar["sy_var_value"].ToString().Length > 0)
                            {
                                sysVar.Add("{!" + drVar["sy_var_name"].ToString() + "}", drVar["sy_var_value"]);
                            }
                            else
                            {
                                sysVar.Add("{!" + drVar["sy_var_name"].ToString() + "}", drVar["sy_var_defaultvalue"]);
                            }
                            break;
                    }
                }
            }
            dsValues = null;
            hdd = null;
            
        }
        catch (Exception ex)
        {
            // Hashtable.Add throws on a duplicate key, and any exception ends the loop here, so
            // the variables after the failing row are not loaded.
            LogWriter.WriteLog("Error in loadSystemVariables function: " + ex.Message);
        }
    }

    /// <summary>
    /// Summary description : This functions is used to load all screen control values in the hashtable of system 
    ///                       variables. 
    /// Return value        : void
    /// </summary>
    /// <param name="mainControl">Control Collection</param>
    private void loadPageVariables(System.Web.UI.ControlCollection mainControl)
    {
        // Walks the control tree depth first; only leaf controls that have an ID are recorded, and
        // a control with children is searched rather than recorded.
        foreach (System.Web.UI.Control Mc in mainControl)
        {
            if (Mc.Controls.Count < 1)
            {
                if (Mc.ID != null)
                {
                    if (Mc.Controls.Count < 1)
                    {
                        add2HashTable(Mc, sysVar);
                    }
                }
            }
            else
            {
                loadPageVariables(Mc.Controls);
            }
        }
    }

    /// <summary>
    /// Summary description : This functions is used to load all screen controls value in hashtable. 
    /// Return value        : void
    /// </summary>
    /// <param name="cInp">controls id you want to add </param>
    /// <param name="hInp">In which hashtable you want to add all controls values</param>
    private void add2HashTable(System.Web.UI.Control cInp, Hashtable hInp)
    {
        // Matches on the exact type name, so subclasses of these controls are not recorded;
        // CheckBoxList and RadioButtonList are skipped, and a repeated ID makes Hashtable.Add
        // throw.
        switch (cInp.GetType().ToString())
        {
            
            case "System.Web.UI.WebControls.TextBox":
                TextBox txtc = (TextBox)cInp;
                hInp.Add(cInp.ID, txtc.Text);
                break;
            case "System.Web.UI.WebControls.DropDownList":
                DropDownList ddlc = (DropDownList)cInp;
                hInp.Add(cInp.ID, ddlc.SelectedValue);
                break;
            case "System.Web.UI.WebControls.CheckBox":
                CheckBox cbc = (CheckBox)cInp;
                hInp.Add( cInp.ID, cbc.Checked);
                break;
            case "System.Web.UI.WebControls.CheckBoxList":
                break;
            case "System.Web.UI.WebControls.RadioButton":
                RadioButton rdc = (RadioButton)cInp;
                hInp.Add( cInp.ID, rdc.Checked);
                break;
            case "System.Web.UI.WebControls.RadioButtonList":
                break;
            case "System.Web.UI.WebControls.HiddenField":
                HiddenField hfc = (HiddenField)cInp;
                hInp.Add( cInp.ID, hfc.Value);
                break;
        }
    }

    /// <summary>
    /// Summary description : This functions is used to load all controls value in the hashtable of system variables 
    ///                       by passing a dataset. 
    /// Return value        : void
    /// </summary>
    /// <param name="dsInp">Dataset. </param>
    private void loadPageVariables(DataSet dsInp)
    {
        try
        {
            string strTableName = "";
            string strpageid = "";
            DataTable dtPage = dsInp.Tables["Page"];            

            // Runs once per page row; PageCtrl rows link to a page through its af_row_id, while
            // the page's page_id prefixes the control IDs on the screen.
            foreach (DataRow dr in dtPage.Rows)
            {
                strTableName = dr["page_table_name"].ToString();
                strpageid = dr["page_id"].ToString();
                DataRow[] drCtrls = dsInp.Tables["PageCtrl"].Select("page_id='" + dr["af_row_id"].ToString() + "'");
                for (int i = 0; i < drCtrls.Length; i++)
                {
                    getControlValue(strTableName, drCtrls[i]["control_id"].ToString(), strpageid);
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure, such as a missing Page or PageCtrl table or a duplicate key, stops
            // loading the remaining controls.
            LogWriter.WriteLog("Error in loadPageVariables function: " + ex.Message);
        }
    }

    /// <summary>
    /// Summary description	: This functions is used to retrieve control value in the 
    ///                       system variable hash table by passing name of the table 
    ///                       and control.
    /// Return value        : void
    /// </summary>
    /// <param name="tableName">Name of the table. </param>
    /// <param name="controlName">Name of the control. </param>
    private void getControlValue(string tableName,string controlName, string pageId)
    {

        Control cntrl;
        DynamicDisplayI ddd = new DynamicDisplayI();
        // Screen controls are named page id, underscore, control id, so page P1 and control qty is
        // found as "P1_qty" and stored under "orders.qty" when the page table is orders.
        cntrl = ddd.FindControl(this.Controls, pageId + "_" + controlName);
        ddd = null;
        tableName = tableName + "." + controlName;
        if (cntrl != null)
        {
            
            // Same exact-type matching as add2HashTable; a control that is not found, or whose
            // type is not listed, adds nothing.
            switch (cntrl.GetType().ToString())
            {
                case "System.Web.UI.WebControls.TextBox":
                    TextBox txtc = (TextBox)cntrl;
                    sysVar.Add(tableName, txtc.Text);
                    break;
                case "System.Web.UI.WebControls.DropDownList":
                    DropDownList ddlc = (DropDownList)cntrl;
                    sysVar.Add(tableName, ddlc.SelectedValue);
                    break;
                case "System.Web.UI.WebControls.CheckBox":
                    CheckBox cbc = (CheckBox)cntrl;
                    sysVar.Add(tableName, cbc.Checked);
                    break;
                case "System.Web.UI.WebControls.CheckBoxList":
                    break;
                case "System.Web.UI.WebControls.RadioButton":
                    RadioButton rdc = (RadioButton)cntrl;
                    sysVar.Add(tableName, rdc.Checked);
                    break;
                case "System.Web.UI.WebControls.RadioButtonList":
                    break;
                case "System.Web.UI.WebControls.HiddenField":
                    HiddenField hfc = (HiddenField)cntrl;
                    sysVar.Add(tableName, hfc.Value);
                    break;

            }
        }
    }

    /// <summary>
    /// Summary description : Replace all system variables with their values and if there are no such varialbe return the string as it is.
    /// Return value        : string
    /// </summary>
    /// <param name="value">string you want to replace</param>
    /// <returns>The string with all variables replaced.</returns>
    public string ReplaceVariables(string value)
    {
        HDDatabase hdd = new HDDatabase();
        try
        {
            if (sysVar != null)
            {
                // Each sysVar key is turned into the token that may appear in the text: "{...}"
                // keys are used as they are, other keys become a bracketed name with the table
                // part swapped for that table's object_id from sy_obj.
                foreach (string k in sysVar.Keys)
                {
                    string reqKey = "";
                    if (k.StartsWith("{") && k.EndsWith("}"))
                    {
                        reqKey = k;
                    }
                    else
                    {
                        string[] strParts = k.Split('.');
                        string tableName = strParts[0];
                        string querystr = "Select object_id from sy_obj where object_table='" + tableName.Replace("'", "''") + "'";
                        string nTableName = hdd.GetColumnValue(querystr);
                        // For key "orders.qty" with object_id ORD this gives "[ORD.qty]";
                        // String.Replace swaps every occurrence of the table name in the key, not
                        // only the leading one, and each such key costs one query per call.
                        reqKey = "[" + k.Replace(tableName, nTableName) + "]";
                    }
                    if (value.Contains(reqKey))
                    {
                        value = value.Replace(reqKey, sysVar[k].ToString());
                    }
                }
            }


            // Application variables are substituted afterwards, matched by their raw key text, so
            // they also apply inside values taken from sysVar.
            Hashtable HashApp = new Hashtable();
            objSecurity.loadAppVariables(ref HashApp);

            if (HashApp != null)
            {
                foreach (string k in HashApp.Keys)
                {
                    if (value.Contains(k))
                    {
                        value = value.Replace(k, HashApp[k].ToString());
                    }
                }
            }
            hdd = null;
            return value;
        }
        catch (Exception ex)
        {
            // Any failure, including a null input, returns the empty string, which a DQ caller
            // then runs as its query.
            LogWriter.WriteLog("Error in ReplaceVariables function: " + ex.Message);
            return "";
        }
    }

    /// <summary>
    /// Summary description : Used to trap exception and show the error.
    /// Return value        : string
    /// </summary>
    /// <returns>It returns the error message as string</returns>
    public string ErrorMessage
    {
        get
        {
            // Holds the last message set by CheckEditOperation, SaveData or UpdateData; the
            // failure branches of the button handlers show it.
            return strErrMessage;
        }
    }

    private string getURL()
    {
        try
        {
            // Without a navigation history in Session["URLs"] the return address comes from the
            // hidden field; otherwise Navigator derives it from the current URL. Callers treat the
            // empty string from the catch as "stay here and show a message".
            if (HttpContext.Current.Session["URLs"] == null)
            {
                return hfRequestURL.Value;
            }
            else
            {
                return Navigator.getURL(Request.Url.ToString());
            }
        }
        catch (Exception ex)
        {
            return "";
        }
    }

    private string wrapItAsMessage(string msg, bool isError)
    {
        // For example ("Saved", false) gives a div with class mbMessage around "Saved"; true
        // selects mbErrorMessage.
        return "<div class=\"" + ((isError) ? "mbErrorMessage": "mbMessage") + "\">" + msg + "</div>";
    }

    /// <summary>
    /// Summary description : This functions is used to save all control values in the database.
    /// Return value        : bool
    /// </summary>
    /// <returns>It returns whether the data was saved.</returns>
    private bool SaveData()
    {
        DataSet dsSaveData = new DataSet();
        DataSet dsPageNew;

        PageInfoLoad objPageInfoLoad = new PageInfoLoad();
        // Reloads the metadata, because the copy from Page_Load has had its tax controls removed
        // and must not be used to capture values.
        dsePageInfo = objPageInfoLoad.GetPageSetPageCtrlInfo(strPageSetId);
        objPageInfoLoad = null;

        Boolean boolResult = true;
        ScreenReader objScreenReader = new ScreenReader();
        
        //For Master        
        dseInputInfo = objScreenReader.CaptureData(strPageSetId, frmObj, dsePageInfo, true);
        
        if (childpagesetid != "")
        {
            // Copies the master owner fields into every detail row's owner fields before the
            // detail rows are captured.
            UpdateOwnerIDinDetail(dsePageInfo, dsePageChildInfo, frmObj);
            //For Detail
            dseInputChildInfo = objScreenReader.CaptureData(childpagesetid, frmObj, dsePageChildInfo, true);
        }

        

        // The same ScreenReader captured both master and detail, so a validation error from either
        // one stops the save before anything is written.
        if (objScreenReader.errormessage != "")
        {
            lbl_message.Text = wrapItAsMessage("&nbsp;<img src='Images/Error.gif' border='0'>&nbsp;" + objScreenReader.errormessage, true);
            strErrMessage = objScreenReader.errormessage;
            return false;
        }

        

        // to replace the af_row_id.
        if (childpagesetid != "")
        {
            // The child's first PageKeys attribute is the foreign key column; every detail row
            // gets the first master row's af_row_id in it and the master's owner_id, so all detail
            // rows point at the one master record.
            string FKattribute = dsePageChildInfo.Tables["PageKeys"].Rows[0]["attrib_id"].ToString();
            for (int i = 0; i < dseInputChildInfo.Tables[0].Rows.Count; i++)
            {
                dseInputChildInfo.Tables[0].Rows[i][FKattribute] = dseInputInfo.Tables[0].Rows[0]["af_row_id"].ToString();
                dseInputChildInfo.Tables[0].Rows[i]["owner_id"] = dseInputInfo.Tables[0].Rows[0]["owner_id"].ToString();
            }
        }



        // Tables are added master first, then detail, the same order in which getPagesetInfo
        // merges their metadata; Copy is needed because a DataTable can belong to only one
        // DataSet.
        dsSaveData.Tables.Add(dseInputInfo.Tables[0].Copy());
        if (childpagesetid != "") dsSaveData.Tables.Add(dseInputChildInfo.Tables[0].Copy());
                    
        maxProcess.Master objProcessObj = new maxProcess.Master();
        dsPageNew = getPagesetInfo(dsePageInfo.Tables["PageSet"].Rows[0]["pageset_id"].ToString(), childpagesetid);

        // Flags the last Page row of the merged metadata, which comes after the master's rows
        // because the master page set is merged first, as taking multiple records.
        dsPageNew.Tables["Page"].Rows[dsPageNew.Tables["Page"].Rows.Count - 1]["multiple_recs_page"] = "true";

       
        boolResult = objProcessObj.ProcessOperation(dsPageNew, dsSaveData, "INSERT");
        

        if (!boolResult)
        {
            strErrMessage = objProcessObj.ErrorMessage;  
        }
        return boolResult;
    }

    private DataSet getPagesetInfo(string masterpageset, string childpageset)
    {
        DataSet dsetrtn = null;
        try
        {
            DataSet dsetTemp = null;
            PageInfoLoad objPageInfoLoad = new PageInfoLoad();
            // The first page set's dataset becomes the result and each later one is merged into it
            // table by table, so all five named tables must exist in both.
            string[] pagesets = { masterpageset, childpageset };
            foreach (string pset in pagesets)
            {
                dsetTemp = objPageInfoLoad.GetPageSetPageCtrlInfo(pset);
                if (dsetrtn == null)
                    dsetrtn = dsetTemp;
                else
                {
                    dsetrtn.Tables["PageSet"].Merge(dsetTemp.Tables["PageSet"]);
                    dsetrtn.Tables["Page"].Merge(dsetTemp.Tables["Page"]);
                    dsetrtn.Tables["PageCtrl"].Merge(dsetTemp.Tables["PageCtrl"]);
                    dsetrtn.Tables["PageKeys"].Merge(dsetTemp.Tables["PageKeys"]);
                    dsetrtn.Tables["ControlEvents"].Merge(dsetTemp.Tables["ControlEvents"]);
                }
            }
            objPageInfoLoad = null;
            dsetTemp.Dispose();
            dsetTemp = null;
        }
        catch (Exception ex)
        {
            // On failure the result is whatever was built so far, or null when the first load
            // failed.
            LogWriter.WriteLog("getPagesetInfo : Error : " + ex.Message);
        }
        return dsetrtn;
    }
    #endregion

    #region "Event Handler's"

    /// <summary>
    /// Summary description	: This function is used to generate the save button
    ///                       click event.
    /// Return Value	    : void
    /// Arguments	        : btnSave is of type button
    /// </summary>     		
    protected void btnSave_Click(object sender, EventArgs e)
    {           
        //reset sys var hash
        loadAllVariables();       
        
        // On success the user goes back to the previous address, or stays with a message when
        // there is none; on failure a pending delete message takes priority over ErrorMessage.
        if (SaveData())
        {
            string returl = getURL();
            if (returl != "")
            {
                Response.Redirect(returl, true);
            }
            else
            {
                lbl_message.Text = wrapItAsMessage("Data Inserted Successfully", false);
            }
        }
        else
        {
            maxProcess.Master objProcessObj = new maxProcess.Master();
            if (objProcessObj.DeleteMessage != "")
            {
                lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Insert not successful. " + objProcessObj.DeleteMessage, true);
                objProcessObj.DeleteMessage = "";
            }
            else
            {
                lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Insert not successful. " + ErrorMessage , true);
            }
        }
    }
    
    /// <summary>
    /// Summary description	: This function is used to generate the save & new button
    ///                       click event.
    /// Return Value	    : void
    /// Arguments	        : btnAddNew is of type button.
    /// </summary>     		
    protected void btnSaveNew_Click(object sender, EventArgs e)
    {        
        //reset sys var hash
        loadAllVariables();

        if (SaveData())
        {
            // Returns to this page with only pgs_id, mn and MK, dropping PK, CPY and VMODE, so the
            // next load is an empty form for a new record.
            string fullURL = Request.Url.AbsolutePath + "?pgs_id=" + Request.QueryString["pgs_id"] + "&mn=" + Request.QueryString["mn"] ;
            
            if (Request.QueryString["MK"] != null && fullURL != "")
            {
                fullURL += "&MK=" + Request.QueryString["MK"];
            }
            if (fullURL != "")
            {
                Response.Redirect(fullURL , true );
            }
            else
            {
                lbl_message.Text = wrapItAsMessage("Data Inserted Successfully", false );
            }
        }
        else
        {
            maxProcess.Master objProcessObj = new maxProcess.Master();
            if (objProcessObj.DeleteMessage != "")
            {
                lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Insert not successful. " + objProcessObj.DeleteMessage , true);
                objProcessObj.DeleteMessage = "";
            }
            else
            {
                lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Insert not successful. " + ErrorMessage, true);
            }
        }
    }
    
    /// <summary>
    /// Summary description	: This function is used to generate the update button
    ///                       click event.
    /// Return Value	    : void
    /// Arguments	        : btnUpdate is of type button.
    /// </summary>     		
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        //reset sys var hash
        loadAllVariables();

        // Same flow as btnSave_Click, but writes through UpdateData.
        if (UpdateData())
        {
            string returl = getURL();
            if (returl != "")
            {
                Response.Redirect(returl, true);
            }
            else
            {
                lbl_message.Text = wrapItAsMessage("Data Updated Successfully", false);
            }
        }
        else
        {
            maxProcess.Master objProcessObj = new maxProcess.Master();
            if (objProcessObj.DeleteMessage != "")
            {
                lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Update not successful. " + objProcessObj.DeleteMessage, true);
                objProcessObj.DeleteMessage = "";
            }
            else
            {
                lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Update not successful. " + ErrorMessage, true);
            }

        }
    }

    /// <summary>
    /// Summary description	: This function is used to update the control values in the database.
    /// Return Value	    : BOOL
    /// Arguments	        : void
    /// </summary>
    private bool UpdateData()
    {

        DataSet dsSaveData = new DataSet();
        DataSet dsPageNew;

        PageInfoLoad objPageInfoLoad = new PageInfoLoad();
        // Reloaded for the same reason as in SaveData: the Page_Load copy lacks its tax controls.
        dsePageInfo = objPageInfoLoad.GetPageSetPageCtrlInfo(strPageSetId);
        objPageInfoLoad = null;

        Boolean boolResult = true;
        ScreenReader objScreenReader = new ScreenReader();
        
        //For Master
        dseInputInfo = objScreenReader.CaptureData(strPageSetId, frmObj, dsePageInfo, false);

        if (childpagesetid != "")
        {
            UpdateOwnerIDinDetail(dsePageInfo, dsePageChildInfo, frmObj);
            //For Detail
            dseInputChildInfo = objScreenReader.CaptureData(childpagesetid, frmObj, dsePageChildInfo, false);
        }
        

        if (objScreenReader.errormessage != "")
        {
            lbl_message.Text = wrapItAsMessage("&nbsp;<img src='Images/Error.gif' border='0'>&nbsp;" + objScreenReader.errormessage, true);
            strErrMessage = objScreenReader.errormessage;
            return false;
        }             

        // to replace the af_row_id.
        if (childpagesetid != "")
        {
            string FKattribute = dsePageChildInfo.Tables["PageKeys"].Rows[0]["attrib_id"].ToString();
            for (int i = 0; i < dseInputChildInfo.Tables[0].Rows.Count; i++)
            {
                // Same foreign key and owner stamping as in SaveData.
                dseInputChildInfo.Tables[0].Rows[i][FKattribute] = dseInputInfo.Tables[0].Rows[0]["af_row_id"].ToString();
                dseInputChildInfo.Tables[0].Rows[i]["owner_id"] = dseInputInfo.Tables[0].Rows[0]["owner_id"].ToString();
            }
        }

        dsSaveData.Tables.Add(dseInputInfo.Tables[0].Copy());
        if (childpagesetid != "") dsSaveData.Tables.Add(dseInputChildInfo.Tables[0].Copy());

        maxProcess.Master objProcessObj = new maxProcess.Master();

        dsPageNew = getPagesetInfo(dsePageInfo.Tables["PageSet"].Rows[0]["pageset_id"].ToString(), childpagesetid);
        dsPageNew.Tables["Page"].Rows[dsPageNew.Tables["Page"].Rows.Count - 1]["multiple_recs_page"] = "true";

        boolResult = objProcessObj.ProcessOperation(dsPageNew, dsSaveData, "UPDATE");
        
        // With a detail part, a successful update is followed by deleting every row in the child
        // table whose last PageKeys attribute equals the PK query value and running the same
        // UPDATE again, so the detail rows are rebuilt from the posted rows.
        if (boolResult && childpagesetid != "")
        {
            
            // The table and column names come from the metadata and only the key value is a
            // parameter; lookups such as "page" and "Pagekeys" reach the "Page" and "PageKeys"
            // tables because DataSet name lookup falls back to a case-insensitive match.
            SqlCommand objcmd = new SqlCommand("delete from " + dsPageNew.Tables["page"].Rows[dsPageNew.Tables["Page"].Rows.Count-1]["page_table_name"].ToString() + " where " + dsPageNew.Tables["Pagekeys"].Rows[dsPageNew.Tables["PageKeys"].Rows.Count - 1]["attrib_id"].ToString() + "=@PK");
            // Requires a PK query value; without one ToString throws before the delete runs.
            objcmd.Parameters.AddWithValue("@PK", Request.QueryString["PK"].ToString());
            HDDatabase hdd = new HDDatabase();
            hdd.ExecuteCmdObj(objcmd);
            
            boolResult = objProcessObj.ProcessOperation(dsPageNew, dsSaveData, "UPDATE");
            
        }
        
        if (!boolResult)
        {
            strErrMessage = objProcessObj.ErrorMessage;  
        }
        return boolResult;
    }

    /// <summary>
    /// To Add Save,SaveNew,Update,Reset buttons the the screen.
    /// </summary>
    private void putHeaderButtons(DynamicDisplayI DDI)
    {
        try
        {
            // The buttons go into the "addButtons" cell of the generated layout; without that cell
            // nothing is added, and a cell of another type makes the cast throw, which is logged.
            System.Web.UI.Control header_cell = DDI.FindControl(this.frmObj.Controls, "addButtons");

            if (header_cell == null) { return; }

            System.Web.UI.HtmlControls.HtmlTableCell hCell = (HtmlTableCell)header_cell;
            Button btn;

            // CPY=0 gets the insert set (Save, Save & Next, Reset); any other CPY value adds no
            // buttons.
            if (Request.QueryString["CPY"] != null)
            {
                if (Request.QueryString["CPY"] == "0")
                {
                    btn = new Button();
                    btn.ID = "btnSaveTop";
                    btn.Text = "Save";
                    // The client script validates required fields and disables the bottom Save
                    // button; ending with return false stops this button's own postback, so only
                    // the Save & Next variant posts back from the client click.
                    btn.Attributes.Add("OnClick", "javascript:if(!validaterequiredfields())return false; disableThis('ctl00_ContentPlaceHolder3_btnSave','Saving...'); return false;");
                    btn.Click += new System.EventHandler(this.btnSave_Click);
                    btn.UseSubmitBehavior = false;
                    hCell.Controls.Add(btn);
                    hCell.Controls.Add(new LiteralControl("&nbsp;"));

                    btn = new Button();
                    btn.ID = "btnSaveNewTop";
                    btn.Text = "Save & Next";
                    btn.Attributes.Add("OnClick", "javascript:if(!validaterequiredfields())return false; disableThis('ctl00_ContentPlaceHolder3_btnSaveNew','Saving...');");
                    btn.Click += new System.EventHandler(this.btnSaveNew_Click);
                    btn.UseSubmitBehavior = false;
                    hCell.Controls.Add(btn);
                    hCell.Controls.Add(new LiteralControl("&nbsp;"));

                    btn = new Button();
                    btn.ID = "btnResetTop";
                    btn.Text = "Reset";
                    btn.UseSubmitBehavior = false;
                    // Reset clears the form and recalculates totals in the browser and returns
                    // false, so it never posts back and has no server handler.
                    btn.OnClientClick = "aspnetForm.reset();transdoc_refreshTotalFieldsWithArg(true);return false;";
                    hCell.Controls.Add(btn);
                }
            }
            else if (Request.QueryString["PK"] == null)
            {
                btn = new Button();
                btn.ID = "btnSaveTop";
                btn.Text = "Save";
                btn.Attributes.Add("OnClick", "javascript:if(!validaterequiredfields())return false; disableThis('ctl00_ContentPlaceHolder3_btnSave','Saving...'); return false;");
                btn.Click += new System.EventHandler(this.btnSave_Click);
                btn.UseSubmitBehavior = false;
                hCell.Controls.Add(btn);
                hCell.Controls.Add(new LiteralControl("&nbsp;"));

                btn = new Button();
                btn.ID = "btnSaveNewTop";
                btn.Text = "Save & Next";
                btn.Attributes.Add("OnClick", "javascript:if(!validaterequiredfields())return false; disableThis('ctl00_ContentPlaceHolder3_btnSaveNew','Saving...');");
                btn.Click += new System.EventHandler(this.btnSaveNew_Click);
                btn.UseSubmitBehavior = false;
                hCell.Controls.Add(btn);
                hCell.Controls.Add(new LiteralControl("&nbsp;"));

                btn = new Button();
                btn.ID = "btnResetTop";
                btn.Text = "Reset";
                btn.UseSubmitBehavior = false;
                btn.OnClientClick = "aspnetForm.reset();transdoc_refreshTotalFieldsWithArg(true);return false;";
                hCell.Controls.Add(btn);

            }
            else
            {
                // An existing record gets a Save button wired to btnUpdate_Click, plus Reset.
                btn = new Button();
                btn.ID = "btnUpdateTop";
                btn.Text = "Save";
                btn.Attributes.Add("OnClick", "javascript:if(!validaterequiredfields())return false; disableThis('ctl00_ContentPlaceHolder3_btnUpdate','Saving...'); return false;");
                btn.Click += new System.EventHandler(this.btnUpdate_Click);
                btn.UseSubmitBehavior = false;
                hCell.Controls.Add(btn);
                hCell.Controls.Add(new LiteralControl("&nbsp;"));

                btn = new Button();
                btn.ID = "btnResetTop";
                btn.Text = "Reset";
                btn.UseSubmitBehavior = false;
                btn.OnClientClick = "aspnetForm.reset();transdoc_refreshTotalFieldsWithArg(true);return false;";
                hCell.Controls.Add(btn);
            }

            hCell.Align = "Center";
            hCell.Attributes.Add("style", "padding-left:0px");

        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error in putHeaderButtons. Error: " + ex.Message);
        }
    }

    private void putEditButtons(ref DynamicDisplayI DDI,ref System.Web.UI.Control cCell)
    {
        try
        {
            // Reuses the cell found by an earlier put method, or looks it up once; the found cell
            // is handed back through cCell.
            System.Web.UI.Control header_cell = cCell ; 
            if (header_cell == null){header_cell =  DDI.FindControl(this.frmObj.Controls, "addButtons");}
            if (header_cell == null){return;}
            
            System.Web.UI.WebControls.ImageButton imgbtn = new ImageButton();
            imgbtn.ID = "btnEditTop";
            imgbtn.ImageUrl = "images/mb_button_edit.gif";
            imgbtn.ToolTip = "Edit";
            imgbtn.CausesValidation = false;
            // CausesValidation is false so the edit postback runs even when page validators fail.
            imgbtn.Click += new ImageClickEventHandler(btnEdit_Click);
            header_cell.Controls.Add(imgbtn);
            header_cell.Controls.Add(new LiteralControl("&nbsp;"));

            cCell = header_cell;

        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error in putEditButtons. Error: " + ex.Message);
        }
    }

    private void putDelButtons(ref DynamicDisplayI DDI, ref System.Web.UI.Control cCell)
    {
        try
        {
            System.Web.UI.Control header_cell = cCell;
            if (header_cell == null) { header_cell = DDI.FindControl(this.frmObj.Controls, "addButtons"); }
            if (header_cell == null) { return; }

            ImageButton imgbtn = new ImageButton();
            imgbtn.ID = "btnDelTop";
            imgbtn.ToolTip = "Delete";
            imgbtn.CausesValidation = false;
            imgbtn.ImageUrl = "images/mb_button_delete.gif";

            // Reads the record with af_row_id equal to PK from the page table; when the PK value
            // is missing or no row matches, the exception is logged and no delete button is added.
            DataTable dtPage = dsePageInfo.Tables["Page"];
            string tablename = dtPage.Rows[0]["page_table_name"].ToString();
            string strQuery = "select * from " + tablename + " where af_row_id = '" + Request.QueryString["PK"].Replace("'", "''") + "'";
            HDDatabase objHDDatabase = new HDDatabase();
            DataTable dtr = objHDDatabase.GetDataTable(strQuery);

            string primaryField = dtr.Rows[0][2].ToString();

            // The confirmation warns about child records when the page's object is listed as a
            // master in sy_obj_mas_detail.
            if (hasChild(ref dsePageInfo))
            {
                imgbtn.OnClientClick = "javascript:if(!confirm(\"Are you sure you want to delete this Record ?\\r Note: Child records will also be deleted.\")){return false;};";
            }
            else
            { 
                imgbtn.OnClientClick = "javascript:if(!confirm(\"Are you sure you want to delete this Record ?\")){return false;};";
            }
            imgbtn.Click += new ImageClickEventHandler(btnDel_Click);
            header_cell.Controls.Add(imgbtn);
            header_cell.Controls.Add(new LiteralControl("&nbsp;"));

            cCell = header_cell;
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error in putDelButtons. Error: " + ex.Message);
        }
    }

    private void putCpyButtons(ref DynamicDisplayI DDI, ref System.Web.UI.Control cCell)
    {
        try
        {
            System.Web.UI.Control header_cell = cCell;
            if (header_cell == null) { header_cell = DDI.FindControl(this.frmObj.Controls, "addButtons"); }
            if (header_cell == null) { return; }
            ImageButton imgbtn = new ImageButton();
            imgbtn.ID = "btnCpyTop";
            imgbtn.ToolTip = "Copy";
            imgbtn.CausesValidation = false;
            imgbtn.ImageUrl = "images/mb_button_copy.gif";
            // Clicking redirects through btnCpy_Click to the same record with CPY=0, which
            // Page_Load shows as an insert form.
            imgbtn.Click += new ImageClickEventHandler(btnCpy_Click);
            header_cell.Controls.Add(imgbtn);
            header_cell.Controls.Add(new LiteralControl("&nbsp;"));

            cCell = header_cell;

        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error in putCpyButtons. Error: " + ex.Message);
        }
    }

    #endregion

    protected void btnCpy_Click(object sender, EventArgs e)
    {
        try
        {
            // Session["URLs"] is the navigation history; when its last entry is this record's view
            // URL it is removed, so returning after the copy does not land on the view page; a
            // missing history throws and is logged.
            System.Collections.ArrayList urls = (System.Collections.ArrayList)HttpContext.Current.Session["URLs"];
            if (urls[urls.Count - 1].ToString().Contains("&VMODE=1") && Request.QueryString["PK"] == (HttpContext.Current.Session["PK"] as string))
            { urls.RemoveAt(urls.Count - 1); }

            string fnlurl = Request.Url.ToString();

            // Both letter cases of the vmode value are stripped, so the redirected page has no
            // VMODE and gets the entry buttons.
            fnlurl = fnlurl.Replace("&vmode=1", "").Replace("&vmode=0", "").Replace("&VMODE=1", "").Replace("&VMODE=0", "");

            fnlurl += "&CPY=0";

            if (fnlurl != "" && Request.QueryString["PK"] != null)
            {
                if (Session["PK"] != null)
                {
                    // For a child page set the master key from Session["PK"] is passed on as MK.
                    if (ischild(strPageSetId))
                    {
                       fnlurl = fnlurl + "&MK=" + Session["PK"].ToString();
                    }
                }
                
                // Redirect with true ends the request by raising ThreadAbortException, which the
                // catch below also sees and logs before the runtime raises it again.
                Response.Redirect(fnlurl, true);
            }

        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error in btnCpy_Click function: " + ex.Message);
        }
    }

    protected void btnDel_Click(object sender, EventArgs e)
    {
        try
        {
            string PKfld = "";
            string sPgSetId = "";
            
            // The key has its quotes doubled because the processing object receives it as a plain
            // string.
            if (Request.QueryString["pgs_id"] != null)
            {
                sPgSetId = Request.QueryString["pgs_id"];
            }

            if (Request.QueryString["PK"] != null)
            {
                PKfld = Request.QueryString["PK"].Replace("'", "''");
            }

            if (PKfld != "")
            {
                // Nothing is deleted when there is no return address; the address also chooses how
                // the delete is done.
                string returl = getURL();
                if (returl != "")
                {
                    // From a DynamicScreen source the record is deleted and the user is sent back
                    // only if the delete succeeds.
                    if (returl.Contains("DynamicScreen"))
                    {
                        DataSet dsePageInfo = new DataSet();
                        PageInfoLoad objPageInfoLoad = new PageInfoLoad();
                        dsePageInfo = objPageInfoLoad.GetPageSetPageCtrlInfo(sPgSetId);

                        maxProcess.Master objProcessObj = new maxProcess.Master();
                        
                        bool boolResult = objProcessObj.ProcessOperation(dsePageInfo, PKfld, "DELETE");
                        
                        if (boolResult)
                        {
                            string returl1 = getURL();
                            if (returl1 != "")
                            {
                                Response.Redirect(returl1, true);
                            }
                        }
                    }
                    else if (returl.Contains("DisplayGrid"))
                    {
                        DataSet dsePageInfo = new DataSet();
                        PageInfoLoad objPageInfoLoad = new PageInfoLoad();
                        dsePageInfo = objPageInfoLoad.GetPageSetPageCtrlInfo(sPgSetId);
                        maxProcess.Master objProcessObj = new maxProcess.Master();
                        // From a DisplayGrid source Session["DPK"] is set around the delete and
                        // cleared after it, and the user is sent back whatever the result.
                        Session["DPK"] = PKfld;
                        objProcessObj.ProcessOperation(dsePageInfo, PKfld, "DELETE");
                        Session["DPK"] = null;
                        Response.Redirect(returl);
                    }
                    else
                    {
                        // For any other return address the user is sent back without a delete.
                        Response.Redirect(returl);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error in btnDel_Click. Error: " + ex.Message);
        }
    }

    protected void btnEdit_Click(object sender, EventArgs e)
    {
        try
        {
            System.Collections.ArrayList urls = (System.Collections.ArrayList)HttpContext.Current.Session["URLs"];
            if (urls[urls.Count - 1].ToString().Contains("&VMODE=1") && Request.QueryString["PK"] == (HttpContext.Current.Session["PK"] as string))
            { urls.RemoveAt(urls.Count - 1); }

            // The whole URL is lowercased, query values included, so only lowercase vmode forms
            // need stripping; the redirect reloads the record with entry buttons.
            string fnlurl = Request.Url.ToString().ToLower();

            fnlurl = fnlurl.Replace("&vmode=1", "").Replace("&vmode=0", "");

            if (fnlurl != "" && Request.QueryString["PK"] != null)
            {
                if (Session["PK"] != null)
                {
                    if (ischild(strPageSetId))
                    {
                        fnlurl = fnlurl + "&MK=" + Session["PK"].ToString();
                    }
                }

                Response.Redirect(fnlurl, true);
            }
            

        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error in btnEdit_Click function: " + ex.Message);
        }
    }

    //Checking existance of child page
    private bool hasChild(ref DataSet PageInfo)
    {
        bool boolResult = false;

        try
        {
            // True when sy_obj_mas_detail has any row naming this page's object as master; any
            // error gives false.
            string pageObjId = PageInfo.Tables["Page"].Rows[0]["object_id"].ToString();
            string strQuery = "select * from sy_obj_mas_detail where master_obj='" + pageObjId.Replace("'", "''") + "'";
            HDDatabase objHDDatabase = new HDDatabase();
            DataTable objDataTable = objHDDatabase.GetDataTable(strQuery);

            if (objDataTable != null && objDataTable.Rows.Count > 0)
            {
                boolResult = true;
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("hasChild : Error : " + ex.Message);
            boolResult = false;
        }
        return boolResult;
    }

    private bool ischild(string PagesetId)
    {
        bool bResult = false;

        try
        {
            string str = "";
            string strPageObjID = "";
            string pageset_id = "";
            string detailobjId = "";
            string mpgobjId = "";

            HDDatabase objHDDatabase = new HDDatabase();
            // Walks page set, first member page, page object and that object's is_child value; the
            // result is true only when sy_obj_mas_detail has a non-empty object_id equal to that
            // is_child value.
            string strQuery = "select af_row_id from sy_pgs where pageset_id='" + PagesetId.Replace("'", "''") + "'";
            pageset_id = objHDDatabase.GetColumnValue(strQuery);

            // sy_pgs_mem is keyed by the page set's af_row_id, not by the pageset_id passed in.
            strQuery = "select page_id from sy_pgs_mem where pageset_id='" + pageset_id.Replace("'", "''") + "'";
            str = objHDDatabase.GetColumnValue(strQuery);

            strQuery = "select object_id from sy_pg where page_id='" + str.Replace("'", "''") + "'";
            strPageObjID = objHDDatabase.GetColumnValue(strQuery);

            strQuery = "select is_child from sy_obj where object_id='" + strPageObjID.Replace("'", "''") + "'";
            mpgobjId = objHDDatabase.GetColumnValue(strQuery);

            strQuery = "select object_id from sy_obj_mas_detail where object_id='" + mpgobjId.Replace("'", "''") + "'";
            detailobjId = objHDDatabase.GetColumnValue(strQuery);

            if (detailobjId != "" && detailobjId == mpgobjId)
            {
                bResult = true;
                return bResult;
            }
            else
            {
                return bResult;
            }

        }

        catch (Exception ex)
        {
            LogWriter.WriteLog("IsChild : Error : " + ex.Message);
        }
        return bResult;
    }

    private void UpdateOwnerIDinDetail(DataSet dsePageInfo, DataSet dsePageChildInfo, HtmlForm frmObj)
    {
        string MasterPageID = dsePageInfo.Tables["Page"].Rows[0]["page_id"].ToString();
        // Controls are found by their full unique names, for example master page P1 gives
        // "ctl00$ContentPlaceHolder3$P1_owner_id" for the hidden field and
        // "ctl00$ContentPlaceHolder3$txt_P1_owner_id" for the text box.
        string masterOwnerHdnName = "ctl00$ContentPlaceHolder3$" + MasterPageID + "_" + "owner_id";
        string masterOwnerTxtName = "ctl00$ContentPlaceHolder3$" + "txt_" + MasterPageID + "_owner_id";
        string master_owner_hdnvalue = "";
        string master_owner_txtvalue = "";
        if (frmObj.FindControl(masterOwnerHdnName) != null)
        {
            HiddenField hdncntrl = (HiddenField)frmObj.FindControl(masterOwnerHdnName);
            master_owner_hdnvalue = hdncntrl.Value;
            // The owner text is read only when the owner hidden field exists; otherwise both
            // values stay empty and empty values are copied to the detail rows.
            if (frmObj.FindControl(masterOwnerTxtName) != null)
            {
                TextBox txtcntrl = (TextBox)frmObj.FindControl(masterOwnerTxtName);
                master_owner_txtvalue = txtcntrl.Text;
            }
        }
        int rowcount = 1;
        try
        {

            // A missing or non-numeric row count keeps the default of 1, so at least the first
            // detail row is updated.
            rowcount = Convert.ToInt32(hfrowcount.Value);
        }
        catch { }

        string pageid = dsePageChildInfo.Tables["Page"].Rows[0]["page_id"].ToString();
        for (int i = 1; i <= rowcount; i++)
        {
            // Detail rows are numbered from 1, so child page C1 row 2 uses
            // "ctl00$ContentPlaceHolder3$C1_owner_id_2"; rows without such controls are skipped.
            string childOwnerHdnName = "ctl00$ContentPlaceHolder3$" + pageid + "_" + "owner_id_" + i;
            string childOwnerTxtName = "ctl00$ContentPlaceHolder3$" + "txt_" + pageid + "_" + "owner_id_" + i;
            if (frmObj.FindControl(childOwnerHdnName) != null)
            {
                HiddenField hdnchcntr = (HiddenField)frmObj.FindControl(childOwnerHdnName);
                hdnchcntr.Value = master_owner_hdnvalue;
            }
            if (frmObj.FindControl(childOwnerTxtName) != null)
            {
                TextBox txtchcntrl = (TextBox)frmObj.FindControl(childOwnerTxtName);
                txtchcntrl.Text = master_owner_txtvalue;
            }
        }
    }

    private void SetDefaultButton()
    {
        // Save takes priority over Update as the form's default button and focus.
        if (btnSave.Visible == true)
        {
            this.Page.Form.DefaultButton = btnSave.UniqueID;
            this.Page.Form.DefaultFocus = btnSave.UniqueID;
        }
        else if (btnUpdate.Visible == true)
        {
            this.Page.Form.DefaultButton = btnUpdate.UniqueID;
            this.Page.Form.DefaultFocus = btnUpdate.UniqueID;
        }
    }
    
    private void UpdateActionButton(DataSet dsePageInfo)
    {
        Action objAction = new Action();
        try
        {
            // Actions apply only to an existing record (PK present) that is not being copied.
            if (Request.QueryString["PK"] != null && Request.QueryString["CPY"] == null)
            {

                if (dsePageInfo != null && dsePageInfo.Tables.Count > 0 && dsePageInfo.Tables.Contains("Page Actions"))
                {
                    DataRow[] dr = dsePageInfo.Tables["Page Actions"].Select();
                    if (dr.Length > 0)
                    {
                        // Both cells are found by unique name; the header cell gets the action
                        // image and the div cell the list of actions for this record's key, and
                        // either step is skipped if its cell is missing.
                        object ctrl = Form.FindControl("ctl00$ContentPlaceHolder3$td_action_div");
                        object ctrlhead = Form.FindControl("ctl00$ContentPlaceHolder3$td_action");

                        if (ctrlhead != null)
                        {
                            HtmlTableCell TDActHeader = (HtmlTableCell)ctrlhead;
                            objAction.CreateActionImage("img_action_header", ref TDActHeader);
                        }

                        if (ctrl != null)
                        {
                            HtmlTableCell td = (HtmlTableCell)ctrl;

                            objAction.CreateActionDIV(ref td, dr, "img_action_header", Request.QueryString["PK"], true);
                        }
                        
                    }
                }

            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error : UpdateActionButton : " + ex.Message);
        }
        finally
        {
            objAction = null;
        }

    }

#region Tax Code

    private DataTable RemoveTaxFields4TransDoc(ref DataSet dsPageInfo)
    {

        DataTable dttax = new DataTable();
        try
        {
            // The checks and the page id use the parameter, while the clone and the removal work
            // on the dsePageInfo field; the Page_Load caller passes that field, so both refer to
            // the same DataSet.
            if (dsPageInfo != null && dsPageInfo.Tables.Count > 0 && dsPageInfo.Tables["PageCtrl"] != null && dsPageInfo.Tables["PageCtrl"].Rows.Count > 0)
            {
                dttax = dsePageInfo.Tables["PageCtrl"].Clone();
                string page_id = dsPageInfo.Tables["Page"].Rows[0]["af_row_id"].ToString();
                System.Collections.ArrayList TaxFields = GetTaxFields(page_id);
                System.Collections.ArrayList RemoveRows = new System.Collections.ArrayList();
                if (TaxFields.Count > 0)
                {
                    // Matching rows are collected first and removed afterwards, because removing
                    // rows while enumerating the table would break the loop.
                    foreach (DataRow dr in dsePageInfo.Tables["PageCtrl"].Rows)
                    {
                        if (TaxFields.Contains(dr["control_id"].ToString()))
                        {
                            RemoveRows.Add(dr);
                        }
                    }
                }
                if (RemoveRows.Count > 0)
                {
                    for (int i = 0; i < RemoveRows.Count; i++)
                    {
                        DataRow dr = (DataRow)RemoveRows[i];
                        // Each removed row is imported into the clone first, so the returned table
                        // holds exactly the controls taken off the screen metadata.
                        dttax.ImportRow(dr);
                        dttax.AcceptChanges();
                        dsePageInfo.Tables["PageCtrl"].Rows.Remove(dr);
                        dsePageInfo.Tables["PageCtrl"].AcceptChanges();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error : RemoveTaxFields4TransDoc :" + ex.Message);
        }

        return dttax;

    }

    private System.Collections.ArrayList GetTaxFields(string page_id)
    {
        HDDatabase objHDDatabase = new HDDatabase();
        System.Collections.ArrayList alTaxFields = new System.Collections.ArrayList();

        try
        {
            // Builds a list without duplicates of control ids from active grand-total rows and
            // from the percentage, master and taxable fields of the page's tax rows; child fields
            // are not included, since they belong to the detail page.
            string strQuery = "select * from sy_trans_doc_grand_total where page_id = '" + page_id.Replace("'", "''") + "' and active=1";
               
            DataTable dttransdoc = objHDDatabase.GetDataTable(strQuery);
                
            if (dttransdoc != null && dttransdoc.Rows.Count > 0)
            {
                foreach (DataRow dr in dttransdoc.Rows)
                {
                    // An empty active value counts as inactive; otherwise the value is parsed as a
                    // boolean, on top of the active=1 filter in the query.
                    if (dr["active"].ToString() != "" ? Convert.ToBoolean(dr["active"].ToString()) : false)
                    {
                        string grand_total_attrib = dr["grand_total_attrib_id"].ToString();
                        if (grand_total_attrib.ToLower().Trim() != "")
                        {
                            if (alTaxFields.Contains(grand_total_attrib) == false)
                            {
                                alTaxFields.Add(grand_total_attrib);
                            }
                        }
                    }
                }
            }
            strQuery = "select * from sy_tax_fields where master_page_id = '" + page_id.Replace("'", "''") + "'";

            DataTable dttax = objHDDatabase.GetDataTable(strQuery);
            if (dttax.Rows.Count > 0)
            {
                foreach (DataRow dr in dttax.Rows)
                {
                    string percentage_field = dr["percentage_field"].ToString();
                    string master_field = dr["master_field"].ToString();
                    string taxable_field = dr["taxable_field"].ToString();
                    if (percentage_field.Trim() != "")
                    {
                        if (alTaxFields.Contains(percentage_field) == false)
                        {
                            alTaxFields.Add(percentage_field);
                        }

                    }
                    if (master_field.Trim() != "")
                    {
                        if (alTaxFields.Contains(master_field) == false)
                        {
                            alTaxFields.Add(master_field);
                        }
                    }
                    if (taxable_field.Trim() != "")
                    {
                        if (alTaxFields.Contains(taxable_field) == false)
                        {
                            alTaxFields.Add(taxable_field);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error : GetTaxFields :" + ex.Message);
        }
        finally
        {
            objHDDatabase = null;
        }
        return alTaxFields;
    }

    private DataTable GetTaxRecords(string page_id)
    {
        HDDatabase objHDDatabase = new HDDatabase();
        DataTable dttax = new DataTable();
        try
        {
            // Tax rows are keyed by the master page's af_row_id, which Page_Load passes in.
            string strQuery = "select * from sy_tax_fields where master_page_id = '" + page_id.Replace("'", "''") + "'";
            dttax = objHDDatabase.GetDataTable(strQuery);
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error : GetTaxRecords :" + ex.Message);
        }
        finally
        {
            objHDDatabase = null;
        }
        return dttax;
    }

    private DataTable GetGrandTotalFields(string page_id)
    {
        HDDatabase objHDDatabase = new HDDatabase();
        DataTable dtGrandTotal = new DataTable();
        try
        {
            string strQuery = "select * from sy_trans_doc_grand_total where page_id = '" + page_id.Replace("'", "''") + "' and active=1";
            dtGrandTotal = objHDDatabase.GetDataTable(strQuery);
        }
        catch
        {
 
        }
        finally
        {
            objHDDatabase = null;
        }
        return dtGrandTotal;
    }

    private DataTable getObjects(string object_id)
    {
        DataTable dtObjects = new DataTable();
        HDDatabase objHDDatabase = new HDDatabase();
        try
        {
            // Returns the attribute rows of the object whose object_id is given, joined through
            // the object's af_row_id.
            string strQuery = "select B.* from sy_obj A, sy_obj_att B where A.af_row_id = B.object_id and A.object_id = '" + object_id.Replace("'", "''") + "'";
            dtObjects = objHDDatabase.GetDataTable(strQuery);        
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error : getObjects : " + ex.Message);
        }
        finally
        {
            objHDDatabase = null;
        }
        return dtObjects;
    }

    private DataSet GetTaxDataSet(ref DataSet dsePageInfo)
    {
        // Result tables: PageCtrl (controls removed from the screen), TaxRecords, GrandTotal,
        // Page, PageKeys and PageObjects; a failure partway leaves only the tables added before
        // it.
        DataSet dsTax = new DataSet();

        try
        {
            if (dsePageInfo != null)
            {
                DataTable dtPageInfo = RemoveTaxFields4TransDoc(ref dsePageInfo);
                if (dtPageInfo != null)
                {
                    dtPageInfo.TableName = "PageCtrl";
                    dsTax.Tables.Add(dtPageInfo.Copy());
                }
                DataTable dttax = GetTaxRecords(dsePageInfo.Tables["Page"].Rows[0]["af_row_id"].ToString());
                if (dttax != null)
                {
                    dttax.TableName = "TaxRecords";
                    dsTax.Tables.Add(dttax.Copy());
                    // The extra-row counter is raised only on the first request, so postbacks do
                    // not add again; for example "0" with tax rows (pct, tax) and ("", "") and one
                    // grand total with an attribute ends as "2".
                    if (!(this.Page.IsPostBack))
                    {
                        int RowCount = Convert.ToInt32(hfdeladditionalrows.Value);
                        if (dttax.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dttax.Rows)
                            {
                                string Prcnt_fld=dr["percentage_field"].ToString().Trim();
                                string master_fld=dr["master_field"].ToString().Trim();
                                if (Prcnt_fld != "" || master_fld != "")
                                {
                                    RowCount = RowCount + 1;
                                }
                            } 
                        }
                        hfdeladditionalrows.Value = RowCount.ToString();
                    }
                }

                DataTable dtGrandTotal = GetGrandTotalFields(dsePageInfo.Tables["Page"].Rows[0]["af_row_id"].ToString());
                if (dtGrandTotal != null)
                {
                    dtGrandTotal.TableName = "GrandTotal";
                    dsTax.Tables.Add(dtGrandTotal.Copy());
                    if (!(this.Page.IsPostBack))
                    {
                        int RowCount = Convert.ToInt32(hfdeladditionalrows.Value);
                        if (dtGrandTotal.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dtGrandTotal.Rows)
                            {
                                if (dr["grand_total_attrib_id"].ToString().Trim() != "")
                                {
                                    RowCount = RowCount + 1;
                                }
                            }
                        }
                        hfdeladditionalrows.Value = RowCount.ToString();
                    }
                }
                
                if (dsePageInfo.Tables["Page"]!=null)
                dsTax.Tables.Add(dsePageInfo.Tables["Page"].Copy());
                if (dsePageInfo.Tables["PageKeys"] != null) 
                dsTax.Tables.Add(dsePageInfo.Tables["PageKeys"].Copy());

                // to get display_type of column and data_type of columns
                DataTable dtObjects = getObjects(dsePageInfo.Tables["Page"].Rows[0]["object_id"].ToString());
                if (dtObjects != null)
                {
                    dtObjects.TableName = "PageObjects";
                    dsTax.Tables.Add(dtObjects.Copy());
                }
                
                
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error : GetTaxDataSet : " + ex.Message);
        }

        return dsTax;
    }

    private void UpdateTransDocInfo(DataSet dsTax, string masterpage, string childpage)
    {
        string strfields = "";
        try
        {
            if (dsTax != null && dsTax.Tables.Count > 0)
            {
                if (dsTax.Tables["GrandTotal"] != null)
                {
                    if (dsTax.Tables["GrandTotal"].Rows.Count > 0)
                    {
                        // RowCount is the total number of rows and is never decremented, so with
                        // one row no comma is added, and with several every entry gets one and the
                        // last comma is trimmed.
                        int RowCount = dsTax.Tables["GrandTotal"].Rows.Count;
                        foreach (DataRow dr in dsTax.Tables["GrandTotal"].Rows)
                        {
                            if (RowCount == 1)
                            {
                                strfields = strfields + masterpage + "_" + dr["grand_total_attrib_id"].ToString() + "|" + childpage + "_" + dr["associated_child_attrib_id"].ToString();
                            }
                            else
                            {
                                strfields = strfields + masterpage + "_" + dr["grand_total_attrib_id"].ToString() + "|" + childpage + "_" + dr["associated_child_attrib_id"].ToString() + ",";
                            }
                        }
                        if (strfields.Trim().EndsWith(","))
                        {
                            strfields = strfields.Remove(strfields.LastIndexOf(","));
                        }
                    }
                }
                if (dsTax.Tables["TaxRecords"] != null)
                {
                    if (dsTax.Tables["TaxRecords"].Rows.Count > 0)
                    {
                        // Each tax row adds a comma and its present fields joined by "|"; for
                        // master M and child C, one grand total (total, amount) and one tax row
                        // (pct, tax, line, base) give
                        // "M_total|C_amount,M_pct|M_tax|C_line|C_base".
                        foreach (DataRow dr in dsTax.Tables["TaxRecords"].Rows)
                        {
                            string psf = "";
                            string msf = "";
                            string csf = "";
                            string tsf = "";
                            string rowvalue = "";
                            // When the percentage field is empty, rowvalue starts with "|" because
                            // the next field is always appended after a separator.
                            if (dr["percentage_field"].ToString().Trim() != "")
                            {
                                psf = masterpage + "_" + dr["percentage_field"].ToString();
                                rowvalue = psf;
                            }
                            if (dr["master_field"].ToString().Trim() != "")
                            {
                                msf = masterpage + "_" + dr["master_field"].ToString();
                                rowvalue = rowvalue + "|" + msf;
                            }
                            if (dr["child_field"].ToString().Trim() != "")
                            {
                                csf = childpage + "_" + dr["child_field"].ToString();
                                rowvalue = rowvalue + "|" + csf;
                            }
                            if (dr["taxable_field"].ToString().Trim() != "")
                            {
                                tsf = childpage + "_" + dr["taxable_field"].ToString();
                                rowvalue = rowvalue + "|" + tsf;
                            }
                            strfields = strfields + "," + rowvalue;
                        }
                    }
                    else
                    {
                        // An empty TaxRecords table still appends two commas.
                        strfields = strfields + ",,";
                    }
                }
            }
            hfTransdocInfo.Value = strfields;
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error : UpdateTransDocInfo : " + ex.Message);
        }
    }

    private void UpdateTransDocHiddenField()
    {
        try
        {
            // dsePageChildInfo keeps its empty initial DataSet when there is no child page set, so
            // the hidden field is filled only on a first request for a screen with a detail part;
            // errors are ignored.
            if (!(this.Page.IsPostBack) && dsePageChildInfo != null && dsePageInfo != null && dsePageChildInfo.Tables.Count > 0 && dsePageInfo.Tables.Count > 0)
            {
                UpdateTransDocInfo(dsTax, dsePageInfo.Tables["Page"].Rows[0]["page_id"].ToString(), dsePageChildInfo.Tables["Page"].Rows[0]["page_id"].ToString());
            }
        }
        catch
        {

        }
    }

#endregion
}
