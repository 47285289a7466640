namespace ReportPrinter.Properties
{
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ReportPrinter.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static string ERROR_FASTRPORT {
            get {
                return ResourceManager.GetString("ERROR_FASTRPORT", resourceCulture);
            }
        }
        
        internal static string MsgErrDesignParameterNotFound {
            get {
                return ResourceManager.GetString("MsgErrDesignParameterNotFound", resourceCulture);
            }
        }
        
        internal static string MsgErrFATAL {
            get {
                return ResourceManager.GetString("MsgErrFATAL", resourceCulture);
            }
        }
        
        internal static string MsgErrLicenseKeyInvalid {
            get {
                return ResourceManager.GetString("MsgErrLicenseKeyInvalid", resourceCulture);
            }
        }
        
        internal static string PARAMETER_INVALID {
            get {
                return ResourceManager.GetString("PARAMETER_INVALID", resourceCulture);
            }
        }
        
        internal static string PARAMETER_INVALID_FRX {
            get {
                return ResourceManager.GetString("PARAMETER_INVALID_FRX", resourceCulture);
            }
        }
        
        internal static string PARAMETER_MULTIPLE {
            get {
                return ResourceManager.GetString("PARAMETER_MULTIPLE", resourceCulture);
            }
        }
        
        internal static string PARAMETER_NOT_SPECIFIED {
            get {
                return ResourceManager.GetString("PARAMETER_NOT_SPECIFIED", resourceCulture);
            }
        }
    }
}
