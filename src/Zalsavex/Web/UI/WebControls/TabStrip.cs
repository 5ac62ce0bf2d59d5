/*
 * Builds a server-side tab strip as a two-row table. The header row holds one header per TabItem,
 * made of a left image, a text cell and a right image. The content row holds a panel containing
 * every tab's own panel, and only the selected one is displayed. CreateChildControls builds this
 * structure and CreateHeaderTables fills it. Each TabItem's OnPreRender then emits script lines
 * that pass its element IDs, taken from GetHeaderPanelID, GetCenterCellID and GetImagesIDs, to the
 * strip's client object. SelectedIndex is kept in view state and also sent through a hidden input,
 * so an index chosen in the browser is read back in LoadViewState.
 */
using System;
using System.Web;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Zalsavex.Web.UI.WebControls
{
    /// <summary>
    /// Represents a tab strip with various tab items
    /// </summary>
    [ToolboxData("<{0}:TabStrip runat=server Width=100 Height=100></{0}:TabStrip>"),
    Designer(typeof(TabStripDesgner)), Editor(typeof(TabEditor), typeof(ComponentEditor)), ParseChildren(true), PersistChildren(false)]
    public class TabStrip : JavaScriptCompositeControl
    {
        #region controls
        /// <summary>
        /// Represents the inner structure controls' table
        /// </summary>        
        Table contentTable = null;
        
        /// <summary>
        /// Represents the inner structure controls' header row
        /// </summary>
        TableRow headerRow = null;

        /// <summary>        
        /// Represents the inner structure controls' header cell
        /// </summary>
        TableCell headerCell = null;
                        
        /// <summary>
        /// Represents the inner structure controls' content row
        /// </summary>
        TableRow contentRow = null;

        /// <summary>
        /// Represents the inner structure controls' content cell
        /// </summary>
        TableCell contentCell = null;

        /// <summary>
        /// Represents a panel containing all tabs
        /// </summary>
        Panel containerPanel = new Panel();

        /// <summary>
        /// Represents the inner structure controls' header table
        /// </summary>        
        Table headerTable = null;

        /// <summary>
        /// Represents the inner structure controls' header items row
        /// </summary>
        TableRow headerItemRow = null;
        #endregion

        #region fields
        /// <summary>
        /// Assigned once in the constructor. Markup content for the Tabs inner property is added to
        /// it through the Tabs getter.
        /// </summary>
        private TabItemCollection items;
        /// <summary>
        /// Rebuilt on every CreateChildControls. Its UniqueID names the form field read in
        /// LoadViewState, and its ClientID is sent to the client as HiddenState.
        /// </summary>
        private HtmlInputHidden loadState;
        #endregion

        #region properties

        /// <summary>
        /// Gets a collection of all tab items
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        TemplateContainer(typeof(TabStrip)),
        Editor(typeof(TabItemCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
        PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        public TabItemCollection Tabs
        {
            // Read-only, so callers add and remove items but cannot replace the list itself.
            get { return items; }
        }

        /// <summary>
        /// Gets or sets the index of the selected tab
        /// </summary>
        [Browsable(true)]
        public int SelectedIndex 
        {
            get
            {
                // Unset means no selection. OnInit and CreateChildControls both store 0 when tabs
                // exist, so -1 normally shows only on a strip with no tabs.
                if(this.ViewState["SelectedIndex"] == null)
                    return -1;
                // Only the setter writes this key, and it stores an int, so the unboxing cast
                // matches.
                return (int)this.ViewState["SelectedIndex"];
            }

            set
            {
                // No range check here. A value at or past Tabs.Count throws in
                // CreateChildControls, while a negative value set after OnInit matches no tab, so
                // every panel gets display none.
                this.ViewState["SelectedIndex"] = value;
            }
        }

        #region images
        
        string[] _imagesUrl = null;
        /// <summary>
        /// Lazily filled from GetImagesUrl on first use. The array order defines the fallback
        /// indexes used throughout the class.
        /// </summary>
        private string[] ImagesUrl
        {
            get 
            {
                if(_imagesUrl == null)
                    _imagesUrl = GetImagesUrl();
                return _imagesUrl; 
            }
            set { _imagesUrl = value; }
        }
                
        /// <summary>
        /// Gets or sets the width of this control
        /// </summary>
        public override Unit Width
        {
            get { return base.Width; }
            // Tab panels follow the strip's width, but a percentage becomes 100% on each panel.
            // For example, Width 50% gives the strip 50% and each panel fills that, rather than
            // taking half of it again.
            set
            {
                base.Width = value;
                // In the constructor, items is assigned before Width is set, so this loop runs
                // over an empty list there.
                if(Tabs != null)
                {
                    for(int i = 0; i < Tabs.Count; i++)
                    {
                        if(Tabs[i].ContainerPanel != null)
                            Tabs[i].ContainerPanel.Width = !value.IsEmpty && value.Type == UnitType.Percentage ? new Unit("100%") : value;
                    }
                }
                // containerPanel is also given the width, though Render later clears base.Width,
                // not this one.
                containerPanel.Width = value;
            }
        }

        /// <summary>
        /// Gets or sets the height of this control
        /// </summary>
        public override Unit Height
        {
            // Reads containerPanel rather than the base style, and the setter never sets
            // base.Height. After Render clears containerPanel.Height, this returns Unit.Empty.
            get { return containerPanel.Height; }
            set
            {
                if(Tabs != null)
                {
                    for(int i = 0; i < Tabs.Count; i++)
                    {
                        if(Tabs[i].ContainerPanel != null)
                            Tabs[i].ContainerPanel.Height = value;
                    }
                }
                containerPanel.Height = value;
            }
        }

        /// <summary>
        /// Gets or sets the location of the left common tab image, visible when not selected
        /// </summary>
        [Category("Images"),
        Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)),
        UrlProperty,
        Bindable(true)]
        public string LeftTabImageUrl
        {
            get
            {
                // Null when never set. CreateHeaderTables and SetJavaScriptProperties then fall
                // back to the default ImagesUrl[0] for unselected tabs.
                return this.ViewState["LeftTabImageUrl"] == null ? null : this.ViewState["LeftTabImageUrl"].ToString();
            }
            set
            {
                this.ViewState["LeftTabImageUrl"] = value;
            }
        }
        /// <summary>
        /// Gets or sets the location of the right common tab image, visible when not selected
        /// </summary>
        [Category("Images"),
        Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)),
        UrlProperty,
        Bindable(true)]
        public string RightTabImageUrl
        {
            get
            {
                // Null when unset, in which case unselected tabs use the default ImagesUrl[2].
                return this.ViewState["RightTabImageUrl"] == null ? null : this.ViewState["RightTabImageUrl"].ToString();
            }
            set
            {
                this.ViewState["RightTabImageUrl"] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the location of the center tab image, visible when not selected
        /// </summary>
        [Category("Images"),
        Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)),
        UrlProperty,
        Bindable(true)]
        public string CenterTabImageUrl
        {
            get
            {
                // Null when unset, in which case the text cell's background for unselected tabs
                // uses the default ImagesUrl[1].
                return this.ViewState["CenterTabImageUrl"] == null ? null : this.ViewState["CenterTabImageUrl"].ToString();
            }
            set
            {
                this.ViewState["CenterTabImageUrl"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the location of the left common selected tab image
        /// </summary>
        [Category("Images"),
        Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)),
        UrlProperty,
        Bindable(true)]
        public string LeftSelectedTabImageUrl
        {
            get
            {
                // Null when unset, in which case the selected tab's left image falls back to
                // ImagesUrl[3].
                return this.ViewState["LeftSelectedTabImageUrl"] == null ? null : this.ViewState["LeftSelectedTabImageUrl"].ToString();
            }
            set
            {
                this.ViewState["LeftSelectedTabImageUrl"] = value;
            }
        }
        /// <summary>
        /// Gets or sets the location of the right common selected tab image
        /// </summary>
        [Category("Images"),
        Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)),
        UrlProperty,
        Bindable(true)]
        public string RightSelectedTabImageUrl
        {
            get
            {
                // Null when unset, in which case the selected tab's right image falls back to
                // ImagesUrl[5].
                return this.ViewState["RightSelectedTabImageUrl"] == null ? null : this.ViewState["RightSelectedTabImageUrl"].ToString();
            }
            set
            {
                this.ViewState["RightSelectedTabImageUrl"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the location of the center selected tab image
        /// </summary>
        [Category("Images"),
        Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)),
        UrlProperty,
        Bindable(true)]
        public string CenterSelectedTabImageUrl
        {
            get
            {
                // Null when unset, in which case the selected tab's center background falls back
                // to ImagesUrl[4].
                return this.ViewState["CenterSelectedTabImageUrl"] == null ? null : this.ViewState["CenterSelectedTabImageUrl"].ToString();
            }
            set
            {
                this.ViewState["CenterSelectedTabImageUrl"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the location of the left common mouse-over tab image
        /// </summary>
        [Category("Images"),
        Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)),
        UrlProperty,
        Bindable(true)]
        public string LeftOverTabImageUrl
        {
            get
            {
                // Used only in SetJavaScriptProperties, not in the server-built header. Null means
                // the default ImagesUrl[6].
                return this.ViewState["LeftOverTabImageUrl"] == null ? null : this.ViewState["LeftOverTabImageUrl"].ToString();
            }
            set
            {
                this.ViewState["LeftOverTabImageUrl"] = value;
            }
        }
        /// <summary>
        /// Gets or sets the location of the right common mouse-over tab image
        /// </summary>
        [Category("Images"),
        Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)),
        UrlProperty,
        Bindable(true)]
        public string RightOverImageUrl
        {
            get
            {
                // Used only in the client property list. Null means the default ImagesUrl[8].
                return this.ViewState["RightOverImageUrl"] == null ? null : this.ViewState["RightOverImageUrl"].ToString();
            }
            set
            {
                this.ViewState["RightOverImageUrl"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the location of the center mouse-over tab image
        /// </summary>
        [Category("Images"),
        Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)),
        UrlProperty]
        public string CenterOverTabImageUrl
        {
            get
            {
                // Used only in the client property list. Null means the default ImagesUrl[7].
                return this.ViewState["CenterOverTabImageUrl"] == null ? null : this.ViewState["CenterOverTabImageUrl"].ToString();
            }
            set
            {
                this.ViewState["CenterOverTabImageUrl"] = value;
            }
        }

        #endregion

        #region events
        /// <summary>
        /// Occurs when <see cref="SelectedIndex"/> property is changed on client side
        /// </summary>
        public string ClientSideOnSelectedIndexChange
        {
            // RegisterStartUpScripts assigns this text to the client object's
            // OnSelectedIndexChange as a quoted string, and only when it is not empty.
            get { return this.ViewState["ClientSideOnSelectedIndexChange"] == null ? null : this.ViewState["ClientSideOnSelectedIndexChange"].ToString(); }
            set { this.ViewState["ClientSideOnSelectedIndexChange"] = value; }
        }
        #endregion
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public TabStrip()
        {
            // Both 100-pixel defaults go through the overridden setters. Width lands on base.Width
            // and containerPanel, while Height lands only on containerPanel.
            this.EnableViewState = true;
            items = new TabItemCollection();
            Height = new Unit(100);
            Width = new Unit(100);
        }

        /// <summary>
        /// Child controls are built again here because tab items may be added after OnInit has
        /// already built them, and SelectedIndex may have been read back since.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // RecreateChildControls clears every child and builds a new hidden input, header table
            // and content table.
            RecreateChildControls();
        }

        #region private methods
        /// <summary>
        /// Creates the inner header content table
        /// </summary>
        private void CreateHeaderTables()
        {    
            // Each tab copies the strip's border and back colour onto its own panel before Render
            // clears them on the strip, after setting the parent has built the tab's children
            // with their default border.
            foreach(TabItem item in Tabs)
            {
                item.ParentTabStrip = this;
                item.ContainerPanel.BorderColor = this.BorderColor;
                item.ContainerPanel.BorderStyle = this.BorderStyle;
                item.ContainerPanel.BorderWidth = this.BorderWidth;
                item.ContainerPanel.BackColor = this.BackColor;

                // The header structure is fixed: cell, then panel p, then table t, then one row of
                // left image cell, text cell and right image cell. GetHeaderPanelID,
                // GetCenterCellID and GetImagesIDs reach into it by position with Controls[0], so
                // reordering or wrapping these controls changes what they return.
                TableCell cell = new TableCell();
                Panel p = new Panel();
                p.Style.Add("cursor", "default");
                p.Style.Add("font-family", "Arial");
                p.Style.Add("font-size", "12px");
                p.Style.Add("position", "relative");
                Table t = new Table();
                t.CellPadding = 0;
                t.CellSpacing = 0;
                TableRow r = new TableRow();
                TableCell c = new TableCell();
                Image i = new Image();
                // The selected tab uses the selected image or ImagesUrl[3], and the others use the
                // normal image or ImagesUrl[0]. For example, with SelectedIndex 1 only the second
                // tab gets the selected image.
                i.ImageUrl = Tabs.GetIndex(item) == SelectedIndex ?
                    LeftSelectedTabImageUrl == null ? ImagesUrl[3] : LeftSelectedTabImageUrl:
                    LeftTabImageUrl == null ? ImagesUrl[0] : LeftTabImageUrl;
                
                c.Style.Add("padding-left", "1px");
                c.Controls.Add(i);
                r.Cells.Add(c);

                c = new TableCell();
                c.Style.Add("padding-left", "8px");
                c.Style.Add("padding-right", "8px");
                // The center image goes into an inline CSS url(), which is not rewritten on
                // render, so a custom URL is resolved here with ResolveClientUrl. The left and
                // right images are assigned to Image.ImageUrl instead.
                string src = Tabs.GetIndex(item) == SelectedIndex ?
                    CenterSelectedTabImageUrl == null ? ImagesUrl[4] : this.ResolveClientUrl(CenterSelectedTabImageUrl) : 
                    CenterTabImageUrl == null ? ImagesUrl[1] : this.ResolveClientUrl(CenterTabImageUrl);
                c.Style.Add("background-image", "url(" + src + ")");
                c.Style.Add("background-repeat", "repeat-x");
                c.Font.Size = new FontUnit(8);
                c.Font.Name = "Arial";
                // HTML-encoded, so markup in a tab title shows as text.
                c.Text = HttpUtility.HtmlEncode(item.Text);
                c.Wrap = false;
                r.Cells.Add(c);
                
                c = new TableCell();
                i = new Image();
                i.ImageUrl = Tabs.GetIndex(item) == SelectedIndex ?
                    RightSelectedTabImageUrl == null ? ImagesUrl[5] : RightSelectedTabImageUrl :
                    RightTabImageUrl == null ? ImagesUrl[2] : RightTabImageUrl;
                c.Controls.Add(i);
                c.HorizontalAlign = HorizontalAlign.Left;
                c.VerticalAlign = VerticalAlign.Bottom;
                c.Style.Add("padding-right", "1px");
                r.Cells.Add(c);
                
                t.Rows.Add(r);

                p.Controls.Add(t);
                cell.Controls.Add(p);
                // Cells are appended in Tabs order, so a header cell's position equals its tab's
                // index. SetJavaScriptReferencies and the ID getters rely on this.
                this.headerItemRow.Cells.Add(cell);
                // Every tab becomes a child of the one shared containerPanel. Each tab's own
                // visibility is set in TabItem.OnPreRender.
                containerPanel.Controls.Add(item);                
            }
            // containerPanel is a field created once and reused by every rebuild.
            this.contentCell.Controls.Add(this.containerPanel);
        }
        #endregion

        #region Overrided control methods
        /// <summary>
        /// Overrided from Control
        /// </summary>
        protected override void CreateChildControls()
        {
            /// do nothing if no tabs are defined
            Controls.Clear();
            // The hidden field carries the index chosen in the browser back to the server on
            // postback; LoadViewState reads it by UniqueID. It exists even with no tabs.
            loadState = new HtmlInputHidden();
            Controls.Add(loadState);
            // With no tabs, nothing else is built, and headerItemRow stays null.
            if(Tabs.Count < 1)
                return;
            /// selected index cannot exceed the bounds
            if(SelectedIndex >= Tabs.Count)
                throw new System.Exception("Invalid argument index for property SelectedIndex.");
            // Defaults to the first tab only when nothing is stored, so an explicit value already
            // in view state is kept.
            if(ViewState["SelectedIndex"] == null && Tabs.Count > 0)
                SelectedIndex = 0;
            // The outer panel draws no border, since CreateHeaderTables copies the strip's border
            // onto each tab panel instead.
            containerPanel.BorderStyle = BorderStyle.None;
            containerPanel.BorderWidth = 0;
            contentTable = new Table();

            contentTable.CellPadding = 0;
            contentTable.CellSpacing = 0;
            // Copied when the children are built, so a later Width change reaches this table only
            // after a rebuild.
            contentTable.Width = this.Width;

            headerRow = new TableRow();
            headerCell = new TableCell();
            headerTable = new Table();
            headerItemRow = new TableRow();
            headerTable.Rows.Add(headerItemRow);
            headerTable.CellPadding = 0;
            headerTable.CellSpacing = 0;
            headerCell.Controls.Add(headerTable);
            headerRow.Cells.Add(headerCell);
            contentTable.Rows.Add(headerRow); 
            contentRow = new TableRow();
            contentCell = new TableCell();
            contentRow.Cells.Add(contentCell);
            contentTable.Rows.Add(contentRow);

            // Must run after headerItemRow and contentCell exist, because CreateHeaderTables
            // writes header cells and the container panel into them.
            CreateHeaderTables();
            Controls.Add(contentTable);
        }

        /// <summary>
        /// Overrided for client capabilities
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // Children are built before view state loads, so LoadViewState finds loadState and its
            // UniqueID. The Page_Load rebuild then runs with the final tabs and state.
            EnsureChildControls();   
            this.Page.Load += new EventHandler(Page_Load);         
            base.OnInit(e);
            // This catches a negative value from markup. When view state was empty,
            // EnsureChildControls has already stored 0.
            if(Tabs.Count > 0 && SelectedIndex < 0)
                SelectedIndex = 0;
        }
        #endregion
        #region internal methods
        /// <summary>
        /// Returns the ClientID of panel p in that tab's header cell. index must be below
        /// Tabs.Count, and headerItemRow is null when there are no tabs.
        /// </summary>
        internal string GetHeaderPanelID(int index)
        {
            return headerItemRow.Cells[index].Controls[0].ClientID;
        }

        internal string GetCenterCellID(int index)
        {
            // Follows the path cell, panel, table, row 0, cell 1 to reach the text cell whose
            // background carries the center image.
            return ((Table)headerItemRow.Cells[index].Controls[0].Controls[0]).Rows[0].Cells[1].ClientID;
        }

        internal string[] GetImagesIDs(int index)
        {
            // Order is left image, center cell, then right image. The middle entry is a cell ID
            // because that image is a CSS background, not an Image control.
            string[] results = new string[3];
            TableRow r = ((Table)headerItemRow.Cells[index].Controls[0].Controls[0]).Rows[0];
            results[0] = r.Cells[0].Controls[0].ClientID;
            results[1] = r.Cells[1].ClientID;
            results[2] = r.Cells[2].Controls[0].ClientID;
            return results;
        }

        internal string[] GetImagesUrl()
        {
            // This order fixes the index scheme used across the class: 0 to 2 normal, 3 to 5
            // selected, 6 to 8 mouse-over, each as left, center, right.
            return new string[] {
                GetUrl("left.png"),
                GetUrl("center.jpg"),
                GetUrl("right.png"),
                GetUrl("leftSelected.png"),
                GetUrl("centerSelected.png"),
                GetUrl("rightSelected.png"),
                GetUrl("leftOver.png"),
                GetUrl("centerOver.png"),
                GetUrl("rightOver.png")
            };
        }
        #endregion
        #region view state and rendering
        protected override object SaveViewState()
        {
            // Writes SelectedIndex into the hidden input so it renders with the current value. The
            // second slot of the returned array is not read by LoadViewState, which takes the
            // index from the posted form instead.
            loadState.Value = SelectedIndex.ToString();  
            return new object[] { base.SaveViewState(), loadState.Value };
        }

        protected override void LoadViewState(object savedState)
        {
            EnsureChildControls();            
            // savedState is the two-element array from SaveViewState, and only element 0 is
            // restored.
            base.LoadViewState(((object[])savedState)[0]);
            // A posted hidden value overrides the view-state index, so a tab chosen in the browser
            // wins. int.Parse throws if the posted text is not an integer.
            if(!string.IsNullOrEmpty(Page.Request.Form[loadState.UniqueID]))
                SelectedIndex = int.Parse(Page.Request.Form[loadState.UniqueID]);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            //Reset the tab strip when not in design mode
            if(!DesignMode)
            {
                // These values were already copied onto each tab panel, so they are cleared to
                // keep the outer element from drawing them again. Render runs after SaveViewState,
                // so the cleared values do not reach view state. In design mode they stay visible.
                BorderColor = System.Drawing.Color.Empty;
                BorderStyle = BorderStyle.None;
                BorderWidth = Unit.Empty;
                BackColor = System.Drawing.Color.Empty;
                containerPanel.Height = Unit.Empty;
                base.Width = Unit.Empty;
            }
            CustomRender(writer);
        }
        #endregion

        #region overrided functionality for integrated script
        protected override string ScriptClassName
        {
            // Returned to the base class as the client class name. TabItem's script lines use
            // TabViewItemCS separately.
            get { return "TabViewCS"; }
        }

        protected override void RegisterScripts(List<string> scripts)
        {
            // Manifest resource name of the client script, added to the list the base class
            // collects.
            scripts.Add("Zalsavex.Web.UI.WebControls.TabStrip.Resources.TabViewScript.js");
        }

        protected override void SetJavaScriptReferencies()
        {
            // One header cell per tab by index. Each handler passes that index to the client
            // object's Select, Over or Out, so cell order must match Tabs order.
            for(int i = 0; i < items.Count; i++)
            {
                headerItemRow.Cells[i].Attributes["onclick"] = this.JavaScriptInstance + ".Select(" + i + ");";
                headerItemRow.Cells[i].Attributes["onmouseover"] = this.JavaScriptInstance + ".Over(" + i + ");";
                headerItemRow.Cells[i].Attributes["onmouseout"] = this.JavaScriptInstance + ".Out(" + i + ");";
            }
        }

        protected override void SetJavaScriptProperties(ClientPropertyCollection properties)
        {
            // SelectedIndex is boxed, so the object constructor marks it IsString false. Unlike
            // CreateHeaderTables, every custom URL here is resolved with ResolveUrl, and the
            // mouse-over images appear only in this list.
            properties.Add(new ClientProperty("SelectedIndex", SelectedIndex));
            properties.Add(new ClientProperty("SelectedImages[0]", LeftSelectedTabImageUrl == null ? ImagesUrl[3]: this.ResolveUrl(LeftSelectedTabImageUrl)));
            properties.Add(new ClientProperty("SelectedImages[1]", CenterSelectedTabImageUrl == null ? ImagesUrl[4] : this.ResolveUrl(CenterSelectedTabImageUrl)));
            properties.Add(new ClientProperty("SelectedImages[2]", RightSelectedTabImageUrl == null ? ImagesUrl[5] : this.ResolveUrl(RightSelectedTabImageUrl)));
            properties.Add(new ClientProperty("TabImages[0]", LeftTabImageUrl == null ? ImagesUrl[0] : this.ResolveUrl(LeftTabImageUrl)));
            properties.Add(new ClientProperty("TabImages[1]", CenterTabImageUrl == null ? ImagesUrl[1] : this.ResolveUrl(CenterTabImageUrl)));
            properties.Add(new ClientProperty("TabImages[2]", RightTabImageUrl == null ? ImagesUrl[2] : this.ResolveUrl(RightTabImageUrl)));
            properties.Add(new ClientProperty("OverImages[0]", LeftOverTabImageUrl == null ? ImagesUrl[6] : this.ResolveUrl(LeftOverTabImageUrl)));
            properties.Add(new ClientProperty("OverImages[1]", CenterOverTabImageUrl == null ? ImagesUrl[7] : this.ResolveUrl(CenterOverTabImageUrl)));
            properties.Add(new ClientProperty("OverImages[2]", RightOverImageUrl == null ? ImagesUrl[8] : this.ResolveUrl(RightOverImageUrl)));
            // Gives the client object the ClientID of the field whose posted value LoadViewState
            // reads.
            properties.Add(new ClientProperty("HiddenState", loadState.ClientID));
        }

        protected override void RegisterStartUpScripts(List<JavaScriptManager.ScriptBlock> blocks)
        {
            // Keyed by UniqueID plus "_start", so each strip on a page gets its own start block.
            JavaScriptManager.ScriptBlock start = new JavaScriptManager.ScriptBlock(this.UniqueID + "_start");
            if(!string.IsNullOrEmpty(ClientSideOnSelectedIndexChange))
                start.AddFormatSentece("{0}.OnSelectedIndexChange = '{1}';", JavaScriptInstance, HttpUtility.JavaScriptStringEncode(ClientSideOnSelectedIndexChange));
            // Start is added last, after OnSelectedIndexChange is assigned. The instance name is
            // joined into the text rather than passed as a format argument.
            start.AddFormatSentece(JavaScriptInstance + ".Start();");
            blocks.Add(start);
        }        
        #endregion
    }

    /// <summary>
    /// Defines the editor for the tab items
    /// </summary>
    public class TabItemCollectionEditor : CollectionEditor
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TabItemCollectionEditor(Type type) : base(type) { }

        /// <summary>
        /// Creates a collection-editing form
        /// </summary>
        protected override CollectionEditor.CollectionForm CreateCollectionForm()
        {
            /// create an editor for the tab strip
            try
            {
                // Opens TabEditor on the strip being edited. Any failure, such as Context.Instance
                // not being a TabStrip, is swallowed, and the collection form is still returned.
                TabEditor tabEditor = new TabEditor();
                tabEditor.EditComponent((TabStrip)Context.Instance);
            }
            catch {}
            return new CollectionEditorForm(this);
        }

        private class CollectionEditorForm : CollectionForm
        {
            public CollectionEditorForm(CollectionEditor editor) : base(editor) 
            {
                // Placed above the screen at 100 by 100, and it closes itself once shown, so the
                // stock collection form does not stay on screen.
                StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                Width = 100;
                Height = 100;
                Top = -100;
                Shown += new EventHandler(CollectionEditorForm_Shown);
            }

            private void CollectionEditorForm_Shown(object sender, EventArgs e)
            {
                Close();
            }

            protected override void OnEditValueChanged()
            {
                /// do nothing so you cannot change tabs
            }
        }
    }

    /// <summary>
    /// Represents an individual tab item
    /// </summary>
    [DefaultBindingProperty("Text"),
    DefaultProperty("Text"),
    Designer(typeof(TabEditor)),
    Browsable(false)]
    public class TabItem : CompositeControl
    {
        #region controls
        /// <summary>
        /// Gets the container panel for this tab item
        /// </summary>
        internal Panel ContainerPanel
        {
            get { return containerPanel; }
        }

        /// <summary>
        /// Represents the container panel
        /// </summary>
        Panel containerPanel = new Panel();
        #endregion
        #region fields
        /// <summary>
        /// Represents the parent strip
        /// </summary>
        TabStrip _parentTabStrip = null;

        /// <summary>
        /// Represents the content of this tab item
        /// </summary>
        ITemplate _view;
        #endregion
        #region events
        #endregion
        #region properties
        /// <summary>
        /// Gets the parent strip control containing this item
        /// </summary>
        internal TabStrip ParentTabStrip
        {
            get { return _parentTabStrip; }
            set 
            {
                // Builds this item's children at once so containerPanel picks up the strip's size.
                // If the children already exist, EnsureChildControls does nothing and the size is
                // not copied again here.
                _parentTabStrip = value;
                EnsureChildControls();                
            }
        }

        /// <summary>
        /// Gets or sets the text associated with this item
        /// </summary>
        [Browsable(true),
        Category("Appearance"),
        Bindable(true),
        Description("The text to display for this Tab.")]
        public string Text
        {
            get
            {
                // Stored under the view-state key Title, not Text.
                return ViewState["Title"] == null ? null : ViewState["Title"].ToString();
            }

            set
            {
                ViewState["Title"] = value;
            }
        }

        #region images
        #endregion

        /// <summary>
        /// Gets or sets the content of this tab item
        /// </summary>
        [Browsable(false),
        DefaultValue(null),
        PersistenceMode(PersistenceMode.InnerProperty),
        TemplateContainer(typeof(TabStrip)),
        MergableProperty(false)]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public ITemplate ContentTemplate
        {
            get { return _view; }
            set { _view = value; }
        }
        #endregion
        #region overrided methods
        /// <summary>
        /// Overrided from CompositeControl
        /// </summary>
        protected override void CreateChildControls()
        {
            Controls.Clear();
            // The defaults are 100 by 100 with a one-pixel solid border. The size is replaced when
            // a parent is set, and CreateHeaderTables then overwrites the border with the strip's
            // border.
            containerPanel.Height = 100;
            containerPanel.Width = 100;
            containerPanel.BorderStyle = BorderStyle.Solid;
            containerPanel.BorderWidth = 1;
            containerPanel.Style.Add("position", "relative");
            // Template content goes inside the panel, so the panel is this item's only direct
            // child.
            if(ContentTemplate != null)
                ContentTemplate.InstantiateIn(containerPanel);
            if(ParentTabStrip != null)
            {
                // Width comes from the strip's base.Width, and Height from the strip's
                // containerPanel, through its Height getter.
                containerPanel.Width = ParentTabStrip.Width;
                containerPanel.Height = ParentTabStrip.Height;
            }
            containerPanel.Style.Add("padding", "5px 5px 5px 5px");
            Controls.Add(containerPanel);
        }

        protected override void OnPreRender(EventArgs e)
        {
            // ParentTabStrip must be set by now, and this item must be in its Tabs. Otherwise
            // index is -1 and the header ID getters below cannot find a cell.
            int index = ParentTabStrip.Tabs.GetIndex(this);
            if(!DesignMode)
            {
                // Only the selected tab's panel is displayed. The sizes are copied again because
                // Width or Height may have changed since the children were built.
                ContainerPanel.Style["display"] = ParentTabStrip.SelectedIndex == index ? "block" : "none";
                ContainerPanel.Width = ParentTabStrip.Width;
                containerPanel.Height = ParentTabStrip.Height;
            }
            // One block per item, keyed by its UniqueID. It fills Items[index] of the strip's
            // client object with the item, panel, center cell, header panel and three image IDs,
            // plus the escaped title.
            JavaScriptManager.ScriptBlock b = new JavaScriptManager.ScriptBlock(this.UniqueID);
            b.AddFormatSentece("{0}.Items[{1}] = new TabViewItemCS('{2}');", ParentTabStrip.JavaScriptInstance, index, this.ClientID);
            b.AddFormatSentece("{0}.Items[{1}].Panel = '{2}';", ParentTabStrip.JavaScriptInstance, index, containerPanel.ClientID);
            b.AddFormatSentece("{0}.Items[{1}].CenterCell = '{2}';", ParentTabStrip.JavaScriptInstance, index, ParentTabStrip.GetCenterCellID(index));
            // The title sits inside a single-quoted literal, so it is escaped first.
            b.AddFormatSentece("{0}.Items[{1}].Title = '{2}';", ParentTabStrip.JavaScriptInstance, index, EscapeJavaScriptString(Text));   
            b.AddFormatSentece("{0}.Items[{1}].HeaderPanel = '{2}';", ParentTabStrip.JavaScriptInstance, index, ParentTabStrip.GetHeaderPanelID(index));   
            string[] ids = ParentTabStrip.GetImagesIDs(index);
            for(int i = 0; i < ids.Length; i++)
                b.AddFormatSentece("{0}.Items[{1}].Images[" + i + "] = '{2}';", ParentTabStrip.JavaScriptInstance, index, ids[i]);
            // Registered in PreRender, after the strip's header cells exist, so the ID getters
            // above can find them.
            b.Register(this.Page.ClientScript, this.GetType());
            base.OnPreRender(e);
        }

        private static string EscapeJavaScriptString(string value)
        {
            // Null or empty values come back unchanged.
            if(string.IsNullOrEmpty(value))
                return value;
            StringBuilder sb = new StringBuilder(value.Length);
            foreach(char ch in value)
            {
                switch(ch)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\'': sb.Append("\\'"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '<': sb.Append("\\u003c"); break;
                    case '>': sb.Append("\\u003e"); break;
                    case '&': sb.Append("\\u0026"); break;
                    case '\u2028': sb.Append("\\u2028"); break;
                    case '\u2029': sb.Append("\\u2029"); break;
                    default:
                        if(ch < ' ')
                            sb.Append("\\u").Append(((int)ch).ToString("x4"));
                        else
                            sb.Append(ch);
                        break;
                }
            }
            return sb.ToString();
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // When the strip has not set the parent, the fifth ancestor is used: containerPanel,
            // contentCell, contentRow, contentTable, then TabStrip. The cast throws if the item
            // sits anywhere else.
            if(ParentTabStrip == null)
            {
                if(Parent != null)
                    ParentTabStrip = (TabStrip)Parent.Parent.Parent.Parent.Parent;
            }
        }
        #endregion
    }
    
    /// <summary>
    /// Represents the itemsof a TabStrip control
    /// </summary>
    public class TabItemCollection : List<TabItem>
    {
        /// <summary>
        /// Gets the index of the specified item in the collection
        /// </summary>
        public int GetIndex(TabItem item)
        {
            // Compares by reference, so it finds this exact instance, and returns -1 when the item
            // is absent.
            int result = -1;
            for(int i = 0; i < Count; i++)
                if(item == this[i])
                {
                    result = i;
                    break;
                }
            return result;
        }
    }
}
