using System.Drawing;
using System.Resources;

namespace ValnoLor.AutoUpdate.Properties
{
    /// <summary>
    /// The images and icons of Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("ValnoLor.AutoUpdate.Properties.Resources", typeof(Resources).Assembly);

        internal static Icon ValnoLor { get { return (Icon)ResourceManager.GetObject("ValnoLor"); } }
    }
}
