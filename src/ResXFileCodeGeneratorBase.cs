using System;
using System.Collections;
using System.Collections.Generic;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security;
using System.Text.RegularExpressions;
using Microsoft.VisualStudio.Shell.Interop;
using ResXFileCodeGenerator.Internal;

namespace ResXFileCodeGenerator
{
    public abstract class ResXFileCodeGeneratorBase : Microsoft.CodeGeneratorBaseWithSite
    {
        private const int DocCommentResStringLengthThreshold = 500;

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <exception cref="ArgumentNullException">If <paramref name="customToolName"/> is <c>null</c> or the empty string.</exception>
        protected ResXFileCodeGeneratorBase(string customToolName, Visibility classVisibility, Partial partialClass)
        {
            if (string.IsNullOrEmpty(customToolName)) {
                throw new ArgumentNullException("customToolName");
            }

            CustomToolName = customToolName;
            ClassVisibility = classVisibility;
            PartialClass = partialClass;

            InvalidResources = new List<ResourceError>();
        }

        #region CodeGeneratorBase overrides

        /// <summary>
        /// The main purpose function, called from <see cref="IVsSingleFileGenerator.Generate"/> to do the actual generation.
        /// </summary>
        /// <param name="inputFileContent">A string containing the contents of the input ResX file.</param>
        /// <returns>A stream containing the source code built from the ResX file.</returns>
        protected sealed override Stream GenerateCode(string inputFileContent)
        {
            if (inputFileContent == null) {
                throw new ArgumentNullException("inputFileContent");
            }

            // Calculate all this in advanced
            ClassName = CalculateClassName();
            ClassNamespace = CalculateClassNamespace();
            ResourceNamespace = CalculateResourceNamespace();
            // The list lives on the instance and this generator can run many times, so clearing it
            // here keeps errors from an earlier run from being reported again.
            InvalidResources.Clear();

            // Get a list of all encountered resource values
            IDictionary<string, ResourceData> resourceNodes = GetValidResourcesFrom(inputFileContent);

            // Build the code DOM
            StreamWriter codeStream = BuildDesignerFile(resourceNodes);

            // Report any errors that occurred
            ReportAnyInvalidResources(codeStream);

            // Force the stream to flush
            codeStream.Flush();

            // The caller reads the code from the writer's underlying stream, so the flush above
            // has to come first.
            return codeStream.BaseStream;
        }

        /// <summary>
        /// Gets the default extension to use for the generated output file.
        /// </summary>
        /// <returns>A <see cref="string"/> containing the extension, which always contains the <see cref="Strings.DesignerExt">designer extension</see>.</returns>
        protected sealed override string GetDefaultExtension()
        {
            // The designer extension is put in front of the base extension.
            return Strings.DesignerExt + base.GetDefaultExtension();
        }

        #endregion CodeGeneratorBase overrides

        #region Properties used throughout this type's methods

        private string CustomToolName { get; set; }
        private Visibility ClassVisibility { get; set; }
        private Partial PartialClass { get; set; }
        private IList<ResourceError> InvalidResources { get; set; }

        private string ClassName { get; set; }
        private string ClassNamespace { get; set; }
        private string ResourceNamespace { get; set; }

        /// <summary>
        /// Returns an expression referring to the static "Resource Manager" field (with the global name).
        /// </summary>
        private static CodeFieldReferenceExpression Field_ResourceManager {
            get {
                return new CodeFieldReferenceExpression(null, Strings.ResourceManagerVariableName);
            }
        }

        /// <summary>
        /// Returns an expression referring to the static "Culture Info" field (with the global name).
        /// </summary>
        private static CodeFieldReferenceExpression Field_CultureInfo {
            get {
                return new CodeFieldReferenceExpression(null, Strings.CultureInfoVariableName);
            }
        }

        /// <summary>
        /// Returns an expression referring to the parameter in the Culture Info setter.
        /// </summary>
        private static CodeVariableReferenceExpression Property_CultureInfo {
            get {
                return new CodeVariableReferenceExpression(Strings.CultureInfoPropertyName);
            }
        }

        #endregion Properties used throughout this type's methods

        #region Private Methods

        private IDictionary<string, ResourceData> GetValidResourcesFrom(string inputFileContent)
        {
            IDictionary<string, ResourceData> rawResources = GetRawResourcesFrom(inputFileContent);
            return ConvertResNamesToValidIdentifierNames(rawResources);
        }

        private IDictionary<string, ResourceData> GetRawResourcesFrom(string fileContent)
        {
            // Resource values are always case-insensitive
            IDictionary<string, ResourceData> resourceNodes = new Dictionary<string, ResourceData>(StringComparer.InvariantCultureIgnoreCase);

            using (ResXResourceReader reader = ResXResourceReader.FromFileContents(fileContent)) {
                // The reader must return ResXDataNode values rather than built objects; the cast
                // below depends on this.
                reader.UseResXDataNodes = true;

                // The path is used when the ResX file refers to external resource files
                string resxFolder = Path.GetDirectoryName(InputFilePath);
                // File references inside the ResX are resolved against the folder of the input
                // file, so a relative path such as Images\a.png points next to the ResX.
                reader.BasePath = Path.GetFullPath(resxFolder);

                foreach (DictionaryEntry nodeEntry in reader) {
                    ResourceData resInfo = new ResourceData((ResXDataNode)nodeEntry.Value);
                    resourceNodes.Add((string)nodeEntry.Key, resInfo);
                }
            }

            return resourceNodes;
        }

        private IDictionary<string, ResourceData> ConvertResNamesToValidIdentifierNames(IDictionary<string, ResourceData> resourceNodes)
        {
            IDictionary<string, ResourceData> validResourceNodes = new Dictionary<string, ResourceData>();

            foreach (ResourceData resInfo in resourceNodes.Values) {
                string resName = resInfo.ResName;
                // These names would clash with the members the generator adds itself, and a void
                // type cannot be wrapped, so such entries are reported and left out.
                if (resName == Strings.ResourceManagerPropertyName || resName == Strings.CultureInfoPropertyName || resName == Strings.InnerClassName || resInfo.ResType == typeof(void)) {
                    InvalidResources.Add(new ResourceError(resInfo,
                        string.Format(CultureInfo.CurrentCulture, Strings.CannotCreateIdentifierForResource, resName)));
                } else if (!resName.StartsWith("$") && !resName.StartsWith(">>")) {
                    // Anthing that starts with $ or >> indicates an internal property and is skipped.
                    string validResName = ConvertResNameToValidIdentifierName(resName, false);
                    if (string.IsNullOrEmpty(validResName)) {
                        InvalidResources.Add(new ResourceError(resInfo,
                            string.Format(CultureInfo.CurrentCulture, Strings.CannotCreateIdentifierForResource, resName)));
                    } else {
                        resInfo.IdentifierName = validResName;
                        validResourceNodes.Add(resName, resInfo);
                    }
                }
            }

            return validResourceNodes;
        }

        private string ConvertResNameToValidIdentifierName(string resourceName, bool isNamespace)
        {
            // Having changed the resources names to be more user friendy based on image
            // URLs found to use folders in their names, now the class is forced to use
            // characters that are not allowed in VB.NET/C# identifiers which causes
            // compilation errors.

            if (CodeProvider.IsValidIdentifier(resourceName)) {
                // The transformation is not necessary
                return resourceName;
            }

            // Each listed character becomes '_'. For example "icons/save.png" becomes
            // "icons_save_png" for a property, while a namespace "My.App" keeps its dot.
            string excludeCharacters = "[ ~!@#%^&*()\\-+[\\]\\{}|;'\",/<>?\u00A0" +
                (isNamespace ? "" : @":\." /* namespaces can have '.', property names cannot */ ) +
                "]";
            string validResourceName = Regex.Replace(resourceName, excludeCharacters, "_");
            if (CodeProvider.IsValidIdentifier(validResourceName)) {
                return validResourceName;
            }

            // CreateValidIdentifier may throw NotImplementedException, so the exception is
            // swallowed and the leading-underscore attempt still runs.
            try {
                validResourceName = CodeProvider.CreateValidIdentifier(validResourceName);
                if (CodeProvider.IsValidIdentifier(validResourceName)) {
                    return validResourceName;
                }
            } catch (NotImplementedException /* CSharpCodeProvider */) {
            }

            // A leading underscore covers names that start with a digit, so "1st" becomes "_1st".
            validResourceName = "_" + validResourceName;
            if (CodeProvider.IsValidIdentifier(validResourceName)) {
                return validResourceName;
            }

            // A null return tells every caller that the name cannot be used; callers report it or
            // fall back.
            return null;
        }

        private string CalculateClassName()
        {
            string fileName = Path.GetFileNameWithoutExtension(InputFilePath);
            string className = ConvertResNameToValidIdentifierName(fileName, false);

            // A file name that maps to no identifier stops generation, because every generated
            // member needs the class name.
            if (string.IsNullOrEmpty(className)) {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.InvalidIdentifier, fileName));
            }

            return className;
        }

        private string CalculateClassNamespace()
        {
            string classNamespace = DefaultNamespace;

            string validClassNamespace = ConvertResNameToValidIdentifierName(classNamespace, true);
            // If the namespace cannot be converted, the raw default namespace is used unchanged.
            if (string.IsNullOrEmpty(validClassNamespace)) {
                validClassNamespace = classNamespace;
            }

            return validClassNamespace;
        }

        private string CalculateResourceNamespace()
        {
            // Reads the project's default namespace through the VS interfaces.
            // Use of the interfaces supports system folders (example: \\Project folder\Resource Files) but requires FullyTrusted permissions.
            string resourceNamespace = null;
            try {
                var guid = typeof(IVsBrowseObject).GUID;
                var unk = IntPtr.Zero;
                ((global::Microsoft.VisualStudio.OLE.Interop.IObjectWithSite)this).GetSite(ref guid, out unk);
                // GetSite hands back an AddRef'd pointer. Release balances it after the runtime
                // wrapper has taken its own reference.
                if (unk != IntPtr.Zero) {
                    var browseObject = Marshal.GetObjectForIUnknown(unk) as IVsBrowseObject;
                    Marshal.Release(unk);
                    if (browseObject == null) {
                        // Each early return leaves null, so the base name is built from the
                        // class namespace.
                        return resourceNamespace;
                    }

                    IVsHierarchy hierarchy;
                    uint itemId;
                    browseObject.GetProjectItem(out hierarchy, out itemId);
                    if (hierarchy == null) {
                        return resourceNamespace;
                    }

                    object rootNamespaceObj;
                    hierarchy.GetProperty(itemId, (int)__VSHPROPID.VSHPROPID_DefaultNamespace, out rootNamespaceObj);
                    var rootNamespace = rootNamespaceObj as string;
                    if (rootNamespace == null) {
                        return resourceNamespace;
                    }

                    resourceNamespace = rootNamespace;
                }
            } catch (Exception ex) {
                // These critical exception types are rethrown; any other exception is swallowed and
                // leaves the namespace null.
                if ((ex is System.NullReferenceException) || (ex is System.StackOverflowException) || (ex is System.OutOfMemoryException)
                    || (ex is System.Threading.ThreadAbortException)) {
                    throw;
                }
            }
            return resourceNamespace;
        }

        private StreamWriter BuildDesignerFile(IDictionary<string, ResourceData> resourceNodes)
        {
            if (resourceNodes == null) {
                throw new ArgumentNullException("resourceNodes");
            }
            var code = new CodeGen(this.CodeProvider, ClassNamespace);

            code.AddReferencedAssembly("System.dll");
            code.AddUsingNamespace("System");

            CodeTypeDeclaration outerClass = CreateOuterClass(code, resourceNodes);
            // The inner class is built after the outer one because it is nested in it, and the
            // outer wrappers call its properties.
            CreateInnerClass(code, outerClass, resourceNodes);

            return code.ToStream();
        }

        private CodeTypeDeclaration CreateOuterClass(CodeGen code, IDictionary<string, ResourceData> resourceNodes)
        {
            // Create the class
            CodeTypeDeclaration classDeclaration = code.AddClass(ClassVisibility, PartialClass, Sealed.No, ClassName);
            code.AddSummaryComments(classDeclaration, Strings.OutterClassDocComment);
            code.AddRemarkComments(classDeclaration, string.Format(CultureInfo.CurrentCulture, Strings.OutClassDocRemarks1, CustomToolName), Strings.OutClassDocRemarks2);
            code.AddGeneratedCodeAttribute(classDeclaration, this.GetType());
            code.AddGlobalAttribute(classDeclaration, typeof(DebuggerNonUserCodeAttribute));

            // Create the constructor
            CreateConstructor(code, classDeclaration, Visibility.Protected);

            // Create the ResourceManager property
            CreateResourceManagerProperty(code, classDeclaration);

            // Create the Culture property
            CreateCultureProperty(code, classDeclaration);

            // Create the static Format method
            CreateFormatMethod(code, classDeclaration);

            // Add any error directives to the file that occurred when creating the names using the ResName values
            foreach (ResourceError re in InvalidResources) {
                // Errors collected while converting names are written into the class as #error
                // directives, so the build fails where the name could not be used.
                code.AddErrorDirective(classDeclaration, re.Message);
            }

            // Add strongly-typed wrappers for ResourceManager objects
            foreach (ResourceData resData in resourceNodes.Values) {

                bool success;
                string errorMessage;

                // Look for ResourceManager resources - this include strings which have gone through the Resource compiler
                if (resData.IsResString) {
                    success = CreateStringResourceWrapperMember(resData, code, classDeclaration);
                } else {
                    // Look for generic objects - anything that requires ResourceManager.GetObject()
                    // This includes Stream/MemoryStream, Icons, Images, etc.
                    success = CreateResourceWrapperProperty(resData, code, classDeclaration);
                }

                // Any failed wrapper is written as a directive and also added to the list, so it
                // reaches the output window too.
                if (!success) {
                    errorMessage = string.Format(CultureInfo.CurrentCulture, Strings.CannotCreatePropertyForResource, resData.ResName);
                    code.AddErrorDirective(classDeclaration, errorMessage);
                    InvalidResources.Add(new ResourceError(resData, errorMessage));
                }
            }

            // Add a ResourceManager private field
            code.AddField(classDeclaration, typeof(ResourceManager), Strings.ResourceManagerVariableName, CodeTypeReferenceOptions.GlobalReference, Static.Yes);

            // Add a CultureInfo private field
            code.AddField(classDeclaration, typeof(CultureInfo), Strings.CultureInfoVariableName, CodeTypeReferenceOptions.GlobalReference, Static.Yes);

            return classDeclaration;
        }

        private static void CreateConstructor(CodeGen code, CodeTypeDeclaration classDeclaration, Visibility visibility)
        {
            code.AddConstructor(classDeclaration, visibility);
        }

        private void CreateResourceManagerProperty(CodeGen code, CodeTypeDeclaration classDeclaration)
        {
            CodeMemberProperty resMgrProperty = code.AddProperty(classDeclaration, typeof(ResourceManager), Strings.ResourceManagerPropertyName, true, false, ClassVisibility, Static.Yes, CodeTypeReferenceOptions.GlobalReference);
            code.AddSummaryComments(resMgrProperty, Strings.ResourceManagerPropertyDocComments);
            code.AddGlobalAttribute(resMgrProperty, typeof(EditorBrowsableAttribute), new CodeAttributeArgument(code.CreateFieldRef(typeof(EditorBrowsableState), "Advanced")));

            CreateResourceManagerGetter(code, resMgrProperty);

            // Don't need the setter; VS cleans up dead code and throws "statement(s) unreachable" warnings
        }

        private void CreateResourceManagerGetter(CodeGen code, CodeMemberProperty property)
        {
            string baseName = ClassName;
            // Null uses the class namespace, a non-empty value uses the project root namespace,
            // and an empty value means no prefix. For example, "MyApp" and "Strings" give the base
            // name "MyApp.Strings".
            if (null == ResourceNamespace) {
                // Explictly use the Default Namespace from the ResX file.
                if (!string.IsNullOrEmpty(ClassNamespace)) {
                    baseName = ClassNamespace + '.' + baseName;
                }
            }
            else if (ResourceNamespace.Length > 0) {
                // Explictly use the root namespace from the Properties dialog.
                baseName = ResourceNamespace + '.' + baseName;
            }
            // Otherwise explictly use global (that is, no) namespace, and just baseName

            CodeConditionStatement condStatement = new CodeConditionStatement();
            // The generated getter is lazy: if the field is null, it builds a ResourceManager from
            // the base name and the class assembly into temp, stores it in the field, and then
            // returns the field.
            property.GetStatements.Add(condStatement);

            CodeMethodInvokeExpression equalityCheck = code.CreateStaticMethodCall(typeof(object), "ReferenceEquals");
            condStatement.Condition = equalityCheck;

            CodePrimitiveExpression nullLiteral = new CodePrimitiveExpression(null);
            equalityCheck.Parameters.Add(Field_ResourceManager);
            equalityCheck.Parameters.Add(nullLiteral);

            CodeVariableDeclarationStatement dclStatement = new CodeVariableDeclarationStatement(typeof(ResourceManager), "temp");
            condStatement.TrueStatements.Add(dclStatement);

            CodeObjectCreateExpression objCreate = new CodeObjectCreateExpression(new CodeTypeReference(typeof(ResourceManager)));
            dclStatement.InitExpression = objCreate;

            CodePrimitiveExpression resourceId = new CodePrimitiveExpression(baseName);
            objCreate.Parameters.Add(resourceId);

            // typeof(ClassName) gives the assembly where the compiled resources are embedded
            // together with the generated class.
            CodeTypeOfExpression tOfExpr = new CodeTypeOfExpression(new CodeTypeReference(ClassName));
            CodePropertyReferenceExpression propRef = new CodePropertyReferenceExpression(tOfExpr, "Assembly");
            objCreate.Parameters.Add(propRef);

            CodeAssignStatement assign = new CodeAssignStatement();
            condStatement.TrueStatements.Add(assign);
            
            CodeVariableReferenceExpression varRef = new CodeVariableReferenceExpression(Strings.ResourceManagerVariableName);
            CodeVariableReferenceExpression tempRef = new CodeVariableReferenceExpression("temp");
            assign.Left = varRef;
            assign.Right = tempRef;

            CodeMethodReturnStatement retStatement = new CodeMethodReturnStatement(Field_ResourceManager);
            property.GetStatements.Add(retStatement);
        }

        private void CreateCultureProperty(CodeGen code, CodeTypeDeclaration classDeclaration)
        {
            CodeMemberProperty cultureProperty = code.AddProperty(classDeclaration, typeof(CultureInfo), Strings.CultureInfoPropertyName, true, false, ClassVisibility, Static.Yes, CodeTypeReferenceOptions.GlobalReference);
            code.AddSummaryComments(cultureProperty, Strings.CultureInfoPropertyDocComments1);
            code.AddGlobalAttribute(cultureProperty, typeof(EditorBrowsableAttribute), new CodeAttributeArgument(code.CreateFieldRef(typeof(EditorBrowsableState), "Advanced")));

            cultureProperty.GetStatements.Add(new CodeMethodReturnStatement(Field_CultureInfo));
            // The setter only stores the value. Lookups pass this culture on, and with null the
            // ResourceManager uses the current UI culture.
            cultureProperty.SetStatements.Add(new CodeAssignStatement(Field_CultureInfo, new CodePropertySetValueReferenceExpression()));
        }

        private void CreateFormatMethod(CodeGen code, CodeTypeDeclaration classDeclaration)
        {
            CodeMemberMethod method = code.AddMethod(classDeclaration, ClassVisibility, Static.Yes, typeof(string),
                "Format", new ParamInfo[] { new ParamInfo() { ParamType = typeof(string), ParamName = "formatString" },
                                            new ParamInfo() { ParamType = typeof(object[]), ParamName = "args", AddParamsKeyword = true } });

            code.AddSummaryComments(method, Strings.FormatStringDocComments1);

            CodeMethodInvokeExpression callExpression = code.CreateStaticMethodCall(typeof(string), "Format");
            CodeVariableReferenceExpression varCultureRef = new CodeVariableReferenceExpression(Strings.CultureInfoPropertyName);
            CodeVariableReferenceExpression varFormatRef = new CodeVariableReferenceExpression("formatString");
            CodeVariableReferenceExpression varArgsRef = new CodeVariableReferenceExpression("args");
            // Formatting uses the Culture property, so formatted resources follow the same culture
            // as the lookups.
            callExpression.Parameters.Add(varCultureRef);
            callExpression.Parameters.Add(varFormatRef);
            callExpression.Parameters.Add(varArgsRef);
            method.Statements.Add(new CodeMethodReturnStatement(callExpression));
        }

        private void CreateInnerClass(CodeGen code, CodeTypeDeclaration outerClassDeclaration, IDictionary<string, ResourceData> resourceNodes)
        {
            // Create the class
            CodeTypeDeclaration classDeclaration = code.AddInnerClass(outerClassDeclaration, ClassVisibility, Partial.Yes, Sealed.No, Strings.InnerClassName);
            code.AddGeneratedCodeAttribute(classDeclaration, this.GetType());
            code.AddGlobalAttribute(classDeclaration, typeof(DebuggerNonUserCodeAttribute));

            CreateConstructor(code, classDeclaration, Visibility.Private);

            // Iterate over the ResxData nodes and create raw properties for the string resources
            foreach (ResourceData resInfo in resourceNodes.Values) {
                // Only string resources get a raw property in the inner class; other resources are
                // wrapped directly in the outer class.
                if (resInfo.IsResString && !CreateResourceWrapperProperty(resInfo, code, classDeclaration)) {
                    string errorMessage = string.Format(CultureInfo.CurrentCulture, Strings.CannotCreatePropertyForResource, resInfo.ResName);
                    code.AddErrorDirective(outerClassDeclaration, errorMessage);
                    InvalidResources.Add(new ResourceError(resInfo, errorMessage));
                }
            }
        }

        private bool CreateStringResourceWrapperMember(ResourceData resource, CodeGen code, CodeTypeDeclaration classDeclaration)
        {
            try {
                // Count the expected parameters
                int formatParamsCount = 0;

                // Check if a ResourceManager was used to generate the .resource file
                ParamInfo[] paraminfos = new ParamInfo[] { };

                // Validation runs only when the string did not come through a
                // ResourceManager-compiled file; otherwise both counts stay zero and a plain
                // property is made.
                if (!resource.IsResFile) {
                    // Make sure there isn't a resource placeholder format error
                    formatParamsCount = StringFormatValidator.Validate(resource.ResName, resource.ResString, resource.ResComment);

                    if (formatParamsCount > 0) {
                        // Get each parameter details (type, name & comments)
                        paraminfos = StringFormatValidator.ParseParamInfo(resource.ResName, resource.ResComment);
                    }
                }

                // The placeholder count in the text must equal the parameters declared in the
                // comment. For example, "{0} of {1}" needs two; if the comment declares one, the
                // out-of-range message is used.
                if (paraminfos.Length != formatParamsCount) {
                    // Mismatch
                    string errMsg;
                    if (paraminfos.Length == 0) {
                        // Give a different message if no comments were specified
                        errMsg = string.Format(CultureInfo.CurrentUICulture, Strings.FormatComments_Missing, resource.ResName);
                    } else {
                        errMsg = string.Format(CultureInfo.CurrentUICulture, Strings.FormatComments_IndexOutOfRange, resource.ResName);
                    }

                    code.AddErrorDirective(classDeclaration, errMsg);
                    // The mismatch is written into the code and also reported, and false makes the
                    // caller add its general error as well.
                    ReportError(errMsg);
                    return false;
                }

                if (formatParamsCount > 0) {
                    // With placeholders, a method is made instead of a property, so callers must
                    // pass one argument per placeholder.
                    CreateFormattedStringWrapperMethod(resource, code, classDeclaration, paraminfos);
                } else {
                    CreateStringWrapperProperty(resource, code, classDeclaration);
                }

                return true;
            } catch (Exception e) {
                ReportError(e.Message);
                return false;
            }
        }

        #region CreateResourceWrapperMember methods
        private void CreateFormattedStringWrapperMethod(ResourceData resource, CodeGen code, CodeTypeDeclaration classDeclaration, ParamInfo[] paraminfos)
        {
            // Create a method with the parameter signature
            CodeMemberMethod method = code.AddMethod(classDeclaration, ClassVisibility, Static.Yes, typeof(string), resource.IdentifierName, paraminfos);

            // Comments
            CreateStringSummaryComments(code, resource, method, true);

            // The call to Format
            CodeMethodInvokeExpression callExpression = code.CreateStaticMethodCall(null, "Format");

            // The generated body is Format(Inner.Name, p0, p1, ...), with parameters in the order
            // the comment declares them.
            CodePropertyReferenceExpression innerPropertyRef = code.CreateStaticPropertyCall(Strings.InnerClassName, resource.IdentifierName);
            callExpression.Parameters.Add(innerPropertyRef);

            // Add each parameter
            foreach (ParamInfo paraminfo in paraminfos) {
                code.AddParamComments(method, paraminfo.ParamName, paraminfo.ParamComments);

                CodeVariableReferenceExpression parameterRef = new CodeVariableReferenceExpression(paraminfo.ParamName);
                callExpression.Parameters.Add(parameterRef);
            }

            // Insert the return statement using the Format call.
            method.Statements.Add(new CodeMethodReturnStatement(callExpression));
        }

        private void CreateStringWrapperProperty(ResourceData resource, CodeGen code, CodeTypeDeclaration classDeclaration)
        {
            // Use the ResourceManager addressed string
            CodeMemberProperty property = code.AddProperty(classDeclaration, typeof(string), resource.IdentifierName, true, false, ClassVisibility, Static.Yes);

            CreateStringSummaryComments(code, resource, property, false);

            // The getter, using the validated resource name
            CodePropertyReferenceExpression propertyRef = code.CreateStaticPropertyCall(Strings.InnerClassName, resource.IdentifierName);
            property.GetStatements.Add(new CodeMethodReturnStatement(propertyRef));
        }

        private bool CreateResourceWrapperProperty(ResourceData resource, CodeGen code, CodeTypeDeclaration classDeclaration)
        {
            try {
                // Duplicate the member's type
                // Stream/MemoryStream doesn't work for ResourceManager.GetObject(), so we use UnmanagedMemoryStream instead
                Type resType = resource.ResType;
                // Without a known type no property can be typed, so the caller reports the entry.
                if (resType == null)
                {
                    return false;
                }
                // Streams are typed as UnmanagedMemoryStream, matching what GetStream returns.
                if (resType == typeof(MemoryStream)) {
                    resType = typeof(UnmanagedMemoryStream);
                }
                // Walking up base types always ends, because object is public. A non-public type
                // is exposed as its nearest public base.
                while (!resType.IsPublic)
                {
                    // Find a public base type
                    resType = resType.BaseType;
                }

                bool isString = (resType == typeof(string));
                bool isStream = (resType == typeof(MemoryStream) || resType == typeof(UnmanagedMemoryStream));
                string methodName;
                if (isString) {
                    methodName = "GetString";
                } else if (isStream) {
                    methodName = "GetStream";
                } else {
                    methodName = "GetObject";
                }

                // Create the property using the member's type
                CodeMemberProperty property = code.AddProperty(classDeclaration, resType, resource.IdentifierName, true, false, ClassVisibility, Static.Yes);

                if (isString) {
                    CreateStringSummaryComments(code, resource, property, false);
                } else {
                    code.AddSummaryComments(property, string.Format(CultureInfo.CurrentCulture, Strings.NonStringResXPropertyDocComments, resource.ResName));
                }

                // Add a call to ResourceManager.GetString(), GetStream() or GetObject()
                CodeMethodInvokeExpression resmgrInvkMethod = code.CreateMethodCall(Strings.ResourceManagerPropertyName, methodName);
                CodePrimitiveExpression resourceId = new CodePrimitiveExpression(resource.ResName);
                resmgrInvkMethod.Parameters.Add(resourceId); // first param
                resmgrInvkMethod.Parameters.Add(Property_CultureInfo);   // second param 

                CodeExpression retValue;

                // Automatic casting is only done to/from Object, don't need to cast strings or streams
                if (isString || isStream) {
                    retValue = resmgrInvkMethod;
                } else {
                    // all other casts require a temporary var
                    CodeVariableDeclarationStatement castTmpVar = new CodeVariableDeclarationStatement(typeof(object), "obj");
                    CodeVariableReferenceExpression objRef = new CodeVariableReferenceExpression("obj");
                    property.GetStatements.Add(castTmpVar);
                    castTmpVar.InitExpression = resmgrInvkMethod; // initial value for temporary object
                    retValue = new CodeCastExpression(new CodeTypeReference(resType), objRef);
                }

                // Add the return/cast 
                property.GetStatements.Add(new CodeMethodReturnStatement(retValue));

                return true;
            } catch (Exception e) {
                ReportError(e.Message);
                return false;
            }
        }

        private static void CreateStringSummaryComments(CodeGen code, ResourceData resource, CodeTypeMember typeMember, bool isMethod)
        {
            // The text is escaped first because it goes into XML doc comments. Strings longer than
            // 500 characters are cut, so a 700-character text shows its first 500 characters plus
            // the truncation note.
            string resourceString = SecurityElement.Escape(resource.ResString);
            string truncatedMsg = string.Empty;
            if (resourceString != null && resourceString.Length > DocCommentResStringLengthThreshold) {
                truncatedMsg = Strings.StringResXDocCommentTruncated;
                resourceString = resourceString.Substring(0, DocCommentResStringLengthThreshold);
            }
                
            string docComment;
            if (isMethod) {
                docComment = string.Format(CultureInfo.CurrentCulture, Strings.StringResXMethodDocComments, resourceString, truncatedMsg);
            } else {
                docComment = string.Format(CultureInfo.CurrentCulture, Strings.StringResXPropertyDocComments, resourceString, truncatedMsg);
            }

            code.AddSummaryComments(typeMember, docComment);
        }
        #endregion CreateResourceWrapperMember methods

        /// <summary>
        /// Writes all errors as directives to the code and to the VS output window.
        /// </summary>
        private void ReportAnyInvalidResources(TextWriter codeStream)
        {
            if (InvalidResources.Count > 0) {
                GeneratorErrorDirective(codeStream, Strings.CustomToolError);

                foreach (ResourceError re in InvalidResources) {
                    // The resource's stored location is passed on as its line and column so the
                    // error points into the ResX.
                    Point p = re.Item.ResLocation;
                    ReportError(re.Message, (uint)p.X, (uint)p.Y);
                }
            }
        }

        private static void GeneratorErrorDirective(TextWriter codeStream, string message)
        {
            // The leading newline puts the directive on its own line after the generated code.
            codeStream.Write("\n" + "#error - " + message);
        }
        #endregion Private Methods
    }
}
