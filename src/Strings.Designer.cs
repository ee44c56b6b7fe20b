namespace ResXFileCodeGenerator {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ResXFileCodeGenerator.Strings", typeof(Strings).Assembly);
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
        
        internal static string CannotCreateIdentifierForResource {
            get {
                return ResourceManager.GetString("CannotCreateIdentifierForResource", resourceCulture);
            }
        }
        
        internal static string CannotCreatePropertyForResource {
            get {
                return ResourceManager.GetString("CannotCreatePropertyForResource", resourceCulture);
            }
        }
        
        internal static string CultureInfoPropertyDocComments1 {
            get {
                return ResourceManager.GetString("CultureInfoPropertyDocComments1", resourceCulture);
            }
        }
        
        internal static string CultureInfoPropertyName {
            get {
                return ResourceManager.GetString("CultureInfoPropertyName", resourceCulture);
            }
        }
        
        internal static string CultureInfoVariableName {
            get {
                return ResourceManager.GetString("CultureInfoVariableName", resourceCulture);
            }
        }
        
        internal static string CustomToolError {
            get {
                return ResourceManager.GetString("CustomToolError", resourceCulture);
            }
        }
        
        internal static string DesignerExt {
            get {
                return ResourceManager.GetString("DesignerExt", resourceCulture);
            }
        }
        
        internal static string DocComment_ParamEnd {
            get {
                return ResourceManager.GetString("DocComment_ParamEnd", resourceCulture);
            }
        }
        
        internal static string DocComment_ParamStart {
            get {
                return ResourceManager.GetString("DocComment_ParamStart", resourceCulture);
            }
        }
        
        internal static string DocComment_RemarksEnd {
            get {
                return ResourceManager.GetString("DocComment_RemarksEnd", resourceCulture);
            }
        }
        
        internal static string DocComment_RemarksStart {
            get {
                return ResourceManager.GetString("DocComment_RemarksStart", resourceCulture);
            }
        }
        
        internal static string DocComment_SummaryEnd {
            get {
                return ResourceManager.GetString("DocComment_SummaryEnd", resourceCulture);
            }
        }
        
        internal static string DocComment_SummaryStart {
            get {
                return ResourceManager.GetString("DocComment_SummaryStart", resourceCulture);
            }
        }
        
        internal static string FormatComments_IndexOutOfRange {
            get {
                return ResourceManager.GetString("FormatComments_IndexOutOfRange", resourceCulture);
            }
        }
        
        internal static string FormatComments_Missing {
            get {
                return ResourceManager.GetString("FormatComments_Missing", resourceCulture);
            }
        }
        
        internal static string FormatIndexOutOfRange {
            get {
                return ResourceManager.GetString("FormatIndexOutOfRange", resourceCulture);
            }
        }
        
        internal static string FormatStringDocComments1 {
            get {
                return ResourceManager.GetString("FormatStringDocComments1", resourceCulture);
            }
        }
        
        internal static string InnerClassName {
            get {
                return ResourceManager.GetString("InnerClassName", resourceCulture);
            }
        }
        
        internal static string InternalSyncObjectPropertyName {
            get {
                return ResourceManager.GetString("InternalSyncObjectPropertyName", resourceCulture);
            }
        }
        
        internal static string InternalSyncObjectVaiableName {
            get {
                return ResourceManager.GetString("InternalSyncObjectVaiableName", resourceCulture);
            }
        }
        
        internal static string InvalidFormatString {
            get {
                return ResourceManager.GetString("InvalidFormatString", resourceCulture);
            }
        }
        
        internal static string InvalidFormatString_Header {
            get {
                return ResourceManager.GetString("InvalidFormatString_Header", resourceCulture);
            }
        }
        
        internal static string InvalidFormatStringType {
            get {
                return ResourceManager.GetString("InvalidFormatStringType", resourceCulture);
            }
        }
        
        internal static string InvalidIdentifier {
            get {
                return ResourceManager.GetString("InvalidIdentifier", resourceCulture);
            }
        }
        
        internal static string InvalidParamSyntax {
            get {
                return ResourceManager.GetString("InvalidParamSyntax", resourceCulture);
            }
        }
        
        internal static string NonStringResXPropertyDocComments {
            get {
                return ResourceManager.GetString("NonStringResXPropertyDocComments", resourceCulture);
            }
        }
        
        internal static string OutClassDocRemarks1 {
            get {
                return ResourceManager.GetString("OutClassDocRemarks1", resourceCulture);
            }
        }
        
        internal static string OutClassDocRemarks2 {
            get {
                return ResourceManager.GetString("OutClassDocRemarks2", resourceCulture);
            }
        }
        
        internal static string OutterClassDocComment {
            get {
                return ResourceManager.GetString("OutterClassDocComment", resourceCulture);
            }
        }
        
        internal static string ResourceManagerPropertyDocComments {
            get {
                return ResourceManager.GetString("ResourceManagerPropertyDocComments", resourceCulture);
            }
        }
        
        internal static string ResourceManagerPropertyName {
            get {
                return ResourceManager.GetString("ResourceManagerPropertyName", resourceCulture);
            }
        }
        
        internal static string ResourceManagerVariableName {
            get {
                return ResourceManager.GetString("ResourceManagerVariableName", resourceCulture);
            }
        }
        
        internal static string StringResXDocCommentTruncated {
            get {
                return ResourceManager.GetString("StringResXDocCommentTruncated", resourceCulture);
            }
        }
        
        internal static string StringResXMethodDocComments {
            get {
                return ResourceManager.GetString("StringResXMethodDocComments", resourceCulture);
            }
        }
        
        internal static string StringResXPropertyDocComments {
            get {
                return ResourceManager.GetString("StringResXPropertyDocComments", resourceCulture);
            }
        }
    }
}
