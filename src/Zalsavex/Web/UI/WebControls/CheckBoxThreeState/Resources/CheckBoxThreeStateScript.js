// Client side of CheckBoxThreeState. The page arrays checkBTS_Images, checkBTS_OverImages and
// checkBTS_DownImages, written by the control, hold the image urls by CheckState number.
function CheckBoxThreeStateCS(id)
{
    this.ID = id;
    this.Image = null;
    this.ThreeState = true;
    this.State = 0;
    this.HiddenState = null;
}

CheckBoxThreeStateCS.prototype.ShowImage = function(images)
{
    GetElement(this.Image).src = images[this.State];
};

// Unchecked -> Checked -> Indeterminate -> Unchecked, or Unchecked <-> Checked without ThreeState.
CheckBoxThreeStateCS.prototype.Click = function()
{
    if (this.ThreeState)
        this.State = (this.State + 1) % 3;
    else
        this.State = this.State == 1 ? 0 : 1;
    GetElement(this.HiddenState).value = this.State;
    this.ShowImage(checkBTS_Images);
};

CheckBoxThreeStateCS.prototype.Over = function()
{
    this.ShowImage(checkBTS_OverImages);
};

CheckBoxThreeStateCS.prototype.Down = function()
{
    this.ShowImage(checkBTS_DownImages);
};

CheckBoxThreeStateCS.prototype.Out = function()
{
    this.ShowImage(checkBTS_Images);
};
