/*
 * Renders a date picker as a composite web control: a text box that cancels typing and pasting, a
 * calendar image, and a hidden pop-up calendar. The pop-up has a header with month arrows, month
 * and year selectors and a close image, above a content area and a clear-date row.
 * CreateChildControls builds the tree; at run time CreateCalendar also creates the pop-up controls
 * whose ClientIDs, image URLs, names and styles SetJavaScriptProperties hands to the client
 * script, while SetJavaScriptReferencies wires their DOM events to that script instance, so both
 * depend on the tree being built first. SelectedDate writes the display format into the text box
 * and a fixed day/month/year string into a hidden field, and reads only the hidden field back.
 * Settings live in ViewState, and size, font and fore colour are forwarded to the text box.
 */
using System;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Zalsavex.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Drawing;
using System.Globalization;

namespace Zalsavex.Web.UI.WebControls
{
    /// <summary>
    /// Sealed composite control; the toolbox markup sets Width, which this class forwards to the
    /// text box rather than to a wrapper.
    /// </summary>
    [Designer(typeof(SpeackyCalendarDesgner))]
    [ToolboxData("<{0}:SpeackyCalendar runat=server Width=75 ></{0}:SpeackyCalendar>")]
    public sealed class SpeackyCalendar : JavaScriptCompositeControl
    {
        #region Controls

        /// <summary>
        /// Twelve names per language, reached through MonthNames with the month minus one as index;
        /// Formatting also takes the first three letters for the short month form.
        /// </summary>
        string[] spanishMonthNames = new string[] { "Enero", "Febrero", "Marzo", "Abril", "Mayo", "Junio", "Julio", "Agosto", "Septiembre", "Octubre", "Noviembre", "Diciembre" };
        string[] englishMonthNames = new string[] { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };
        /// <summary>
        /// Indexed by DayOfWeek, so index 0 is Sunday; the English names are already three letters
        /// long, so the long and short day tokens in Formatting give the same text for English.
        /// </summary>
        string[] spanishDayNames = new string[] { "Domingo", "Lunes", "Martes", "Miercoles", "Jueves", "Viernes", "Sabado" };
        string[] englishDayNames = new string[] { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };
        /// <summary>
        /// Picked by the numeric value of Lang, both for the week-number column heading and for the
        /// WeekString client property.
        /// </summary>
        string[] weekWord = new string[] { "Sem", "Wee" };

        /// <summary>
        /// CreateCalendar replaces this instance on each run-time build; in design mode
        /// CreateCalendar is not called, so this initial panel is the one kept.
        /// </summary>
        Panel calendarPanel = new Panel();

        /// <summary>
        /// The pop-up tables, rows, panels and images below are assigned while CreateCalendar runs,
        /// which happens only outside design mode; several are read later for their ClientIDs.
        /// </summary>
        Table calendarTable;
        TableRow calendarRow;
        TableCell calendarCell;

        Table headerTable;
        TableRow headerRow;
        TableCell headerCell;

        Panel captionPanel;

        Panel spanLeftPanel;
        HtmlImage leftImage;

        Panel spanRight;
        HtmlImage rightImage;

        Panel spanMonth;
        Label positionMonth;
        Label monthToInner;
        HtmlImage monthImage;

        Panel spanYear;
        Label positionYear;
        Label yearToInner;
        HtmlImage yearImage;

        Panel contentPanel;

        HtmlImage closeImage;
        HtmlImage clearImage;

        Panel selectMonthPanel;
        Panel selectYearPanel;

        Label clearLabel;

        Table containerTable;
        TableRow containerRow;
        TableCell cell;

        /// <summary>
        /// Holds the date as day/month/year text and is what SelectedDate reads;
        /// CreateChildControls adds it last, outside the container table.
        /// </summary>
        HiddenField dateHiddenField = new HiddenField();
        /// <summary>
        /// Created once with the control, so Width, Height, Font and ForeColor set on this control
        /// land on the same text box across rebuilds.
        /// </summary>
        internal TextBox dateTextBox = new TextBox();
        /// <summary>
        /// Shown beside the text box inside imageLabel; ShowImage toggles its visibility and its
        /// client click opens the pop-up.
        /// </summary>
        internal System.Web.UI.WebControls.Image calendarImage = new System.Web.UI.WebControls.Image();
        /// <summary>
        /// Wraps the calendar image; its ClientID goes to the script as ImageSpan.
        /// </summary>
        Label imageLabel = new Label();

        #endregion
        #region Properties

        [Browsable(false)]
        public DateTime SelectedDate
        {
            get
            {
                // An empty or never-set hidden field gives DateTime's default value, 1 January of
                // year 1, rather than an exception.
                if (!String.IsNullOrEmpty(dateHiddenField.Value))
                {
                    try
                    {
                        // Expects day/month/year split by '/': "24/09/1983" gives parts 24, 09 and
                        // 1983 and the date 24 September 1983; fewer than three parts, non-numeric
                        // text or an impossible date such as 31/02 throws and ends in the catch.
                        String[] Temp = dateHiddenField.Value.Split('/');
                        return (new System.DateTime(int.Parse(Temp[2]), int.Parse(Temp[1]), int.Parse(Temp[0])));
                    }
                    catch
                    {
                        // Any parse failure is returned as the default DateTime, so a malformed
                        // value reads the same as no value.
                        return (new DateTime());
                    }
                }
                else
                    return (new DateTime());
            }
            set
            {
                // The text box gets the display Format; "dd mmmm yyyy" in Spanish gives "24
                // Septiembre 1983".
                dateTextBox.Text = Formatting(value, Format);
                // The hidden field is written with the "dd/mm/yyyy" pattern of Formatting, where
                // "mm" is the month number, so the getter can split it back into day, month and
                // year regardless of the display Format.
                dateHiddenField.Value = Formatting(value, "dd/mm/yyyy");
            }
        }

        #region "Iconos"

        /// <summary>
        /// The image URL properties share one pattern: stored in ViewState and null when never set;
        /// callers turn null into a built-in image from GetUrl and pass any set value through
        /// ResolveUrl.
        /// </summary>
        [Category("Images"),
        DefaultValue(""),
        UrlProperty,
        Bindable(true),
        Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, " +
            "PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public String LeftImageUrl
        {
            get
            {
                return (ViewState["LeftImageUrl"] == null) ? null : ViewState["LeftImageUrl"].ToString();
            }
            set
            {
                ViewState["LeftImageUrl"] = value;
            }
        }

        /// <summary>
        /// Used only as LeftUrls[1] for the client script; no server control shows it.
        /// </summary>
        [Category("Images"),
        DefaultValue(""),
        UrlProperty,
        Bindable(true),
        Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, " +
            "PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public String LeftOverImageUrl
        {
            get
            {
                return (ViewState["LeftOverImageUrl"] == null) ? null : ViewState["LeftOverImageUrl"].ToString();
            }
            set
            {
                ViewState["LeftOverImageUrl"] = value;
            }
        }

        /// <summary>
        /// Used for the right arrow image in the header and as RightUrls[0] for the script.
        /// </summary>
        [Category("Images"),
       DefaultValue(""),
       UrlProperty,
       Bindable(true),
       Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, " +
           "PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public String RightImageUrl
        {
            get
            {
                return (ViewState["RightImageUrl"] == null) ? null : ViewState["RightImageUrl"].ToString();
            }
            set
            {
                ViewState["RightImageUrl"] = value;
            }
        }

        /// <summary>
        /// Used only as RightUrls[1] for the client script.
        /// </summary>
        [Category("Images"),
        DefaultValue(""),
        UrlProperty,
        Bindable(true),
        Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, " +
            "PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public String RightOverImageUrl
        {
            get
            {
                return (ViewState["RightOverImageUrl"] == null) ? null : ViewState["RightOverImageUrl"].ToString();
            }
            set
            {
                ViewState["RightOverImageUrl"] = value;
            }
        }

        /// <summary>
        /// Used only as DropUrls[1] for the client script.
        /// </summary>
        [Category("Images"),
        DefaultValue(""),
        UrlProperty,
        Bindable(true),
        Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, " +
            "PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public String DropOverImageUrl
        {
            get
            {
                return (ViewState["DropOverImageUrl"] == null) ? null : ViewState["DropOverImageUrl"].ToString();
            }
            set
            {
                ViewState["DropOverImageUrl"] = value;
            }
        }

        /// <summary>
        /// One URL serves the month and year drop arrows and DropUrls[0].
        /// </summary>
        [Category("Images"),
        DefaultValue(""),
        UrlProperty,
        Bindable(true),
        Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, " +
            "PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public String DropImageUrl
        {
            get
            {
                return (ViewState["DropImageUrl"] == null) ? null : ViewState["DropImageUrl"].ToString();
            }
            set
            {
                ViewState["DropImageUrl"] = value;
            }
        }

        /// <summary>
        /// Used for the close image in the header and again as the CloseImageUrl client property.
        /// </summary>
        [Category("Images"),
        DefaultValue(""),
        UrlProperty,
        Bindable(true),
        Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, " +
            "PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public String CloseImageUrl
        {
            get
            {
                return (ViewState["CloseImageUrl"] == null) ? null : ViewState["CloseImageUrl"].ToString();
            }
            set
            {
                ViewState["CloseImageUrl"] = value;
            }
        }


        /// <summary>
        /// Name of the client-side class for this control, returned to the base class.
        /// </summary>
        protected override string ScriptClassName
        {
            get
            {
                return "CalendarCS";
            }
        }

        #endregion
        #region Lang

        /// <summary>
        /// Spanish names when Lang is Spanish, English names for any other value.
        /// </summary>
        string[] DayNames
        {
            get
            {
                return Lang == CalendarLang.Spanish ? spanishDayNames : englishDayNames;
            }
        }
        #endregion
        #region Overrides

        /// <summary>
        /// Width and Height are those of the text box, so the pop-up keeps its own fixed table
        /// widths whatever is set here.
        /// </summary>
        public override Unit Width
        {
            get
            {
                return dateTextBox.Width;
            }
            set
            {
                dateTextBox.Width = value;
            }
        }

        public override Unit Height
        {
            get
            {
                return dateTextBox.Height;
            }
            set
            {
                dateTextBox.Height = value;
            }
        }

        /// <summary>
        /// Font changes are made through the text box's own FontInfo, which this getter returns.
        /// </summary>
        public override System.Web.UI.WebControls.FontInfo Font
        {
            get
            {
                return dateTextBox.Font;
            }
        }

        /// <summary>
        /// Unlike the other image URLs, this value is given to the Image control as set, without
        /// ResolveUrl here.
        /// </summary>
        [Category("Behavior"),
       DefaultValue(""),
       UrlProperty,
       Bindable(true),
        Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, " +
            "PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public String ImageUrl
        {
            get
            {
                return (ViewState["ImageUrl"] == null) ? null : ViewState["ImageUrl"].ToString();
            }
            set
            {
                ViewState["ImageUrl"] = value;
            }
        }
        #endregion
        #region "CalendarVisible"
        /// <summary>
        /// Reads false when ViewState has no entry.
        /// </summary>
        internal bool CalendarVisible
        {
            get
            {
                return ViewState["CalendarVisible"] == null ? false : Convert.ToBoolean(ViewState["CalendarVisible"]);
            }
            set
            {
                ViewState["CalendarVisible"] = value;
            }
        }
        #endregion
        #region Lang
        /// <summary>
        /// Stored as an int so ViewState holds a plain number; the getter casts it back and
        /// defaults to Spanish when unset.
        /// </summary>
        public CalendarLang Lang
        {
            get
            {
                return ViewState["Lang"] == null ? CalendarLang.Spanish : (CalendarLang)ViewState["Lang"];
            }
            set
            {
                ViewState["Lang"] = (int)value;
            }
        }
        #endregion
        #region MonthNames

        /// <summary>
        /// Same language choice as DayNames; feeds the month label, Formatting and the MonthNames
        /// client array.
        /// </summary>
        string[] MonthNames
        {
            get
            {
                return Lang == CalendarLang.Spanish ? spanishMonthNames : englishMonthNames;
            }
        }
        #endregion
        #region ShowWeekNumber

        /// <summary>
        /// Adds a week column and widens the header table from 218 to 248 pixels and the pop-up
        /// table from 220 to 250; it is also sent to the script as a script boolean.
        /// </summary>
        public bool ShowWeekNumber
        {
            get
            {
                return ViewState["ShowWeekNumber"] == null ? false : Convert.ToBoolean(ViewState["ShowWeekNumber"]);
            }
            set
            {
                ViewState["ShowWeekNumber"] = value;
            }
        }
        #endregion
        #region FormatShow

        /// <summary>
        /// Formatting replaces the tokens in a fixed order and also handles hh, nn, ss and a/p
        /// beyond those in the description; only the text box uses it, while the hidden field
        /// always uses dd/mm/yyyy.
        /// </summary>
        [Browsable(true), Category("Appearance"),
        Description("Date format:\nyyyy to year, example: 1983\nmmmm month name, example: September\nmmm short month name, example: Sep\nmm month number, example 09\ndddd day name, example: Saturday\nddd short day name, example: Sat\ndd day number, example: 24"),
        DefaultValue("dd/mm/yyyy")]
        public String Format
        {
            get
            {
                return ViewState["Format"] == null ? "dd/mm/yyyy" : ViewState["Format"].ToString();
            }
            set
            {
                ViewState["Format"] = value;
            }
        }
        #endregion
        #region ClearDateText

        /// <summary>
        /// Text of the clear-date label at the bottom of the pop-up; "Clear Date" when unset.
        /// </summary>
        public string ClearDateText
        {
            get
            {
                return ViewState["ClearDateText"] == null ? "Clear Date" : ViewState["ClearDateText"].ToString();
            }
            set
            {
                ViewState["ClearDateText"] = value;
            }
        }
        #endregion
        #region "Displays"
        /// <summary>
        /// The style properties expose private style objects created with the control and seeded by
        /// the constructor; markup fills them as inner properties, and builders copy their values
        /// into controls when they run, so later changes reach only controls built afterwards.
        /// </summary>
        [Category("Styles"),
        DefaultValue(""),
        PersistenceModeAttribute(PersistenceMode.InnerProperty),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TableItemStyle DayStyle
        {
            get
            {
                return _dayStyle;
            }
        }

        [Category("Styles"),
        DefaultValue(""),
        PersistenceModeAttribute(PersistenceMode.InnerProperty),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TableItemStyle HeaderStyle
        {
            get
            {
                return _headerStyle;
            }
        }

        [Category("Styles"),
        DefaultValue(""),
        PersistenceModeAttribute(PersistenceMode.InnerProperty),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TableItemStyle HeaderItemStyle
        {
            get
            {
                return _headerItemStyle;
            }
        }

        TableItemStyle _headerHoverItemStyle;
        /// <summary>
        /// Only sent to the client, as the CSS text that GetStyle builds; no server control copies
        /// it.
        /// </summary>
        [Category("Styles"),
        DefaultValue(""),
        PersistenceModeAttribute(PersistenceMode.InnerProperty),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TableItemStyle HeaderHoverItemStyle
        {
            get
            {
                if (_headerHoverItemStyle == null) _headerHoverItemStyle = new TableItemStyle(ViewState); 
                return _headerHoverItemStyle;
            }
        }

        /// <summary>
        /// Copied onto the pop-up panel; only its BackColor is also applied to the calendar table.
        /// </summary>
        [Category("Styles"),
        DefaultValue(""),
        PersistenceModeAttribute(PersistenceMode.InnerProperty),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Style CalendarStyle
        {
            get
            {
                return _calendarStyle;
            }
            set
            {
                _calendarStyle = value;
            }
        }

        /// <summary>
        /// Registered as a page CSS class in RegisterScripts and sent as DayNamesClass; day-name
        /// cells copy it only when not in design mode.
        /// </summary>
        [Category("Styles"),
        DefaultValue(""),
        PersistenceModeAttribute(PersistenceMode.InnerProperty),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TableItemStyle DayNamesStyle
        {
            get
            {
                return _dayNamesStyle;
            }
        }

        /// <summary>
        /// Copied onto the cell that holds the clear-date label.
        /// </summary>
        [Category("Styles"),
        DefaultValue(""),
        PersistenceModeAttribute(PersistenceMode.InnerProperty),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Style ClearDateStyle
        {
            get
            {
                return _clearDateStyle;
            }
            set
            {
                _clearDateStyle = value;
            }
        }
        #endregion

        /// <summary>
        /// Forwarded to the text box; the pop-up cells take their colours from the style properties
        /// instead.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                return dateTextBox.ForeColor;
            }
            set
            {

                dateTextBox.ForeColor = value;
            }
        }

        /// <summary>
        /// Reads and writes the Visible flag of the calendar image directly.
        /// </summary>
        public bool ShowImage
        {
            get
            {
                return calendarImage.Visible;
            }
            set
            {
                calendarImage.Visible = value;
            }
        }
        #endregion
        #region Colors

        /// <summary>
        /// Field initializers run before the constructor body, so these style objects already exist
        /// when the constructor seeds them.
        /// </summary>
        private TableItemStyle _dayStyle = new TableItemStyle();
        /// <summary>
        /// Replaced in CreateCalendarTable by the cell that holds the header table.
        /// </summary>
        TableCell _headCell = new TableCell();
        private TableItemStyle _headerStyle = new TableItemStyle();
        private TableItemStyle _headerItemStyle = new TableItemStyle();
        private Style _calendarStyle = new Style();
        private TableItemStyle _dayNamesStyle = new TableItemStyle();
        private Style _clearDateStyle = new TableItemStyle();

        /// <summary>
        /// Seeds the default look: a blue header background, bordered bold white Arial header
        /// items, a white bordered pop-up and 10px Verdana for day names, days and the clear-date
        /// row.
        /// </summary>
        public SpeackyCalendar()
        {
            HeaderStyle.BackColor = Color.FromName("#0000aa");
            _headerHoverItemStyle = new TableItemStyle();

            HeaderItemStyle.BorderStyle = BorderStyle.Solid;
            HeaderItemStyle.BorderWidth = new Unit(1);
            HeaderItemStyle.BorderColor = Color.FromName("#3366FF");
            HeaderItemStyle.Font.Name = "Arial";
            HeaderItemStyle.Font.Size = new FontUnit(8);
            HeaderItemStyle.Font.Bold = true;
            HeaderItemStyle.ForeColor = Color.White;

            CalendarStyle.BackColor = Color.White;
            CalendarStyle.BorderColor = Color.Gray;
            CalendarStyle.BorderWidth = new Unit(1);
            CalendarStyle.BorderStyle = BorderStyle.Solid;

            DayNamesStyle.Font.Name = "Verdana";
            DayNamesStyle.Font.Size = new FontUnit("10px");
            DayNamesStyle.Font.Bold = true;

            DayStyle.Font.Name = "Verdana";
            DayStyle.Font.Size = new FontUnit("10px");

            ClearDateStyle.Font.Name = "Verdana";
            ClearDateStyle.Font.Size = new FontUnit("10px");
            ClearDateStyle.Font.Bold = true;
            ClearDateStyle.Font.Underline = true;
            ClearDateStyle.BackColor = Color.LightGray;
        }
        #endregion
        #region Methods

        /// <summary>
        /// Counts the week with the week rule and first day of week of the culture "no", whatever
        /// the page or thread culture, so the numbers do not change from one visitor to another.
        /// </summary>
        private int GetWeekNumber(System.DateTime date)
        {
            CultureInfo C = CultureInfo.CreateSpecificCulture("no");
            System.Globalization.Calendar Cal = C.Calendar;

            return Cal.GetWeekOfYear(date, C.DateTimeFormat.CalendarWeekRule, C.DateTimeFormat.FirstDayOfWeek);
        }

        /// <summary>
        /// Builds a grid of the current month, not of SelectedDate: a row of three-letter day
        /// names, then Sunday-to-Saturday week rows with blanks before the 1st and today in red
        /// bold, each row led by its week number when ShowWeekNumber is set. It is called only in
        /// design mode, to fill the preview's content panel.
        /// </summary>
        Table ConstructDaysTable()
        {
            Table T = new Table();
            T.BorderStyle = BorderStyle.None;
            T.BorderWidth = new Unit(0);

            TableRow R = new TableRow();
            TableCell C;

            #region Days of week

            // A month spans at most six week rows, so the divider's RowSpan of 7 covers the
            // day-name row and all of them.
            if (ShowWeekNumber)
            {
                //Cell for week word
                C = new TableCell();
                if (!DesignMode) C.ControlStyle.CopyFrom(DayNamesStyle);
                C.Width = new Unit(27);
                C.Text = weekWord[(int)Lang];
                R.Cells.Add(C);

                //Vertical divider
                C = new TableCell();
                C.Width = new Unit(1);
                C.RowSpan = 7;
                C.Style.Add(HtmlTextWriterStyle.BackgroundColor, "#d0d0d0");
                C.Style.Add(HtmlTextWriterStyle.Padding, "0px");
                System.Web.UI.WebControls.Image I = new System.Web.UI.WebControls.Image();
                I.ImageUrl = GetUrl("divider.gif");
                I.Width = new Unit(1);
                C.Controls.Add(I);
                R.Cells.Add(C);
            }

            for (int I = 0; I < 7; I++)
            {
                C = new TableCell();
                C.Width = new Unit(27);
                C.HorizontalAlign = HorizontalAlign.Right;
                if (!DesignMode) C.ControlStyle.CopyFrom(DayNamesStyle);
                // Keeps the first three letters, so Spanish "Miercoles" becomes "Mie" and the
                // English names stay as they are.
                C.Text = DayNames[I].Substring(0, 3);
                R.Cells.Add(C);
            }
            T.Rows.Add(R);

            #endregion

            R = new TableRow();
            #region Week number of month

            if (ShowWeekNumber)
            {
                C = new TableCell();
                // The first week row takes its week number from the 1st of the month.
                C.Text = (GetWeekNumber(new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))).ToString();
                C.HorizontalAlign = HorizontalAlign.Right;
                if (!DesignMode) C.ControlStyle.CopyFrom(DayStyle);
                R.Cells.Add(C);
            }

            #endregion
            #region Blank cell before first day of month

            // One blank per day before the 1st: DayOfWeek is 0 for Sunday, so a month starting on
            // Thursday gets 4 blanks.
            for (int I = 0; I < (int)(new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).DayOfWeek); I++)
            {
                C = new TableCell();
                C.Text = "&nbsp;";
                R.Cells.Add(C);
            }
            // R still refers to this row, so the following day cells keep going into it until the
            // week is full.
            T.Rows.Add(R);
            #endregion

            int DaySpan = (new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)).AddMonths(1).AddDays(-1).Day + 1;
            // WeekIndex starts one below the first day's DayOfWeek, so the first row closes after
            // its 7 - DayOfWeek days; a month starting on Sunday starts at -1 and fills the row.
            int WeekIndex = (int)(new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)).DayOfWeek - 1;

            #region Days cells
            // For a month starting on Thursday, WeekIndex starts at 3 and days 1 to 3 raise it to
            // 6, so day 4 opens a new row at -1 and that row takes days 4 to 10.
            for (int I = 1; I < DaySpan; I++)
            {
                if (WeekIndex == 6)
                {
                    T.Rows.Add(R);
                    R = new TableRow();
                    WeekIndex = -1;
                    if (ShowWeekNumber)
                    {
                        C = new TableCell();
                        // The new row starts with Sunday I; the week number is taken from the
                        // Monday after it, which may fall in the next month.
                        C.Text = (GetWeekNumber(new DateTime(DateTime.Now.Year, DateTime.Now.Month, I).AddDays(1))).ToString();
                        C.HorizontalAlign = HorizontalAlign.Right;
                        if (!DesignMode) C.ControlStyle.CopyFrom(DayStyle);
                        R.Cells.Add(C);
                    }
                }

                C = new TableCell();
                if (!DesignMode) C.ControlStyle.CopyFrom(DayStyle);
                C.Text = I.ToString();
                C.HorizontalAlign = HorizontalAlign.Right;
                // Comparing only the day number is enough because the grid always shows the
                // current month.
                if (DateTime.Now.Day == I)
                {
                    C.ForeColor = Color.Red;
                    C.Font.Bold = true;
                }
                R.Cells.Add(C);
                WeekIndex++;
            }
            #endregion
            // Adds the last, possibly short week row; an exception from this add is ignored and
            // the table is returned as it stands.
            try
            {
                T.Rows.Add(R);
            }
            catch { }

            return T;
        }

        /// <summary>
        /// Header cells get 2px padding and no wrapping, so the arrows and selectors stay on one
        /// line.
        /// </summary>
        TableCell GetNewHeaderCell()
        {
            TableCell C = new TableCell();
            C.Style.Add(HtmlTextWriterStyle.Padding, "2px");
            C.Wrap = false;
            return C;
        }

        /// <summary>
        /// Each panel copies HeaderItemStyle as it is at call time and shows a pointer cursor.
        /// </summary>
        Panel GetNewChildPanel()
        {
            Panel P = new Panel();
            P.Style.Add(HtmlTextWriterStyle.Cursor, "pointer");
            P.ControlStyle.CopyFrom(HeaderItemStyle);
            return P;
        }

        /// <summary>
        /// Appends four cells to headerRow, which the caller must create first: the left arrow, the
        /// right arrow, the month selector and the year selector. Each selector is an empty
        /// position label followed by a one-row table holding the current month or year text and a
        /// drop arrow. The labels and images stay in fields so their ClientIDs can be sent to the
        /// script.
        /// </summary>
        void CreateHeadCell()
        {
            headerCell = GetNewHeaderCell();
            captionPanel = GetNewChildPanel();

            spanLeftPanel = GetNewChildPanel();

            leftImage = new HtmlImage();
            leftImage.ID = "LeftImage";
            leftImage.Src = LeftImageUrl == null ? GetUrl("left1.gif") : this.ResolveUrl(LeftImageUrl);

            spanLeftPanel.Controls.Add(leftImage);
            headerCell.Controls.Add(spanLeftPanel);
            headerRow.Cells.Add(headerCell);
            headerCell = GetNewHeaderCell();

            spanRight = GetNewChildPanel();
            rightImage = new HtmlImage();
            rightImage.Src = RightImageUrl == null ? GetUrl("right1Calendar.gif") : this.ResolveUrl(RightImageUrl);
            spanRight.Controls.Add(rightImage);
            headerCell.Controls.Add(spanRight);
            headerRow.Cells.Add(headerCell);
            headerCell = GetNewHeaderCell();

            spanMonth = new Panel();
            spanMonth.Style.Add(HtmlTextWriterStyle.Cursor, "pointer");
            positionMonth = new Label();
            spanMonth.Controls.Add(positionMonth);
            Table T = new Table();
            T.ID = "MonthTable";
            T.CellPadding = 0;
            T.CellSpacing = 0;
            T.ControlStyle.CopyFrom(HeaderItemStyle);
            T.Width = new Unit("100%");
            TableRow TR = new TableRow();
            TableCell TD = new TableCell();
            TD.Width = new Unit("100%");
            T.HorizontalAlign = HorizontalAlign.Left;
            monthToInner = new Label();
            // Starts on today's month, indexed by month minus one, so September gives index 8; in
            // design mode the text stays empty.
            if (!DesignMode) monthToInner.Text = MonthNames[DateTime.Now.Month - 1];
            TD.Controls.Add(monthToInner);
            TR.Cells.Add(TD);
            TD = new TableCell();
            TD.Style.Add(HtmlTextWriterStyle.PaddingRight, "3px");
            T.HorizontalAlign = HorizontalAlign.Right;
            monthImage = new HtmlImage();
            monthImage.Src = DropImageUrl == null ? GetUrl("drop1.gif") : this.ResolveUrl(DropImageUrl);
            TD.Controls.Add(monthImage);
            TR.Cells.Add(TD);
            T.Rows.Add(TR);
            spanMonth.Controls.Add(T);
            headerCell.Controls.Add(spanMonth);
            headerRow.Cells.Add(headerCell);
            headerCell = GetNewHeaderCell();

            spanYear = new Panel();
            spanYear.Style.Add(HtmlTextWriterStyle.Cursor, "pointer");
            positionYear = new Label();
            spanYear.Controls.Add(positionYear);
            T = new Table();
            T.ID = "YearTable";
            T.CellPadding = 0;
            T.CellSpacing = 0;
            T.ControlStyle.CopyFrom(HeaderItemStyle);
            T.Width = new Unit("100%");
            TR = new TableRow();
            TD = new TableCell();
            TD.Width = new Unit("100%");
            T.HorizontalAlign = HorizontalAlign.Left;
            yearToInner = new Label();
            if (!DesignMode) yearToInner.Text = DateTime.Now.Year.ToString();
            TD.Controls.Add(yearToInner);
            TR.Cells.Add(TD);
            TD = new TableCell();
            TD.Style.Add(HtmlTextWriterStyle.PaddingRight, "3px");
            T.HorizontalAlign = HorizontalAlign.Right;
            yearImage = new HtmlImage();
            yearImage.Src = DropImageUrl == null ? GetUrl("drop1.gif") : this.ResolveUrl(DropImageUrl);
            TD.Controls.Add(yearImage);
            TR.Cells.Add(TD);
            T.Rows.Add(TR);
            spanYear.Controls.Add(T);
            headerCell.Controls.Add(spanYear);
            headerRow.Cells.Add(headerCell);
        }

        /// <summary>
        /// Creates headerRow before CreateHeadCell fills it, then adds a right-aligned last cell
        /// holding the close image.
        /// </summary>
        void CreateHeaderTable()
        {
            headerTable = new Table();
            headerTable.Width = new Unit(ShowWeekNumber ? 248 : 218);
            headerRow = new TableRow();

            CreateHeadCell();

            headerCell = GetNewHeaderCell();
            headerCell.HorizontalAlign = HorizontalAlign.Right;
            headerCell.Wrap = false;

            closeImage = new HtmlImage();
            closeImage.Src = CloseImageUrl == null ? GetUrl("closeCalendar.gif") : this.ResolveUrl(CloseImageUrl);
            closeImage.Style.Add(HtmlTextWriterStyle.Cursor, "hand");
            headerCell.Controls.Add(closeImage);
            clearImage = new HtmlImage();
            clearImage.Src = GetUrl("clear.gif");
            clearImage.Style.Add(HtmlTextWriterStyle.Cursor, "hand");
            clearImage.Width = 15;
            clearImage.Height = 13;
            headerRow.Cells.Add(headerCell);
            headerTable.Rows.Add(headerRow);
        }

        /// <summary>
        /// Builds the pop-up as three rows: the header table in a cell styled by HeaderStyle, the
        /// content panel, and the clear-date row. CreateHeaderTable must run before its table is
        /// added to _headCell.
        /// </summary>
        void CreateCalendarTable()
        {
            calendarTable = new Table();
            calendarTable.Width = new Unit(ShowWeekNumber ? 250 : 220);
            calendarTable.BackColor = CalendarStyle.BackColor;


            calendarRow = new TableRow();

            _headCell = new TableCell();
            _headCell.ControlStyle.CopyFrom(HeaderStyle);
            CreateHeaderTable();
            _headCell.Controls.Add(headerTable);
            calendarRow.Cells.Add(_headCell);
            calendarTable.Rows.Add(calendarRow);


            calendarRow = new TableRow();
            calendarCell = new TableCell();
            contentPanel = new Panel();
            calendarCell.Style.Add(HtmlTextWriterStyle.Padding, "5px");

            calendarCell.BackColor = BackColor;
            // Outside design mode the content panel stays empty here; its ClientID is sent to the
            // script as Content.
            if (DesignMode) contentPanel.Controls.Add(ConstructDaysTable());
            calendarCell.Controls.Add(contentPanel);
            calendarRow.Cells.Add(calendarCell);
            calendarTable.Rows.Add(calendarRow);


            calendarRow = new TableRow();
            calendarCell = new TableCell();
            calendarCell.HorizontalAlign = HorizontalAlign.Center;

            clearLabel = new Label();
            clearLabel.Text = ClearDateText;
            clearLabel.Style.Add(HtmlTextWriterStyle.Cursor, "hand");
 
            // The clear-date cell takes ClearDateStyle's look first, then its own 5px padding.
            calendarCell.ControlStyle.CopyFrom(ClearDateStyle);
            calendarCell.Style.Add(HtmlTextWriterStyle.Padding, "5px");
            calendarCell.Controls.Add(clearLabel);
            calendarRow.Cells.Add(calendarCell);

            calendarTable.Rows.Add(calendarRow);
        }

        /// <summary>
        /// Builds the pop-up panel plus two absolutely positioned panels for the month and year
        /// lists, and adds them to this control's children. CreateChildControls then adds
        /// calendarPanel to the cell beside the image, and adding a control to another collection
        /// takes it out of the one it was in.
        /// </summary>
        void CreateCalendar()
        {

            calendarPanel = new Panel();
            calendarPanel.ControlStyle.CopyFrom(CalendarStyle);
            calendarPanel.BackColor = BackColor;
            calendarPanel.Style.Add(HtmlTextWriterStyle.ZIndex, "+100");
            if (!DesignMode)
            {
                // Hidden with display:none at run time; in design mode it stays visible as a
                // preview.
                calendarPanel.Style.Add(HtmlTextWriterStyle.Display, "none");
            }

            // A click inside the pop-up sets the script variable bShow to true.
            calendarPanel.Attributes["onclick"] = "bShow=true";

            CreateCalendarTable();

            calendarPanel.Controls.Add(calendarTable);
            if (!DesignMode) this.Controls.Add(calendarPanel);


            selectMonthPanel = new Panel();
            // Fixed IDs for the two list panels, whose ClientIDs are sent as SelectMonth and
            // SelectYear_.
            selectMonthPanel.ID = "selectMonth";
            selectMonthPanel.Style.Add(HtmlTextWriterStyle.ZIndex, "+100");
            selectMonthPanel.Style.Add(HtmlTextWriterStyle.Position, "absolute");
            selectMonthPanel.Style.Add(HtmlTextWriterStyle.Visibility, "visible");
            this.Controls.Add(selectMonthPanel);


            selectYearPanel = new Panel();
            selectYearPanel.ID = "selectYear";
            selectYearPanel.Style.Add(HtmlTextWriterStyle.ZIndex, "+100");
            selectYearPanel.Style.Add(HtmlTextWriterStyle.Position, "absolute");
            selectYearPanel.Style.Add(HtmlTextWriterStyle.Visibility, "visible");
            this.Controls.Add(selectYearPanel);

        }

        /// <summary>
        /// Pads one-digit numbers to two: 9 gives "09", while 12 stays "12".
        /// </summary>
        string ZeroFill(int value)
        {
            if (value.ToString().Length == 1) return "0" + value;
            else return value.ToString();
        }

        /// <summary>
        /// Replaces tokens in place, year first and the longest form of each letter first, so
        /// "mmmm" is consumed before "mmm" and "mm" can match inside it. For 24 September 1983 and
        /// "dd/mm/yyyy" the text goes to "dd/mm/1983", then "dd/09/1983", then "24/09/1983".
        /// </summary>
        string Formatting(DateTime date, string format)
        {
            string F = format;

            F = F.Replace("yyyy", date.Year.ToString());
            F = F.Replace("mmmm", MonthNames[date.Month - 1]);
            F = F.Replace("mmm", MonthNames[date.Month - 1].Substring(0, 3));
            F = F.Replace("mm", ZeroFill(date.Month));
            F = F.Replace("dddd", DayNames[(int)date.DayOfWeek]);
            F = F.Replace("ddd", DayNames[(int)date.DayOfWeek].Substring(0, 3));
            F = F.Replace("dd", ZeroFill(date.Day));
            // Twelve-hour clock: hour 0 and hour 12 give "12", and hour 13 gives "01".
            F = F.Replace("hh", ZeroFill(date.Hour % 12 > 0 ? date.Hour % 12 : 12));
            F = F.Replace("nn", ZeroFill(date.Minute));
            F = F.Replace("ss", ZeroFill(date.Second));
            // Lower-case "am" while the hour is below 12, "pm" from noon on.
            F = F.Replace("a/p", date.Hour < 12 ? "am" : "pm");

            return F;
        }

        /// <summary>
        /// Flattens the style's CSS attributes and then the extra collection into one "name:value;"
        /// string.
        /// </summary>
        string GetStyle(Style style, CssStyleCollection collection)
        {
            string S = String.Empty;
            CssStyleCollection stls = style.GetStyleAttributes(Page);
            foreach (string Key  in stls.Keys)
            {
                S += Key + ":" + stls[Key] + ";";
            }
            foreach (string Key  in collection.Keys)
            {
                S += Key + ":" + collection[Key] + ";";
            }

            return S;
        }

        /// <summary>
        /// Same as the other overload without extra entries; used to pass the header item styles to
        /// the script as inline CSS text.
        /// </summary>
        string GetStyle(Style style)
        {
            string S = String.Empty;
            CssStyleCollection stls = style.GetStyleAttributes(Page);
            foreach (string Key  in stls.Keys)
            {
                S += Key + ":" + stls[Key] + ";";
            }
            return S;
        }
        #endregion
        #region Protected

        /// <summary>
        /// The text box and the hidden field keep what SelectedDate wrote into them, so a rebuild
        /// shows the date that SelectedDate returns.
        /// </summary>
        protected override void CreateChildControls()
        {
            // Rebuilds every child from scratch: a one-row container table with the text box cell
            // and the image cell, then the hidden field.
            this.Controls.Clear();

            containerTable = new Table();
            containerTable.CellPadding = 0;
            containerTable.CellSpacing = 0;
            containerRow = new TableRow();

            cell = new TableCell();
            cell.Controls.Add(dateTextBox);

            containerRow.Cells.Add(cell);


            // The image URL falls back to a built-in file; the image and its label are created
            // once with the control and reused on each rebuild.
            calendarImage.ImageUrl = ImageUrl == null ?  GetUrl("calendar.png") : ImageUrl;
            calendarImage.Style.Add(HtmlTextWriterStyle.Cursor, "hand");
            imageLabel.Controls.Add(calendarImage);

            cell = new TableCell();
            // At run time CreateCalendar sets calendarPanel, monthImage and the other fields whose
            // ClientIDs are sent to the client script; the pop-up goes into this cell.
            if (!DesignMode)
            {
                CreateCalendar();
                cell.Controls.Add(calendarPanel);
            }
            cell.Controls.Add(imageLabel);
            cell.Style.Add(HtmlTextWriterStyle.PaddingLeft, "2px");
            cell.VerticalAlign = VerticalAlign.Top;
            containerRow.Cells.Add(cell);

            containerTable.Rows.Add(containerRow);

            this.Controls.Add(containerTable);

            this.Controls.Add(dateHiddenField);
        }

        /// <summary>
        /// Empties the wrapper's own border and background so they do not show around the text box;
        /// the pop-up keeps whatever BackColor was copied when CreateChildControls ran.
        /// EnsureChildControls builds the tree if needed before CustomRender writes it.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            this.BorderColor = Color.Empty;
            this.BorderStyle = BorderStyle.None;
            this.BorderWidth = Unit.Empty;
            this.BackColor = Color.Empty;

            this.EnsureChildControls();
            CustomRender(writer);
        }

        /// <summary>
        /// Includes the two script files under keys made from the type name, so several calendars
        /// on one page share each include. Registering DayNamesStyle and DayStyle in the page
        /// header's style sheet gives them the RegisteredCssClass names sent later as DayNamesClass
        /// and DayClass, which needs a server-side page header.
        /// </summary>
        protected override void RegisterScripts(List<string> scripts)
        {
            ClientScript.RegisterClientScriptInclude(this.GetType(), this.GetType().FullName + "_ClientScripts1", GetUrl("SpeackyCalendarScript.js"));
            ClientScript.RegisterClientScriptInclude(this.GetType(), this.GetType().FullName + "_ClientScripts2", GetUrl("calendarClass.js"));
            Page.Header.StyleSheet.RegisterStyle(DayNamesStyle, Page);
            Page.Header.StyleSheet.RegisterStyle(DayStyle, Page);
        }

        /// <summary>
        /// Wires DOM events to methods of the client instance through fields that CreateCalendar
        /// fills, so at run time it must follow CreateChildControls.
        /// </summary>
        protected override void SetJavaScriptReferencies()
        {
            calendarImage.Attributes.Add("onclick", JavaScriptInstance + ".Show();");

            spanLeftPanel.Attributes.Add("onmouseover", JavaScriptInstance + ".LeftOver();");
            spanLeftPanel.Attributes.Add("onclick", JavaScriptInstance + ".DecMonth();");
            spanLeftPanel.Attributes.Add("onmouseout", JavaScriptInstance + ".LeftOut();");
            spanLeftPanel.Attributes.Add("onmousedown", JavaScriptInstance + ".LeftMouseDown();");
            spanLeftPanel.Attributes.Add("onmouseup", JavaScriptInstance + ".LeftMouseUp();");

            spanRight.Attributes.Add("onmouseover", JavaScriptInstance + ".RightOver();");
            spanRight.Attributes.Add("onclick", JavaScriptInstance + ".IncMonth();");
            spanRight.Attributes.Add("onmouseout", JavaScriptInstance + ".RightOut();");
            spanRight.Attributes.Add("onmousedown", JavaScriptInstance + ".RightDown();");
            spanRight.Attributes.Add("onmouseup", JavaScriptInstance + ".RightUp();");

            spanMonth.Attributes.Add("onmouseover", JavaScriptInstance + ".MonthOver();");
            spanMonth.Attributes.Add("onclick", JavaScriptInstance + ".PopUpMonth();");
            spanMonth.Attributes.Add("onmouseout", JavaScriptInstance + ".MonthOut();");

            spanYear.Attributes.Add("onmouseover", JavaScriptInstance + ".YearOver();");
            spanYear.Attributes.Add("onclick", JavaScriptInstance + ".PopUpYear();");
            spanYear.Attributes.Add("onmouseout", JavaScriptInstance + ".YearOut();");

            closeImage.Attributes.Add("onclick", JavaScriptInstance + ".Hide();");

            clearImage.Attributes.Add("onclick", JavaScriptInstance + ".ClearDate();");
            clearLabel.Attributes.Add("onclick", JavaScriptInstance + ".ClearDate();");

            // Focus opens the pop-up and drops focus, a key press opens it and is cancelled, and
            // paste is cancelled, so typing and pasting leave the text unchanged.
            dateTextBox.Attributes.Add("onfocus", JavaScriptInstance + ".Show();this.blur();");
            dateTextBox.Attributes.Add("onkeypress", JavaScriptInstance + ".Show();return false;");
            dateTextBox.Attributes.Add("onpaste", "return false;");
        }

        /// <summary>
        /// Gives the client script the ClientIDs of the built controls, the image URLs with their
        /// defaults, the month and day names, the header styles and the settings.
        /// </summary>
        protected override void SetJavaScriptProperties(ClientPropertyCollection properties)
        {

            properties.Add(new ClientProperty("ImageSpan", imageLabel.ClientID));
            properties.Add(new ClientProperty("TextBox", dateTextBox.ClientID));
            properties.Add(new ClientProperty("Format", Format));
            properties.Add(new ClientProperty("ClearImageUrl", GetUrl("clear.gif")));
            properties.Add(new ClientProperty("CloseImageUrl", CloseImageUrl == null ? this.GetUrl("closeCalendar.gif") : this.ResolveUrl(CloseImageUrl)));

            properties.Add(new ClientProperty("DividerImageUrl", GetUrl("divider.gif")));
            // In each pair, [0] comes from the plain URL property and [1] from the matching Over
            // property, each falling back to a built-in file.
            properties.Add(new ClientProperty("DropUrls[0]", DropImageUrl == null ? GetUrl("drop1.gif") : this.ResolveUrl(DropImageUrl)));
            properties.Add(new ClientProperty("DropUrls[1]", DropOverImageUrl == null ? GetUrl("drop2.gif") : this.ResolveUrl(DropOverImageUrl)));
            properties.Add(new ClientProperty("LeftUrls[0]", LeftImageUrl == null ? GetUrl("left1.gif") : this.ResolveUrl(LeftImageUrl)));
            properties.Add(new ClientProperty("LeftUrls[1]", LeftOverImageUrl == null ? GetUrl("left2.gif") : this.ResolveUrl(LeftOverImageUrl)));
            properties.Add(new ClientProperty("RightUrls[0]", RightImageUrl == null ? GetUrl("right1.gif") : this.ResolveUrl(RightImageUrl)));
            properties.Add(new ClientProperty("RightUrls[1]",RightOverImageUrl==null? GetUrl("right2.gif") : this.ResolveUrl(RightOverImageUrl)));
            properties.Add(new ClientProperty("SaUrl", GetUrl("sa.gif")));

            properties.Add(new ClientProperty("ClearImage", GetUrl("clear.gif")));
            properties.Add(new ClientProperty("CloseImage", GetUrl("closeCalendar.gif")));
            properties.Add(new ClientProperty("DividerImage", GetUrl("divider.gif")));
            properties.Add(new ClientProperty("MonthImage", monthImage.ClientID));
            properties.Add(new ClientProperty("YearImage", yearImage.ClientID));
            properties.Add(new ClientProperty("LeftImage", leftImage.ClientID));
            properties.Add(new ClientProperty("RightImage", rightImage.ClientID));
            properties.Add(new ClientProperty("SaImage", GetUrl("sa.gif")));

            properties.Add(new ClientProperty("SpanLeft", spanLeftPanel.ClientID));
            properties.Add(new ClientProperty("SpanRight", spanRight.ClientID));
            properties.Add(new ClientProperty("SpanMonth", spanMonth.ClientID));
            properties.Add(new ClientProperty("PositionMonth", positionMonth.ClientID));
            properties.Add(new ClientProperty("SpanYear", spanYear.ClientID));
            properties.Add(new ClientProperty("PositionYear", positionYear.ClientID));
            properties.Add(new ClientProperty("MonthToInner", monthToInner.ClientID));
            properties.Add(new ClientProperty("YearToInner", yearToInner.ClientID));
            properties.Add(new ClientProperty("Content", contentPanel.ClientID));

            properties.Add(new ClientProperty("SelectMonth", selectMonthPanel.ClientID));
            properties.Add(new ClientProperty("SelectYear_", selectYearPanel.ClientID));

            properties.Add(new ClientProperty("CalendarPanel", calendarPanel.ClientID));

            properties.Add(new ClientProperty("HiddenDate", dateHiddenField.ClientID));

            // Builds script source for an array: in Spanish the text becomes
            // "Enero",...,"Diciembre", and Remove drops the final comma.
            string Temp = string.Empty;
            for (int I = 0; I < MonthNames.Length; I++)
            {
                Temp += "\"" + MonthNames[I] + "\",";
            }
            // MonthNames, DayNames and ShowWeekNumber are the values passed with a third argument
            // of false; each is script source rather than plain text.
            properties.Add(new ClientProperty("MonthNames", "new Array(" + Temp.Remove(Temp.Length - 1) + ")", false));

            Temp = string.Empty;
            for (int I = 0; I < DayNames.Length; I++)
            {
                Temp += "\"" + DayNames[I] + "\",";
            }
            properties.Add(new ClientProperty("DayNames", "new Array(" + Temp.Remove(Temp.Length - 1) + ")", false));

            properties.Add(new ClientProperty("HeaderHoverItemStyle", GetStyle(HeaderHoverItemStyle)));
            properties.Add(new ClientProperty("HeaderItemStyle", GetStyle(HeaderItemStyle)));

            // These class names exist only after RegisterScripts has registered the styles with
            // the page header.
            properties.Add(new ClientProperty("DayNamesClass", DayNamesStyle.RegisteredCssClass));
            properties.Add(new ClientProperty("DayClass", DayStyle.RegisteredCssClass));

            properties.Add(new ClientProperty("WeekString", this.weekWord[(int)Lang]));

            // Lower-cased so the value is the script literal true or false.
            properties.Add(new ClientProperty("ShowWeekNumber", this.ShowWeekNumber.ToString().ToLower(), false));
        }

        /// <summary>
        /// Adds one start-up block per control, keyed by UniqueID, that appends the ClientIDs of
        /// the pop-up, month and year panels to the script array allHiders; the text after // on
        /// each line is a script comment.
        /// </summary>
        protected override void RegisterStartUpScripts(List<JavaScriptManager.ScriptBlock> blocks)
        {
            JavaScriptManager.ScriptBlock B=new JavaScriptManager.ScriptBlock("startUp" + UniqueID);
            B.AddFormatSentece("allHiders[allHiders.length] = '{0}';// {0}.CrossObj;",this.calendarPanel.ClientID);
            B.AddFormatSentece("allHiders[allHiders.length] = '{0}';//{0}.CrossMonthObj;", this.selectMonthPanel.ClientID);
            B.AddFormatSentece("allHiders[allHiders.length] = '{0}';//{0}.CrossYearObj;", this.selectYearPanel.ClientID);
            blocks.Add(B);
        }
        #endregion
    }
}
