namespace Protection.Properties
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Protection.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Icon ADrive
        {
            get
            {
                object obj = ResourceManager.GetObject("ADrive", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ADriveSplash
        {
            get
            {
                object obj = ResourceManager.GetObject("ADriveSplash", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Common
        {
            get
            {
                return ResourceManager.GetString("Common", resourceCulture);
            }
        }

        internal static global::System.Drawing.Icon Cross
        {
            get
            {
                object obj = ResourceManager.GetObject("Cross", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap CrossSplash
        {
            get
            {
                object obj = ResourceManager.GetObject("CrossSplash", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Icon iPDD
        {
            get
            {
                object obj = ResourceManager.GetObject("iPDD", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap iPDDSplash
        {
            get
            {
                object obj = ResourceManager.GetObject("iPDDSplash", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Icon PDDTV
        {
            get
            {
                object obj = ResourceManager.GetObject("PDDTV", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap PDDTVSplash
        {
            get
            {
                object obj = ResourceManager.GetObject("PDDTVSplash", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Protection
        {
            get
            {
                return ResourceManager.GetString("Protection", resourceCulture);
            }
        }

        internal static global::System.Drawing.Icon Tests
        {
            get
            {
                object obj = ResourceManager.GetObject("Tests", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap TestsSplash
        {
            get
            {
                object obj = ResourceManager.GetObject("TestsSplash", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
