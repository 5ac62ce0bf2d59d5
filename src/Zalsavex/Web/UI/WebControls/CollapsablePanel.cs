/*
 * A templated web control draws a header row above a content row that holds the template's
 * controls, and the browser can collapse or expand that content. The header row has a toggle
 * image, a title and a hidden state field. CreateChildControls rebuilds the table tree on each
 * call and reuses a single content panel created with the control. The overridden script hooks
 * give a client class name, a script resource, element IDs, image URLs and handler names to a
 * client-side instance, and SetJavaScriptReferencies wires the image click to that instance. The
 * collapsed flag lives in view state, and on postback it is replaced by the value posted in the
 * hidden field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing.Design;
using System.Web;
using JavaScriptManager;

namespace Zalsavex.Web.UI.WebControls
{
    #region GetStarted

    [ToolboxData("<{0}:CollapsablePanel runat=server><ContentTemplate></ContentTemplate></{0}:CollapsablePanel>")]
    [Designer(typeof(CollapsablePanelDesgner))]
    [DefaultProperty("Title")]
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class CollapsablePanel : JavaScriptCompositeControl
    {
        #region Declaraciones

        /// <summary>
        /// These controls are recreated by every CreateChildControls call, so references kept from
        /// an earlier build point to controls that are no longer in the tree.
        /// </summary>
        private Table principalTable;
        private TableRow headerRow;
        private TableCell headerCell;
        private TableRow contentRow;
        private TableCell contentCell;
        /// <summary>
        /// The panel is created with the control rather than in CreateChildControls. This lets the
        /// Height, Width and ContentTemplateCssClass setters write to it before any child controls
        /// exist, and each rebuild adds this same instance again.
        /// </summary>
        private Panel contentPanel = new Panel();
        private ITemplate _contentTemplate;
        private Table headerTable;
        private TableRow titleRow;
        private TableCell imageCell;
        private System.Web.UI.WebControls.Image collapseImage;
        private TableCell titleCell;
        private Label titleLabel;
        /// <summary>
        /// Carries the collapsed state as "true" or "false". SetJavaScriptReferencies fills it, and
        /// LoadViewState reads the posted value back by its UniqueID.
        /// </summary>
        private HtmlInputHidden stateHiddenField;

        #endregion



        public CollapsablePanel()
        {
            // Title, the image URLs, the header CSS class, the handler names and Collapsed are all
            // kept in ViewState, so this control relies on view state to keep them across
            // postbacks.
            EnableViewState = true;
        }
        #region Propiedades tipo String

        /// <summary>
        /// Obtiene o establece la clase cascada que tendrá el header
        /// </summary>
        [DefaultValue("")]
        [Category("Styles")]
        public string HeaderRowCssClass
        {
            get
            {
                // Returns null, not an empty string, when never set. CreateHeaderTable applies the
                // class to the title row only when it is non-empty, but assigns it to both header
                // cells either way.
                return (ViewState["HeaderRowCssClass"] == null) ? null : ViewState["HeaderRowCssClass"].ToString();
            }
            set
            {
                ViewState["HeaderRowCssClass"] = value;
            }
        }



        /// <summary>
        /// Obtiene o establece la clase cascada que tendrá el content template
        /// </summary>
        [DefaultValue("")]
        public string ContentTemplateCssClass
        {
            get
            {
                // Stored on the content panel itself rather than in this control's ViewState
                // dictionary.
                return contentPanel.CssClass;
            }
            set
            {
                contentPanel.CssClass = value;
            }
        }

        /// <summary>
        /// Obtiene o establece el alto del componente
        /// </summary>
        public override Unit Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                // The content panel gets fixed sizes only. For example, 300px makes the panel
                // 300px, while 50% or an empty value makes it 100% so it fills its cell.
                base.Height = value;
                if (value.IsEmpty || value.Type == UnitType.Percentage)
                    contentPanel.Height = new Unit("100%");
                else
                    contentPanel.Height = value;
            }
        }

        /// <summary>
        /// Obtiene o establece el ancho del componente
        /// </summary>
        public override Unit Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                // Same mapping as Height, for example 400px gives the panel 400px and 80% gives it
                // 100%. CreateChildControls separately sizes the outer table from this value.
                base.Width = value;
                if (value.IsEmpty || value.Type == UnitType.Percentage)
                    contentPanel.Width = new Unit("100%");
                else
                    contentPanel.Width = value;
            }

        }

        /// <summary>
        /// Obtiene o establece el título del componente
        /// </summary>
        [DefaultValue("")]
        [Bindable(true)]
        [Localizable(true)]
        [Category("Appearance")]
        public string Title
        {
            get
            {
                // Null when unset, which makes CreateHeaderTable show the control's ID instead. An
                // empty string is kept and shows an empty title.
                return (ViewState["Title"] == null) ? null : ViewState["Title"].ToString();
            }
            set
            {
                ViewState["Title"] = value;
            }
        }

        [Browsable(false)]
        public Panel ContentPanel
        {
            // Exposes the same panel the template is instantiated into, so page code can reach the
            // template's controls through it.
            get { return contentPanel; }
        }

        #endregion

        #region Propiedades tipo Url

        /// <summary>
        /// Instantiated into contentPanel by CreateContentPanel, and only outside design mode.
        /// </summary>
        [TemplateContainer(typeof(CollapsablePanel))]
        [TemplateInstance(TemplateInstance.Single)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Browsable(false)]
        [MergableProperty(false)]
        [DefaultValue(null)]
        public ITemplate ContentTemplate
        {
            get { return _contentTemplate; }
            set { _contentTemplate = value; }
        }

        /// <summary>
        /// Obtiene o establece la url de la imagen minimizado
        /// </summary>
        [Bindable(true)]
        [Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor))]
        [DefaultValue("")]
        [UrlProperty()]
        public string MinimizeImageUrl
        {
            get
            {
                // The image shown while the panel is expanded. When unset, the plus/minus
                // fallbacks use GetUrl("minus.gif").
                return (ViewState["MinimizeImageUrl"] == null) ? null : ViewState["MinimizeImageUrl"].ToString();
            }
            set
            {
                ViewState["MinimizeImageUrl"] = value;
            }
        }

        /// <summary>
        /// Obtiene o establece la url de la imagen maximizado
        /// </summary>
        [Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor))]
        [Bindable(true)]
        [DefaultValue("")]
        [UrlProperty()]
        public string MaximizeImageUrl
        {
            get
            {
                // The image shown while the panel is collapsed. When unset, the fallbacks use
                // GetUrl("plus.gif").
                return (ViewState["MaximizeImageUrl"] == null) ? null : ViewState["MaximizeImageUrl"].ToString();
            }
            set
            {
                ViewState["MaximizeImageUrl"] = value;
            }
        }

        #endregion

        #region Propiedades tipo Color

        /// <summary>
        /// Obtiene o establece el color de la fila del header
        /// </summary>
        [DefaultValue(typeof(Color), "")]
        [TypeConverter(typeof(WebColorConverter))]
        public virtual Color HeaderBackColor
        {
            get
            {
                return (ViewState["HeaderBackColor"] == null) ? Color.Empty : (Color)ViewState["HeaderBackColor"];
            }
            set
            {
                ViewState["HeaderBackColor"] = value;
            }
        }

        #endregion

        #region Propiedades Boleanas

        /// <summary>
        /// Establece o obtiene un valor que indica si el componente a sido colapsado
        /// </summary>
        public bool Collapsed
        {
            get
            {
                // An unset entry reads as false, so a new panel starts expanded.
                return (ViewState["Collapsed"] != null) && Convert.ToBoolean(ViewState["Collapsed"]);
            }
            set
            {
                ViewState["Collapsed"] = value;
            }
        }

        #endregion

        #region Métodos adicionales

        /// <summary>
        /// Builds the header's inner table. An image cell and a title cell go into titleRow, and
        /// the hidden state field sits in the title cell next to the label.
        /// </summary>
        private void CreateHeaderTable()
        {
            headerTable = new Table();
            headerTable.CellPadding = 0;
            headerTable.CellSpacing = 0;
            headerTable.Width = new Unit("100%");

            titleRow = new TableRow();
            if (!string.IsNullOrEmpty(HeaderRowCssClass))
                titleRow.CssClass = HeaderRowCssClass;

            imageCell = new TableCell();
            imageCell.CssClass = HeaderRowCssClass;
            collapseImage = new System.Web.UI.WebControls.Image();
            // The image is chosen here only when the control is on a page, using null tests. For
            // example, Collapsed with no MaximizeImageUrl gives GetUrl("plus.gif").
            // SetJavaScriptReferencies sets the URL again using IsNullOrEmpty tests.
            if (Page != null)
                collapseImage.ImageUrl = (Collapsed) ? ((null == MaximizeImageUrl) ? GetUrl("plus.gif") : MaximizeImageUrl) : ((null == MinimizeImageUrl) ? GetUrl("minus.gif") : MinimizeImageUrl);
            imageCell.Style.Add("padding-left", "3px");
            imageCell.Controls.Add(collapseImage);

            titleRow.Cells.Add(imageCell);
            headerTable.Rows.Add(titleRow);

            titleCell = new TableCell();
            titleLabel = new Label();
            // For example, Title null and ID "pnlData" gives the label text "pnlData".
            titleLabel.Text = (null != Title) ? Title : ID;

            titleCell.Wrap = false;
            titleCell.Style.Add("padding-left", "7px");
            titleCell.Width = new Unit("100%");
            titleCell.CssClass = HeaderRowCssClass;
            titleCell.Controls.Add(titleLabel);

            // Its value is left empty here and set later by SetJavaScriptReferencies.
            stateHiddenField = new HtmlInputHidden();
            titleCell.Controls.Add(stateHiddenField);

            titleRow.Cells.Add(titleCell);
            headerTable.Rows.Add(titleRow);
        }

        private void CreateContentPanel()
        {
            // In design mode the template is not instantiated, so the designer sees an empty
            // content panel.
            if (!DesignMode && contentPanel != null && ContentTemplate != null)
            {
                // The panel outlives a rebuild, so the template's controls from the last build go
                // first.
                contentPanel.Controls.Clear();
                ContentTemplate.InstantiateIn(contentPanel);
            }
        }

        #endregion

        #region Implementación de los métodos del control

        /// <summary>
        /// Renderiza los controles hijos
        /// </summary>
        protected override void CreateChildControls()
        {
            // Removes the previous build so repeated calls do not stack duplicate tables.
            Controls.Clear();
            principalTable = new Table();

            // The outer table is widened by 10 pixels for any non-percentage width. For example,
            // Width 200px gives 210, while 80% is copied as is. An empty Width leaves the table
            // unsized.
            if (!base.Width.IsEmpty)
            {
                switch (base.Width.Type)
                {
                    case UnitType.Percentage:
                        principalTable.Width = base.Width;
                        break;
                    default:
                        principalTable.Width = (int)(base.Width.Value + 10);
                        break;
                }
            }
            headerRow = new TableRow();
            headerCell = new TableCell();
            // Both cells copy the control's border settings. Unit, Color and BorderStyle are value
            // types, so the cells keep these values when Render later clears the control's own.
            headerCell.BorderColor = base.BorderColor;
            headerCell.BorderStyle = base.BorderStyle;
            headerCell.BorderWidth = base.BorderWidth;

            CreateHeaderTable();
            headerCell.Controls.Add(headerTable);
            headerRow.Cells.Add(headerCell);

            principalTable.Rows.Add(headerRow);

            contentRow = new TableRow();
            contentCell = new TableCell();
            contentCell.BorderColor = base.BorderColor;
            contentCell.BorderStyle = base.BorderStyle;
            contentCell.BorderWidth = base.BorderWidth;

            // The template is instantiated into the panel before the panel is placed in the
            // content cell.
            CreateContentPanel();
            contentCell.Controls.Add(contentPanel);
            contentRow.Cells.Add(contentCell);

            principalTable.Rows.Add(contentRow);
            Controls.Add(principalTable);
        }

        /// <summary>
        /// Renderiza el control
        /// </summary>
        /// <param name="writer">HtmlTextWriter</param>
        protected override void Render(HtmlTextWriter writer)
        {
            // Design mode renders only the built table. It relies on CreateChildControls having
            // already set principalTable.
            if (DesignMode)
                principalTable.RenderControl(writer);
            else
            {
                // Clears the control's own size and border before CustomRender. The table, cells
                // and panel already hold copies, which this leaves untouched. Height and Width are
                // cleared through base so the overridden setters do not reset the content panel to
                // 100%.
                base.Height = Unit.Empty;
                base.Width = Unit.Empty;
                BorderWidth = Unit.Empty;
                BorderStyle = BorderStyle.NotSet;
                BorderColor = Color.Empty;

                CustomRender(writer);
            }
        }

        #endregion

        #region Renderización de recursos

        #region Scripts
        /// <summary>
        /// Nombre de javascript
        /// </summary>
        protected override string ScriptClassName
        {
            get
            {
                return "CollapsablePanelCS";
            }
        }

        /// <summary>
        /// Registra los scripts
        /// </summary>
        /// <param name="scripts"></param>
        protected override void RegisterScripts(List<string> scripts)
        {
            scripts.Add("Zalsavex.Web.UI.WebControls.CollapsablePanel.Resources.CollapsablePanelScript.js");
        }
        #endregion

        #region Referencias en tiempo de ejecución

        /// <summary>
        /// Establece las referencias a imágenes y otros recursos en tiempo de ejecución
        /// </summary>
        protected override void SetJavaScriptReferencies()
        {
            // Clicking the image calls Click on the client instance named by JavaScriptInstance.
            collapseImage.Attributes.Add("onclick", JavaScriptInstance + ".Click();");

            // The content row's starting visibility follows Collapsed, so the page first appears
            // in the server's state.
            if (Collapsed)
                contentRow.Style.Add("display", "none");
            else
                contentRow.Style["display"] = "block";

            // Unlike CreateHeaderTable, this uses IsNullOrEmpty, so an empty URL also falls back
            // to plus.gif or minus.gif.
            collapseImage.ImageUrl = (Collapsed) ? ((string.IsNullOrEmpty(MaximizeImageUrl)) ? GetUrl("plus.gif") : MaximizeImageUrl) : ((string.IsNullOrEmpty(MinimizeImageUrl)) ? GetUrl("minus.gif") : MinimizeImageUrl);
            // Writes "true" or "false", which bool.Parse in LoadViewState accepts when the form is
            // posted back.
            stateHiddenField.Value = Collapsed.ToString().ToLower();
        }

        #endregion

        #region Javascript Properties

        /// <summary>
        /// Establece las propiedade de javascript 
        /// </summary>
        /// <param name="properties">Colección de propiedades</param>
        protected override void SetJavaScriptProperties(ClientPropertyCollection properties)
        {
            // Custom URLs are passed through ResolveUrl for the client. The element IDs below let
            // the client instance find the content row, image, panel and hidden field.
            properties.Add(new ClientProperty("MaximizeUrl", (string.IsNullOrEmpty(MaximizeImageUrl)) ? GetUrl("plus.gif") : ResolveUrl(MaximizeImageUrl)));
            properties.Add(new ClientProperty("MinimizeUrl", (string.IsNullOrEmpty(MinimizeImageUrl)) ? GetUrl("minus.gif") : ResolveUrl(MinimizeImageUrl)));
            properties.Add(new ClientProperty("ContentRow", contentRow.ClientID));
            properties.Add(new ClientProperty("IsMinimized", Collapsed.ToString().ToLower(), false));
            properties.Add(new ClientProperty("Image", collapseImage.ClientID));
            properties.Add(new ClientProperty("ContentDiv", contentPanel.ClientID));
            properties.Add(new ClientProperty("Hidden", stateHiddenField.ClientID));
        }

        #endregion


        #region RegisterStartUpBlocks

        protected override void RegisterStartUpScripts(System.Collections.Generic.List<ScriptBlock> blocks)
        {
            // The key joins the type name, UniqueID and a suffix, so each panel on a page
            // registers its own block.
            ScriptBlock block = new ScriptBlock(GetType().FullName + UniqueID + "_AddEvents");
            // Handler names are set only when given, and are JavaScript-string encoded so a quote
            // in a name cannot end the literal. The block is added even when both are empty.
            if (!string.IsNullOrEmpty(ClientSideOnExpanded))
                block.AddFormatSentece("{0}.OnExpanded = '{1}';", JavaScriptInstance, HttpUtility.JavaScriptStringEncode(ClientSideOnExpanded));
            if (!string.IsNullOrEmpty(ClientSideOnCollapsed))
                block.AddFormatSentece("{0}.OnCollapsed = '{1}';", JavaScriptInstance, HttpUtility.JavaScriptStringEncode(ClientSideOnCollapsed));
            blocks.Add(block);
        }

        #endregion

        #endregion

        #region ViewStates

        /// <summary>
        /// Guarda los estados del componente
        /// </summary>
        protected override object SaveViewState()
        {
            // Saves a two-item array whose first item holds the base view state.
            return new object[] { base.SaveViewState(), Collapsed };
        }

        /// <summary>
        /// Carga los estados del componente
        /// </summary>
        /// <param name="savedState"></param>
        protected override void LoadViewState(object savedState)
        {
            // Only the first item of the saved array is restored here; Collapsed is also stored in
            // the ViewState dictionary.
            base.LoadViewState(((object[])savedState)[0]);
            // Builds the child controls so that stateHiddenField exists and its UniqueID can be
            // used to look up the posted value.
            EnsureChildControls();
            // A non-empty posted value overrides Collapsed from view state, while a missing or
            // empty one keeps it. Any text other than true or false, in any case, makes bool.Parse
            // throw.
            if (Page.IsPostBack && !string.IsNullOrEmpty(Page.Request.Form[stateHiddenField.UniqueID]))
                Collapsed = bool.Parse(Page.Request.Form[stateHiddenField.UniqueID]);
        }

        #endregion

        #region Eventos

        #region ClientSide
        /// <summary>
        /// Obtiene o establece el evento clientOnExpanded
        /// </summary>
        [Themeable(false)]
        [Bindable(true)]
        [DefaultValue("")]
        public string ClientSideOnExpanded
        {
            get
            {
                // Returns an empty string rather than null, which RegisterStartUpScripts treats as
                // no handler.
                return (ViewState["ClientSideOnExpanded"] == null) ? string.Empty : ViewState["ClientSideOnExpanded"].ToString();
            }
            set
            {
                ViewState["ClientSideOnExpanded"] = value;
            }
        }

        /// <summary>
        /// Obtiene o establece el evento clientSideOnCollapsed
        /// </summary>
        [Themeable(false)]
        [Bindable(true)]
        [DefaultValue("")]
        public string ClientSideOnCollapsed
        {
            get
            {
                // Same empty-string default as ClientSideOnExpanded, and it is checked the same
                // way in RegisterStartUpScripts.
                return (ViewState["ClientSideOnCollapsed"] == null) ? string.Empty : ViewState["ClientSideOnCollapsed"].ToString();
            }
            set
            {
                ViewState["ClientSideOnCollapsed"] = value;
            }
        }
        #endregion
        #endregion


        
    }
        #endregion
}
