/*
 * Runs a page for documents that add stock to or reduce stock in an inventory. A staff member
 * creates a document for one inventory, adds, edits and deletes its material lines, then saves,
 * approves, cancels or prints it. Page_Load checks the login against the identity values in the
 * query string and builds the module objects. On a first request it dispatches on the Action query
 * value to load a document, create one, or fall back to the staff member's working document. Every
 * display path ends in DisableButton, which sets buttons by document status, and ShowReport, which
 * renders the header, the detail rows and the edit row. Button handlers reload the document, call
 * the inventory module, and redirect back with Action=2 and the shared pms_url context on success.
 */
using Microsoft.VisualBasic.CompilerServices;

/// <summary>
/// Implementing the IRequiresSessionState marker interface makes ASP.NET load session state with
/// read-write access for each request to this page.
/// </summary>
public class Inventory_AddReduceStock_New : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    /// <summary>
    /// Each AccessedThroughProperty attribute ties a private backing field to the protected
    /// property named after the control ID. The page framework assigns markup controls through
    /// those properties, and that assignment is where the server event handlers below get attached.
    /// </summary>
    [System.Runtime.CompilerServices.AccessedThroughProperty("menu")]
    private UserControl_Menu _menu;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lt")]
    private System.Web.UI.WebControls.Label _lt;
    [System.Runtime.CompilerServices.AccessedThroughProperty("btnHomePage")]
    private System.Web.UI.HtmlControls.HtmlButton _btnHomePage;
    [System.Runtime.CompilerServices.AccessedThroughProperty("btnCreateDocument")]
    private System.Web.UI.HtmlControls.HtmlButton _btnCreateDocument;
    [System.Runtime.CompilerServices.AccessedThroughProperty("btnCreateDocumentfromTemplate")]
    private System.Web.UI.HtmlControls.HtmlButton _btnCreateDocumentfromTemplate;
    [System.Runtime.CompilerServices.AccessedThroughProperty("btnSeachDocument")]
    private System.Web.UI.HtmlControls.HtmlButton _btnSeachDocument;
    [System.Runtime.CompilerServices.AccessedThroughProperty("btnSave")]
    private System.Web.UI.HtmlControls.HtmlButton _btnSave;
    [System.Runtime.CompilerServices.AccessedThroughProperty("btnTemplate")]
    private System.Web.UI.HtmlControls.HtmlButton _btnTemplate;
    [System.Runtime.CompilerServices.AccessedThroughProperty("btnAppove")]
    private System.Web.UI.HtmlControls.HtmlButton _btnAppove;
    [System.Runtime.CompilerServices.AccessedThroughProperty("btnCancelDocment")]
    private System.Web.UI.HtmlControls.HtmlButton _btnCancelDocment;
    [System.Runtime.CompilerServices.AccessedThroughProperty("btnPreview")]
    private System.Web.UI.HtmlControls.HtmlButton _btnPreview;
    [System.Runtime.CompilerServices.AccessedThroughProperty("btnPrint")]
    private System.Web.UI.HtmlControls.HtmlButton _btnPrint;
    [System.Runtime.CompilerServices.AccessedThroughProperty("hdfDocumentID")]
    private System.Web.UI.WebControls.HiddenField _hdfDocumentID;
    [System.Runtime.CompilerServices.AccessedThroughProperty("hdfDocumentShopID")]
    private System.Web.UI.WebControls.HiddenField _hdfDocumentShopID;
    [System.Runtime.CompilerServices.AccessedThroughProperty("hdfIndexList")]
    private System.Web.UI.WebControls.HiddenField _hdfIndexList;
    [System.Runtime.CompilerServices.AccessedThroughProperty("hdfAuthoizeWindows")]
    private System.Web.UI.WebControls.HiddenField _hdfAuthoizeWindows;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lbDocumentName")]
    private System.Web.UI.WebControls.Label _lbDocumentName;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lb1")]
    private System.Web.UI.WebControls.Label _lb1;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lbDocumentStatus")]
    private System.Web.UI.WebControls.Label _lbDocumentStatus;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lb2")]
    private System.Web.UI.WebControls.Label _lb2;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lbDocumentNumber")]
    private System.Web.UI.WebControls.Label _lbDocumentNumber;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lb3")]
    private System.Web.UI.WebControls.Label _lb3;
    [System.Runtime.CompilerServices.AccessedThroughProperty("ddlInv")]
    private System.Web.UI.WebControls.DropDownList _ddlInv;
    [System.Runtime.CompilerServices.AccessedThroughProperty("RequiredFieldValidator1")]
    private System.Web.UI.WebControls.RequiredFieldValidator _RequiredFieldValidator1;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lb5")]
    private System.Web.UI.WebControls.Label _lb5;
    [System.Runtime.CompilerServices.AccessedThroughProperty("RdoDocs_DdlDay")]
    private System.Web.UI.WebControls.DropDownList _RdoDocs_DdlDay;
    [System.Runtime.CompilerServices.AccessedThroughProperty("RdoDocs_DdlMonth")]
    private System.Web.UI.WebControls.DropDownList _RdoDocs_DdlMonth;
    [System.Runtime.CompilerServices.AccessedThroughProperty("RdoDocs_DdlYear")]
    private System.Web.UI.WebControls.DropDownList _RdoDocs_DdlYear;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lb4")]
    private System.Web.UI.WebControls.Label _lb4;
    [System.Runtime.CompilerServices.AccessedThroughProperty("ddlToInv")]
    private System.Web.UI.WebControls.DropDownList _ddlToInv;
    [System.Runtime.CompilerServices.AccessedThroughProperty("ddlAddReduce")]
    private System.Web.UI.WebControls.DropDownList _ddlAddReduce;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lb8")]
    private System.Web.UI.WebControls.Label _lb8;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lb7")]
    private System.Web.UI.WebControls.Label _lb7;
    [System.Runtime.CompilerServices.AccessedThroughProperty("RdoDues_DdlDay")]
    private System.Web.UI.WebControls.DropDownList _RdoDues_DdlDay;
    [System.Runtime.CompilerServices.AccessedThroughProperty("RdoDues_DdlMonth")]
    private System.Web.UI.WebControls.DropDownList _RdoDues_DdlMonth;
    [System.Runtime.CompilerServices.AccessedThroughProperty("RdoDues_DdlYear")]
    private System.Web.UI.WebControls.DropDownList _RdoDues_DdlYear;
    [System.Runtime.CompilerServices.AccessedThroughProperty("txtNote")]
    private System.Web.UI.WebControls.TextBox _txtNote;
    [System.Runtime.CompilerServices.AccessedThroughProperty("RequiredFieldValidator2")]
    private System.Web.UI.WebControls.RequiredFieldValidator _RequiredFieldValidator2;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lb55")]
    private System.Web.UI.WebControls.Label _lb55;
    [System.Runtime.CompilerServices.AccessedThroughProperty("ddlDocumentType")]
    private System.Web.UI.WebControls.DropDownList _ddlDocumentType;
    [System.Runtime.CompilerServices.AccessedThroughProperty("cmdEditMultipleDocDetail")]
    private System.Web.UI.HtmlControls.HtmlButton _cmdEditMultipleDocDetail;
    [System.Runtime.CompilerServices.AccessedThroughProperty("chk")]
    private System.Web.UI.HtmlControls.HtmlGenericControl _chk;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lh1")]
    private System.Web.UI.WebControls.Label _lh1;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lh2")]
    private System.Web.UI.WebControls.Label _lh2;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lh99")]
    private System.Web.UI.WebControls.Label _lh99;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lh3")]
    private System.Web.UI.WebControls.Label _lh3;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lh4")]
    private System.Web.UI.WebControls.Label _lh4;
    [System.Runtime.CompilerServices.AccessedThroughProperty("tr1")]
    private System.Web.UI.WebControls.Label _tr1;
    [System.Runtime.CompilerServices.AccessedThroughProperty("btnDelete")]
    private System.Web.UI.HtmlControls.HtmlButton _btnDelete;
    [System.Runtime.CompilerServices.AccessedThroughProperty("btnCancelMaterial")]
    private System.Web.UI.HtmlControls.HtmlButton _btnCancelMaterial;
    [System.Runtime.CompilerServices.AccessedThroughProperty("txtCode")]
    private System.Web.UI.WebControls.TextBox _txtCode;
    [System.Runtime.CompilerServices.AccessedThroughProperty("btnSearchMaterial")]
    private System.Web.UI.HtmlControls.HtmlButton _btnSearchMaterial;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lbMaterialName")]
    private System.Web.UI.WebControls.Label _lbMaterialName;
    [System.Runtime.CompilerServices.AccessedThroughProperty("lbMaterialStock")]
    private System.Web.UI.WebControls.Label _lbMaterialStock;
    [System.Runtime.CompilerServices.AccessedThroughProperty("txtAmount")]
    private System.Web.UI.WebControls.TextBox _txtAmount;
    [System.Runtime.CompilerServices.AccessedThroughProperty("ddlUnit")]
    private System.Web.UI.WebControls.DropDownList _ddlUnit;
    [System.Runtime.CompilerServices.AccessedThroughProperty("btnSaveMaterial")]
    private System.Web.UI.HtmlControls.HtmlButton _btnSaveMaterial;
    [System.Runtime.CompilerServices.AccessedThroughProperty("hdfMaterialID")]
    private System.Web.UI.WebControls.HiddenField _hdfMaterialID;
    [System.Runtime.CompilerServices.AccessedThroughProperty("hdfMaterialUnitID")]
    private System.Web.UI.WebControls.HiddenField _hdfMaterialUnitID;
    [System.Runtime.CompilerServices.AccessedThroughProperty("hdfDocDetailID")]
    private System.Web.UI.WebControls.HiddenField _hdfDocDetailID;
    [System.Runtime.CompilerServices.AccessedThroughProperty("hdfStockOnHand")]
    private System.Web.UI.WebControls.HiddenField _hdfStockOnHand;
    [System.Runtime.CompilerServices.AccessedThroughProperty("trEdit")]
    private System.Web.UI.HtmlControls.HtmlTableRow _trEdit;
    [System.Runtime.CompilerServices.AccessedThroughProperty("tr2")]
    private System.Web.UI.WebControls.Label _tr2;
    [System.Runtime.CompilerServices.AccessedThroughProperty("ft")]
    private System.Web.UI.WebControls.Label _ft;
    [System.Runtime.CompilerServices.AccessedThroughProperty("responseText")]
    private System.Web.UI.HtmlControls.HtmlGenericControl _responseText;
    [System.Runtime.CompilerServices.AccessedThroughProperty("msgResponse")]
    private System.Web.UI.WebControls.Label _msgResponse;
    [System.Runtime.CompilerServices.AccessedThroughProperty("hfd_action_button")]
    private System.Web.UI.WebControls.HiddenField _hfd_action_button;
    [System.Runtime.CompilerServices.AccessedThroughProperty("Footer1")]
    private UserControl_Footer _Footer1;
    [System.Runtime.CompilerServices.AccessedThroughProperty("form1")]
    private System.Web.UI.HtmlControls.HtmlForm _form1;
    /// <summary>
    /// objDB runs queries and opens connections. objCnn starts as an unopened connection and is
    /// replaced in Page_Load by the one EstablishConnection returns. That connection is then passed
    /// to every module call and query until Page_Unload closes it.
    /// </summary>
    private POSMySQL.POSControl.CDBUtil objDB;
    private MySql.Data.MySqlClient.MySqlConnection objCnn;
    /// <summary>
    /// docData holds the document for the current request. LoadNewDocument, CreateNewDocument and
    /// CheckForWorkingDocument replace it through ref arguments, and DisableButton and ShowReport
    /// render from it, so a handler must load it before reading it.
    /// </summary>
    private POSInventoryPOROModule.Document_Data docData;
    private POSMySQL.POSControl.UtilityFunction xUtilsFunc;
    private POSMySQL.POSControl.FormatClass formatObject;
    /// <summary>
    /// Zero is written into txtAmount when a material code matches nothing, giving "0.00" under the
    /// ###0.00 pattern.
    /// </summary>
    private decimal Zero;
    private POSInventoryPOROModule.POSInventoryPOROModule objInv;
    private POSInventoryPOROModule.DocumentTypeProperty_Data docTypeProperty;
    /// <summary>
    /// InvC starts as the invariant culture and is set to en-US in Page_Load. Every amount string
    /// uses it, so 1234.5 renders as 1234.50 with a dot, whatever culture the server runs under.
    /// </summary>
    private System.Globalization.CultureInfo InvC;
    /// <summary>
    /// InvId comes from the InvenID query value. The value 1 makes headHQOrBranch 0, and InvId is
    /// also the fallback inventory when ddlInv holds -1.
    /// </summary>
    private int InvId;
    private int toInvID;
    private int langID;
    private int staffID;
    private int staffRoleID;
    /// <summary>
    /// startYearInCombo and endYearInCombo are read from app settings in Page_Init, default 5 each,
    /// and are passed to the year list helper for both year combos.
    /// </summary>
    private int startYearInCombo;
    private int endYearInCombo;
    private System.Collections.Generic.List<pRoMiSeLanguage.Language_Data> ListLangData;
    /// <summary>
    /// pms_url is the query-string tail, beginning with &amp;, that every redirect and popup URL
    /// appends. It lets the next request repeat the same language, staff, role, inventory and
    /// document-type context.
    /// </summary>
    private string pms_url;
    /// <summary>
    /// msgSave, msgApprove, msgCancel and msgDelete are filled by SetLanguage and embedded in
    /// confirm() scripts by DisableButton. msgCheckMaterial is the alert text shown when someone
    /// approves a document that has no lines.
    /// </summary>
    private string msgSave;
    private string msgApprove;
    private string msgCancel;
    private string msgDelete;
    private string msgCheckMaterial;
    /// <summary>
    /// DocumentTypeID is the selected value of ddlDocumentType. It is read after the combo is built
    /// on a first load, or restored from view state on a postback. It drives the document type
    /// properties, the inventory lists and new documents.
    /// </summary>
    private int DocumentTypeID;
    private int RequestDocumentTypeID;
    /// <summary>
    /// headHQOrBranch is 0 when InvenID is 1 and 1 otherwise; in this class it is only written into
    /// pms_url.
    /// </summary>
    private int headHQOrBranch;
    private bool checkConHQ;
    private string IPServer;
    private string DBName;
    private ClsWebInventory.PropertyValue_Data ReceiveSetting;
    /// <summary>
    /// propertyAuthoizeWindows mirrors the module's AuthorizeWindowWhenApproveDocument flag as 1 or
    /// 0. It changes how DisableButton scripts the approve and cancel buttons.
    /// </summary>
    private int propertyAuthoizeWindows;
    
    /// <summary>
    /// Wires the page lifecycle events to their handlers and sets defaults. Page_Load overwrites
    /// langID, staffID, staffRoleID and InvId from the query string before any of them is used, and
    /// a missing required value redirects to logout instead.
    /// </summary>
    public Inventory_AddReduceStock_New() {
        this.Unload += new System.EventHandler(this.Page_Unload);
        this.Init += new System.EventHandler(this.Page_Init);
        this.Load += new System.EventHandler(this.Page_Load);
        this.objDB = new POSMySQL.POSControl.CDBUtil();
        this.objCnn = new MySql.Data.MySqlClient.MySqlConnection();
        this.xUtilsFunc = new POSMySQL.POSControl.UtilityFunction();
        this.formatObject = new POSMySQL.POSControl.FormatClass();
        this.Zero = 0;
        this.InvC = System.Globalization.CultureInfo.InvariantCulture;
        this.InvId = 1;
        this.toInvID = 0;
        this.langID = 2;
        this.staffID = 2;
        this.staffRoleID = 2;
        this.ListLangData = new System.Collections.Generic.List<pRoMiSeLanguage.Language_Data>();
        this.pms_url = "";
        this.msgSave = "";
        this.msgApprove = "";
        this.msgCancel = "";
        this.msgDelete = "";
        this.msgCheckMaterial = "";
        this.RequestDocumentTypeID = 17;
        this.headHQOrBranch = 0;
        this.checkConHQ = true;
        this.IPServer = "";
        this.DBName = "";
        this.ReceiveSetting = new ClsWebInventory.PropertyValue_Data();
        this.propertyAuthoizeWindows = 0;
    }
    
    /// <summary>
    /// Setters marked Synchronized lock on the page instance while the control reference is
    /// assigned.
    /// </summary>
    protected virtual UserControl_Menu menu {
        get {
            return this._menu;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._menu = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lt {
        get {
            return this._lt;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lt = value;
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlButton btnHomePage {
        get {
            return this._btnHomePage;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            // The handler delegate is rebuilt on each set. Delegates to the same method on the
            // same instance compare equal, so the -= removes the one added earlier, and replacing
            // the control never leaves it wired twice.
            System.EventHandler handler = new System.EventHandler(this.btnHomePage_ServerClick);
            if ((this._btnHomePage != null)) {
                this._btnHomePage.ServerClick -= handler;
            }
            this._btnHomePage = value;
            if ((this._btnHomePage != null)) {
                this._btnHomePage.ServerClick += handler;
            }
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlButton btnCreateDocument {
        get {
            return this._btnCreateDocument;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            System.EventHandler handler = new System.EventHandler(this.btnCreateDocument_ServerClick);
            if ((this._btnCreateDocument != null)) {
                this._btnCreateDocument.ServerClick -= handler;
            }
            this._btnCreateDocument = value;
            if ((this._btnCreateDocument != null)) {
                this._btnCreateDocument.ServerClick += handler;
            }
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlButton btnCreateDocumentfromTemplate {
        get {
            return this._btnCreateDocumentfromTemplate;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            System.EventHandler handler = new System.EventHandler(this.btnCreateDocumentfromTemplate_ServerClick);
            if ((this._btnCreateDocumentfromTemplate != null)) {
                this._btnCreateDocumentfromTemplate.ServerClick -= handler;
            }
            this._btnCreateDocumentfromTemplate = value;
            if ((this._btnCreateDocumentfromTemplate != null)) {
                this._btnCreateDocumentfromTemplate.ServerClick += handler;
            }
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlButton btnSeachDocument {
        get {
            return this._btnSeachDocument;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            System.EventHandler handler = new System.EventHandler(this.btnSeachDocument_ServerClick);
            if ((this._btnSeachDocument != null)) {
                this._btnSeachDocument.ServerClick -= handler;
            }
            this._btnSeachDocument = value;
            if ((this._btnSeachDocument != null)) {
                this._btnSeachDocument.ServerClick += handler;
            }
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlButton btnSave {
        get {
            return this._btnSave;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            System.EventHandler handler = new System.EventHandler(this.btnSave_ServerClick);
            if ((this._btnSave != null)) {
                this._btnSave.ServerClick -= handler;
            }
            this._btnSave = value;
            if ((this._btnSave != null)) {
                this._btnSave.ServerClick += handler;
            }
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlButton btnTemplate {
        get {
            return this._btnTemplate;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._btnTemplate = value;
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlButton btnAppove {
        get {
            return this._btnAppove;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            System.EventHandler handler = new System.EventHandler(this.btnAppove_ServerClick);
            if ((this._btnAppove != null)) {
                this._btnAppove.ServerClick -= handler;
            }
            this._btnAppove = value;
            if ((this._btnAppove != null)) {
                this._btnAppove.ServerClick += handler;
            }
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlButton btnCancelDocment {
        get {
            return this._btnCancelDocment;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            System.EventHandler handler = new System.EventHandler(this.btnCancelDocment_ServerClick);
            if ((this._btnCancelDocment != null)) {
                this._btnCancelDocment.ServerClick -= handler;
            }
            this._btnCancelDocment = value;
            if ((this._btnCancelDocment != null)) {
                this._btnCancelDocment.ServerClick += handler;
            }
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlButton btnPreview {
        get {
            return this._btnPreview;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._btnPreview = value;
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlButton btnPrint {
        get {
            return this._btnPrint;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            System.EventHandler handler = new System.EventHandler(this.btnPrint_ServerClick);
            if ((this._btnPrint != null)) {
                this._btnPrint.ServerClick -= handler;
            }
            this._btnPrint = value;
            if ((this._btnPrint != null)) {
                this._btnPrint.ServerClick += handler;
            }
        }
    }
    
    protected virtual System.Web.UI.WebControls.HiddenField hdfDocumentID {
        get {
            return this._hdfDocumentID;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._hdfDocumentID = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.HiddenField hdfDocumentShopID {
        get {
            return this._hdfDocumentShopID;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._hdfDocumentShopID = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.HiddenField hdfIndexList {
        get {
            return this._hdfIndexList;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._hdfIndexList = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.HiddenField hdfAuthoizeWindows {
        get {
            return this._hdfAuthoizeWindows;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._hdfAuthoizeWindows = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lbDocumentName {
        get {
            return this._lbDocumentName;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lbDocumentName = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lb1 {
        get {
            return this._lb1;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lb1 = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lbDocumentStatus {
        get {
            return this._lbDocumentStatus;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lbDocumentStatus = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lb2 {
        get {
            return this._lb2;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lb2 = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lbDocumentNumber {
        get {
            return this._lbDocumentNumber;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lbDocumentNumber = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lb3 {
        get {
            return this._lb3;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lb3 = value;
        }
    }
    
    /// <summary>
    /// A change of the source inventory posts back to ddlInv_SelectedIndexChanged, which rebuilds
    /// the destination list for the new source.
    /// </summary>
    protected virtual System.Web.UI.WebControls.DropDownList ddlInv {
        get {
            return this._ddlInv;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            System.EventHandler handler = new System.EventHandler(this.ddlInv_SelectedIndexChanged);
            if ((this._ddlInv != null)) {
                this._ddlInv.SelectedIndexChanged -= handler;
            }
            this._ddlInv = value;
            if ((this._ddlInv != null)) {
                this._ddlInv.SelectedIndexChanged += handler;
            }
        }
    }
    
    protected virtual System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1 {
        get {
            return this._RequiredFieldValidator1;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._RequiredFieldValidator1 = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lb5 {
        get {
            return this._lb5;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lb5 = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.DropDownList RdoDocs_DdlDay {
        get {
            return this._RdoDocs_DdlDay;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._RdoDocs_DdlDay = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.DropDownList RdoDocs_DdlMonth {
        get {
            return this._RdoDocs_DdlMonth;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._RdoDocs_DdlMonth = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.DropDownList RdoDocs_DdlYear {
        get {
            return this._RdoDocs_DdlYear;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._RdoDocs_DdlYear = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lb4 {
        get {
            return this._lb4;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lb4 = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.DropDownList ddlToInv {
        get {
            return this._ddlToInv;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._ddlToInv = value;
        }
    }
    
    /// <summary>
    /// Switching between add and reduce posts back to rebuild the document type list and update
    /// DocumentTypeID.
    /// </summary>
    protected virtual System.Web.UI.WebControls.DropDownList ddlAddReduce {
        get {
            return this._ddlAddReduce;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            System.EventHandler handler = new System.EventHandler(this.ddlAddReduce_SelectedIndexChanged);
            if ((this._ddlAddReduce != null)) {
                this._ddlAddReduce.SelectedIndexChanged -= handler;
            }
            this._ddlAddReduce = value;
            if ((this._ddlAddReduce != null)) {
                this._ddlAddReduce.SelectedIndexChanged += handler;
            }
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lb8 {
        get {
            return this._lb8;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lb8 = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lb7 {
        get {
            return this._lb7;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lb7 = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.DropDownList RdoDues_DdlDay {
        get {
            return this._RdoDues_DdlDay;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._RdoDues_DdlDay = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.DropDownList RdoDues_DdlMonth {
        get {
            return this._RdoDues_DdlMonth;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._RdoDues_DdlMonth = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.DropDownList RdoDues_DdlYear {
        get {
            return this._RdoDues_DdlYear;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._RdoDues_DdlYear = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.TextBox txtNote {
        get {
            return this._txtNote;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._txtNote = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2 {
        get {
            return this._RequiredFieldValidator2;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._RequiredFieldValidator2 = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lb55 {
        get {
            return this._lb55;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lb55 = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.DropDownList ddlDocumentType {
        get {
            return this._ddlDocumentType;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._ddlDocumentType = value;
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlButton cmdEditMultipleDocDetail {
        get {
            return this._cmdEditMultipleDocDetail;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            System.EventHandler handler = new System.EventHandler(this.cmdEditMultipleDocDetail_ServerClick);
            if ((this._cmdEditMultipleDocDetail != null)) {
                this._cmdEditMultipleDocDetail.ServerClick -= handler;
            }
            this._cmdEditMultipleDocDetail = value;
            if ((this._cmdEditMultipleDocDetail != null)) {
                this._cmdEditMultipleDocDetail.ServerClick += handler;
            }
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlGenericControl chk {
        get {
            return this._chk;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._chk = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lh1 {
        get {
            return this._lh1;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lh1 = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lh2 {
        get {
            return this._lh2;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lh2 = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lh99 {
        get {
            return this._lh99;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lh99 = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lh3 {
        get {
            return this._lh3;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lh3 = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lh4 {
        get {
            return this._lh4;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lh4 = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label tr1 {
        get {
            return this._tr1;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._tr1 = value;
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlButton btnDelete {
        get {
            return this._btnDelete;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            System.EventHandler handler = new System.EventHandler(this.btnDelete_ServerClick);
            if ((this._btnDelete != null)) {
                this._btnDelete.ServerClick -= handler;
            }
            this._btnDelete = value;
            if ((this._btnDelete != null)) {
                this._btnDelete.ServerClick += handler;
            }
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlButton btnCancelMaterial {
        get {
            return this._btnCancelMaterial;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            System.EventHandler handler = new System.EventHandler(this.btnCancelMaterial_ServerClick);
            if ((this._btnCancelMaterial != null)) {
                this._btnCancelMaterial.ServerClick -= handler;
            }
            this._btnCancelMaterial = value;
            if ((this._btnCancelMaterial != null)) {
                this._btnCancelMaterial.ServerClick += handler;
            }
        }
    }
    
    /// <summary>
    /// A text change in the material code box runs txtCode_TextChanged, which looks the code up and
    /// refreshes the name, amount and unit controls.
    /// </summary>
    protected virtual System.Web.UI.WebControls.TextBox txtCode {
        get {
            return this._txtCode;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            System.EventHandler handler = new System.EventHandler(this.txtCode_TextChanged);
            if ((this._txtCode != null)) {
                this._txtCode.TextChanged -= handler;
            }
            this._txtCode = value;
            if ((this._txtCode != null)) {
                this._txtCode.TextChanged += handler;
            }
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlButton btnSearchMaterial {
        get {
            return this._btnSearchMaterial;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            System.EventHandler handler = new System.EventHandler(this.btnSearchMaterial_ServerClick);
            if ((this._btnSearchMaterial != null)) {
                this._btnSearchMaterial.ServerClick -= handler;
            }
            this._btnSearchMaterial = value;
            if ((this._btnSearchMaterial != null)) {
                this._btnSearchMaterial.ServerClick += handler;
            }
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lbMaterialName {
        get {
            return this._lbMaterialName;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lbMaterialName = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label lbMaterialStock {
        get {
            return this._lbMaterialStock;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._lbMaterialStock = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.TextBox txtAmount {
        get {
            return this._txtAmount;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._txtAmount = value;
        }
    }
    
    /// <summary>
    /// Changing the unit re-reads the stock text packed into the selected item's value; no query
    /// runs.
    /// </summary>
    protected virtual System.Web.UI.WebControls.DropDownList ddlUnit {
        get {
            return this._ddlUnit;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            System.EventHandler handler = new System.EventHandler(this.ddlUnit_SelectedIndexChanged);
            if ((this._ddlUnit != null)) {
                this._ddlUnit.SelectedIndexChanged -= handler;
            }
            this._ddlUnit = value;
            if ((this._ddlUnit != null)) {
                this._ddlUnit.SelectedIndexChanged += handler;
            }
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlButton btnSaveMaterial {
        get {
            return this._btnSaveMaterial;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            System.EventHandler handler = new System.EventHandler(this.btnSaveMaterial_ServerClick);
            if ((this._btnSaveMaterial != null)) {
                this._btnSaveMaterial.ServerClick -= handler;
            }
            this._btnSaveMaterial = value;
            if ((this._btnSaveMaterial != null)) {
                this._btnSaveMaterial.ServerClick += handler;
            }
        }
    }
    
    protected virtual System.Web.UI.WebControls.HiddenField hdfMaterialID {
        get {
            return this._hdfMaterialID;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._hdfMaterialID = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.HiddenField hdfMaterialUnitID {
        get {
            return this._hdfMaterialUnitID;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._hdfMaterialUnitID = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.HiddenField hdfDocDetailID {
        get {
            return this._hdfDocDetailID;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._hdfDocDetailID = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.HiddenField hdfStockOnHand {
        get {
            return this._hdfStockOnHand;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._hdfStockOnHand = value;
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlTableRow trEdit {
        get {
            return this._trEdit;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._trEdit = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label tr2 {
        get {
            return this._tr2;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._tr2 = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label ft {
        get {
            return this._ft;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._ft = value;
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlGenericControl responseText {
        get {
            return this._responseText;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._responseText = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.Label msgResponse {
        get {
            return this._msgResponse;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._msgResponse = value;
        }
    }
    
    protected virtual System.Web.UI.WebControls.HiddenField hfd_action_button {
        get {
            return this._hfd_action_button;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._hfd_action_button = value;
        }
    }
    
    protected virtual UserControl_Footer Footer1 {
        get {
            return this._Footer1;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._Footer1 = value;
        }
    }
    
    protected virtual System.Web.UI.HtmlControls.HtmlForm form1 {
        get {
            return this._form1;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set {
            this._form1 = value;
        }
    }
    
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
    
    /// <summary>
    /// Reads the year range settings before Page_Load, so ShowYear and ShowDueYear see them. A
    /// missing or non-numeric setting falls back to 5; for example, StartYearInCombo "3" gives 3
    /// and "abc" gives 5.
    /// </summary>
    protected void Page_Init(object sender, System.EventArgs e) {
        if (Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(System.Configuration.ConfigurationManager.AppSettings["StartYearInCombo"])) {
            this.startYearInCombo = Conversions.ToInteger(System.Configuration.ConfigurationManager.AppSettings["StartYearInCombo"]);
        }
        else {
            this.startYearInCombo = 5;
        }
        if (Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(System.Configuration.ConfigurationManager.AppSettings["EndYearInCombo"])) {
            this.endYearInCombo = Conversions.ToInteger(System.Configuration.ConfigurationManager.AppSettings["EndYearInCombo"]);
        }
        else {
            this.endYearInCombo = 5;
        }
    }
    
    /// <summary>
    /// Runs on every request, and the order of steps matters. Identity is checked first, then the
    /// module object is built, then the language texts and the document type properties are loaded.
    /// DisableButton and ShowReport, called later, read the msg fields, propertyAuthoizeWindows and
    /// objInv.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e) {
        // An unauthenticated request goes straight to logout. Response.Redirect with one argument
        // ends the response, so nothing after it runs.
        if (this.User.Identity.IsAuthenticated) {
            System.Web.UI.Page clickPage = this.Page;
            System.Web.UI.HtmlControls.HtmlButton clickButton = this.btnSaveMaterial;
            // ClickOnceButton takes the page and btnSaveMaterial by ref. Whatever it hands back is
            // written into the btnSaveMaterial property and Page, so a returned replacement gets
            // the ServerClick handler through the setter.
            ClsWebInventory.Documents.ClickOnceButton(ref clickPage, ref clickButton);
            this.btnSaveMaterial = clickButton;
            this.Page = clickPage;
            // Opens the shared connection that every query and module call in this request uses.
            this.objCnn = this.objDB.EstablishConnection();
            // LangID, StaffID and StaffRoleID must each be present and numeric, or the user is
            // sent to logout. For example, StaffID=abc redirects, while StaffID=12 sets staffID to
            // 12.
            if (((Request.QueryString["LangID"] != null) 
                        && Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(Request.QueryString["LangID"]))) {
                this.langID = Conversions.ToInteger(Request.QueryString["LangID"]);
            }
            else {
                Response.Redirect("../logout.aspx");
            }
            if (((Request.QueryString["StaffID"] != null) 
                        && Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(Request.QueryString["StaffID"]))) {
                this.staffID = Conversions.ToInteger(Request.QueryString["StaffID"]);
            }
            else {
                Response.Redirect("../logout.aspx");
            }
            if (((Request.QueryString["StaffRoleID"] != null) 
                        && Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(Request.QueryString["StaffRoleID"]))) {
                this.staffRoleID = Conversions.ToInteger(Request.QueryString["StaffRoleID"]);
            }
            else {
                Response.Redirect("../logout.aspx");
            }
            // The request continues only if the login name equals StaffID as text and the staffs
            // table holds a row matching both StaffID and StaffRoleID. The query binds these
            // through the parameters @p0 and @p1.
            if (((this.User.Identity.Name != Conversions.ToString(this.staffID)) 
                        || (this.objDB.List("SELECT StaffID FROM staffs WHERE StaffID = @p0 AND StaffRoleID = @p1", this.objCnn, this.staffID, this.staffRoleID).Rows.Count == 0))) {
                Response.Redirect("../logout.aspx");
            }
            // This local DBName is filled by InventoryDefault and then reused as the ref
            // result-text argument below. After a failed LoadNewDocument or CreateNewDocument, it
            // carries the error message shown in msgResponse.
            string DBName = "";
            System.Collections.Generic.List<ClsWebInventory.Shop_Data> ListInvView = new System.Collections.Generic.List<ClsWebInventory.Shop_Data>();
            ClsWebInventory.Shops.InventoryDefault(this.objDB, this.objCnn, this.staffRoleID, ref ListInvView, ref DBName);
            // InvenID is converted without a numeric check. A missing value converts to 0, which
            // makes headHQOrBranch 1.
            this.InvId = Conversions.ToInteger(Request.QueryString["InvenID"]);
            if ((Conversions.ToDouble(Request.QueryString["InvenID"]) == 1)) {
                this.headHQOrBranch = 0;
            }
            else {
                this.headHQOrBranch = 1;
            }
            this.ReceiveSetting = ClsWebInventory.Shops.GetPropertyValue(this.objDB, this.objCnn);
            this.docData = new POSInventoryPOROModule.Document_Data();
            // The module is built per request with staff, inventory and language. All later
            // document operations go through it, and so do the permission flags such as
            // StaffCanApproveDocument.
            this.objInv = new POSInventoryPOROModule.POSInventoryPOROModule(this.objDB, this.objCnn, this.staffID, this.InvId, this.langID);
            // On a first request the add/reduce combo is filled, and the type list is built for
            // its first item, ReduceStock. On postbacks both lists come back from view state.
            if (!this.IsPostBack) {
                this.LoadAddReduceStockTypeDataIntoCombo(this.langID);
                this.SearchDocumentType(((ClsWebInventory.Documents.AddReduceDocType)(Conversions.ToInteger(this.ddlAddReduce.SelectedValue))));
            }
            // Must follow the combo fill above. On a first request this picks the first type of
            // the reduce list.
            this.DocumentTypeID = Conversions.ToInteger(this.ddlDocumentType.SelectedValue);
            // Example: LangID=2, StaffID=5, StaffRoleID=3, InvenID=1, add/reduce value r and type
            // 40 give
            // "&LangID=2&StaffID=5&StaffRoleID=3&InvenID=1&headHQOrBranch=0&ddlAddReduce=r&DocumentTypeID=40".
            this.pms_url = (((("&LangID=" + Conversions.ToString(this.langID)) 
                        + ("&StaffID=" + Conversions.ToString(this.staffID))) 
                        + ("&StaffRoleID=" + Conversions.ToString(this.staffRoleID))) 
                        + ("&InvenID=" 
                        + (Request.QueryString["InvenID"] 
                        + ("&headHQOrBranch=" 
                        + (Conversions.ToString(this.headHQOrBranch) 
                        + ("&ddlAddReduce=" 
                        + (this.ddlAddReduce.SelectedValue + ("&DocumentTypeID=" + Conversions.ToString(this.DocumentTypeID)))))))));
            // SetLanguage has to run before any DisableButton call, because the confirm scripts
            // embed the message texts it loads.
            this.SetLanguage();
            this.xUtilsFunc.FormatParam(ref this.formatObject, this.langID, this.objCnn);
            // From here on, amounts are formatted with en-US, so the decimal separator is a dot.
            this.InvC = new System.Globalization.CultureInfo("en-US");
            // Hides buttons by document type property and sets propertyAuthoizeWindows.
            // DisableButton reads that flag during the dispatch below, so this call must come
            // first.
            this.InitialDocumentFormFromDocumentTypeProperty();
            if (!Page.IsPostBack) {
                // Builds each date combo and selects today's day, month and year. The due combos
                // select -1, which SaveDocument and ShowReport treat as no due date.
                this.ShowYear(System.DateTime.Now.Year);
                this.RdoDocs_DdlYear.SelectedValue = Conversions.ToString(System.DateTime.Now.Year);
                this.ShowDueYear();
                this.RdoDues_DdlYear.SelectedValue = Conversions.ToString(-1);
                this.ShowMonth(System.DateTime.Now.Month);
                this.RdoDocs_DdlMonth.SelectedValue = Conversions.ToString(System.DateTime.Now.Month);
                this.ShowDueMonth();
                this.RdoDues_DdlMonth.SelectedValue = Conversions.ToString(-1);
                this.ShowDay(System.DateTime.Now.Day);
                this.RdoDocs_DdlDay.SelectedValue = Conversions.ToString(System.DateTime.Now.Day);
                this.ShowDueDay();
                this.RdoDues_DdlDay.SelectedValue = Conversions.ToString(-1);
                // ShopInfo refills ddlInv, replacing the list ShowDueDay built just before, and
                // selects InvId; the explicit selection below repeats that choice.
                if ((this.InvId == 1)) {
                    this.ShopInfo(0);
                }
                else {
                    this.ShopInfo(this.InvId);
                }
                this.ddlInv.SelectedValue = Conversions.ToString(this.InvId);
                // Destination inventories are listed from the document's shop when Action is 2,
                // and from InvId otherwise.
                if ((Request.QueryString["Action"] != null)) {
                    if ((Conversions.ToDouble(Request.QueryString["Action"]) == 2)) {
                        this.ToShopInfo(0, Conversions.ToInteger(Request.QueryString["DocumentShopID"]));
                    }
                    else {
                        this.ToShopInfo(0, this.InvId);
                    }
                }
                else {
                    this.ToShopInfo(0, this.InvId);
                }
                // Dispatch on Action. Action 1, the target of btnCreateDocument's redirect, loads
                // a document along with its old IDs. Action 2 loads it for line entry and focuses
                // the code box. Action 3 with ModeEdit loads it with one line open for editing.
                // Action 4 creates a document and redirects to Action 2. A failed load falls back
                // to the working document, and other numeric values load nothing.
                if ((Request.QueryString["Action"] != null)) {
                    if (Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(Request.QueryString["Action"])) {
                        if ((Conversions.ToDouble(Request.QueryString["Action"]) == 1)) {
                            // A DocumentID of 0 or a missing one means there is nothing to load,
                            // so the working document is shown instead.
                            if ((Conversions.ToDouble(Request.QueryString["DocumentID"]) > 0)) {
                                if (this.LoadNewDocument(Conversions.ToInteger(Request.QueryString["DocumentShopID"]), Conversions.ToInteger(Request.QueryString["DocumentID"]), Conversions.ToInteger(Request.QueryString["OldDocumentShopID"]), Conversions.ToInteger(Request.QueryString["OldDocumentID"]), ref DBName)) {
                                    this.DisableButton(this.docData);
                                    this.ShowReport(this.docData, Inventory_AddReduceStock_New.FocusControl.Initail);
                                }
                                else {
                                    this.CheckForWorkingDocument(this.staffID, ref DBName, ref this.docData);
                                }
                            }
                            else {
                                this.CheckForWorkingDocument(this.staffID, ref DBName, ref this.docData);
                            }
                        }
                        else {
                            if ((Conversions.ToDouble(Request.QueryString["Action"]) == 2)) {
                                if (this.LoadNewDocument(Conversions.ToInteger(Request.QueryString["DocumentShopID"]), Conversions.ToInteger(Request.QueryString["DocumentID"]), Conversions.ToInteger(Request.QueryString["OldDocumentShopID"]), Conversions.ToInteger(Request.QueryString["OldDocumentID"]), ref DBName)) {
                                    this.DisableButton(this.docData);
                                    this.ShowReport(this.docData, Inventory_AddReduceStock_New.FocusControl.Initail);
                                    // When ModeEdit is present, focus stays where ShowReport put
                                    // it. Otherwise the code box takes focus for the next line.
                                    if ((Request.QueryString["ModeEdit"] != null)) {
                                    }
                                    else {
                                        this.txtCode.Focus();
                                    }
                                }
                                else {
                                    // DBName holds LoadNewDocument's result text here, so the
                                    // failure reason is displayed before the fallback redraw.
                                    this.msgResponse.Text = DBName;
                                    this.CheckForWorkingDocument(this.staffID, ref DBName, ref this.docData);
                                }
                            }
                            else {
                                if ((Conversions.ToDouble(Request.QueryString["Action"]) == 3)) {
                                    if ((Request.QueryString["ModeEdit"] != null)) {
                                        if (this.LoadNewDocument(Conversions.ToInteger(Request.QueryString["DocumentShopID"]), Conversions.ToInteger(Request.QueryString["DocumentID"]), 0, 0, ref DBName)) {
                                            this.DisableButton(this.docData);
                                            this.ShowReport(this.docData, Inventory_AddReduceStock_New.FocusControl.Initail);
                                        }
                                        else {
                                            this.msgResponse.Text = DBName;
                                            this.CheckForWorkingDocument(this.staffID, ref DBName, ref this.docData);
                                        }
                                    }
                                }
                                else {
                                    if ((Conversions.ToDouble(Request.QueryString["Action"]) == 4)) {
                                        // A successful create redirects, so the new IDs from
                                        // hdfDocumentID and hdfDocumentShopID land in the query
                                        // string. The page then reloads as Action 2.
                                        if (this.CreateNewDocument(Conversions.ToInteger(Request.QueryString["DocumentID"]), Conversions.ToInteger(Request.QueryString["DocumentShopID"]), Conversions.ToInteger(Request.QueryString["DocumentStatus"]), Conversions.ToInteger(Request.QueryString["RefDocumentShopID"]), ref DBName)) {
                                            Response.Redirect((("AddReduceStock.aspx?Action=2&DocumentID=" 
                                                            + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                                                            + (this.hdfDocumentShopID.Value + this.pms_url))))));
                                        }
                                        else {
                                            this.msgResponse.Text = DBName;
                                            this.CheckForWorkingDocument(this.staffID, ref DBName, ref this.docData);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    // With no Action at all, the page shows the staff member's working document,
                    // or the empty status -1 layout when none is found.
                    this.CheckForWorkingDocument(this.staffID, ref DBName, ref this.docData);
                }
            }
            if ((this.RequestDocumentTypeID == 1002)) {
                this.lt.Text = "เอกสารโอนเบเกอรี";
            }
        }
        else {
            Response.Redirect("../logout.aspx");
        }
    }
    
    /// <summary>
    /// Hides create-from-template when the module reports no template for this document type. It
    /// also hides plain create when NewDocumentOnlyFromTemplate is non-zero, and hides the
    /// multi-line edit button when CanEditMultipleDocDetail is false.
    /// </summary>
    private void InitialDocumentFormFromDocumentTypeProperty() {
        if ((this.objInv.HasTemplateForAddReduceDocumentType() == false)) {
            this.btnCreateDocumentfromTemplate.Style.Add("display", "none");
        }
        this.docTypeProperty = this.objInv.GetDocumentTypePropertyData(this.DocumentTypeID);
        if ((this.docTypeProperty.NewDocumentOnlyFromTemplate != 0)) {
            this.btnCreateDocument.Style.Add("display", "none");
        }
        if ((this.objInv.CanEditMultipleDocDetail == false)) {
            this.cmdEditMultipleDocDetail.Style.Add("display", "none");
        }
        if (this.objInv.AuthorizeWindowWhenApproveDocument) {
            this.propertyAuthoizeWindows = 1;
        }
        else {
            this.propertyAuthoizeWindows = 0;
        }
        // The flag goes into hdfAuthoizeWindows as "1" or "0" for the client side. DisableButton
        // uses the same flag to replace the approve and cancel confirm prompts with return false.
        if ((this.propertyAuthoizeWindows == 1)) {
            this.hdfAuthoizeWindows.Value = Conversions.ToString(1);
        }
        else {
            this.hdfAuthoizeWindows.Value = Conversions.ToString(0);
        }
    }
    
    /// <summary>
    /// Texts come from Resources\Language02.xml under the application path, read in numbered
    /// sections through ListLangInfo and assigned by position. Direct indexing throws when a
    /// section is shorter than expected. The empty catch then skips every later assignment, so
    /// those controls keep their markup text. GetLangText calls supply a built-in fallback instead
    /// of throwing.
    /// </summary>
    public void SetLanguage() {
        try {
            string FileName;
            FileName = "Language02.xml";
            string m = Request.PhysicalApplicationPath;
            m += "\\Resources\\";
            m += FileName;
            // Section 1 of group 10004 maps to button captions by position: index 0 create, 1
            // search, 2 save, 3 approve, 4 cancel, 5 print, then the line buttons. Reordering
            // entries in the file relabels the buttons.
            this.ListLangData = pRoMiSeLanguage.pRoMiSeLanguage.ListLangInfo(10004, 1, -1, this.langID, m);
            this.btnCreateDocument.InnerText = this.ListLangData[0].Lang;
            this.btnSeachDocument.InnerText = this.ListLangData[1].Lang;
            this.btnSave.InnerText = this.ListLangData[2].Lang;
            this.btnAppove.InnerText = this.ListLangData[3].Lang;
            this.btnCancelDocment.InnerText = this.ListLangData[4].Lang;
            this.btnPrint.InnerText = this.ListLangData[5].Lang;
            this.btnSaveMaterial.InnerText = this.ListLangData[6].Lang;
            this.btnCancelMaterial.InnerText = this.ListLangData[7].Lang;
            this.btnDelete.InnerText = this.ListLangData[8].Lang;
            this.btnCreateDocumentfromTemplate.InnerText = ClsWebInventory.InventoryUtil.GetLangText(this.ListLangData, 10, "สร้างเอกสารใหม่จากเทมเพลท");
            // Index 3 of this section is not read here; lb4 takes its text from group 10022 below.
            this.ListLangData = pRoMiSeLanguage.pRoMiSeLanguage.ListLangInfo(10004, 2, -1, this.langID, m);
            this.lb1.Text = this.ListLangData[0].Lang;
            this.lb2.Text = this.ListLangData[1].Lang;
            this.lb3.Text = this.ListLangData[2].Lang;
            this.lb5.Text = this.ListLangData[4].Lang;
            this.lb7.Text = this.ListLangData[6].Lang;
            this.lb8.Text = this.ListLangData[7].Lang;
            this.ListLangData = pRoMiSeLanguage.pRoMiSeLanguage.ListLangInfo(10022, 1, -1, this.langID, m);
            this.lb4.Text = ClsWebInventory.InventoryUtil.GetLangText(this.ListLangData, 0, "ประเภทเอกสาร");
            this.lt.Text = ClsWebInventory.InventoryUtil.GetLangText(this.ListLangData, 1, "เอกสารปรับเพิ่ม/ปรับลดสต๊อก");
            this.lb55.Text = ClsWebInventory.InventoryUtil.GetLangText(this.ListLangData, 2, "เอกสาร");
            this.lh99.Text = ClsWebInventory.InventoryUtil.GetLangText(this.ListLangData, 3, "สต๊อก");
            this.btnHomePage.InnerText = ClsWebInventory.InventoryUtil.GetLangText(this.ListLangData, 4, "กลับหน้าหลัก");
            this.cmdEditMultipleDocDetail.InnerText = ClsWebInventory.InventoryUtil.GetLangText(this.ListLangData, 7, "Edit Multiple Detail");
            this.ListLangData = pRoMiSeLanguage.pRoMiSeLanguage.ListLangInfo(10004, 3, -1, this.langID, m);
            this.lh1.Text = this.ListLangData[0].Lang;
            this.lh2.Text = this.ListLangData[1].Lang;
            this.lh3.Text = this.ListLangData[2].Lang;
            this.lh4.Text = this.ListLangData[3].Lang;
            // Index 4 of this section is skipped, and msgCheckMaterial takes index 5.
            this.ListLangData = pRoMiSeLanguage.pRoMiSeLanguage.ListLangInfo(10004, 5, -1, this.langID, m);
            this.msgSave = this.ListLangData[0].Lang;
            this.msgApprove = this.ListLangData[1].Lang;
            this.msgCancel = this.ListLangData[2].Lang;
            this.msgDelete = this.ListLangData[3].Lang;
            this.msgCheckMaterial = this.ListLangData[5].Lang;
        }
        catch (System.Exception) {
        }
    }
    
    /// <summary>
    /// Renders the document into the header controls, the line table and the edit row. The body
    /// reads the docData field rather than the objDocData argument; every caller in this class
    /// passes that same field. The actionBy value decides which line opens for editing and where
    /// focus lands.
    /// </summary>
    public void ShowReport(POSInventoryPOROModule.Document_Data objDocData, Inventory_AddReduceStock_New.FocusControl actionBy) {
        string style = "";
        System.Decimal amount = default(System.Decimal);
        int editDocDetailID = 0;
        System.Collections.Generic.List<POSInventoryPOROModule.ListMaterialDetail_Data> ListMaterial;
        string materialCode = "";
        int editUnitID = 0;
        string resultText = "";
        int detailPart = 0;
        bool found = false;
        int rowStyle = 0;
        System.Text.StringBuilder scw;
        System.Text.StringBuilder sdw;
        System.Text.StringBuilder sfw;
        // Status -1 means no document is loaded, and the label shows a dash. Any other status is
        // looked up in the localized status list. A value with no match leaves the label's
        // previous text.
        if ((docData.DocumentStatus == -1)) {
            this.lbDocumentStatus.Text = "-";
        }
        else {
            System.Collections.Generic.List<ClsWebInventory.ListItem_Data> statusList = ClsWebInventory.Documents.Status(this.langID);
            if ((statusList.Count > 0)) {
                for (int i = 0; (i 
                            <= (statusList.Count - 1)); i++) {
                    if ((statusList[i].Value == docData.DocumentStatus)) {
                        this.lbDocumentStatus.Text = statusList[i].Text;
                        break;
                    }
                }
            }
        }
        // A stored document, with status above 0, gets the inventory list and the date combos
        // rebuilt, with the document date preselected.
        if ((docData.DocumentStatus > 0)) {
            this.ShopInfo(docData.DocumentShopID);
            this.ShowYear(docData.DocumentDate.Year);
            this.ShowMonth(docData.DocumentDate.Month);
            this.ShowDay(docData.DocumentDate.Day);
            // The source inventory is selected only when both inventory lists have items.
            if (((this.ddlInv.Items.Count > 0) && (this.ddlToInv.Items.Count > 0))) {
                this.ddlInv.SelectedValue = Conversions.ToString(docData.DocumentInventoryID);
            }
        }
        else {
            if (((this.ddlInv.Items.Count > 0) && (this.ddlToInv.Items.Count > 0))) {
                this.ddlInv.SelectedValue = Conversions.ToString(docData.DocumentInventoryID);
            }
        }
        this.lbDocumentName.Text = docData.DocumentTypeName;
        this.lbDocumentNumber.Text = docData.DocumentNumber;
        // DateTime.MinValue stands for an unset date. The document date then shows today, and the
        // due date shows -1 in all three combos.
        if ((System.DateTime.Compare(docData.DocumentDate, System.DateTime.MinValue) == 0)) {
            this.RdoDocs_DdlDay.SelectedValue = Conversions.ToString(System.DateTime.Now.Day);
            this.RdoDocs_DdlMonth.SelectedValue = Conversions.ToString(System.DateTime.Now.Month);
            this.RdoDocs_DdlYear.SelectedValue = Conversions.ToString(System.DateTime.Now.Year);
        }
        else {
            this.RdoDocs_DdlDay.SelectedValue = Conversions.ToString(docData.DocumentDate.Day);
            this.RdoDocs_DdlMonth.SelectedValue = Conversions.ToString(docData.DocumentDate.Month);
            this.RdoDocs_DdlYear.SelectedValue = Conversions.ToString(docData.DocumentDate.Year);
        }
        this.txtNote.Text = docData.DocumentNote;
        if ((System.DateTime.Compare(docData.DueDate, System.DateTime.MinValue) == 0)) {
            this.RdoDues_DdlDay.SelectedValue = Conversions.ToString(-1);
            this.RdoDues_DdlMonth.SelectedValue = Conversions.ToString(-1);
            this.RdoDues_DdlYear.SelectedValue = Conversions.ToString(-1);
        }
        else {
            this.RdoDues_DdlDay.SelectedValue = Conversions.ToString(docData.DueDate.Day);
            this.RdoDues_DdlMonth.SelectedValue = Conversions.ToString(docData.DueDate.Month);
            this.RdoDues_DdlYear.SelectedValue = Conversions.ToString(docData.DueDate.Year);
        }
        // The add/reduce direction is derived from the stored type: MovementInStock equal to 1
        // selects AddStock, and anything else selects ReduceStock. The type list is rebuilt for
        // that direction before the document's type is selected, so the list contains the type by
        // then.
        if ((docData.DocumentType != 0)) {
            System.Data.DataTable dtDocumentType = new System.Data.DataTable();
            dtDocumentType = this.objDB.List(("SELECT MovementInStock FROM documenttype WHERE documenttypeid=" + Conversions.ToString(docData.DocumentType)), this.objCnn);
            this.LoadAddReduceStockTypeDataIntoCombo(this.langID);
            if (Operators.ConditionalCompareObjectEqual(dtDocumentType.Rows[0]["MovementInStock"], 1, false)) {
                this.ddlAddReduce.SelectedValue = Conversions.ToString((int)ClsWebInventory.Documents.AddReduceDocType.AddStock);
            }
            else {
                this.ddlAddReduce.SelectedValue = Conversions.ToString((int)ClsWebInventory.Documents.AddReduceDocType.ReduceStock);
            }
            this.SearchDocumentType(((ClsWebInventory.Documents.AddReduceDocType)(Conversions.ToInteger(this.ddlAddReduce.SelectedValue))));
        }
        if ((docData.DocumentType != 0)) {
            this.ddlDocumentType.SelectedValue = Conversions.ToString(docData.DocumentType);
        }
        // Action 3 is line-edit mode, where save and cancel-line show and delete hides. Action 2
        // and any other Action show save and delete.
        if ((Request.QueryString["Action"] != null)) {
            if ((Conversions.ToDouble(Request.QueryString["Action"]) == 2)) {
                this.btnSaveMaterial.Visible = true;
                this.btnDelete.Visible = true;
                this.btnCancelMaterial.Visible = false;
            }
            else {
                if ((Conversions.ToDouble(Request.QueryString["Action"]) == 3)) {
                    this.btnSaveMaterial.Visible = true;
                    this.btnDelete.Visible = false;
                    this.btnCancelMaterial.Visible = true;
                }
                else {
                    this.btnSaveMaterial.Visible = true;
                    this.btnDelete.Visible = true;
                    this.btnCancelMaterial.Visible = false;
                }
            }
        }
        // The header checkbox has no name attribute, so it is never posted. Only the row
        // checkboxes named chk reach btnDelete_ServerClick.
        this.chk.InnerHtml = " <input type=\"checkbox\" id=\"chks_11\" type=\"checkbox\" class=\"chks_11\">";
        scw = new System.Text.StringBuilder();
        sdw = new System.Text.StringBuilder();
        sfw = new System.Text.StringBuilder();
        // Delete is disabled while the document has no lines.
        if ((docData.DocDetailList.Count > 0)) {
            this.btnDelete.Disabled = false;
        }
        else {
            this.btnDelete.Disabled = true;
        }
        // editDocDetailID picks the line opened for editing. When a material arrives from the
        // search window (selMaterial) on the first render, it is -1, so no line opens and the
        // chosen material fills the edit row. Otherwise ModeEdit takes DocDetailID from the query.
        if ((docData.DocDetailList.Count > 0)) {
            if ((Request.QueryString["selMaterial"] != null)) {
                if ((actionBy == Inventory_AddReduceStock_New.FocusControl.Initail)) {
                    editDocDetailID = -1;
                }
                else {
                    if ((Request.QueryString["ModeEdit"] != null)) {
                        editDocDetailID = Conversions.ToInteger(Request.QueryString["DocDetailID"]);
                    }
                }
            }
            else {
                if ((Request.QueryString["ModeEdit"] != null)) {
                    editDocDetailID = Conversions.ToInteger(Request.QueryString["DocDetailID"]);
                }
            }
            // Lines before the edited one go to scw, which becomes tr1. The edited line is left
            // out of the table, and its values are kept for the edit row. Lines after it go to
            // sdw, which becomes tr2. Example: with five lines and the third being edited, rows 1
            // and 2 go to tr1, rows 4 and 5 go to tr2, and the edit row sits between them. With no
            // match, all five rows go to tr1.
            for (int index = 0; (index 
                        <= (docData.DocDetailList.Count - 1)); index++) {
                if ((editDocDetailID == docData.DocDetailList[index].DocDetailID)) {
                    found = true;
                    materialCode = docData.DocDetailList[index].MaterialCode;
                    editUnitID = docData.DocDetailList[index].UnitID;
                    // The amount passes through the ###0.00 text, so it is rounded to two places
                    // before it fills the edit box; for example, 2.346 becomes 2.35.
                    amount = Conversions.ToDecimal(docData.DocDetailList[index].Amount.ToString("###0.00", InvC));
                    // detailPart switches to -1 once the edited line is found, so every later line
                    // is written to sdw.
                    detailPart = -1;
                    this.hdfIndexList.Value = Conversions.ToString(index);
                }
                else {
                    if ((detailPart > -1)) {
                        // rowStyle is shared by both builders, so the row1/row0 stripes carry on
                        // across the edit row. The line taken out does not flip the stripe.
                        if ((rowStyle == 0)) {
                            scw.Append("<tr class=\"row1\"" + style + ">");
                            rowStyle = 1;
                        }
                        else {
                            scw.Append("<tr class=\"row0\"" + style + ">");
                            rowStyle = 0;
                        }
                        // The row number is index + 1, so the numbering keeps a gap where the
                        // edited line was taken out.
                        scw.Append("<td style=\"text-align:center;\">" + Microsoft.VisualBasic.CompilerServices.Conversions.ToString((index + 1)) + "</td>");
                        // Each checkbox carries its DocDetailID as its value.
                        // btnDelete_ServerClick reads these values from the posted chk field.
                        scw.Append((("<td style=\"text-align:center;\"><input type=\"checkbox\" id=\"cb" 
                                        + (Microsoft.VisualBasic.CompilerServices.Conversions.ToString(index) + ("\" class=\"chks_12\" name=\"chk\" value=\"" 
                                        + (Microsoft.VisualBasic.CompilerServices.Conversions.ToString(docData.DocDetailList[index].DocDetailID) + "\"></td>"))))));
                        // Only status 1 renders the code as a link. The link reopens the page with
                        // Action=3, ModeEdit=1 and that line's DocDetailID.
                        if ((docData.DocumentStatus == 1)) {
                            scw.Append((("<td style=\"text-align:left;\"><a href=\"AddReduceStock.aspx?Action=3&ModeEdit=1&DocDetailID=" 
                                            + (Microsoft.VisualBasic.CompilerServices.Conversions.ToString(docData.DocDetailList[index].DocDetailID) + ("&DocumentID=" 
                                            + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                                            + (this.hdfDocumentShopID.Value + (this.pms_url + ("\">" 
                                            + (docData.DocDetailList[index].MaterialCode + "</a></td>")))))))))));
                        }
                        else {
                            scw.Append(("<td style=\"text-align:left;\">" + (docData.DocDetailList[index].MaterialCode + "</td>")));
                        }
                        scw.Append((" <td style=\"text-align:left;\">" + (docData.DocDetailList[index].MaterialName + "</td>")));
                        // ExtraText1 holds the text that btnSaveMaterial_ServerClick stored with
                        // the line, taken from lbMaterialStock; it is written into this cell as
                        // is.
                        scw.Append(("<td>" + (docData.DocDetailList[index].ExtraText1 + "</td>")));
                        scw.Append((("<td style=\"text-align:center;\">" 
                                        + (docData.DocDetailList[index].Amount.ToString("###0.00", InvC) + "</td>"))));
                        scw.Append((("<td style=\"text-align:left;\">" + (docData.DocDetailList[index].UnitName + "</td>"))));
                        scw.Append("<td></td>");
                        scw.Append("</tr>");
                    }
                    else {
                        // Same cells as the block above, for the lines after the edited one.
                        if ((rowStyle == 0)) {
                            sdw.Append("<tr class=\"row1\"" + style + ">");
                            rowStyle = 1;
                        }
                        else {
                            sdw.Append("<tr class=\"row0\"" + style + ">");
                            rowStyle = 0;
                        }
                        sdw.Append("<td style=\"text-align:center;\">" + Microsoft.VisualBasic.CompilerServices.Conversions.ToString((index + 1)) + "</td>");
                        sdw.Append((("<td style=\"text-align:center;\"><input type=\"checkbox\" id=\"cb" 
                                        + (Microsoft.VisualBasic.CompilerServices.Conversions.ToString(index) + ("\" class=\"chks_12\" name=\"chk\" value=\"" 
                                        + (Microsoft.VisualBasic.CompilerServices.Conversions.ToString(docData.DocDetailList[index].DocDetailID) + "\"></td>"))))));
                        if ((docData.DocumentStatus == 1)) {
                            sdw.Append((("<td style=\"text-align:left;\"><a href=\"AddReduceStock.aspx?Action=3&ModeEdit=1&DocDetailID=" 
                                            + (Microsoft.VisualBasic.CompilerServices.Conversions.ToString(docData.DocDetailList[index].DocDetailID) + ("&DocumentID=" 
                                            + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                                            + (this.hdfDocumentShopID.Value + (this.pms_url + ("\">" 
                                            + (docData.DocDetailList[index].MaterialCode + "</a></td>")))))))))));
                        }
                        else {
                            sdw.Append(("<td style=\"text-align:left;\">" + (docData.DocDetailList[index].MaterialCode + "</td>")));
                        }
                        sdw.Append((" <td style=\"text-align:left;\">" + (docData.DocDetailList[index].MaterialName + "</td>")));
                        sdw.Append(("<td>" + (docData.DocDetailList[index].ExtraText1 + "</td>")));
                        sdw.Append((("<td style=\"text-align:center;\">" 
                                        + (docData.DocDetailList[index].Amount.ToString("###0.00", InvC) + "</td>"))));
                        sdw.Append((("<td style=\"text-align:left;\">" + (docData.DocDetailList[index].UnitName + "</td>"))));
                        sdw.Append("<td></td>");
                        sdw.Append("</tr>");
                    }
                }
            }
        }
        sfw.Append("<tfoot>");
        sfw.Append("<tr style=\"height:25px;\">");
        sfw.Append("<td colspan=\"8\">");
        sfw.Append("<div class=\"pagination\">");
        // The footer names each staff member whose ID is above 0, looking each one up through
        // StaffInfo. A failed lookup yields an empty name after the label.
        if ((docData.InsertStaffID > 0)) {
            sfw.Append(("<span style=\"font-weight : bold;\">Created by: </span><span>" + (this.StaffInfo(docData.InsertStaffID) + "</span> &nbsp;&nbsp;")));
        }
        if ((docData.UpdateStaffID > 0)) {
            sfw.Append(("<span style=\"font-weight : bold;\">Updated by: </span><span>" + (this.StaffInfo(docData.UpdateStaffID) + "</span> &nbsp;&nbsp;")));
        }
        if ((docData.ApproveDocStaffID > 0)) {
            sfw.Append(("<span style=\"font-weight : bold;\">Approve by: </span><span>" + (this.StaffInfo(docData.ApproveDocStaffID) + "</span> &nbsp;&nbsp;")));
        }
        if ((docData.CancelStaffID > 0)) {
            sfw.Append(("<span style=\"font-weight : bold;\">Cancel by: </span><span>" + (this.StaffInfo(docData.CancelStaffID) + "</span> &nbsp;&nbsp;")));
        }
        sfw.Append("</div>");
        sfw.Append("</td>");
        sfw.Append("</tr>");
        sfw.Append("</tfoot>");
        // The edit row is visible only for status 1.
        if ((docData.DocumentStatus != 1)) {
            this.trEdit.Style.Add("display", "none");
        }
        // The three labels receive the built row and footer HTML.
        this.tr1.Text = scw.ToString();
        this.tr2.Text = sdw.ToString();
        this.ft.Text = sfw.ToString();
        // When a line was opened, its material is looked up again by code to fill the edit row.
        // Its stored unit is preselected through UnitName.
        if (found) {
            ListMaterial = this.SearchMaterialByCodeAndName(docData, materialCode, ref resultText);
            if ((ListMaterial.Count > 0)) {
                this.btnSaveMaterial.Disabled = false;
                this.txtCode.Text = materialCode;
                this.txtAmount.Text = amount.ToString("###0.00", this.InvC);
                this.lbMaterialName.Text = ListMaterial[0].MaterialName;
                this.lbMaterialName.ForeColor = System.Drawing.Color.Black;
                this.UnitName(docData, Inventory_AddReduceStock_New.FocusControl.Price, editDocDetailID, ListMaterial[0].MaterialID, editUnitID, Conversions.ToInteger(Request.QueryString["DocumentShopID"]));
            }
            // FocusControl.Amount sends focus to the unit combo. Unit sends it to the save-line
            // button, but only in Actions 2 and 3.
            if ((actionBy == Inventory_AddReduceStock_New.FocusControl.Amount)) {
                this.ddlUnit.Focus();
            }
            else {
                if ((actionBy == Inventory_AddReduceStock_New.FocusControl.Unit)) {
                    if ((Request.QueryString["Action"] != null)) {
                        if ((Conversions.ToDouble(Request.QueryString["Action"]) == 2)) {
                            this.btnSaveMaterial.Focus();
                        }
                        else {
                            if ((Conversions.ToDouble(Request.QueryString["Action"]) == 3)) {
                                this.btnSaveMaterial.Focus();
                            }
                        }
                    }
                }
            }
        }
        else {
            // A material chosen in the search window arrives as selMaterial with a MaterialCode.
            // On the first render the edit row is filled with that material and its AddAmount, and
            // UnitName picks the default unit because it is given -1.
            if (((Request.QueryString["selMaterial"] != null) 
                        && (actionBy == Inventory_AddReduceStock_New.FocusControl.Initail))) {
                ListMaterial = this.SearchMaterialByCodeAndName(docData, Request.QueryString["MaterialCode"], ref resultText);
                if ((ListMaterial.Count > 0)) {
                    this.btnSaveMaterial.Disabled = false;
                    this.txtCode.Text = Request.QueryString["MaterialCode"];
                    this.lbMaterialName.Text = ListMaterial[0].MaterialName;
                    this.lbMaterialName.ForeColor = System.Drawing.Color.Black;
                    this.txtAmount.Text = ListMaterial[0].AddAmount.ToString("###0.00", this.InvC);
                    this.UnitName(docData, Inventory_AddReduceStock_New.FocusControl.Code, editDocDetailID, ListMaterial[0].MaterialID, -1, Conversions.ToInteger(Request.QueryString["DocumentShopID"]));
                    if (Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(this.txtAmount.Text)) {
                        amount = Conversions.ToDecimal(this.txtAmount.Text);
                    }
                }
                else {
                    // An unknown code disables saving and shows No Data in red. It also resets the
                    // amount, this time using formatObject.MaterialQtyFormat.
                    this.btnSaveMaterial.Disabled = true;
                    this.lbMaterialName.Text = "No Data";
                    this.lbMaterialName.ForeColor = System.Drawing.Color.Red;
                    this.txtAmount.Text = this.Zero.ToString(this.formatObject.MaterialQtyFormat, this.InvC);
                    this.txtCode.Focus();
                    this.UnitName(docData, Inventory_AddReduceStock_New.FocusControl.Code, -1, 0, -1, Conversions.ToInteger(Request.QueryString["DocumentShopID"]));
                }
            }
            else {
                if ((actionBy == Inventory_AddReduceStock_New.FocusControl.Amount)) {
                    this.ddlUnit.Focus();
                }
                else {
                    if ((actionBy == Inventory_AddReduceStock_New.FocusControl.Unit)) {
                        if ((Request.QueryString["Action"] != null)) {
                            if ((Conversions.ToDouble(Request.QueryString["Action"]) == 2)) {
                                this.btnSaveMaterial.Focus();
                            }
                            else {
                                if ((Conversions.ToDouble(Request.QueryString["Action"]) == 3)) {
                                    this.btnSaveMaterial.Focus();
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Rebuilds the document year combo and selects selYear. If no item has that value, index 0
    /// stays selected instead of throwing.
    /// </summary>
    public void ShowYear(int selYear) {
        this.RdoDocs_DdlYear.Items.Clear();
        System.Collections.Generic.List<ClsWebInventory.DropDownListDate_Data> dateList = ClsWebInventory.Shops.DropDownListDate.Year(this.langID, this.startYearInCombo, this.endYearInCombo);
        if ((dateList.Count > 0)) {
            int selIndex = 0;
            for (int i = 0; (i 
                        <= (dateList.Count - 1)); i++) {
                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem();
                li.Text = dateList[i].Text;
                li.Value = Conversions.ToString(dateList[i].Value);
                this.RdoDocs_DdlYear.Items.Add(li);
                if ((selYear == dateList[i].Value)) {
                    selIndex = i;
                }
            }
            this.RdoDocs_DdlYear.SelectedIndex = selIndex;
        }
    }
    
    /// <summary>
    /// Builds the same year list as ShowYear but makes no selection; Page_Load selects -1
    /// afterwards.
    /// </summary>
    public void ShowDueYear() {
        this.RdoDues_DdlYear.Items.Clear();
        System.Collections.Generic.List<ClsWebInventory.DropDownListDate_Data> dateList = ClsWebInventory.Shops.DropDownListDate.Year(this.langID, this.startYearInCombo, this.endYearInCombo);
        if ((dateList.Count > 0)) {
            for (int i = 0; (i 
                        <= (dateList.Count - 1)); i++) {
                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem();
                li.Text = dateList[i].Text;
                li.Value = Conversions.ToString(dateList[i].Value);
                this.RdoDues_DdlYear.Items.Add(li);
            }
        }
    }
    
    /// <summary>
    /// Rebuilds the document month combo and selects selMonth, with index 0 when no item matches.
    /// </summary>
    public void ShowMonth(int selMonth) {
        this.RdoDocs_DdlMonth.Items.Clear();
        System.Collections.Generic.List<ClsWebInventory.DropDownListDate_Data> dateList = ClsWebInventory.Shops.DropDownListDate.Month(this.langID);
        if ((dateList.Count > 0)) {
            int selIndex = 0;
            for (int i = 0; (i 
                        <= (dateList.Count - 1)); i++) {
                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem();
                li.Text = dateList[i].Text;
                li.Value = Conversions.ToString(dateList[i].Value);
                this.RdoDocs_DdlMonth.Items.Add(li);
                if ((selMonth == dateList[i].Value)) {
                    selIndex = i;
                }
            }
            this.RdoDocs_DdlMonth.SelectedIndex = selIndex;
        }
    }
    
    /// <summary>
    /// Builds the due month list without a selection.
    /// </summary>
    public void ShowDueMonth() {
        this.RdoDues_DdlMonth.Items.Clear();
        System.Collections.Generic.List<ClsWebInventory.DropDownListDate_Data> dateList = ClsWebInventory.Shops.DropDownListDate.Month(this.langID);
        if ((dateList.Count > 0)) {
            for (int i = 0; (i 
                        <= (dateList.Count - 1)); i++) {
                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem();
                li.Text = dateList[i].Text;
                li.Value = Conversions.ToString(dateList[i].Value);
                this.RdoDues_DdlMonth.Items.Add(li);
            }
        }
    }
    
    /// <summary>
    /// Rebuilds the document day combo and selects selDay, with index 0 when no item matches.
    /// </summary>
    public void ShowDay(int selDay) {
        this.RdoDocs_DdlDay.Items.Clear();
        System.Collections.Generic.List<ClsWebInventory.DropDownListDate_Data> dateList = ClsWebInventory.Shops.DropDownListDate.Day(this.langID);
        if ((dateList.Count > 0)) {
            int selIndex = 0;
            for (int i = 0; (i 
                        <= (dateList.Count - 1)); i++) {
                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem();
                li.Text = dateList[i].Text;
                li.Value = Conversions.ToString(dateList[i].Value);
                this.RdoDocs_DdlDay.Items.Add(li);
                if ((selDay == dateList[i].Value)) {
                    selIndex = i;
                }
            }
            this.RdoDocs_DdlDay.SelectedIndex = selIndex;
        }
    }
    
    /// <summary>
    /// Besides filling the due-day combo, this refills ddlInv from ListInventoryName with document
    /// type 39, or from GetInventoryView when that returns nothing. ShopInfo replaces that list
    /// whenever it runs afterwards.
    /// </summary>
    public void ShowDueDay() {
        this.RdoDues_DdlDay.Items.Clear();
        System.Collections.Generic.List<ClsWebInventory.DropDownListDate_Data> dateList = ClsWebInventory.Shops.DropDownListDate.Day(this.langID);
        if ((dateList.Count > 0)) {
            for (int i = 0; (i 
                        <= (dateList.Count - 1)); i++) {
                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem();
                li.Text = dateList[i].Text;
                li.Value = Conversions.ToString(dateList[i].Value);
                this.RdoDues_DdlDay.Items.Add(li);
            }
        }
        System.Collections.Generic.List<ClsWebInventory.Shop_Data> ListShop = new System.Collections.Generic.List<ClsWebInventory.Shop_Data>();
        System.Collections.Generic.List<POSInventoryPOROModule.ListInventory_Data> ListInventory = new System.Collections.Generic.List<POSInventoryPOROModule.ListInventory_Data>();
        string Resulttext = "";
        this.objInv.ListInventoryName(this.staffRoleID, 39, ref ListInventory, ref Resulttext);
        if ((ListInventory.Count > 0)) {
            this.ddlInv.Items.Clear();
            if ((this.ddlInv.Items.Count == 0)) {
                for (int i = 0; (i 
                            <= (ListInventory.Count - 1)); i++) {
                    this.ddlInv.Items.Insert(i, ListInventory[i].InventoryName);
                    this.ddlInv.Items[i].Value = Conversions.ToString(ListInventory[i].InventoryID);
                }
            }
        }
        else {
            ListShop = ClsWebInventory.Shops.GetInventoryView(this.objDB, this.objCnn, this.InvId, this.staffRoleID);
            this.ddlInv.Items.Clear();
            if ((this.ddlInv.Items.Count == 0)) {
                for (int i = 0; (i 
                            <= (ListShop.Count - 1)); i++) {
                    this.ddlInv.Items.Insert(i, ListShop[i].ProductLevelName);
                    this.ddlInv.Items[i].Value = Conversions.ToString(ListShop[i].ProductLevelID);
                }
            }
        }
    }
    
    /// <summary>
    /// Fills ddlInv with the inventories the role may use for DocumentTypeID, or with the
    /// GetInventoryView list when the module returns none. It then selects InvId; setting
    /// SelectedValue to a value that is not in a non-empty list throws.
    /// </summary>
    public void ShopInfo(int selShop) {
        System.Collections.Generic.List<ClsWebInventory.Shop_Data> ListShop = new System.Collections.Generic.List<ClsWebInventory.Shop_Data>();
        System.Collections.Generic.List<POSInventoryPOROModule.ListInventory_Data> ListInventory = new System.Collections.Generic.List<POSInventoryPOROModule.ListInventory_Data>();
        string Resulttext = "";
        this.objInv.ListInventoryName(this.staffRoleID, this.DocumentTypeID, ref ListInventory, ref Resulttext);
        if ((ListInventory.Count > 0)) {
            this.ddlInv.Items.Clear();
            if ((this.ddlInv.Items.Count == 0)) {
                for (int i = 0; (i 
                            <= (ListInventory.Count - 1)); i++) {
                    this.ddlInv.Items.Insert(i, ListInventory[i].InventoryName);
                    this.ddlInv.Items[i].Value = Conversions.ToString(ListInventory[i].InventoryID);
                }
            }
        }
        else {
            ListShop = ClsWebInventory.Shops.GetInventoryView(this.objDB, this.objCnn, this.InvId, this.staffRoleID);
            this.ddlInv.Items.Clear();
            if ((this.ddlInv.Items.Count == 0)) {
                for (int i = 0; (i 
                            <= (ListShop.Count - 1)); i++) {
                    this.ddlInv.Items.Insert(i, ListShop[i].ProductLevelName);
                    this.ddlInv.Items[i].Value = Conversions.ToString(ListShop[i].ProductLevelID);
                }
            }
        }
        if ((this.ddlInv.Items.Count > 0)) {
            this.ddlInv.SelectedValue = Conversions.ToString(this.InvId);
        }
    }
    
    /// <summary>
    /// Fills ddlToInv with the inventories reachable from fromInvID, falling back to
    /// GetToInventoryView. It then inserts "--Select--" with value 0 at the top. SaveDocument
    /// passes that 0 as the destination when nothing else is chosen.
    /// </summary>
    public void ToShopInfo(int selShop, int fromInvID) {
        System.Collections.Generic.List<ClsWebInventory.Shop_Data> ListShop = new System.Collections.Generic.List<ClsWebInventory.Shop_Data>();
        System.Collections.Generic.List<POSInventoryPOROModule.ListInventory_Data> ListInventory = new System.Collections.Generic.List<POSInventoryPOROModule.ListInventory_Data>();
        string Resulttext = "";
        this.objInv.ListInventoryViewForSelectInventory(fromInvID, this.DocumentTypeID, ref ListInventory, ref Resulttext);
        if ((ListInventory.Count > 0)) {
            this.ddlToInv.Items.Clear();
            if ((this.ddlToInv.Items.Count == 0)) {
                for (int i = 0; (i 
                            <= (ListInventory.Count - 1)); i++) {
                    this.ddlToInv.Items.Insert(i, ListInventory[i].InventoryName);
                    this.ddlToInv.Items[i].Value = Conversions.ToString(ListInventory[i].InventoryID);
                }
            }
        }
        else {
            ListShop = ClsWebInventory.Shops.GetToInventoryView(this.objDB, this.objCnn, fromInvID, this.staffRoleID);
            this.ddlToInv.Items.Clear();
            if ((this.ddlToInv.Items.Count == 0)) {
                for (int i = 0; (i 
                            <= (ListShop.Count - 1)); i++) {
                    this.ddlToInv.Items.Insert(i, ListShop[i].ProductLevelName);
                    this.ddlToInv.Items[i].Value = Conversions.ToString(ListShop[i].ProductLevelID);
                }
            }
        }
        this.ddlToInv.Items.Insert(0, "--Select--");
        this.ddlToInv.Items[0].Value = Conversions.ToString(0);
    }
    
    /// <summary>
    /// Item 0 is ReduceStock and item 1 is AddStock, so a freshly built combo defaults to reduce.
    /// The captions come from group 10022, indexes 5 and 6, with built-in fallbacks.
    /// </summary>
    public void LoadAddReduceStockTypeDataIntoCombo(int lang_id) {
        this.ddlAddReduce.Items.Clear();
        string FileName;
        FileName = "Language02.xml";
        string m = Request.PhysicalApplicationPath;
        m += "\\Resources\\";
        m += FileName;
        this.ListLangData = pRoMiSeLanguage.pRoMiSeLanguage.ListLangInfo(10022, 1, -1, this.langID, m);
        this.ddlAddReduce.Items.Insert(0, ClsWebInventory.InventoryUtil.GetLangText(this.ListLangData, 5, "ใบปรับลดสต๊อก"));
        this.ddlAddReduce.Items[0].Value = Conversions.ToString((int)ClsWebInventory.Documents.AddReduceDocType.ReduceStock);
        this.ddlAddReduce.Items.Insert(1, ClsWebInventory.InventoryUtil.GetLangText(this.ListLangData, 6, "ใบปรับเพิ่มสต๊อก"));
        this.ddlAddReduce.Items[1].Value = Conversions.ToString((int)ClsWebInventory.Documents.AddReduceDocType.AddStock);
    }
    
    /// <summary>
    /// Asks the module for the add or the reduce document types, passing docData, and rebuilds
    /// ddlDocumentType from the answer. Any other enum value leaves the list empty.
    /// </summary>
    public void SearchDocumentType(ClsWebInventory.Documents.AddReduceDocType docType) {
        System.Collections.Generic.List<POSInventoryPOROModule.AddReduceDocumentType_Data> docTypeList = new System.Collections.Generic.List<POSInventoryPOROModule.AddReduceDocumentType_Data>();
        string resultText = "";
        switch (docType) {
            case ClsWebInventory.Documents.AddReduceDocType.AddStock:
                this.objInv.AddReduce_ListAddDocumentType(this.docData, ref docTypeList, ref resultText);
                break;
            case ClsWebInventory.Documents.AddReduceDocType.ReduceStock:
                this.objInv.AddReduce_ListReduceDocumentType(this.docData, ref docTypeList, ref resultText);
                break;
        }
        this.ddlDocumentType.Items.Clear();
        if ((docTypeList.Count > 0)) {
            for (int i = 0; (i 
                        <= (docTypeList.Count - 1)); i++) {
                this.ddlDocumentType.Items.Insert(i, docTypeList[i].DocumentTypeName);
                this.ddlDocumentType.Items[i].Value = Conversions.ToString(docTypeList[i].DocumentTypeID);
            }
        }
    }
    
    /// <summary>
    /// Sets confirm prompts, enabled state and visibility from the document status. Status -1 keeps
    /// create, search and template available and locks the header inputs. Status 0 shows only save
    /// and cancel. Status 1 opens editing, with approve and cancel gated by staff rights. Statuses
    /// 2, 3, 4 and 99 hide save and approve. Other statuses keep the markup defaults.
    /// </summary>
    public void DisableButton(POSInventoryPOROModule.Document_Data docData) {
        // The onclick text runs before the button's postback script, so dismissing the confirm
        // returns false and no postback happens.
        this.btnSave.Attributes["onclick"] = "if (! confirm('" + msgSave + "')) return false;";
        this.btnDelete.Attributes["onclick"] = "if (! confirm('" + msgDelete + "')) return false;";
        // With the authorize-window property on, approve and cancel return false from their
        // onclick, so that click does not post back through this script.
        if ((this.propertyAuthoizeWindows == 0)) {
            this.btnAppove.Attributes["onclick"] = "if (! confirm('" + msgApprove + "')) return false;";
            this.btnCancelDocment.Attributes["onclick"] = "if (! confirm('" + msgCancel + "')) return false;";
        }
        else {
            this.btnAppove.Attributes["onclick"] = "return false;";
            this.btnCancelDocment.Attributes["onclick"] = "return false;";
        }
        switch (docData.DocumentStatus) {
            case 0:
                this.btnCreateDocument.Disabled = true;
                this.btnSeachDocument.Disabled = true;
                this.btnSave.Disabled = false;
                this.btnAppove.Disabled = true;
                this.btnCancelDocment.Disabled = false;
                this.btnPrint.Disabled = true;
                this.btnCreateDocument.Style.Add("display", "none");
                this.cmdEditMultipleDocDetail.Style.Add("display", "none");
                this.btnSeachDocument.Style.Add("display", "none");
                this.btnAppove.Style.Add("display", "none");
                this.btnPrint.Style.Add("display", "none");
                this.btnCreateDocumentfromTemplate.Style.Add("display", "none");
                this.btnCreateDocumentfromTemplate.Disabled = true;
                this.ddlAddReduce.Enabled = false;
                this.ddlDocumentType.Enabled = false;
                break;
            case -1:
                if (this.objInv.StaffCanPODocument) {
                    this.btnCreateDocument.Disabled = false;
                }
                else {
                    this.btnCreateDocument.Disabled = true;
                }
                this.btnCreateDocument.Disabled = false;
                this.btnSeachDocument.Disabled = false;
                this.btnSave.Disabled = true;
                this.btnAppove.Disabled = true;
                this.btnCancelDocment.Disabled = true;
                this.btnPrint.Disabled = true;
                this.btnCreateDocumentfromTemplate.Disabled = false;
                // ShopInfo rebuilds the source list and selects InvId before the combo is locked
                // below.
                this.ShopInfo(this.InvId);
                this.ddlInv.Enabled = false;
                this.ddlToInv.Enabled = false;
                this.RdoDocs_DdlDay.Enabled = false;
                this.RdoDocs_DdlMonth.Enabled = false;
                this.RdoDocs_DdlYear.Enabled = false;
                this.RdoDues_DdlDay.Enabled = false;
                this.RdoDues_DdlMonth.Enabled = false;
                this.RdoDues_DdlYear.Enabled = false;
                this.txtNote.ReadOnly = true;
                this.btnHomePage.Style.Add("display", "none");
                this.cmdEditMultipleDocDetail.Style.Add("display", "none");
                this.btnSave.Style.Add("display", "none");
                this.btnAppove.Style.Add("display", "none");
                this.btnCancelDocment.Style.Add("display", "none");
                this.btnPrint.Style.Add("display", "none");
                this.btnCreateDocument.Style.Add("display", "");
                this.btnSeachDocument.Style.Add("display", "");
                this.ddlAddReduce.Enabled = true;
                this.ddlDocumentType.Enabled = true;
                break;
            case 1:
                this.btnCreateDocument.Disabled = false;
                this.btnSeachDocument.Disabled = false;
                this.btnSave.Disabled = false;
                if (this.objInv.StaffCanApproveDocument) {
                    this.btnAppove.Disabled = false;
                }
                else {
                    this.btnAppove.Disabled = true;
                }
                if (this.objInv.StaffCanCancelDocument) {
                    this.btnCancelDocment.Disabled = false;
                }
                else {
                    this.btnCancelDocment.Disabled = true;
                }
                this.btnPrint.Disabled = false;
                this.btnPrint.Style.Add("display", "");
                this.ddlInv.Enabled = false;
                this.ddlAddReduce.Enabled = false;
                this.ddlDocumentType.Enabled = false;
                break;
            // Statuses 2, 3, 4 and 99 share one layout. Save and approve are hidden and disabled,
            // print is enabled, and cancel stays enabled only when StaffCanCancelDocument is true.
            case
                2
                :
            case
                3
                :
            case
                4
                :
            case
                99:
                this.btnCreateDocument.Style.Add("display", "none");
                this.btnCreateDocument.Disabled = false;
                this.btnSeachDocument.Disabled = false;
                this.btnSave.Disabled = true;
                this.btnAppove.Disabled = true;
                this.btnCancelDocment.Disabled = false;
                this.btnPrint.Disabled = false;
                this.btnCreateDocumentfromTemplate.Disabled = false;
                this.cmdEditMultipleDocDetail.Style.Add("display", "none");
                this.btnSave.Style.Add("display", "none");
                this.btnAppove.Style.Add("display", "none");
                if (this.objInv.StaffCanCancelDocument) {
                    this.btnCancelDocment.Disabled = false;
                }
                else {
                    this.btnCancelDocment.Disabled = true;
                }
                this.ddlAddReduce.Enabled = false;
                this.ddlDocumentType.Enabled = false;
                this.ddlInv.Enabled = false;
                break;
        }
    }
    
    /// <summary>
    /// Packs a unit combo value as the UnitLargeID, a pipe, then the stock text. For example, unit
    /// 7 with text T gives "7|T".
    /// </summary>
    private string GetUnitValueFromMaterialUnitForDocDetail(System.Collections.Generic.List<POSInventoryPOROModule.MaterialUnitForDocDetail_Data> materialUnitForDocDetail, int index, string strCurrentStockAmount) {
        return (Conversions.ToString(materialUnitForDocDetail[index].UnitLargeID) + ("|" + strCurrentStockAmount));
    }
    
    /// <summary>
    /// Reverses the packing above. The outputs start as 0 and an empty string, and an empty value
    /// returns them unchanged. A non-numeric first part leaves the ID at 0, and only the first two
    /// pipe-separated parts are read. Example: "7|T" gives 7 and T; the placeholder "-1" gives -1
    /// and an empty string.
    /// </summary>
    private void RetrieveAllUnitValueFromUnitCombo(string unitValue, ref int unitLargeID, ref string strCurrentStockAmount) {
        unitLargeID = 0;
        strCurrentStockAmount = "";
        if (string.IsNullOrEmpty(unitValue)) {
            return;
        }
        string[] values = Microsoft.VisualBasic.Strings.Split(unitValue, "|", -1, Microsoft.VisualBasic.CompareMethod.Binary);
        if ((values.Length > 0)) {
            if (Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(values[0])) {
                unitLargeID = Conversions.ToInteger(values[0]);
            }
        }
        if ((values.Length > 1)) {
            strCurrentStockAmount = values[1];
        }
    }
    
    /// <summary>
    /// Returns only the unit ID part of a packed combo value.
    /// </summary>
    private int RetrieveUnitLargeIDFromUnitCombo(string unitValue) {
        int unitLargeID = 0;
        string strCurrentStockAmount = "";
        this.RetrieveAllUnitValueFromUnitCombo(unitValue, ref unitLargeID, ref strCurrentStockAmount);
        return unitLargeID;
    }
    
    /// <summary>
    /// Fills ddlUnit with each unit of one material, each showing the current stock converted into
    /// that unit, and preselects one of them. It stores the material, packed unit and line IDs in
    /// hidden fields that btnSaveMaterial_ServerClick reads back on the next postback.
    /// </summary>
    private void UnitName(POSInventoryPOROModule.Document_Data docData, Inventory_AddReduceStock_New.FocusControl actionby, int editDocDetailID, int materialID, int selUnitID, int ShopID) {
        System.Collections.Generic.List<POSInventoryPOROModule.MaterialUnitForDocDetail_Data> ListMaterialUnit = new System.Collections.Generic.List<POSInventoryPOROModule.MaterialUnitForDocDetail_Data>();
        this.ddlUnit.Items.Clear();
        System.Data.DataTable dtCurrentStock = new System.Data.DataTable();
        try {
            // Stock is taken from the first day of the document's month up to the document date,
            // for the document's shop. If that call throws, the table stays as the empty one
            // created above.
            System.DateTime documentToDate = docData.DocumentDate;
            System.DateTime documentFromDate = new System.DateTime(docData.DocumentDate.Year, docData.DocumentDate.Month, 1);
            dtCurrentStock = ClsWebInventory.Documents.CreateDummyCurrentStockByMaterial(this.objDB, this.objCnn, documentFromDate, documentToDate, docData.DocumentShopID, Conversions.ToString(materialID));
        }
        catch (System.Exception) {
        }
        string str_condition = "";
        System.Decimal currentStockAmount = new System.Decimal(0);
        System.Decimal convertStockAmount = new System.Decimal(0);
        str_condition = ("productid=" + Conversions.ToString(materialID));
        System.Data.DataRow[] foundRows = dtCurrentStock.Select(str_condition);
        // Only the first matching row's qty is used. With no row, the stock stays 0.
        if ((foundRows.GetUpperBound(0) >= 0)) {
            currentStockAmount = Conversions.ToDecimal(foundRows[0]["qty"]);
        }
        string unitList = "";
        string unitValueText = "";
        string stockOnHand = "";
        ListMaterialUnit = this.objInv.GetMaterialUnitNameForAddUpdateDocDetail(docData, editDocDetailID, materialID, false, ShopID);
        if ((ListMaterialUnit.Count > 0)) {
            for (int i = 0; (i 
                        <= (ListMaterialUnit.Count - 1)); i++) {
                // Stock is converted as qty × UnitLargeRatio ÷ UnitSmallRatio, and a small ratio
                // of zero or less gives 0 instead of dividing. Example: qty 24, large ratio 1 and
                // small ratio 12 give 2.00.
                if ((ListMaterialUnit[i].UnitSmallRatio > decimal.Zero)) {
                    convertStockAmount = ((currentStockAmount * ListMaterialUnit[i].UnitLargeRatio) 
                                / ListMaterialUnit[i].UnitSmallRatio);
                }
                else {
                    convertStockAmount = decimal.Zero;
                }
                // The display text is HTML. It also travels inside the option value and later into
                // the saved line's ExtraText1.
                unitValueText = ("<span style=\"color:blue;\">" 
                            + (convertStockAmount.ToString("###0.00", this.InvC) + (" " 
                            + (ListMaterialUnit[i].UnitLargeName + "</span>"))));
                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem();
                li.Text = ListMaterialUnit[i].UnitLargeName;
                li.Value = this.GetUnitValueFromMaterialUnitForDocDetail(ListMaterialUnit, i, unitValueText);
                this.ddlUnit.Items.Add(li);
                // A given selUnitID wins; with -1, the unit flagged IsDefault is chosen. If
                // several units match, the last one wins. hdfStockOnHand then holds the plain
                // converted number for that unit.
                if ((selUnitID > -1)) {
                    if ((ListMaterialUnit[i].UnitLargeID == selUnitID)) {
                        unitList = li.Value;
                        this.hdfStockOnHand.Value = convertStockAmount.ToString("###0.00", this.InvC);
                        stockOnHand = unitValueText;
                    }
                }
                else {
                    if (ListMaterialUnit[i].IsDefault) {
                        unitList = li.Value;
                        this.hdfStockOnHand.Value = convertStockAmount.ToString("###0.00", this.InvC);
                        stockOnHand = unitValueText;
                    }
                }
            }
        }
        else {
            // A material with no units gets a single "--" item valued -1. unitList stays empty, so
            // nothing is selected and the stock label is cleared.
            this.ddlUnit.Items.Insert(0, "--");
            this.ddlUnit.Items[0].Value = Conversions.ToString(-1);
        }
        if ((unitList != "")) {
            this.ddlUnit.SelectedValue = unitList;
        }
        this.lbMaterialStock.Text = stockOnHand;
        this.lbMaterialName.Text = this.lbMaterialName.Text;
        this.hdfMaterialID.Value = Conversions.ToString(materialID);
        // hdfMaterialUnitID receives the full packed value, not just the ID.
        this.hdfMaterialUnitID.Value = unitList;
        this.hdfDocDetailID.Value = Conversions.ToString(editDocDetailID);
    }
    
    /// <summary>
    /// Reloads the document from the query IDs and redraws the buttons. In ModeEdit on an initial
    /// call it redraws the whole report. Otherwise it looks up the code typed in txtCode and
    /// refreshes only the edit row, without calling ShowReport.
    /// </summary>
    public void InitailMaterialInControl(Inventory_AddReduceStock_New.FocusControl actionBy) {
        System.Decimal amount = new System.Decimal(0);
        string resultText = "";
        if (this.LoadNewDocument(Conversions.ToInteger(Request.QueryString["DocumentShopID"]), Conversions.ToInteger(Request.QueryString["DocumentID"]), Conversions.ToInteger(Request.QueryString["OldDocumentShopID"]), Conversions.ToInteger(Request.QueryString["OldDocumentID"]), ref resultText)) {
            this.DisableButton(this.docData);
            if (((Request.QueryString["ModeEdit"] != null) 
                        && (actionBy == Inventory_AddReduceStock_New.FocusControl.Initail))) {
                this.ShowReport(this.docData, Inventory_AddReduceStock_New.FocusControl.Initail);
            }
            else {
                System.Collections.Generic.List<POSInventoryPOROModule.ListMaterialDetail_Data> ListMaterial = this.SearchMaterialByCodeAndName(this.docData, this.txtCode.Text, ref resultText);
                if ((ListMaterial.Count > 0)) {
                    this.btnSaveMaterial.Disabled = false;
                    this.lbMaterialName.Text = ListMaterial[0].MaterialName;
                    this.lbMaterialName.ForeColor = System.Drawing.Color.Black;
                    this.txtAmount.Text = ListMaterial[0].AddAmount.ToString("###0.00", this.InvC);
                    int unitLargeID = -1;
                    try {
                        // The material's own AddUnitLargeID wins when it is positive. Otherwise
                        // the unit already chosen in ddlUnit is kept.
                        if ((ListMaterial[0].AddUnitLargeID > 0)) {
                            unitLargeID = ListMaterial[0].AddUnitLargeID;
                        }
                        else {
                            unitLargeID = this.RetrieveUnitLargeIDFromUnitCombo(this.ddlUnit.SelectedValue);
                        }
                    }
                    catch (System.Exception) {
                    }
                    this.UnitName(this.docData, Inventory_AddReduceStock_New.FocusControl.Code, -1, ListMaterial[0].MaterialID, unitLargeID, Conversions.ToInteger(Request.QueryString["DocumentShopID"]));
                    if (Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(this.txtAmount.Text)) {
                        amount = Conversions.ToDecimal(this.txtAmount.Text);
                    }
                }
                else {
                    this.btnSaveMaterial.Disabled = true;
                    this.lbMaterialName.Text = "No Data";
                    this.lbMaterialName.ForeColor = System.Drawing.Color.Red;
                    this.txtAmount.Text = this.Zero.ToString("###0.00", this.InvC);
                    this.txtCode.Focus();
                    this.UnitName(this.docData, Inventory_AddReduceStock_New.FocusControl.Code, -1, 0, -1, Conversions.ToInteger(Request.QueryString["DocumentShopID"]));
                }
            }
        }
        else {
            this.msgResponse.Text = resultText;
            this.CheckForWorkingDocument(this.staffID, ref resultText, ref this.docData);
        }
    }
    
    /// <summary>
    /// Does the same refresh as InitailMaterialInControl but keeps the typed amount and the chosen
    /// unit. With updateRows set, it uses the given code instead of txtCode. txtAmount must hold a
    /// number, because it is converted before anything else.
    /// </summary>
    public void SetMaterialInControl(Inventory_AddReduceStock_New.FocusControl focusControls, string materialCode, bool updateRows) {
        System.Decimal amount = new System.Decimal(0);
        string strMaterialCode = "";
        string resultText = "";
        if ((updateRows == false)) {
            strMaterialCode = this.txtCode.Text;
        }
        else {
            strMaterialCode = materialCode;
        }
        amount = Conversions.ToDecimal(this.txtAmount.Text);
        if (this.LoadNewDocument(Conversions.ToInteger(Request.QueryString["DocumentShopID"]), Conversions.ToInteger(Request.QueryString["DocumentID"]), Conversions.ToInteger(Request.QueryString["OldDocumentShopID"]), Conversions.ToInteger(Request.QueryString["OldDocumentID"]), ref resultText)) {
            this.DisableButton(this.docData);
            if ((Request.QueryString["ModeEdit"] != null)) {
                this.ShowReport(this.docData, focusControls);
            }
            else {
                System.Collections.Generic.List<POSInventoryPOROModule.ListMaterialDetail_Data> ListMaterial = this.SearchMaterialByCodeAndName(this.docData, strMaterialCode, ref resultText);
                if ((ListMaterial.Count > 0)) {
                    this.btnSaveMaterial.Disabled = false;
                    this.lbMaterialName.Text = ListMaterial[0].MaterialName;
                    this.lbMaterialName.ForeColor = System.Drawing.Color.Black;
                    this.txtAmount.Text = amount.ToString("###0.00", this.InvC);
                    this.UnitName(this.docData, focusControls, -1, ListMaterial[0].MaterialID, this.RetrieveUnitLargeIDFromUnitCombo(this.ddlUnit.SelectedValue), Conversions.ToInteger(Request.QueryString["DocumentShopID"]));
                    if (Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(this.txtAmount.Text)) {
                        amount = Conversions.ToDecimal(this.txtAmount.Text);
                    }
                }
                else {
                    this.btnSaveMaterial.Disabled = true;
                    this.lbMaterialName.Text = "No Data";
                    this.lbMaterialName.ForeColor = System.Drawing.Color.Red;
                    this.txtAmount.Text = this.Zero.ToString("###0.00", this.InvC);
                    this.UnitName(this.docData, focusControls, -1, 0, this.RetrieveUnitLargeIDFromUnitCombo(this.ddlUnit.SelectedValue), Conversions.ToInteger(Request.QueryString["DocumentShopID"]));
                }
                if ((focusControls == Inventory_AddReduceStock_New.FocusControl.Amount)) {
                    this.ddlUnit.Focus();
                }
                else {
                    if ((focusControls == Inventory_AddReduceStock_New.FocusControl.Unit)) {
                        this.btnSaveMaterial.Focus();
                    }
                }
            }
        }
        else {
            this.msgResponse.Text = resultText;
            this.CheckForWorkingDocument(this.staffID, ref resultText, ref this.docData);
        }
    }
    
    /// <summary>
    /// Reloads the document from the query IDs, so the line is added to the stored state. Only
    /// material, amount, unit and extra_text1 vary; every other argument is a fixed zero or empty
    /// string.
    /// </summary>
    public bool AddMaterialInDocDetial(int materialId, decimal Amount, int UnitId, string extra_text1, ref string resultText) {
        if (this.LoadNewDocument(Conversions.ToInteger(Request.QueryString["DocumentShopID"]), Conversions.ToInteger(Request.QueryString["DocumentID"]), Conversions.ToInteger(Request.QueryString["OldDocumentShopID"]), Conversions.ToInteger(Request.QueryString["OldDocumentID"]), ref resultText)) {
            return this.objInv.AddDocDetailForTransferRequest(ref this.docData, materialId, Amount, UnitId, "", 0, 0, 0, 0, 0, 0, 0, extra_text1, "", "", "", "", ref resultText);
        }
        else {
            return false;
        }
    }
    
    /// <summary>
    /// Does the same reload, then updates the line at indexList, the position in DocDetailList that
    /// ShowReport stored in hdfIndexList.
    /// </summary>
    public bool UpdateMaterialInDocDetial(int indexList, int materialId, decimal Amount, int UnitId, string extra_text1, ref string resultText) {
        if (this.LoadNewDocument(Conversions.ToInteger(Request.QueryString["DocumentShopID"]), Conversions.ToInteger(Request.QueryString["DocumentID"]), Conversions.ToInteger(Request.QueryString["OldDocumentShopID"]), Conversions.ToInteger(Request.QueryString["OldDocumentID"]), ref resultText)) {
            return this.objInv.UpdateDocDetailForTransferRequest(ref this.docData, indexList, materialId, Amount, UnitId, "", 0, 0, 0, 0, 0, 0, 0, extra_text1, "", "", "", "", ref resultText);
        }
        else {
            return false;
        }
    }
    
    /// <summary>
    /// Deletes lines by DocDetailID after reloading. It returns false when either the load or the
    /// delete fails.
    /// </summary>
    public bool DeleteMaterialInDocDetail(int[] docDetailId, ref string resultText) {
        if (this.LoadNewDocument(Conversions.ToInteger(Request.QueryString["DocumentShopID"]), Conversions.ToInteger(Request.QueryString["DocumentID"]), Conversions.ToInteger(Request.QueryString["OldDocumentShopID"]), Conversions.ToInteger(Request.QueryString["OldDocumentID"]), ref resultText)) {
            if (this.objInv.DeleteDocDetail(docDetailId, ref this.docData, ref resultText)) {
                return true;
            }
            else {
                return false;
            }
        }
        else {
            return false;
        }
    }
    
    /// <summary>
    /// Returns an empty list when the code matches nothing. resultText carries the module's
    /// message.
    /// </summary>
    public System.Collections.Generic.List<POSInventoryPOROModule.ListMaterialDetail_Data> SearchMaterialByCodeAndName(POSInventoryPOROModule.Document_Data docData, string searchCode, ref string resultText) {
        System.Collections.Generic.List<POSInventoryPOROModule.ListMaterialDetail_Data> ListMaterial = new System.Collections.Generic.List<POSInventoryPOROModule.ListMaterialDetail_Data>();
        this.objInv.Material_GetMaterialByCode(searchCode, docData, ref ListMaterial, ref resultText);
        return ListMaterial;
    }
    
    /// <summary>
    /// Returns the first and last name joined by two spaces, or an empty string when the lookup
    /// fails.
    /// </summary>
    public string StaffInfo(int staffId) {
        string resultText;
        ClsWebInventory.Staff_Data StaffData = new ClsWebInventory.Staff_Data();
        resultText = "";
        string strStaff = "";
        if (ClsWebInventory.Staffs.StaffInfo(this.objDB, this.objCnn, staffId, ref StaffData, ref resultText)) {
            strStaff = (StaffData.StaffFirstName + ("  " + StaffData.StaffLastName));
        }
        else {
            strStaff = "";
        }
        return strStaff;
    }
    
    /// <summary>
    /// Creates a document of the selected type for the chosen inventory. A ddlInv value of -1 falls
    /// back to the InvId field, which the local variable of the same name shadows. Either way, the
    /// hidden fields receive whatever IDs docData then holds.
    /// </summary>
    public bool CreateNewDocument(ref string resultText, System.DateTime documentdate) {
        int InvId;
        if ((Conversions.ToDouble(this.ddlInv.SelectedValue) == -1)) {
            InvId = this.InvId;
        }
        else {
            InvId = Conversions.ToInteger(this.ddlInv.SelectedValue);
        }
        if (this.objInv.AddReduce_NewDocument(Conversions.ToInteger(this.ddlDocumentType.SelectedValue), InvId, ref this.docData, ref resultText)) {
            this.hdfDocumentID.Value = Conversions.ToString(this.docData.DocumentID);
            this.hdfDocumentShopID.Value = Conversions.ToString(this.docData.DocumentShopID);
            return true;
        }
        else {
            this.hdfDocumentID.Value = Conversions.ToString(this.docData.DocumentID);
            this.hdfDocumentShopID.Value = Conversions.ToString(this.docData.DocumentShopID);
            return false;
        }
    }
    
    /// <summary>
    /// Works like the other overload but takes the type from DocumentTypeID; Page_Load calls it for
    /// Action 4.
    /// </summary>
    public bool CreateNewDocument(int documentId, int documentShopId, int documentStatusId, int refDocumentShopID, ref string resultText) {
        int InvId;
        if ((Conversions.ToDouble(this.ddlInv.SelectedValue) == -1)) {
            InvId = this.InvId;
        }
        else {
            InvId = Conversions.ToInteger(this.ddlInv.SelectedValue);
        }
        if (this.objInv.AddReduce_NewDocument(this.DocumentTypeID, InvId, ref this.docData, ref resultText)) {
            this.hdfDocumentID.Value = Conversions.ToString(this.docData.DocumentID);
            this.hdfDocumentShopID.Value = Conversions.ToString(this.docData.DocumentShopID);
            return true;
        }
        else {
            this.hdfDocumentID.Value = Conversions.ToString(this.docData.DocumentID);
            this.hdfDocumentShopID.Value = Conversions.ToString(this.docData.DocumentShopID);
            return false;
        }
    }
    
    /// <summary>
    /// Validates the date combos, builds the document and due dates, and saves the header fields
    /// from the form into the loaded docData.
    /// </summary>
    public bool SaveDocument(ref string resultText) {
        // The day is checked against DaysInMonth first, because the DateTime constructor would
        // throw otherwise. Example: day 31 in month 4 gives 30 days, so the save stops with "the
        // month has no day 31".
        if ((Conversions.ToInteger(this.RdoDocs_DdlDay.SelectedValue) > System.DateTime.DaysInMonth(Conversions.ToInteger(this.RdoDocs_DdlYear.SelectedValue), Conversions.ToInteger(this.RdoDocs_DdlMonth.SelectedValue)))) {
            resultText = "The document date: the month has no day " + this.RdoDocs_DdlDay.SelectedValue;
            return false;
        }
        System.DateTime DocumentDate = new System.DateTime(Conversions.ToInteger(this.RdoDocs_DdlYear.SelectedValue), Conversions.ToInteger(this.RdoDocs_DdlMonth.SelectedValue), Conversions.ToInteger(this.RdoDocs_DdlDay.SelectedValue));
        System.DateTime DueDate;
        // The due date counts only when all three combos are above -1. Otherwise it is
        // DateTime.MinValue, which ShowReport shows as unset.
        if (((Conversions.ToDouble(this.RdoDues_DdlDay.SelectedValue) > -1) 
                    && ((Conversions.ToDouble(this.RdoDues_DdlMonth.SelectedValue) > -1) 
                    && (Conversions.ToDouble(this.RdoDues_DdlYear.SelectedValue) > -1)))) {
            if ((Conversions.ToInteger(this.RdoDues_DdlDay.SelectedValue) > System.DateTime.DaysInMonth(Conversions.ToInteger(this.RdoDues_DdlYear.SelectedValue), Conversions.ToInteger(this.RdoDues_DdlMonth.SelectedValue)))) {
                resultText = "The due date: the month has no day " + this.RdoDues_DdlDay.SelectedValue;
                return false;
            }
            DueDate = new System.DateTime(Conversions.ToInteger(this.RdoDues_DdlYear.SelectedValue), Conversions.ToInteger(this.RdoDues_DdlMonth.SelectedValue), Conversions.ToInteger(this.RdoDues_DdlDay.SelectedValue));
        }
        else {
            DueDate = System.DateTime.MinValue;
        }
        // Single quotes and equals signs are stripped from the note before saving; for example,
        // a='b' becomes ab.
        string docNote = this.txtNote.Text.Replace("\'", "").Replace("=", "");
        string docRef = "";
        // ddlToInv may be 0 when --Select-- is chosen. The document reference passed here is
        // always empty.
        if (this.objInv.SaveTransferOrRequestDocumentDataIntoDB(ref this.docData, Conversions.ToInteger(this.ddlInv.SelectedValue), Conversions.ToInteger(this.ddlToInv.SelectedValue), DocumentDate, docNote, DueDate, docRef, ref resultText)) {
            this.hdfDocumentID.Value = Conversions.ToString(this.docData.DocumentID);
            this.hdfDocumentShopID.Value = Conversions.ToString(this.docData.DocumentShopID);
            return true;
        }
        else {
            this.hdfDocumentID.Value = Conversions.ToString(this.docData.DocumentID);
            this.hdfDocumentShopID.Value = Conversions.ToString(this.docData.DocumentShopID);
            return false;
        }
    }
    
    /// <summary>
    /// Cancels with this staff member's ID. The hidden fields are refreshed from docData whether or
    /// not the cancel succeeds.
    /// </summary>
    public bool CancelDocment(ref POSInventoryPOROModule.Document_Data docData, ref string resultText) {
        if (this.objInv.CancelDocument(ref docData, this.staffID, ref resultText)) {
            this.hdfDocumentID.Value = Conversions.ToString(docData.DocumentID);
            this.hdfDocumentShopID.Value = Conversions.ToString(docData.DocumentShopID);
            return true;
        }
        else {
            this.hdfDocumentID.Value = Conversions.ToString(docData.DocumentID);
            this.hdfDocumentShopID.Value = Conversions.ToString(docData.DocumentShopID);
            return false;
        }
    }
    
    /// <summary>
    /// Approval first asks CheckApproveDateDocument for the date to approve under, then passes that
    /// date to the module. A failed date check returns false without touching the hidden fields.
    /// </summary>
    public bool ApproveDocument(ref POSInventoryPOROModule.Document_Data docData, ref string resultText) {
        System.DateTime newDocumentDate = default(System.DateTime);
        if (this.CheckApproveDateDocument(ref docData, ref newDocumentDate, ref resultText)) {
            if (this.objInv.AddReduce_ApproveDocumentData(ref docData, newDocumentDate, this.staffID, ref resultText)) {
                this.hdfDocumentID.Value = Conversions.ToString(docData.DocumentID);
                this.hdfDocumentShopID.Value = Conversions.ToString(docData.DocumentShopID);
                return true;
            }
            else {
                this.hdfDocumentID.Value = Conversions.ToString(docData.DocumentID);
                this.hdfDocumentShopID.Value = Conversions.ToString(docData.DocumentShopID);
                return false;
            }
        }
        else {
            return false;
        }
    }
    
    /// <summary>
    /// When the module rejects the date, newDocumentDate falls back to the document's own date.
    /// False is then returned, with the module's message in resultText.
    /// </summary>
    public bool CheckApproveDateDocument(ref POSInventoryPOROModule.Document_Data docData, ref System.DateTime newDocumentDate, ref string resultText) {
        if ((this.objInv.Document_CheckValidDateForApproveDocument(ref docData, ref newDocumentDate, ref resultText) == false)) {
            newDocumentDate = docData.DocumentDate;
            return false;
        }
        if ((System.DateTime.Compare(docData.DocumentDate, newDocumentDate) == 0)) {
            newDocumentDate = docData.DocumentDate;
        }
        return true;
    }
    
    /// <summary>
    /// Returns the module's verdict on whether stock covers every line. dtMaterialInStock is filled
    /// by the module through the ref argument.
    /// </summary>
    public bool CheckMaterialInSockForTransfer(POSInventoryPOROModule.Document_Data docData, ref System.Collections.Generic.List<POSInventoryPOROModule.MaterialTransferAndCurrentAmount_Data> dtMaterialInStock) {
        if (this.objInv.CheckMaterialInStockEnoughForTransferDocument(docData, ref dtMaterialInStock)) {
            return true;
        }
        else {
            return false;
        }
    }
    
    /// <summary>
    /// Shows the staff member's working document for the current type. A document found with status
    /// 0 is cancelled at once and replaced by an empty document with status -1, the same result as
    /// when nothing is found. It then refreshes the hidden fields, the buttons and the report, so
    /// every failure path ends on a full page.
    /// </summary>
    private void CheckForWorkingDocument(int StaffID, ref string resultText, ref POSInventoryPOROModule.Document_Data docData) {
        bool isNewDocument = false;
        if (this.objInv.SearchWorkingDocumentForThisStaff(StaffID, DocumentTypeID, ref isNewDocument, ref docData, ref resultText)) {
            if (docData.DocumentStatus == 0) {
                this.objInv.CancelDocument(ref docData, ref resultText);
                docData = new POSInventoryPOROModule.Document_Data();
                docData.DocumentStatus = -1;
            }
        }
        else {
            docData = new POSInventoryPOROModule.Document_Data();
            docData.DocumentStatus = -1;
        }
        this.hdfDocumentID.Value = Conversions.ToString(docData.DocumentID);
        this.hdfDocumentShopID.Value = Conversions.ToString(docData.DocumentShopID);
        this.DisableButton(docData);
        this.ShowReport(docData, Inventory_AddReduceStock_New.FocusControl.Initail);
    }
    
    /// <summary>
    /// Loads the header and lines into docData through the module. The hidden fields are updated on
    /// failure too, with whatever IDs docData then holds.
    /// </summary>
    public bool LoadNewDocument(int ShopID, int DocID, int oldShopID, int oldDocID, ref string resultText) {
        if (this.objInv.LoadDocumentDetail(DocID, ShopID, false, oldDocID, oldShopID, ref this.docData, ref resultText)) {
            this.hdfDocumentID.Value = Conversions.ToString(docData.DocumentID);
            this.hdfDocumentShopID.Value = Conversions.ToString(docData.DocumentShopID);
            return true;
        }
        else {
            this.hdfDocumentID.Value = Conversions.ToString(docData.DocumentID);
            this.hdfDocumentShopID.Value = Conversions.ToString(docData.DocumentShopID);
            return false;
        }
    }
    
    /// <summary>
    /// Closes the connection opened in Page_Load, after all handlers of the request have run.
    /// </summary>
    protected void Page_Unload(object sender, System.EventArgs e) {
        this.objCnn.Close();
    }
    
    /// <summary>
    /// Validates the chosen date the same way SaveDocument does, then creates the document and
    /// redirects with Action=1 so it loads fresh. On failure the message is shown and the working
    /// document is redrawn.
    /// </summary>
    protected void btnCreateDocument_ServerClick(object sender, System.EventArgs e) {
        if ((Conversions.ToInteger(this.RdoDocs_DdlDay.SelectedValue) > System.DateTime.DaysInMonth(Conversions.ToInteger(this.RdoDocs_DdlYear.SelectedValue), Conversions.ToInteger(this.RdoDocs_DdlMonth.SelectedValue)))) {
            this.msgResponse.Text = "The document date: the month has no day " + this.RdoDocs_DdlDay.SelectedValue;
            return;
        }
        System.DateTime documentDate = new System.DateTime(Conversions.ToInteger(this.RdoDocs_DdlYear.SelectedValue), Conversions.ToInteger(this.RdoDocs_DdlMonth.SelectedValue), Conversions.ToInteger(this.RdoDocs_DdlDay.SelectedValue));
        string newDocumentMessage = "";
        if (this.CreateNewDocument(ref newDocumentMessage, documentDate)) {
            Response.Redirect((("AddReduceStock.aspx?Action=1&DocumentID=" 
                            + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                            + (this.hdfDocumentShopID.Value + this.pms_url))))));
        }
        else {
            this.msgResponse.Text = newDocumentMessage;
            this.CheckForWorkingDocument(this.staffID, ref newDocumentMessage, ref this.docData);
        }
    }
    
    protected void btnSave_ServerClick(object sender, System.EventArgs e) {
        int docId = 0;
        int docShopId = 0;
        string resultText = "";
        // With no Action or with Action 1, the IDs come from the hidden fields written during the
        // last render. Otherwise they come from the query string, and missing values stay 0.
        if (((Request.QueryString["Action"] == null) 
                    || (Conversions.ToDouble(Request.QueryString["Action"]) == 1))) {
            docId = Conversions.ToInteger(this.hdfDocumentID.Value);
            docShopId = Conversions.ToInteger(this.hdfDocumentShopID.Value);
        }
        else {
            if ((Request.QueryString["DocumentID"] != null)) {
                docId = Conversions.ToInteger(Request.QueryString["DocumentID"]);
            }
            if ((Request.QueryString["DocumentShopID"] != null)) {
                docShopId = Conversions.ToInteger(Request.QueryString["DocumentShopID"]);
            }
        }
        // The document is reloaded before saving, so SaveDocument works on the stored lines and
        // status.
        if (this.LoadNewDocument(docShopId, docId, 0, 0, ref resultText)) {
            if ((this.SaveDocument(ref resultText) == false)) {
                this.msgResponse.Text = resultText;
                this.CheckForWorkingDocument(this.staffID, ref resultText, ref this.docData);
            }
            else {
                // After the redirect, a browser refresh repeats the GET request, not the save.
                Response.Redirect((("AddReduceStock.aspx?Action=2&DocumentID=" 
                                + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                                + (this.hdfDocumentShopID.Value + this.pms_url))))));
            }
        }
    }
    
    /// <summary>
    /// Uses the same ID selection and reload as btnSave_ServerClick, then cancels. Success
    /// redirects to Action 2 to show the new status.
    /// </summary>
    protected void btnCancelDocment_ServerClick(object sender, System.EventArgs e) {
        int docId = 0;
        int docShopId = 0;
        string resultText = "";
        if (((Request.QueryString["Action"] == null) 
                    || (Conversions.ToDouble(Request.QueryString["Action"]) == 1))) {
            docId = Conversions.ToInteger(this.hdfDocumentID.Value);
            docShopId = Conversions.ToInteger(this.hdfDocumentShopID.Value);
        }
        else {
            if ((Request.QueryString["DocumentID"] != null)) {
                docId = Conversions.ToInteger(Request.QueryString["DocumentID"]);
            }
            if ((Request.QueryString["DocumentShopID"] != null)) {
                docShopId = Conversions.ToInteger(Request.QueryString["DocumentShopID"]);
            }
        }
        if (this.LoadNewDocument(docShopId, docId, 0, 0, ref resultText)) {
            if ((this.CancelDocment(ref this.docData, ref resultText) == false)) {
                this.msgResponse.Text = resultText;
                this.CheckForWorkingDocument(this.staffID, ref resultText, ref this.docData);
            }
            else {
                Response.Redirect((("AddReduceStock.aspx?Action=2&DocumentID=" 
                                + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                                + (this.hdfDocumentShopID.Value + this.pms_url))))));
            }
        }
    }
    
    /// <summary>
    /// Opens the search window through a startup script registered under the key KEY. Only one
    /// script per type and key is emitted in a response.
    /// </summary>
    protected void btnSeachDocument_ServerClick(object sender, System.EventArgs e) {
        string Script = "";
        Script = (("window.open(\'SearchDocument.aspx?RequestFormID=AddReduceStock&DocumentID=" 
                    + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                    + (this.hdfDocumentShopID.Value + ("&DocumentTypeID=" 
                    + (Conversions.ToString(this.DocumentTypeID) + ("&IsFromAddReduceDoc=1" 
                    + (this.pms_url + "\',\'_blank\',\'location=1,status=1,scrollbars=1,width=980,height=600\')")))))))));
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "KEY", Script, true);
    }
    
    /// <summary>
    /// Fires on a postback when the code text has changed, and refreshes the edit row for the new
    /// code.
    /// </summary>
    protected void txtCode_TextChanged(object sender, System.EventArgs e) {
        this.InitailMaterialInControl(Inventory_AddReduceStock_New.FocusControl.Code);
    }
    
    /// <summary>
    /// Adds a line or updates one from the edit row. The amount stays 0 when the text is not
    /// numeric.
    /// </summary>
    protected void btnSaveMaterial_ServerClick(object sender, System.EventArgs e) {
        string resultText = "";
        System.Decimal amount = new System.Decimal(0);
        int configAllowTranferWhenNoMaterialInStock = 0;
        System.Data.DataTable dtconfigProperty = new System.Data.DataTable();
        try {
            resultText = "";
            amount = new System.Decimal(0);
            if (Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(this.txtAmount.Text)) {
                amount = Conversions.ToDecimal(this.txtAmount.Text);
            }
            // For reduce documents, AllowTranferWhenNoMaterialInStock in the property table
            // decides whether the amount may exceed the stock shown. With 0, or with no property
            // row, amount 6 against an hdfStockOnHand of 5.00 is refused with an alert and nothing
            // is saved.
            if ((Conversions.ToDouble(this.ddlAddReduce.SelectedValue) == (int)ClsWebInventory.Documents.AddReduceDocType.ReduceStock)) {
                dtconfigProperty = new System.Data.DataTable();
                configAllowTranferWhenNoMaterialInStock = 0; //set default value.
                dtconfigProperty = this.objDB.List("SELECT AllowTranferWhenNoMaterialInStock FROM property", this.objCnn);
                if ((dtconfigProperty.Rows.Count > 0)) {
                    configAllowTranferWhenNoMaterialInStock = Conversions.ToInteger(dtconfigProperty.Rows[0]["AllowTranferWhenNoMaterialInStock"]);
                }
                else {
                    configAllowTranferWhenNoMaterialInStock = 0;
                }
                if (((configAllowTranferWhenNoMaterialInStock == 0) 
                            && (System.Convert.ToDouble(amount) > Conversions.ToDouble(this.hdfStockOnHand.Value)))) {
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "StockAlert", "alert('! สต๊อกสินค้าไม่เพียงพอต่อการปรับสต๊อก กรุณาตรวจสอบสต๊อกสินค้าอีกครั้ง');", true);
                    return;
                }
            }
            // Action 2 appends a new line, and Action 3 updates the line at hdfIndexList. The unit
            // ID is unpacked from ddlUnit, and lbMaterialStock's text is stored as ExtraText1.
            if ((Conversions.ToDouble(Request.QueryString["Action"]) == 2)) {
                if (this.AddMaterialInDocDetial(Conversions.ToInteger(this.hdfMaterialID.Value), amount, this.RetrieveUnitLargeIDFromUnitCombo(this.ddlUnit.SelectedValue), this.lbMaterialStock.Text, ref resultText)) {
                    Response.Redirect((("AddReduceStock.aspx?Action=2&DocumentID=" 
                                    + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                                    + (this.hdfDocumentShopID.Value + this.pms_url))))));
                }
                else {
                    this.msgResponse.Text = resultText;
                    this.CheckForWorkingDocument(this.staffID, ref resultText, ref this.docData);
                }
            }
            else {
                if ((Conversions.ToDouble(Request.QueryString["Action"]) == 3)) {
                    if (this.UpdateMaterialInDocDetial(Conversions.ToInteger(this.hdfIndexList.Value), Conversions.ToInteger(this.hdfMaterialID.Value), amount, this.RetrieveUnitLargeIDFromUnitCombo(this.ddlUnit.SelectedValue), this.lbMaterialStock.Text, ref resultText)) {
                        Response.Redirect((("AddReduceStock.aspx?Action=2&DocumentID=" 
                                        + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                                        + (this.hdfDocumentShopID.Value + this.pms_url))))));
                    }
                    else {
                        this.msgResponse.Text = resultText;
                        this.CheckForWorkingDocument(this.staffID, ref resultText, ref this.docData);
                    }
                }
            }
        }
        catch (System.Exception ex) {
            // Response.Redirect ends the request with a ThreadAbortException, which this catch
            // also receives. The runtime rethrows that exception after the catch, so the redirect
            // still completes.
            this.msgResponse.Text = ex.Message;
        }
    }
    
    /// <summary>
    /// Leaves line-edit mode by reloading the document with Action 2 and without ModeEdit.
    /// </summary>
    protected void btnCancelMaterial_ServerClick(object sender, System.EventArgs e) {
        Response.Redirect((("AddReduceStock.aspx?Action=2&DocumentID=" 
                        + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                        + (this.hdfDocumentShopID.Value + this.pms_url))))));
    }
    
    /// <summary>
    /// Saves and approves in one step. The header is saved from the form first, and approval
    /// follows only if the save succeeds. Reduce documents must also pass the stock check for their
    /// lines.
    /// </summary>
    protected void btnAppove_ServerClick(object sender, System.EventArgs e) {
        int docId = 0;
        int docShopId = 0;
        System.Collections.Generic.List<POSInventoryPOROModule.MaterialTransferAndCurrentAmount_Data> dtMaterialInStock;
        string resultText = "";
        // The document IDs are picked the same way as in btnSave_ServerClick.
        if (((Request.QueryString["Action"] == null) 
                    || (Conversions.ToDouble(Request.QueryString["Action"]) == 1))) {
            docId = Conversions.ToInteger(this.hdfDocumentID.Value);
            docShopId = Conversions.ToInteger(this.hdfDocumentShopID.Value);
        }
        else {
            if ((Request.QueryString["DocumentID"] != null)) {
                docId = Conversions.ToInteger(Request.QueryString["DocumentID"]);
            }
            if ((Request.QueryString["DocumentShopID"] != null)) {
                docShopId = Conversions.ToInteger(Request.QueryString["DocumentShopID"]);
            }
        }
        dtMaterialInStock = new System.Collections.Generic.List<POSInventoryPOROModule.MaterialTransferAndCurrentAmount_Data>();
        if (this.LoadNewDocument(docShopId, docId, 0, 0, ref resultText)) {
            // A document with no lines is neither saved nor approved; the msgCheckMaterial alert
            // is shown instead.
            if ((this.docData.DocDetailList.Count > 0)) {
                int confignum = 0;
                System.Data.DataTable dtconfigProperty = new System.Data.DataTable();
                if ((Conversions.ToDouble(this.ddlAddReduce.SelectedValue) == (int)ClsWebInventory.Documents.AddReduceDocType.ReduceStock)) {
                    // With enough stock, the path is save, approve, redirect. Any failure shows
                    // the message and redraws the working document.
                    if (this.CheckMaterialInSockForTransfer(this.docData, ref dtMaterialInStock)) {
                        if ((this.SaveDocument(ref resultText) == false)) {
                            this.msgResponse.Text = resultText;
                            this.CheckForWorkingDocument(this.staffID, ref resultText, ref this.docData);
                        }
                        else {
                            if ((this.ApproveDocument(ref this.docData, ref resultText) == false)) {
                                this.msgResponse.Text = resultText;
                                this.CheckForWorkingDocument(this.staffID, ref resultText, ref this.docData);
                            }
                            else {
                                Response.Redirect((("AddReduceStock.aspx?Action=2&DocumentID=" 
                                                + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                                                + (this.hdfDocumentShopID.Value + this.pms_url))))));
                            }
                        }
                    }
                    else {
                        // Short stock opens the shortage window. Only when
                        // AllowTranferWhenNoMaterialInStock is non-zero does the document still
                        // get saved and approved; with 0, the page stops with that window as the
                        // result.
                        dtconfigProperty = new System.Data.DataTable();
                        confignum = 0; //set default value.
                        dtconfigProperty = this.objDB.List("SELECT AllowTranferWhenNoMaterialInStock FROM property", this.objCnn);
                        if ((dtconfigProperty.Rows.Count > 0)) {
                            confignum = Conversions.ToInteger(dtconfigProperty.Rows[0]["AllowTranferWhenNoMaterialInStock"]);
                        }
                        else {
                            confignum = 0;
                        }
                        string Script = "";
                        Script = (("window.open(\'MaterialInSockForTransfer.aspx?Action=1&DocumentID=" 
                                    + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                                    + (this.hdfDocumentShopID.Value + ("&selInvID=" 
                                    + (this.ddlInv.SelectedValue + ("&selToInvID=" 
                                    + (this.ddlToInv.SelectedValue + (this.pms_url + "\',\'_blank\',\'location=1,status=1,scrollbars=1,width=800,height=600\')"))))))))));
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "KEY", Script, true);
                        if ((confignum != 0)) {
                            // The || short-circuits, so approval runs only after a successful
                            // save.
                            if (((this.SaveDocument(ref resultText) == false) 
                                        || (this.ApproveDocument(ref this.docData, ref resultText) == false))) {
                                this.msgResponse.Text = resultText;
                                this.CheckForWorkingDocument(this.staffID, ref resultText, ref this.docData);
                            }
                            else {
                                Response.Redirect((("AddReduceStock.aspx?Action=2&DocumentID=" 
                                                + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                                                + (this.hdfDocumentShopID.Value + this.pms_url))))));
                            }
                        }
                    }
                }
                else {
                    //check save document.
                    if ((this.SaveDocument(ref resultText) == false)) {
                        this.msgResponse.Text = resultText;
                        this.CheckForWorkingDocument(this.staffID, ref resultText, ref this.docData);
                    }
                    else {
                        if ((this.ApproveDocument(ref this.docData, ref resultText) == false)) {
                            this.msgResponse.Text = resultText;
                            this.CheckForWorkingDocument(this.staffID, ref resultText, ref this.docData);
                        }
                        else {
                            Response.Redirect((("AddReduceStock.aspx?Action=2&DocumentID=" 
                                            + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                                            + (this.hdfDocumentShopID.Value + this.pms_url))))));
                        }
                    }
                }
            }
            else {
                // Single quotes are removed so the message cannot end the alert's string literal
                // early.
                ClientScript.RegisterStartupScript(this.GetType(), "myalert", "alert('" + this.msgCheckMaterial.Replace("\'","") + "');", true);
            }
        }
    }
    
    /// <summary>
    /// Checked row boxes named chk post their DocDetailIDs, and ASP.NET joins several values with
    /// commas. For example, "12,15" becomes {12, 15}. With no box checked the field is null and
    /// nothing is deleted.
    /// </summary>
    protected void btnDelete_ServerClick(object sender, System.EventArgs e) {
        string id = Request.Form["chk"];
        int[] recordsToDelete = new int[0];
        string resultText = "";
        string temp = "";
        if (!string.IsNullOrEmpty(id)) {
            temp = id;
            if ((temp.IndexOf(",") >= 0)) {
                string[] split = temp.Split(new char[] {
                            ','});
                recordsToDelete = new int[0];
                for (int i = 0; (i 
                            <= (split.Length - 1)); i++) {
                    // CopyArray grows the array by one element and keeps the earlier entries, so
                    // after the loop it holds one ID per comma-separated part.
                    recordsToDelete = ((int[])(Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(recordsToDelete, new int[(recordsToDelete.Length + 1)])));
                    recordsToDelete[(recordsToDelete.Length - 1)] = Conversions.ToInteger(split[i]);
                }
            }
            else {
                recordsToDelete = new int[0];
                recordsToDelete = ((int[])(Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(recordsToDelete, new int[(recordsToDelete.Length + 1)])));
                recordsToDelete[(recordsToDelete.Length - 1)] = Conversions.ToInteger(temp);
            }
        }
        else {
            recordsToDelete = new int[0];
        }
        if ((recordsToDelete.Length > 0)) {
            // Deletion runs only in Actions 2 and 3; any other Action value does nothing.
            if ((Conversions.ToDouble(Request.QueryString["Action"]) == 2)) {
                if (this.DeleteMaterialInDocDetail(recordsToDelete, ref resultText)) {
                    Response.Redirect((("AddReduceStock.aspx?Action=2&DocumentID=" 
                                    + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                                    + (this.hdfDocumentShopID.Value + this.pms_url))))));
                }
                else {
                    this.msgResponse.Text = resultText;
                    this.CheckForWorkingDocument(this.staffID, ref resultText, ref this.docData);
                }
            }
            else {
                if ((Conversions.ToDouble(Request.QueryString["Action"]) == 3)) {
                    if (this.DeleteMaterialInDocDetail(recordsToDelete, ref resultText)) {
                        Response.Redirect((("AddReduceStock.aspx?Action=2&DocumentID=" 
                                        + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                                        + (this.hdfDocumentShopID.Value + this.pms_url))))));
                    }
                    else {
                        this.msgResponse.Text = resultText;
                        this.CheckForWorkingDocument(this.staffID, ref resultText, ref this.docData);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Rebuilds the destination list for the newly chosen source inventory.
    /// </summary>
    protected void ddlInv_SelectedIndexChanged(object sender, System.EventArgs e) {
        this.ToShopInfo(0, Conversions.ToInteger(this.ddlInv.SelectedValue));
    }
    
    /// <summary>
    /// Opens the report window for the current document and source inventory through a startup
    /// script.
    /// </summary>
    protected void btnPrint_ServerClick(object sender, System.EventArgs e) {
        string Script = "";
        Script = (("window.open(\'Report/CRReportTransferDocument.aspx?viewRPT=1&DocumentID=" 
                    + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                    + (this.hdfDocumentShopID.Value + ("&selInvID=" 
                    + (this.ddlInv.SelectedValue + (this.pms_url + "\',\'_blank\',\'location=1,status=1,scrollbars=1,width=980,height=600\')"))))))));
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "KEY", Script, true);
    }
    
    /// <summary>
    /// The search window receives the current Action and the document IDs. When the page is
    /// reopened with selMaterial and MaterialCode, ShowReport fills the edit row with that
    /// material.
    /// </summary>
    protected void btnSearchMaterial_ServerClick(object sender, System.EventArgs e) {
        if ((this.checkConHQ == true)) {
            string Script = "";
            Script = (("window.open(\'SearchMaterials.aspx?Action=" 
                        + (Request.QueryString["Action"] 
                        + ("&RequestFormID=AddReduceStock&DocumentID=" 
                        + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                        + (this.hdfDocumentShopID.Value + (this.pms_url + "\',\'_blank\',\'location=1,status=1,scrollbars=1,width=980,height=600\')"))))))));
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "KEY", Script, true);
        }
    }
    
    /// <summary>
    /// Opens the template search window with Action=5, IsFromAddReduceDoc=1, DisplayCurrentStock=1,
    /// the source inventory and the current type.
    /// </summary>
    protected void btnCreateDocumentfromTemplate_ServerClick(object sender, System.EventArgs e) {
        string Script = "";
        Script = (("window.open(\'SearchDocumentTemplate.aspx?Action=5&RequestFormID=AddReduceStock&DocumentID=" 
                    + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                    + (this.hdfDocumentShopID.Value + ("&selInvID=" 
                    + (this.ddlInv.SelectedValue + ("&DocumentTypeID=" 
                    + (Conversions.ToString(this.DocumentTypeID) + ("&IsFromAddReduceDoc=1&DisplayCurrentStock=1" 
                    + (this.pms_url + "\',\'_blank\',\'location=1,status=1,scrollbars=1,width=980,height=600\')")))))))))));
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "KEY", Script, true);
    }
    
    /// <summary>
    /// Rebuilds the type list for the new direction and takes its first type as DocumentTypeID for
    /// the rest of this request.
    /// </summary>
    protected void ddlAddReduce_SelectedIndexChanged(object sender, System.EventArgs e) {
        this.SearchDocumentType(((ClsWebInventory.Documents.AddReduceDocType)(Conversions.ToInteger(this.ddlAddReduce.SelectedValue))));
        this.DocumentTypeID = Conversions.ToInteger(this.ddlDocumentType.SelectedValue);
    }
    
    /// <summary>
    /// Shows the stock text packed into the selected unit's value; for example, "7|T" shows T. No
    /// query runs.
    /// </summary>
    protected void ddlUnit_SelectedIndexChanged(object sender, System.EventArgs e) {
        int unitLargeID = 0;
        string strCurrentStockAmount = "";
        this.RetrieveAllUnitValueFromUnitCombo(this.ddlUnit.SelectedValue, ref unitLargeID, ref strCurrentStockAmount);
        this.lbMaterialStock.Text = strCurrentStockAmount;
    }
    
    /// <summary>
    /// Reloads the page with only the identity and inventory values and no Action. Page_Load then
    /// takes the CheckForWorkingDocument path, which cancels a status-0 document.
    /// </summary>
    protected void btnHomePage_ServerClick(object sender, System.EventArgs e) {
        Response.Redirect((("AddReduceStock.aspx?ID=15056&Order=20&GroupID=25&LangID=" 
                        + (Request.QueryString["LangID"] 
                        + ("&StaffID=" 
                        + (Request.QueryString["StaffID"] 
                        + ("&StaffRoleID=" 
                        + (Request.QueryString["StaffRoleID"] + ("&InvenID=" + Request.QueryString["InvenID"])))))))));
    }
    
    /// <summary>
    /// Opens the multi-line edit window for the current document, with Action=6 and
    /// DisplayCurrentStock=1.
    /// </summary>
    protected void cmdEditMultipleDocDetail_ServerClick(object sender, System.EventArgs e) {
        string Text = "";
        Text = (("window.open(\'DocumentTemplate_EditMultiMaterials.aspx?Action=6&requestFormID=AddReduceStock&DocumentID=" 
                    + (this.hdfDocumentID.Value + ("&DocumentShopID=" 
                    + (this.hdfDocumentShopID.Value + ("&DisplayCurrentStock=1" 
                    + (this.pms_url + "\',\'_blank\',\'location=1,status=1,scrollbars=1,width=980,height=600\')")))))));
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "KEY", Text, true);
    }
    
    /// <summary>
    /// Tells the render methods which step caused the refresh. For Amount, ShowReport and
    /// SetMaterialInControl move focus to ddlUnit, and for Unit they move it to the save-line
    /// button. Initail marks a first render, and Code marks a code lookup.
    /// </summary>
    public enum FocusControl {
        
        /// <summary>
        /// Together with selMaterial, ShowReport uses Initail to open no existing line and to fill
        /// the edit row from MaterialCode instead.
        /// </summary>
        Initail = -1,
        
        Code = 0,
        
        Amount = 1,
        
        Price = 2,
        
        Unit = 3,
        
        Discount = 4,
        
        isDiscount = 5,
        
        VAT = 6,
    }
}
