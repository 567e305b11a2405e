namespace LeafThrough.LT_Resource {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Ja_LT_Resource1 {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal Ja_LT_Resource1() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LeafThrough.LT_Resource.Ja_LT_Resource1", typeof(Ja_LT_Resource1).Assembly);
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
        internal static string LOCAL {
            get {
                return ResourceManager.GetString("LOCAL", resourceCulture);
            }
        }
        internal static string UI_ITEM_DIRONLY {
            get {
                return ResourceManager.GetString("UI_ITEM_DIRONLY", resourceCulture);
            }
        }
        internal static string UI_ITEM_FILE_AND_DIR {
            get {
                return ResourceManager.GetString("UI_ITEM_FILE_AND_DIR", resourceCulture);
            }
        }
        internal static string UI_ITEM_FILEONLY {
            get {
                return ResourceManager.GetString("UI_ITEM_FILEONLY", resourceCulture);
            }
        }
        internal static string UI_ITEM_NONE_SPECIFIED {
            get {
                return ResourceManager.GetString("UI_ITEM_NONE_SPECIFIED", resourceCulture);
            }
        }
        internal static string UI_ITEM_SPECIFIED_DATE {
            get {
                return ResourceManager.GetString("UI_ITEM_SPECIFIED_DATE", resourceCulture);
            }
        }
        internal static string UI_ITEM_WITHIN_A_MONTH {
            get {
                return ResourceManager.GetString("UI_ITEM_WITHIN_A_MONTH", resourceCulture);
            }
        }
        internal static string UI_ITEM_WITHIN_A_WEEK {
            get {
                return ResourceManager.GetString("UI_ITEM_WITHIN_A_WEEK", resourceCulture);
            }
        }
        internal static string UI_ITEM_WITHIN_A_YEAR {
            get {
                return ResourceManager.GetString("UI_ITEM_WITHIN_A_YEAR", resourceCulture);
            }
        }
    }
}
