/*
 * Builds the server control tree for the page at ~/TransDoc.aspx, which runs inside
 * ~/app-frame.master and inherits its page logic from Default2. The constructor fills static state
 * once per type (the literal-text resource and the file dependency list). FrameworkInitialize then
 * points the page at that resource, builds the tree and registers the dependencies. The tree
 * builder only registers a template for ContentPlaceHolder3, so the nested tables, two
 * UpdatePanels, hidden fields and buttons are created later, when that template and the panels'
 * own templates are instantiated. Each named builder stores its control in the page field of the
 * same name and wires the Save, Save & Next and Update buttons to Click handlers of the same
 * class.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Serves TransDoc.aspx requests with session state available (IRequiresSessionState). The page
    /// logic comes from Default2; this class adds only the control tree and page setup.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class transdoc_aspx : global::Default2, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set to true once the string resource and dependency list have been stored, so later
        /// instances reuse the static values instead of reading them again.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the page's block of literal markup. FrameworkInitialize hands it to
        /// SetStringResourcePointer so CreateResourceBasedLiteralControl can cut text out of it by
        /// offset and length.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped list of the five source files this page type depends on, attached to every
        /// instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Runs on every instance. Only the first one loads the shared static resource and
        /// dependency list; all of them set the path and the script timeout.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public transdoc_aspx() {
            string[] dependencies;
            // Sets the page's own virtual path on each instance, before the shared setup that
            // reads the resource for this page.
            this.AppRelativeVirtualPath = "~/TransDoc.aspx";
            if ((transdoc_aspx.@__initialized == false)) {
                transdoc_aspx.@__stringResource = this.ReadStringResource();
                // Five entries: the page markup, the master page and its code file, an include
                // file, and the page's code file.
                dependencies = new string[5];
                dependencies[0] = "~/TransDoc.aspx";
                dependencies[1] = "~/app-frame.master";
                dependencies[2] = "~/app-frame.master.cs";
                dependencies[3] = "~/menu.inc";
                dependencies[4] = "~/TransDoc.aspx.cs";
                transdoc_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                transdoc_aspx.@__initialized = true;
            }
            // Set per instance, outside the once-only block. ScriptTimeout is in seconds, so
            // 30,000,000 allows a request about 347 days (30,000,000 / 86,400 ≈ 347.2) before it
            // is timed out.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControllbl_message() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lbl_message = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "lbl_message";
            @__ctrl.CssClass = "defaultFont";
            @__ctrl.Font.Size = System.Web.UI.WebControls.FontUnit.XSmall;
            @__ctrl.ForeColor = System.Drawing.Color.Black;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control3(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                "));
            System.Web.UI.WebControls.Label @__ctrl1;
            @__ctrl1 = this.@__BuildControllbl_message();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.UpdatePanel @__BuildControlUpdatePanel2() {
            System.Web.UI.UpdatePanel @__ctrl;
            @__ctrl = new System.Web.UI.UpdatePanel();
            this.UpdatePanel2 = @__ctrl;
            @__ctrl.ContentTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control3));
            @__ctrl.ID = "UpdatePanel2";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            @__ctrl.TemplateControl = this;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 100%");
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                "));
            System.Web.UI.UpdatePanel @__ctrl1;
            @__ctrl1 = this.@__BuildControlUpdatePanel2();
            @__parser.AddParsedSubObject(@__ctrl1);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdcPage() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            this.tdcPage = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "tdcPage";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HiddenField @__BuildControlhfrowcount() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.hfrowcount = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "hfrowcount";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HiddenField @__BuildControlhfeventsender() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.hfeventsender = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "hfeventsender";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HiddenField @__BuildControlhfrequiredfield() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.hfrequiredfield = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "hfrequiredfield";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HiddenField @__BuildControlhfchildpageid() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.hfchildpageid = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "hfchildpageid";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HiddenField @__BuildControlhfRequestURL() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.hfRequestURL = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "hfRequestURL";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HiddenField @__BuildControlhfSort() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.hfSort = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "hfSort";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HiddenField @__BuildControlhfdelafrowids() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.hfdelafrowids = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "hfdelafrowids";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control5() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("TD");
            @__ctrl.TemplateControl = this;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "WIDTH: 100%");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdcPagedetail() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("TD");
            this.tdcPagedetail = @__ctrl;
            @__ctrl.TemplateControl = this;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "WIDTH: 100%");
            @__ctrl.ID = "tdcPagedetail";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControllblKey() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblKey = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "lblKey";
            @__ctrl.Text = "*";
            @__ctrl.Visible = false;
            @__ctrl.ForeColor = System.Drawing.Color.Red;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControllblKeyAttr() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblKeyAttr = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "lblKeyAttr";
            @__ctrl.Text = " key attributes";
            @__ctrl.Font.Size = System.Web.UI.WebControls.FontUnit.XSmall;
            @__ctrl.CssClass = "defaultFont";
            @__ctrl.Visible = false;
            @__ctrl.ForeColor = System.Drawing.Color.White;
            @__ctrl.Font.Italic = true;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputHidden @__BuildControlhih_DelRowId() {
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputHidden();
            this.hih_DelRowId = @__ctrl;
            @__ctrl.ID = "hih_DelRowId";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputHidden @__BuildControlhih_DelPageId() {
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputHidden();
            this.hih_DelPageId = @__ctrl;
            @__ctrl.ID = "hih_DelPageId";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputHidden @__BuildControlhih_DelafrowIds() {
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputHidden();
            this.hih_DelafrowIds = @__ctrl;
            @__ctrl.ID = "hih_DelafrowIds";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputHidden @__BuildControlhfdeladditionalrows() {
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputHidden();
            this.hfdeladditionalrows = @__ctrl;
            @__ctrl.ID = "hfdeladditionalrows";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");
            @__ctrl.Value = "0";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control6() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("TD");
            @__ctrl.TemplateControl = this;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "WIDTH: 100%; HEIGHT: 24px");
            System.Web.UI.WebControls.Label @__ctrl1;
            @__ctrl1 = this.@__BuildControllblKey();
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.WebControls.Label @__ctrl2;
            @__ctrl2 = this.@__BuildControllblKeyAttr();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl3;
            @__ctrl3 = this.@__BuildControlhih_DelRowId();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl4;
            @__ctrl4 = this.@__BuildControlhih_DelPageId();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" "));
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl5;
            @__ctrl5 = this.@__BuildControlhih_DelafrowIds();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl6;
            @__ctrl6 = this.@__BuildControlhfdeladditionalrows();
            @__parser.AddParsedSubObject(@__ctrl6);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("&nbsp;\r\n"));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control4(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            System.Web.UI.WebControls.HiddenField @__ctrl1;
            @__ctrl1 = this.@__BuildControlhfrowcount();
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.WebControls.HiddenField @__ctrl2;
            @__ctrl2 = this.@__BuildControlhfeventsender();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" "));
            System.Web.UI.WebControls.HiddenField @__ctrl3;
            @__ctrl3 = this.@__BuildControlhfrequiredfield();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" "));
            System.Web.UI.WebControls.HiddenField @__ctrl4;
            @__ctrl4 = this.@__BuildControlhfchildpageid();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" "));
            System.Web.UI.WebControls.HiddenField @__ctrl5;
            @__ctrl5 = this.@__BuildControlhfRequestURL();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" "));
            System.Web.UI.WebControls.HiddenField @__ctrl6;
            @__ctrl6 = this.@__BuildControlhfSort();
            @__parser.AddParsedSubObject(@__ctrl6);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" "));
            System.Web.UI.WebControls.HiddenField @__ctrl7;
            @__ctrl7 = this.@__BuildControlhfdelafrowids();
            @__parser.AddParsedSubObject(@__ctrl7);
            // Opens tblmain and begins an HTML comment that swallows the first row together with
            // the __control5 cell added next.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" <TABLE id=\"tblmain\" cellSpacing=0 cellPadding=0 width=\"100%\" border=0>"+
                        "<TBODY><!--<TR>"));
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl8;
            @__ctrl8 = this.@__BuildControl__control5();
            @__parser.AddParsedSubObject(@__ctrl8);
            // Closes that comment and opens the second row, which gets tdcPagedetail.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</TR>--><TR>"));
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl9;
            @__ctrl9 = this.@__BuildControltdcPagedetail();
            @__parser.AddParsedSubObject(@__ctrl9);
            // Closes the second row and opens the third, which gets the key labels and hidden
            // inputs.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</TR><TR>"));
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl10;
            @__ctrl10 = this.@__BuildControl__control6();
            @__parser.AddParsedSubObject(@__ctrl10);
            // Closes the table; the cells and literals above must keep this order for the markup
            // to stay balanced.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</TR></TBODY></TABLE>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.UpdatePanel @__BuildControlUpdatePanel1() {
            System.Web.UI.UpdatePanel @__ctrl;
            @__ctrl = new System.Web.UI.UpdatePanel();
            this.UpdatePanel1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ContentTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control4));
            @__ctrl.ID = "UpdatePanel1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HiddenField @__BuildControlhfTransdocInfo() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.hfTransdocInfo = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "hfTransdocInfo";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HiddenField @__BuildControlhfdoPostback() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.hfdoPostback = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "hfdoPostback";
            @__ctrl.Value = "no";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnSave() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.btnSave = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnSave";
            @__ctrl.OnClientClick = "javascript:if(!validaterequiredfields())return false; disableThis(\'ctl00_ContentP"+
                "laceHolder3_btnSave\',\'Saving...\');";
            @__ctrl.Text = "Save";
            @__ctrl.UseSubmitBehavior = true;
            @__ctrl.Click += new System.EventHandler(this.btnSave_Click);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnSaveNew() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.btnSaveNew = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnSaveNew";
            @__ctrl.OnClientClick = "javascript: if(!validaterequiredfields())return false; disableThis(\'ctl00_ContentP"+
                "laceHolder3_btnSaveNew\',\'Saving...\');";
            @__ctrl.Text = "Save & Next";
            @__ctrl.UseSubmitBehavior = false;
            @__ctrl.Click += new System.EventHandler(this.btnSaveNew_Click);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnUpdate() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.btnUpdate = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnUpdate";
            @__ctrl.OnClientClick = "javascript:if(!validaterequiredfields())return false; disableThis(\'ctl00_ContentP"+
                "laceHolder3_btnUpdate\',\'Saving...\');";
            @__ctrl.Text = "Save";
            @__ctrl.UseSubmitBehavior = true;
            @__ctrl.Click += new System.EventHandler(this.btnUpdate_Click);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnReset() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.btnReset = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnReset";
            @__ctrl.OnClientClick = "aspnetForm.reset();transdoc_refreshTotalFieldsWithArg(true);return false;";
            @__ctrl.Text = "Reset";
            @__ctrl.UseSubmitBehavior = false;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltd1() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            this.td1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "td1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "Dynamic_HtmlTableBottom");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "padding-left: 5px;\r\n                        width: 31%; white-space: nowrap; " +
                    "height: 24px");
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            System.Web.UI.WebControls.Button @__ctrl1;
            @__ctrl1 = this.@__BuildControlbtnSave();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            System.Web.UI.WebControls.Button @__ctrl2;
            @__ctrl2 = this.@__BuildControlbtnSaveNew();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            System.Web.UI.WebControls.Button @__ctrl3;
            @__ctrl3 = this.@__BuildControlbtnUpdate();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            System.Web.UI.WebControls.Button @__ctrl4;
            @__ctrl4 = this.@__BuildControlbtnReset();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("&nbsp;\r\n                        \r\n                        \r\n                    "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent3(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The opening markup slice. The cell holding UpdatePanel2 follows it directly, so this
            // slice is expected to leave a table row open.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(0, 16137, true));
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            @__parser.AddParsedSubObject(@__ctrl1);
            // Closes the row around UpdatePanel2 and opens a nested single-row table for tdcPage.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </tr>\r\n    <tr>\r\n     \r\n            <td>\r\n            <table width=\"100%\"><tr>"));
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl2;
            @__ctrl2 = this.@__BuildControltdcPage();
            @__parser.AddParsedSubObject(@__ctrl2);
            // The EnableViewState text sits inside an HTML comment, so it is sent to the browser
            // as markup and has no effect on UpdatePanel1.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</tr></table>\r\n            </td>\r\n            </tr>\r\n       <tr>\r\n           <td "+
                    "style=\"width: 100%\"><!--EnableViewState=\"False\"-->\r\n              "));
            System.Web.UI.UpdatePanel @__ctrl3;
            @__ctrl3 = this.@__BuildControlUpdatePanel1();
            @__parser.AddParsedSubObject(@__ctrl3);
            // Opens the bottom table, whose first cell spans two columns at 34% width and holds
            // the two hidden fields added next.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </td>\r\n        </tr>\r\n        <tr><td>\r\n            <table class=\"Dynamic_HtmlTableBottom\" width=\"100%\">\r\n                <tr>\r\n                    <td colspan=\"2\" style=\"width: 34%\">\r\n                        "));
            System.Web.UI.WebControls.HiddenField @__ctrl4;
            @__ctrl4 = this.@__BuildControlhfTransdocInfo();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.WebControls.HiddenField @__ctrl5;
            @__ctrl5 = this.@__BuildControlhfdoPostback();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </td>\r\n                    "));
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl6;
            @__ctrl6 = this.@__BuildControltd1();
            @__parser.AddParsedSubObject(@__ctrl6);
            // Closing markup taken from the resource immediately after the first slice.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(16137, 272, true));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(transdoc_aspx @__ctrl) {
            @__ctrl.EnableEventValidation = false;
            @__ctrl.MasterPageFile = "~/app-frame.master";
            @__ctrl.Title = "Untitled Page";
            // Culture is set before the content template is registered, so it is in place for the
            // control creation that follows.
            this.InitializeCulture();
            // The key "ContentPlaceHolder3" ties this builder to the master's placeholder of that
            // ID. The master instantiates the template, which calls __BuildControlContent3.
            this.AddContentTemplate("ContentPlaceHolder3", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The page's own direct children are only this whitespace; its visible content comes
            // through the master.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(transdoc_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(transdoc_aspx.@__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 376982871;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
