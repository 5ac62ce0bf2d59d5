// Page globals of SpeackyCalendar. allHiders holds the ids of every calendar's pop-ups, appended
// by each calendar's start-up block; bShow is set by a click inside a pop-up, so that the same
// click reaching the document does not hide it.
var allHiders = new Array();
var bShow = false;

// A click elsewhere on the page hides every pop-up.
function HideAllHiders()
{
    if (!bShow)
    {
        for (var i = 0; i < allHiders.length; i++)
        {
            var element = GetElement(allHiders[i]);
            if (element != null)
                element.style.display = 'none';
        }
    }
    bShow = false;
}

if (document.addEventListener)
    document.addEventListener('click', HideAllHiders, false);
else
    document.attachEvent('onclick', HideAllHiders);
