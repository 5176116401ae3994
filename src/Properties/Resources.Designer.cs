namespace AllaTra.Properties
{
    /// <summary>
    /// Strongly-typed access to the images in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("AllaTra.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The 750 by 148 banner of the welcome page.
        /// </summary>
        internal static System.Drawing.Bitmap title
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("title");
            }
        }

        /// <summary>
        /// The wizard window's icon.
        /// </summary>
        internal static System.Drawing.Icon AppIcon
        {
            get
            {
                return (System.Drawing.Icon)ResourceManager.GetObject("AppIcon");
            }
        }
    }
}
