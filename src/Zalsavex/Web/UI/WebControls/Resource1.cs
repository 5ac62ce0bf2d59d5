using System.Drawing;

namespace Zalsavex.Web.UI.WebControls
{
    /// <summary>
    /// Images of the tab builder dialog, read from the files embedded under Resources.
    /// </summary>
    internal static class Resource1
    {
        internal static Image logoZalsavex
        {
            get { return GetImage("logoZalsavex.png"); }
        }

        internal static Image up
        {
            get { return GetImage("up.png"); }
        }

        internal static Image down
        {
            get { return GetImage("down.png"); }
        }

        private static Image GetImage(string fileName)
        {
            return Image.FromStream(typeof(Resource1).Assembly.GetManifestResourceStream("Zalsavex.Web.UI.WebControls.Resources." + fileName));
        }
    }
}
