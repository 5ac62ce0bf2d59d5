/*
 * Server control that draws a three-state check box as a state image and a text label in a one-row
 * table, with the state kept in view state. Each rebuild of the child controls first takes the
 * state from the posted value of a hidden input, then picks the image for that state from
 * per-state URL arrays that are filled from embedded resources. At pre-render, enabled boxes
 * register page-wide JavaScript arrays of image URLs, and the base class registers the script
 * file, a client instance object and the mouse handlers. With AutoPostBack a click also posts
 * back, and RaisePostBackEvent then fires CheckStateChanged.
 */
using System;
using System.ComponentModel;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections.Generic;

using JavaScriptManager;
using System.Web.UI;


namespace Zalsavex.Web.UI.WebControls
{
    public sealed class CheckBoxThreeState : JavaScriptCompositeControl,
        IPostBackEventHandler
    {

        #region Componentes

        private Table containerTable;
        private TableRow row;
        private Image checkImage;
        private HtmlInputHidden checkHiddenState;
        private Label checkText;

        #endregion

        #region Propiedades

        [Category("Appearance")]
        [Bindable(true)]
        public string Text
        {
            // Returns null when Text has never been set.
            get { return ViewState["Text"] == null ? null : ViewState["Text"].ToString(); }
            set { ViewState["Text"] = value; }
        }

        [Category("Appearance")]
        public TextAlign TextAlign
        {
            // Stored as an int and cast back on read; when unset the label sits to the right of
            // the image.
            get { return ViewState["TextAlign"] == null ? TextAlign.Right : (TextAlign)ViewState["TextAlign"]; }
            set { ViewState["TextAlign"] = (int)value; }
        }

        [Category("Behavior")]
        public CheckState CheckState
        {
            get { return ViewState["CheckState"] == null ? CheckState.Unchecked : (CheckState)ViewState["CheckState"]; }
            // Keeps Checked in step: any state whose numeric value is above zero sets Checked to
            // true. The image arrays are indexed by (int)CheckState, so the values must stay 0, 1
            // and 2 in the order SetImageUrls fills.
            set { ViewState["Checked"] = (int)value > 0; ViewState["CheckState"] = (int)value; }
        }

        [Category("Behavior")]
        [Bindable(true)]
        public bool Checked
        {
            get { return ViewState["Checked"] == null ? false : Convert.ToBoolean(ViewState["Checked"]); }
            // True maps to CheckState.Checked and false to CheckState.Unchecked through the
            // CheckState setter, which already writes Checked; the last assignment stores the same
            // value again.
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; ViewState["Checked"] = value; }
        }

        [Bindable(true)]
        [Category("Behavior")]
        public bool ThreeState
        {
            // Defaults to true when unset; it is passed to the client script as ThreeState.
            get { return ViewState["ThreeState"] == null ? true : Convert.ToBoolean(ViewState["ThreeState"]); }
            set { ViewState["ThreeState"] = value; }
        }

        /// <summary>
        /// The four image sets, each indexed by (int)CheckState; SetImageUrls fills them while
        /// child controls are built, and they are empty before that.
        /// </summary>
        private string[] images = new string[3];
        private string[] overImages = new string[3];
        private string[] downImages = new string[3];
        private string[] disabledImages = new string[3];

        public event EventHandler CheckStateChanged;

        [Bindable(true)]
        [Category("Behavior")]
        public bool AutoPostBack
        {
            get { return ViewState["AutoPostBack"] == null ? false : Convert.ToBoolean(ViewState["AutoPostBack"]); }
            set { ViewState["AutoPostBack"] = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The empty handler keeps CheckStateChanged non-null, because RaisePostBackEvent invokes
        /// the event without a null check.
        /// </summary>
        public CheckBoxThreeState()
        {
            CheckStateChanged += new EventHandler(CheckBoxThreeState_CheckStateChanged);
        }
        #endregion

        #region Eventos

        private void CheckBoxThreeState_CheckStateChanged(object sender, EventArgs e)
        {
           
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Slot 0 is unchecked, 1 checked and 2 indeterminate in every set; GetUrl resolves each
        /// file name to an embedded resource under this type's Resources folder.
        /// </summary>
        private void SetImageUrls()
        {
            images[0] = GetUrl("UnChecked.png");
            images[1] = GetUrl("Checked.png");
            images[2] = GetUrl("Indeterminate.png");

            disabledImages[0] = GetUrl("UnCheckedDisabled.png");
            disabledImages[1] = GetUrl("CheckedDisabled.png");
            disabledImages[2] = GetUrl("IndeterminateDisabled.png");

            overImages[0] = GetUrl("UnCheckedOver.png");
            overImages[1] = GetUrl("CheckedOver.png");
            overImages[2] = GetUrl("IndeterminateOver.png");

            downImages[0] = GetUrl("UnCheckedDown.png");
            downImages[1] = GetUrl("CheckedDown.png");
            downImages[2] = GetUrl("IndeterminateDown.png");
        }

        protected override void CreateChildControls()
        {
            // Clearing first keeps a second build from adding duplicate children.
            this.Controls.Clear();

            // The hidden input joins the control tree before its UniqueID is read, so the ID
            // carries this control's naming prefix and matches the posted field name.
            checkHiddenState = new HtmlInputHidden();
            this.Controls.Add(checkHiddenState);

            #region State Version 2
            try
            {
                // The posted value is read straight from the request because child controls are
                // rebuilt before post data is loaded. A missing, unparsable or unknown value
                // leaves the view-state value in place.
                if (this.Page.Request != null && this.Page.Request.Form[checkHiddenState.UniqueID] != null)
                {
                    int state = int.Parse(this.Page.Request.Form[checkHiddenState.UniqueID]);
                    if (Enum.IsDefined(typeof(CheckState), state))
                        this.CheckState = (CheckState)state;
                }

            }
            catch { }
            #endregion
            
            #region UI Screeen

            containerTable = new Table();
            
            TableCell cell = new TableCell();

            checkImage = new Image();

            SetImageUrls();

            // Disabled boxes take the disabled set. For example, an enabled box in state 1 shows
            // images[1], the URL built from Checked.png.
            string[] currentImages = this.Enabled ? images : disabledImages;
            checkImage.ImageUrl = currentImages[(int)CheckState];
            cell.Controls.Add(checkImage);

            TableCell cell2 = new TableCell();
            cell2.Wrap = false;

            checkText = new Label();
            // In the designer an empty Text is replaced by the ID in brackets, e.g. "[chk1]".
            if(string.IsNullOrEmpty(this.Text) && this.DesignMode)
                checkText.Text = "[" + this.ID + "]";
            else
                checkText.Text = Text;

            cell2.Controls.Add(checkText);

            row = new TableRow();
            // TextAlign.Left puts the label cell before the image cell; any other value puts the
            // image first.
            if (TextAlign == TextAlign.Left)
            {
                row.Cells.Add(cell2);
                row.Cells.Add(cell);
            }
            else
            {
                row.Cells.Add(cell);
                row.Cells.Add(cell2);
            }

            containerTable.Rows.Add(row);
            this.Controls.Add(containerTable);

            #endregion
        }

        protected override void OnPreRender(EventArgs e)
        {
            string[] currentImages = this.Enabled ? images : disabledImages;

            #region Imagenes de JS

            // The key is the type's full name, so every instance of this control on the page
            // produces the same key. With Enabled true, currentImages is the enabled set, so the
            // arrays registered below always hold enabled images.
            ScriptBlock block = new ScriptBlock(this.GetType().FullName);
            
            block.AddSentence("var checkBTS_Images = new Array(3);");
            block.AddFormatSentece("checkBTS_Images[0] = '{0}';", currentImages[0]);
            block.AddFormatSentece("checkBTS_Images[1] = '{0}';", currentImages[1]);
            block.AddFormatSentece("checkBTS_Images[2] = '{0}';", currentImages[2]);

            if (this.Enabled)
            {
                block.AddSentence("var checkBTS_OverImages = new Array(3);");
                block.AddFormatSentece("checkBTS_OverImages[0] = '{0}';", overImages[0]);
                block.AddFormatSentece("checkBTS_OverImages[1] = '{0}';", overImages[1]);
                block.AddFormatSentece("checkBTS_OverImages[2] = '{0}';", overImages[2]);

                block.AddSentence("var checkBTS_DownImages = new Array(3);");
                block.AddFormatSentece("checkBTS_DownImages[0] = '{0}';", downImages[0]);
                block.AddFormatSentece("checkBTS_DownImages[1] = '{0}';", downImages[1]);
                block.AddFormatSentece("checkBTS_DownImages[2] = '{0}';", downImages[2]);

                // The arrays are page-wide and only the handlers of enabled boxes read them, so a
                // disabled box must not take the block's key before an enabled one registers it.
                block.Register(this.ClientScript,this.GetType());
            }
            #endregion

            // The base call runs the client hooks below (script includes, instance properties and
            // handler attributes) after the image block has been handled.
            base.OnPreRender(e);
        }

        #endregion

        #region JavaScriptCompositControl
        /// <summary>
        /// Name of the client-side constructor that the base class calls for each instance.
        /// </summary>
        protected override string ScriptClassName
        {
            get { return "CheckBoxThreeStateCS"; }
        }

        protected override void RegisterScripts(List<string> scripts)
        {
            // Manifest name of the embedded client script that holds this control's JavaScript
            // class.
            scripts.Add("Zalsavex.Web.UI.WebControls.CheckBoxThreeState.Resources.CheckBoxThreeStateScript.js");
        }

        protected override void SetJavaScriptReferencies()
        {
            if (this.Enabled)
            {
                // Each handler calls a method on the per-instance client object named ClientID
                // plus "_", e.g. "chk1_.Click();". Disabled boxes get no handlers.
                this.Attributes["onclick"] = this.ClientID + CLIENT_ISTANCE_INDENTIFIER + ".Click();";
                this.Attributes["onmouseover"] = this.ClientID + CLIENT_ISTANCE_INDENTIFIER + ".Over();";
                this.Attributes["onmousedown"] = this.ClientID + CLIENT_ISTANCE_INDENTIFIER + ".Down();";
                this.Attributes["onmouseout"] = this.ClientID + CLIENT_ISTANCE_INDENTIFIER + ".Out();";

                // The postback call is appended to the same onclick attribute after Click(). Its
                // "ChangeState" argument is not read by RaisePostBackEvent.
                if (AutoPostBack)
                    this.Attributes["onclick"] += ClientScript.GetPostBackEventReference(this, "ChangeState");
            }
        }

        protected override void SetJavaScriptProperties(ClientPropertyCollection properties)
        {
            properties.Add(new ClientProperty("Image", checkImage.ClientID));
            // Lowercased because C# prints bools as True or False, while JavaScript literals are
            // true or false.
            properties.Add(new ClientProperty("ThreeState", ThreeState.ToString().ToLower(), false));
            properties.Add(new ClientProperty("State", (int)CheckState, false));
            properties.Add(new ClientProperty("HiddenState", checkHiddenState.ClientID));
        }

        /// <summary>
        /// This control adds no startup blocks.
        /// </summary>
        protected override void RegisterStartUpScripts(List<ScriptBlock> blocks)
        {
        }

        #endregion
        #region IPostBackEventHandler Members

        /// <summary>
        /// Fires whenever this control's postback arrives, even if the state did not change. The
        /// new state was already read from the hidden input when child controls were built.
        /// </summary>
        public void RaisePostBackEvent(string eventArgument)
        {
            CheckStateChanged(this, EventArgs.Empty);
        }

        #endregion
    }
}
