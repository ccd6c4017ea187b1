namespace Office365Backup.Properties
{
    /// <summary>
    /// Strongly-typed resource class of the program's pictures
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Office365Backup.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap header_office365_backup1
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("header_office365_backup1"))); }
        }

        internal static global::System.Drawing.Bitmap index
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("index"))); }
        }

        internal static global::System.Drawing.Bitmap User_icon
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("User_icon"))); }
        }
    }
}
