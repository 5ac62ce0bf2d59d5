// Client side of TabStrip: TabViewCS is the strip, TabViewItemCS one of its tabs.
function TabViewItemCS(id)
{
    this.ID = id;
    this.Panel = null;
    this.CenterCell = null;
    this.Title = null;
    this.HeaderPanel = null;
    // The left img, the centre cell and the right img of the header.
    this.Images = new Array(3);
}

function TabViewCS(id)
{
    this.ID = id;
    this.SelectedIndex = -1;
    this.SelectedImages = new Array(3);
    this.TabImages = new Array(3);
    this.OverImages = new Array(3);
    this.HiddenState = null;
    this.OnSelectedIndexChange = null;
    this.Items = new Array();
}

// Paints the header of tab i with the left, centre and right images given.
TabViewCS.prototype.Paint = function(i, images)
{
    var item = this.Items[i];
    GetElement(item.Images[0]).src = images[0];
    GetElement(item.Images[1]).style.backgroundImage = 'url(' + images[1] + ')';
    GetElement(item.Images[2]).src = images[2];
};

// Shows only the selected tab's panel and paints every header.
TabViewCS.prototype.Start = function()
{
    for (var i = 0; i < this.Items.length; i++)
    {
        var selected = i == this.SelectedIndex;
        GetElement(this.Items[i].Panel).style.display = selected ? 'block' : 'none';
        this.Paint(i, selected ? this.SelectedImages : this.TabImages);
    }
};

TabViewCS.prototype.Select = function(i)
{
    if (i == this.SelectedIndex)
        return;
    this.SelectedIndex = i;
    GetElement(this.HiddenState).value = i;
    this.Start();
    CallClientFunction(this.OnSelectedIndexChange, this);
};

TabViewCS.prototype.Over = function(i)
{
    if (i != this.SelectedIndex)
        this.Paint(i, this.OverImages);
};

TabViewCS.prototype.Out = function(i)
{
    if (i != this.SelectedIndex)
        this.Paint(i, this.TabImages);
};
