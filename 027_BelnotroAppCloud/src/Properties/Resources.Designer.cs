namespace Belnotro.AppCloud.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Belnotro.AppCloud.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CertificateValidationHelpMessage {
            get {
                return ResourceManager.GetString("CertificateValidationHelpMessage", resourceCulture);
            }
        }
        
        internal static string CertificateValidationHelpTitle {
            get {
                return ResourceManager.GetString("CertificateValidationHelpTitle", resourceCulture);
            }
        }
        
        internal static string ExpiredKeyException {
            get {
                return ResourceManager.GetString("ExpiredKeyException", resourceCulture);
            }
        }
        
        internal static string InvalidKeyException {
            get {
                return ResourceManager.GetString("InvalidKeyException", resourceCulture);
            }
        }
        
        internal static string InvalidKeyTitle {
            get {
                return ResourceManager.GetString("InvalidKeyTitle", resourceCulture);
            }
        }
        
        internal static byte[] ItemGroups {
            get {
                object obj = ResourceManager.GetObject("ItemGroups", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static string LicenseExceededException {
            get {
                return ResourceManager.GetString("LicenseExceededException", resourceCulture);
            }
        }
        
        internal static byte[] ModelCategories {
            get {
                object obj = ResourceManager.GetObject("ModelCategories", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static string ModuleExpiredException {
            get {
                return ResourceManager.GetString("ModuleExpiredException", resourceCulture);
            }
        }
        
        internal static string ModuleNotFoundException {
            get {
                return ResourceManager.GetString("ModuleNotFoundException", resourceCulture);
            }
        }
        
        internal static string QuotaExceededHelpMessage {
            get {
                return ResourceManager.GetString("QuotaExceededHelpMessage", resourceCulture);
            }
        }
        
        internal static string QuotaExceededHelpTitle {
            get {
                return ResourceManager.GetString("QuotaExceededHelpTitle", resourceCulture);
            }
        }
        
        internal static string ServiceClientArgumentException {
            get {
                return ResourceManager.GetString("ServiceClientArgumentException", resourceCulture);
            }
        }
        
        internal static byte[] StoryCategories {
            get {
                object obj = ResourceManager.GetObject("StoryCategories", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static string UnableToLocateServiceContractException {
            get {
                return ResourceManager.GetString("UnableToLocateServiceContractException", resourceCulture);
            }
        }
        
        internal static string UnableToResolve {
            get {
                return ResourceManager.GetString("UnableToResolve", resourceCulture);
            }
        }
        
        internal static string UnableToResolveClientException {
            get {
                return ResourceManager.GetString("UnableToResolveClientException", resourceCulture);
            }
        }
        
        internal static string UnregisteredKeyException {
            get {
                return ResourceManager.GetString("UnregisteredKeyException", resourceCulture);
            }
        }
        
        internal static string UnsupportedBindingException {
            get {
                return ResourceManager.GetString("UnsupportedBindingException", resourceCulture);
            }
        }
    }
}
