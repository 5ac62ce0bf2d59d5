// Client side of CollapsablePanel.
function CollapsablePanelCS(id)
{
    this.ID = id;
    this.MaximizeUrl = null;
    this.MinimizeUrl = null;
    this.ContentRow = null;
    this.IsMinimized = false;
    this.Image = null;
    this.ContentDiv = null;
    this.Hidden = null;
    this.OnExpanded = null;
    this.OnCollapsed = null;
}

// Collapses an expanded panel or expands a collapsed one; the hidden field carries the state
// back to the server.
CollapsablePanelCS.prototype.Click = function()
{
    this.IsMinimized = !this.IsMinimized;
    GetElement(this.ContentRow).style.display = this.IsMinimized ? 'none' : '';
    GetElement(this.Image).src = this.IsMinimized ? this.MaximizeUrl : this.MinimizeUrl;
    GetElement(this.Hidden).value = this.IsMinimized ? 'true' : 'false';
    CallClientFunction(this.IsMinimized ? this.OnCollapsed : this.OnExpanded, this);
};
