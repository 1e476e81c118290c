namespace DUCX.Properties
{
    /// <summary>
    /// Strongly-typed access to the images in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("DUCX.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap about
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("about", resourceCulture); }
        }

        internal static System.Drawing.Bitmap bullet_triangle_glass_green
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("bullet_triangle_glass_green", resourceCulture); }
        }

        internal static System.Drawing.Bitmap bullet_triangle_glass_red
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("bullet_triangle_glass_red", resourceCulture); }
        }

        internal static System.Drawing.Bitmap chart_column
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("chart_column", resourceCulture); }
        }

        internal static System.Drawing.Bitmap chart_column1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("chart_column1", resourceCulture); }
        }

        internal static System.Drawing.Bitmap cpu_flash1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("cpu_flash1", resourceCulture); }
        }

        internal static System.Drawing.Bitmap data_down
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("data_down", resourceCulture); }
        }

        internal static System.Drawing.Bitmap data_up
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("data_up", resourceCulture); }
        }

        internal static System.Drawing.Bitmap document
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("document", resourceCulture); }
        }

        internal static System.Drawing.Bitmap document_plain
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("document_plain", resourceCulture); }
        }

        internal static System.Drawing.Bitmap floppy_disk
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("floppy_disk", resourceCulture); }
        }

        internal static System.Drawing.Bitmap floppy_disk_edit
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("floppy_disk_edit", resourceCulture); }
        }

        internal static System.Drawing.Bitmap folder
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("folder", resourceCulture); }
        }

        internal static System.Drawing.Bitmap window_oscillograph1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("window_oscillograph1", resourceCulture); }
        }

        internal static System.Drawing.Bitmap window_split_hor
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("window_split_hor", resourceCulture); }
        }

        internal static System.Drawing.Bitmap window_split_ver
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("window_split_ver", resourceCulture); }
        }

        internal static System.Drawing.Bitmap windows
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("windows", resourceCulture); }
        }
    }
}
