// Client side of SpeackyCalendar: the pop-up month grid of one calendar.
function CalendarCS(id)
{
    this.ID = id;
    this.TextBox = null;
    this.HiddenDate = null;
    this.CalendarPanel = null;
    this.Content = null;
    this.Format = 'dd/mm/yyyy';
    this.DropUrls = new Array(2);
    this.LeftUrls = new Array(2);
    this.RightUrls = new Array(2);
    this.MonthNames = new Array();
    this.DayNames = new Array();
    this.ShowWeekNumber = false;
    // The month and year on show, and the timer that steps them while an arrow is held down.
    this.Month = 0;
    this.Year = 0;
    this.Timer = null;
}

// The date held in the hidden field as dd/mm/yyyy, or null.
CalendarCS.prototype.GetDate = function()
{
    var parts = GetElement(this.HiddenDate).value.split('/');
    if (parts.length != 3)
        return null;
    return new Date(parseInt(parts[2], 10), parseInt(parts[1], 10) - 1, parseInt(parts[0], 10));
};

// The tokens of the server's Formatting, longest first, names by the calendar's language.
CalendarCS.prototype.Formatting = function(date, format)
{
    var hour = date.getHours() % 12 > 0 ? date.getHours() % 12 : 12;
    var tokens = [
        ['yyyy', date.getFullYear()],
        ['mmmm', this.MonthNames[date.getMonth()]],
        ['mmm', this.MonthNames[date.getMonth()].substr(0, 3)],
        ['mm', ZeroFill(date.getMonth() + 1)],
        ['dddd', this.DayNames[date.getDay()]],
        ['ddd', this.DayNames[date.getDay()].substr(0, 3)],
        ['dd', ZeroFill(date.getDate())],
        ['hh', ZeroFill(hour)],
        ['nn', ZeroFill(date.getMinutes())],
        ['ss', ZeroFill(date.getSeconds())],
        ['a/p', date.getHours() < 12 ? 'am' : 'pm']];
    for (var i = 0; i < tokens.length; i++)
        format = format.split(tokens[i][0]).join(tokens[i][1]);
    return format;
};

function ZeroFill(value)
{
    return value < 10 ? '0' + value : '' + value;
}

// The week of the year of a date: weeks from Monday, the first week holding at least four days.
function WeekNumber(date)
{
    var thursday = new Date(date.getFullYear(), date.getMonth(), date.getDate() + 3 - (date.getDay() + 6) % 7);
    var firstDay = new Date(thursday.getFullYear(), 0, 1);
    return Math.floor(Math.round((thursday - firstDay) / 86400000) / 7) + 1;
}

// Puts element, absolutely positioned, under anchor.
CalendarCS.prototype.PlaceUnder = function(element, anchor)
{
    element.style.position = 'absolute';
    element.style.display = 'block';
    var position = GetPagePosition(anchor);
    var origin = GetPagePosition(element.offsetParent);
    element.style.left = (position.Left - origin.Left) + 'px';
    element.style.top = (position.Top + anchor.offsetHeight - origin.Top) + 'px';
};

CalendarCS.prototype.Show = function()
{
    bShow = true;
    var date = this.GetDate();
    if (date == null)
        date = new Date();
    this.Month = date.getMonth();
    this.Year = date.getFullYear();
    this.PlaceUnder(GetElement(this.CalendarPanel), GetElement(this.TextBox));
    this.Draw();
};

CalendarCS.prototype.HideLists = function()
{
    GetElement(this.SelectMonth).style.display = 'none';
    GetElement(this.SelectYear_).style.display = 'none';
};

CalendarCS.prototype.Hide = function()
{
    this.StopStepping();
    GetElement(this.CalendarPanel).style.display = 'none';
    this.HideLists();
};

// Writes the header and the month grid: day names, then week rows from Sunday.
CalendarCS.prototype.Draw = function()
{
    GetElement(this.MonthToInner).innerHTML = this.MonthNames[this.Month];
    GetElement(this.YearToInner).innerHTML = this.Year;
    var today = new Date();
    var current = this.GetDate();
    var first = new Date(this.Year, this.Month, 1).getDay();
    var days = new Date(this.Year, this.Month + 1, 0).getDate();
    var rows = Math.ceil((first + days) / 7);
    var html = '<table cellspacing="0" cellpadding="2"><tr>';
    if (this.ShowWeekNumber)
        html += '<td class="' + this.DayNamesClass + '">' + this.WeekString + '</td><td rowspan="' + (rows + 1) +
            '" style="padding:0px;background-color:#d0d0d0"><img src="' + this.DividerImageUrl + '" width="1" /></td>';
    for (var i = 0; i < 7; i++)
        html += '<td align="right" class="' + this.DayNamesClass + '">' + this.DayNames[i].substr(0, 3) + '</td>';
    html += '</tr>';
    for (var day = 1 - first; day <= days; )
    {
        html += '<tr>';
        if (this.ShowWeekNumber)
            html += '<td align="right" class="' + this.DayClass + '">' + WeekNumber(new Date(this.Year, this.Month, day + 1)) + '</td>';
        for (var i = 0; i < 7; i++, day++)
        {
            if (day < 1 || day > days)
            {
                html += '<td>&nbsp;</td>';
                continue;
            }
            var style = 'cursor:pointer;';
            if (current != null && current.getFullYear() == this.Year && current.getMonth() == this.Month && current.getDate() == day)
                style += 'background-color:#c0d0ff;';
            if (today.getFullYear() == this.Year && today.getMonth() == this.Month && today.getDate() == day)
                style += 'color:red;font-weight:bold;';
            html += '<td align="right" class="' + this.DayClass + '" style="' + style + '" onclick="' + this.ID + '_.SelectDay(' + day + ');">' + day + '</td>';
        }
        html += '</tr>';
    }
    GetElement(this.Content).innerHTML = html + '</table>';
};

CalendarCS.prototype.SelectDay = function(day)
{
    var date = new Date(this.Year, this.Month, day);
    GetElement(this.TextBox).value = this.Formatting(date, this.Format);
    GetElement(this.HiddenDate).value = this.Formatting(date, 'dd/mm/yyyy');
    this.Hide();
};

CalendarCS.prototype.ClearDate = function()
{
    GetElement(this.TextBox).value = '';
    GetElement(this.HiddenDate).value = '';
    this.Hide();
};

CalendarCS.prototype.DecMonth = function()
{
    if (--this.Month < 0)
    {
        this.Month = 11;
        this.Year--;
    }
    this.Draw();
};

CalendarCS.prototype.IncMonth = function()
{
    if (++this.Month > 11)
    {
        this.Month = 0;
        this.Year++;
    }
    this.Draw();
};

// While an arrow is held down the month keeps stepping, after a short wait, until it is released.
CalendarCS.prototype.StartStepping = function(step)
{
    var calendar = this;
    this.StopStepping();
    this.Timer = setTimeout(function() { calendar.Timer = setInterval(function() { step.call(calendar); }, 100); }, 500);
};

CalendarCS.prototype.StopStepping = function()
{
    clearTimeout(this.Timer);
    clearInterval(this.Timer);
    this.Timer = null;
};

CalendarCS.prototype.LeftOver = function() { GetElement(this.LeftImage).src = this.LeftUrls[1]; };
CalendarCS.prototype.LeftOut = function() { GetElement(this.LeftImage).src = this.LeftUrls[0]; this.StopStepping(); };
CalendarCS.prototype.LeftMouseDown = function() { this.StartStepping(this.DecMonth); };
CalendarCS.prototype.LeftMouseUp = function() { this.StopStepping(); };
CalendarCS.prototype.RightOver = function() { GetElement(this.RightImage).src = this.RightUrls[1]; };
CalendarCS.prototype.RightOut = function() { GetElement(this.RightImage).src = this.RightUrls[0]; this.StopStepping(); };
CalendarCS.prototype.RightDown = function() { this.StartStepping(this.IncMonth); };
CalendarCS.prototype.RightUp = function() { this.StopStepping(); };

// The month or year box: the table inside its span.
function HeaderBox(spanId)
{
    return GetElement(spanId).getElementsByTagName('table')[0];
}

// The month or year box takes the hover style over its own, and its drop image changes.
CalendarCS.prototype.Hover = function(spanId, imageId, over)
{
    HeaderBox(spanId).style.cssText = this.HeaderItemStyle + (over ? this.HeaderHoverItemStyle : '');
    GetElement(imageId).src = this.DropUrls[over ? 1 : 0];
};

CalendarCS.prototype.MonthOver = function() { this.Hover(this.SpanMonth, this.MonthImage, true); };
CalendarCS.prototype.MonthOut = function() { this.Hover(this.SpanMonth, this.MonthImage, false); };
CalendarCS.prototype.YearOver = function() { this.Hover(this.SpanYear, this.YearImage, true); };
CalendarCS.prototype.YearOut = function() { this.Hover(this.SpanYear, this.YearImage, false); };

// Shows a list of choices under a header box; choosing one calls the method named in it.
CalendarCS.prototype.PopUpList = function(listId, spanId, values, texts, selected, method)
{
    this.HideLists();
    var html = '';
    for (var i = 0; i < values.length; i++)
        html += '<div style="padding:1px 4px;cursor:pointer;' + (values[i] == selected ? 'font-weight:bold;' : '') +
            '" onclick="bShow=true;' + this.ID + '_.' + method + '(' + values[i] + ');">' + texts[i] + '</div>';
    var list = GetElement(listId);
    list.innerHTML = html;
    list.style.backgroundColor = 'white';
    list.style.border = '1px solid gray';
    // Above the calendar pop-up, which shares the server's z-index and comes later in the page.
    list.style.zIndex = 101;
    this.PlaceUnder(list, HeaderBox(spanId));
};

CalendarCS.prototype.PopUpMonth = function()
{
    var values = new Array();
    for (var i = 0; i < 12; i++)
        values[i] = i;
    this.PopUpList(this.SelectMonth, this.SpanMonth, values, this.MonthNames, this.Month, 'SetMonth');
};

CalendarCS.prototype.PopUpYear = function()
{
    var values = new Array();
    for (var i = 0; i < 11; i++)
        values[i] = this.Year - 5 + i;
    this.PopUpList(this.SelectYear_, this.SpanYear, values, values, this.Year, 'SetYear');
};

CalendarCS.prototype.SetMonth = function(month)
{
    this.Month = month;
    this.HideLists();
    this.Draw();
};

CalendarCS.prototype.SetYear = function(year)
{
    this.Year = year;
    this.HideLists();
    this.Draw();
};
