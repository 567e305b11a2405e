namespace PreviewCreator.PC_Resource {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class En_PC_Resource1 {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal En_PC_Resource1() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PreviewCreator.PC_Resource.En_PC_Resource1", typeof(En_PC_Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static string DM_Completion {
            get {
                return ResourceManager.GetString("DM_Completion", resourceCulture);
            }
        }
        internal static string DM_CreatedCount {
            get {
                return ResourceManager.GetString("DM_CreatedCount", resourceCulture);
            }
        }
        internal static string DM_NoFolder {
            get {
                return ResourceManager.GetString("DM_NoFolder", resourceCulture);
            }
        }
        internal static string DM_PDFComponentError {
            get {
                return ResourceManager.GetString("DM_PDFComponentError", resourceCulture);
            }
        }
        internal static string DM_Preinitiation {
            get {
                return ResourceManager.GetString("DM_Preinitiation", resourceCulture);
            }
        }
        internal static string DM_RemainCount {
            get {
                return ResourceManager.GetString("DM_RemainCount", resourceCulture);
            }
        }
        internal static string DM_Searching {
            get {
                return ResourceManager.GetString("DM_Searching", resourceCulture);
            }
        }
        internal static string DM_SetUpTargetFolder {
            get {
                return ResourceManager.GetString("DM_SetUpTargetFolder", resourceCulture);
            }
        }
        internal static string DontExistXpsDocumentWriter {
            get {
                return ResourceManager.GetString("DontExistXpsDocumentWriter", resourceCulture);
            }
        }
        internal static string EVALUATION_VERSION {
            get {
                return ResourceManager.GetString("EVALUATION_VERSION", resourceCulture);
            }
        }
        internal static string SKIP {
            get {
                return ResourceManager.GetString("SKIP", resourceCulture);
            }
        }
        internal static string START {
            get {
                return ResourceManager.GetString("START", resourceCulture);
            }
        }
        internal static string STOP {
            get {
                return ResourceManager.GetString("STOP", resourceCulture);
            }
        }
        internal static string SUSPEND {
            get {
                return ResourceManager.GetString("SUSPEND", resourceCulture);
            }
        }
        internal static string WATCH {
            get {
                return ResourceManager.GetString("WATCH", resourceCulture);
            }
        }
        internal static string WATCHSERVICE {
            get {
                return ResourceManager.GetString("WATCHSERVICE", resourceCulture);
            }
        }
        internal static string WATCHSERVICE_STARTING {
            get {
                return ResourceManager.GetString("WATCHSERVICE_STARTING", resourceCulture);
            }
        }
        internal static string WATCHSERVICE_STOP {
            get {
                return ResourceManager.GetString("WATCHSERVICE_STOP", resourceCulture);
            }
        }
        internal static string WATCHSERVICE_STOPPING {
            get {
                return ResourceManager.GetString("WATCHSERVICE_STOPPING", resourceCulture);
            }
        }
    }
}
