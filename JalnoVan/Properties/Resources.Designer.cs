using System.Drawing;
using System.Globalization;
using System.Resources;

namespace JalnoVan.Properties
{
    /// <summary>
    /// The images of the clip list (blank placeholders; the list's layout is computed from their sizes: a
    /// NoExport icon spans the Join and Split icons above it).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("JalnoVan.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap for_export
        {
            get { return (Bitmap)ResourceManager.GetObject("for_export", resourceCulture); }
        }

        internal static Bitmap join_black
        {
            get { return (Bitmap)ResourceManager.GetObject("join_black", resourceCulture); }
        }

        internal static Bitmap join_gray
        {
            get { return (Bitmap)ResourceManager.GetObject("join_gray", resourceCulture); }
        }

        internal static Bitmap join_white
        {
            get { return (Bitmap)ResourceManager.GetObject("join_white", resourceCulture); }
        }

        internal static Bitmap split_black
        {
            get { return (Bitmap)ResourceManager.GetObject("split_black", resourceCulture); }
        }

        internal static Bitmap split_gray
        {
            get { return (Bitmap)ResourceManager.GetObject("split_gray", resourceCulture); }
        }

        internal static Bitmap split_white
        {
            get { return (Bitmap)ResourceManager.GetObject("split_white", resourceCulture); }
        }

        internal static Bitmap noexport_black
        {
            get { return (Bitmap)ResourceManager.GetObject("noexport_black", resourceCulture); }
        }

        internal static Bitmap noexport_gray
        {
            get { return (Bitmap)ResourceManager.GetObject("noexport_gray", resourceCulture); }
        }

        internal static Bitmap noexport_white
        {
            get { return (Bitmap)ResourceManager.GetObject("noexport_white", resourceCulture); }
        }
    }
}
