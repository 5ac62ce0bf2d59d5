// Helpers shared by the client scripts of every Zalsavex control.

// The element with the given id, or null.
function GetElement(id)
{
    return document.getElementById(id);
}

// The position of an element on the page, summed over its offset parents.
function GetPagePosition(element)
{
    var left = 0;
    var top = 0;
    while (element != null)
    {
        left += element.offsetLeft;
        top += element.offsetTop;
        element = element.offsetParent;
    }
    return { Left: left, Top: top };
}

// Calls the page function whose name a ClientSideOn... property gave, if the page has it.
function CallClientFunction(name, sender)
{
    if (name != null && name != '' && typeof window[name] == 'function')
        window[name](sender);
}
