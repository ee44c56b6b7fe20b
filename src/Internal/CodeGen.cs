/*
 * Builds one CodeDom compile unit for a generated resource class and writes it out as source text
 * in the language of the given provider. The constructor creates the unit with a single namespace.
 * The public Add methods then attach classes, members, attributes and doc comments to that tree,
 * and the Create methods build expressions that callers put into member bodies. Language features
 * that a provider may lack (nested, partial and static) are checked against the provider before
 * they are set. ToStream renders the tree as it stands at the time of the call, so every Add call
 * must come before it.
 */
namespace ResXFileCodeGenerator.Internal
{
    using System;
    using System.CodeDom;
    using System.CodeDom.Compiler;
    using System.IO;
    using System.Reflection;
    using System.Text;

    /**********************************************************************

        CodeGen class

        This class provides the code generation abstraction over CodeDom
        necessary to produce C# and VB code files for the resource file
        generator.  This is only a small portion of what CodeDom is capable
        of producing, but it's sufficient for the requirements of the
        resource file generator.

    **********************************************************************/

    // Code Generation utilities for creating the code for the resource class.
    internal sealed class CodeGen
    {
        /// <summary>
        /// Renders the tree and answers the Supports queries, so a feature flag asked for by a
        /// caller takes effect only when this provider reports support for it.
        /// </summary>
        private readonly CodeDomProvider _codeProvider;
        /// <summary>
        /// Root of the tree that ToStream renders. It is created once in the constructor, and every
        /// later Add call changes it in place.
        /// </summary>
        private readonly CodeCompileUnit _code;
        /// <summary>
        /// The only namespace in the compile unit. Top-level classes and using imports go here,
        /// while nested classes go into their outer declaration instead.
        /// </summary>
        private readonly CodeNamespace _codeNamespace;

        /// <summary>
        /// Shorthand for the full constructor with both language options set to true.
        /// </summary>
        public CodeGen(CodeDomProvider codeProvider, string namespaceName)
            : this(codeProvider, namespaceName, true, true)
        {
        }

        /// <summary>
        /// A null provider is rejected here, so later provider calls need no null check. The
        /// namespace name is passed to CodeNamespace unchecked.
        /// </summary>
        public CodeGen(CodeDomProvider codeProvider, string namespaceName, bool allowLateBound, bool requireVariableDeclaration)
        {
            if (codeProvider == null)
            {
                throw new ArgumentNullException("codeProvider");
            }

            _codeProvider = codeProvider;

            // Holds the options below and the namespace, and is what GenerateCodeFromCompileUnit
            // receives in ToStream.
            _code = new CodeCompileUnit();

            // Store the language options we'll need down the road...
            _code.UserData.Add("AllowLateBound", allowLateBound);
            // These are stored on the unit itself so a provider that reads these keys from
            // UserData sees them during generation. Add throws on a duplicate key, which cannot
            // occur on the fresh unit created just above.
            _code.UserData.Add("RequireVariableDeclaration", requireVariableDeclaration);

            // Added to the unit right away, so classes added later through _codeNamespace are
            // already part of the tree that will be rendered.
            _codeNamespace = new CodeNamespace(namespaceName);
            _code.Namespaces.Add(_codeNamespace);
        }

        /// <summary>
        /// Each call renders the whole tree again into a new in-memory stream, so calling it twice
        /// gives two independent copies. The caller owns the returned writer and its stream.
        /// </summary>
        public StreamWriter ToStream()
        {
            // Encoding.UTF8 writes a byte-order mark ahead of the text when the stream is empty,
            // so the output begins with that preamble.
            var resStream = new StreamWriter(new MemoryStream(), Encoding.UTF8);
            // VerbatimOrder makes members appear in the order they were added, so the order of the
            // Add calls is the layout of the file. BracingStyle "C" puts each brace on its own
            // line.
            var options = new CodeGeneratorOptions
                          {
                              BlankLinesBetweenMembers = true,
                              BracingStyle = "C",
                              VerbatimOrder = true
                          };
            
            _codeProvider.GenerateCodeFromCompileUnit(_code, resStream, options);
            // Without this flush the text may stay buffered in the writer and the MemoryStream
            // could be short or empty. After the flush the stream position sits at the end, so a
            // reader must seek BaseStream back to zero first.
            resStream.Flush();

            return resStream;
        }

        //////////////////////////////////////////////////////////////////////////////
        //
        // Miscellaneous
        //
        //////////////////////////////////////////////////////////////////////////////

        public void AddReferencedAssembly(string assemblyName)
        {
            // Recorded on the compile unit only; nothing in this class reads it back.
            _code.ReferencedAssemblies.Add(assemblyName);
        }

        public void AddUsingNamespace(string usingNamespace)
        {
            // Imports attach to the single namespace, so they apply to every class added here.
            _codeNamespace.Imports.Add(new CodeNamespaceImport(usingNamespace));
        }

        /// <summary>
        /// Top-level class: there is no outer declaration, and the visibility is mapped with the
        /// top-level rules, so Protected and Private throw.
        /// </summary>
        public CodeTypeDeclaration AddClass(Visibility visibility, Partial makePartial, Sealed makeSealed, string className)
        {
            return AddClass(null, visibility, makePartial, makeSealed, className, false);
        }

        /// <summary>
        /// The class is always placed inside the outer declaration. Only the visibility mapping
        /// depends on nested-type support: without it the top-level rules apply, and Private or
        /// Protected then throw.
        /// </summary>
        public CodeTypeDeclaration AddInnerClass(CodeTypeDeclaration outerClassDeclaration, Visibility visibility, Partial makePartial, Sealed makeSealed, string className)
        {
            bool nestedClass = _codeProvider.Supports(GeneratorSupport.NestedTypes);

            return AddClass(outerClassDeclaration, visibility, makePartial, makeSealed, className, nestedClass);
        }

        /// <summary>
        /// Wraps the given lines between the summary start and end markers as doc comments. With no
        /// lines, the two markers are still emitted, with nothing between them.
        /// </summary>
        public void AddSummaryComments(CodeTypeMember typeMember, params string[] summaryComments)
        {
            // The true argument marks each statement as a documentation comment, so the generator
            // emits it with the doc-comment prefix instead of a plain one.
            typeMember.Comments.Add(new CodeCommentStatement(Strings.DocComment_SummaryStart, true));
            
            foreach (string commentLine in summaryComments)
            {
                typeMember.Comments.Add(new CodeCommentStatement(commentLine, true));
            }
            
            typeMember.Comments.Add(new CodeCommentStatement(Strings.DocComment_SummaryEnd, true));
        }

        /// <summary>
        /// Callers must pass at least one line, because the first element is read without a length
        /// check.
        /// </summary>
        public void AddRemarkComments(CodeTypeMember typeMember, params string[] remarkComments)
        {
            // Only the first line decides whether the block is written: if it is null or empty,
            // the whole remarks block is dropped, even when later lines have text.
            if (string.IsNullOrEmpty(remarkComments[0]))
            {
                return;
            }

            typeMember.Comments.Add(new CodeCommentStatement(Strings.DocComment_RemarksStart, true));

            foreach (string commentLine in remarkComments)
            {
                typeMember.Comments.Add(new CodeCommentStatement(commentLine, true));
            }

            typeMember.Comments.Add(new CodeCommentStatement(Strings.DocComment_RemarksEnd, true));
        }

        /// <summary>
        /// Works like AddRemarkComments. The block is skipped when the first line is null or empty,
        /// and at least one line must be passed.
        /// </summary>
        public void AddParamComments(CodeTypeMember typeMember, string paramName, params string[] paramComments)
        {
            if (string.IsNullOrEmpty(paramComments[0]))
            {
                return;
            }

            // The start marker is a format string that takes the parameter name as its only
            // argument; for example a name "culture" is placed into the marker text.
            typeMember.Comments.Add(new CodeCommentStatement(string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.DocComment_ParamStart, paramName), true));

            foreach (string commentLine in paramComments)
            {
                typeMember.Comments.Add(new CodeCommentStatement(commentLine, true));
            }

            typeMember.Comments.Add(new CodeCommentStatement(Strings.DocComment_ParamEnd, true));
        }

        /// <summary>
        /// Adds the standard GeneratedCodeAttribute block to the specified type member, with the caller's
        /// type name and version information.
        /// </summary>
        public CodeAttributeDeclaration AddGeneratedCodeAttribute(CodeTypeMember typeMember, Type thisType)
        {
            // The version comes from the assembly that defines thisType, not from the assembly
            // that calls this method. The full type name and that version string become the two
            // positional attribute arguments.
            Version version = thisType.Assembly.GetName().Version;

            var typeArg = new CodeAttributeArgument(new CodePrimitiveExpression(thisType.FullName));
            var versionArg = new CodeAttributeArgument(new CodePrimitiveExpression(version.ToString()));

            return AddGlobalAttribute(typeMember, typeof(GeneratedCodeAttribute), typeArg, versionArg);
        }

        /// <summary>
        /// Unlike AddGlobalAttribute, the type reference does not request the GlobalReference
        /// option, so the attribute name is emitted without the global qualifier.
        /// </summary>
        public CodeAttributeDeclaration AddCustomAttribute(CodeTypeMember typeMember, Type attributeType, params CodeAttributeArgument[] attributeArguments)
        {
            return AddAttribute(typeMember, attributeType, CodeTypeReferenceOptions.GenericTypeParameter, attributeArguments);
        }

        /// <summary>
        /// GlobalReference asks the generator to fully qualify the attribute type from the global
        /// root, so a local type with the same name cannot capture it.
        /// </summary>
        public CodeAttributeDeclaration AddGlobalAttribute(CodeTypeMember typeMember, Type attributeType, params CodeAttributeArgument[] attributeArguments)
        {
            return AddAttribute(typeMember, attributeType, CodeTypeReferenceOptions.GlobalReference, attributeArguments);
        }

        /// <summary>
        /// The constructor is appended with an empty body; callers add statements to the returned
        /// object.
        /// </summary>
        public CodeConstructor AddConstructor(CodeTypeDeclaration classDeclaration, Visibility visibility)
        {
            var constructor = new CodeConstructor { Attributes = ConvertVisibilityToMemberAttributes(visibility) };

            classDeclaration.Members.Add(constructor);

            return constructor;
        }

        /// <summary>
        /// Each shorter overload fills in one default and forwards to the next: type option
        /// GenericTypeParameter, then non-static, then private.
        /// </summary>
        public CodeMemberField AddField(CodeTypeDeclaration classDeclaration, Type typeRef, string variableName)
        {
            return AddField(classDeclaration, typeRef, variableName, CodeTypeReferenceOptions.GenericTypeParameter);
        }

        public CodeMemberField AddField(CodeTypeDeclaration classDeclaration, Type typeRef, string variableName, CodeTypeReferenceOptions options)
        {
            return AddField(classDeclaration, typeRef, variableName, options, Static.No);
        }

        public CodeMemberField AddField(CodeTypeDeclaration classDeclaration, Type typeRef, string variableName, CodeTypeReferenceOptions options, Static makeStatic)
        {
            return AddField(classDeclaration, typeRef, variableName, options, makeStatic, Visibility.Private);
        }

        public CodeMemberField AddField(CodeTypeDeclaration classDeclaration, Type typeRef, string variableName, CodeTypeReferenceOptions options, Static makeStatic, Visibility visibility)
        {
            var fieldRef =
                new CodeMemberField(new CodeTypeReference(typeRef, options), variableName)
                {
                    Attributes = ConvertVisibilityToMemberAttributes(visibility)
                };
            
            // Static is OR-ed onto the access bits from the mapping. If the provider lacks support
            // for static members, the field is emitted as an instance field and no error is
            // raised.
            if (CanMakeStatic(makeStatic))
            {
                fieldRef.Attributes |= MemberAttributes.Static;
            }
            
            classDeclaration.Members.Add(fieldRef);

            return fieldRef;
        }

        /// <summary>
        /// The defaults are a getter and a setter, public, non-static and GenericTypeParameter. The
        /// getter and setter bodies are left empty for callers to fill in.
        /// </summary>
        public CodeMemberProperty AddProperty(CodeTypeDeclaration classDeclaration, Type typeRef, string propertyName)
        {
            return AddProperty(classDeclaration, typeRef, propertyName, true, true);
        }

        public CodeMemberProperty AddProperty(CodeTypeDeclaration classDeclaration, Type typeRef, string propertyName, bool hasGetter, bool hasSetter)
        {
            return AddProperty(classDeclaration, typeRef, propertyName, hasGetter, hasSetter, Visibility.Public);
        }

        public CodeMemberProperty AddProperty(CodeTypeDeclaration classDeclaration, Type typeRef, string propertyName, bool hasGetter, bool hasSetter, Visibility visibility)
        {
            return AddProperty(classDeclaration, typeRef, propertyName, hasGetter, hasSetter, visibility, Static.No);
        }

        public CodeMemberProperty AddProperty(CodeTypeDeclaration classDeclaration, Type typeRef, string propertyName, bool hasGetter, bool hasSetter, Static makeStatic)
        {
            return AddProperty(classDeclaration, typeRef, propertyName, hasGetter, hasSetter, Visibility.Public, makeStatic, CodeTypeReferenceOptions.GenericTypeParameter);
        }

        public CodeMemberProperty AddProperty(CodeTypeDeclaration classDeclaration, Type typeRef, string propertyName, bool hasGetter, bool hasSetter, Visibility visibility, Static makeStatic)
        {
            return AddProperty(classDeclaration, typeRef, propertyName, hasGetter, hasSetter, visibility, makeStatic, CodeTypeReferenceOptions.GenericTypeParameter);
        }

        public CodeMemberProperty AddProperty(CodeTypeDeclaration classDeclaration, Type typeRef, string propertyName, bool hasGetter, bool hasSetter, Visibility visibility, Static makeStatic, CodeTypeReferenceOptions options)
        {
            var propRef =
                new CodeMemberProperty
                {
                    Name = propertyName,
                    HasGet = hasGetter,
                    HasSet = hasSetter,
                    Type = new CodeTypeReference(typeRef, options),
                    Attributes = ConvertVisibilityToMemberAttributes(visibility)
                };

            // As with fields, a static request is quietly dropped when the provider does not
            // support static members.
            if (CanMakeStatic(makeStatic))
            {
                propRef.Attributes |= MemberAttributes.Static;
            }

            classDeclaration.Members.Add(propRef);

            return propRef;
        }

        /// <summary>
        /// The method is created with an empty body, and the parameters are added in the order
        /// given.
        /// </summary>
        public CodeMemberMethod AddMethod(CodeTypeDeclaration classDeclaration, Visibility visibility, Static makeStatic, Type returnType, string methodName, params ParamInfo[] paramInfo)
        {
            bool addParamsAttribute = false;

            var methodRef =
                new CodeMemberMethod
                {
                    Name = methodName,
                    Attributes = ConvertVisibilityToMemberAttributes(visibility),
                    ReturnType = new CodeTypeReference(returnType)
                };

            if (CanMakeStatic(makeStatic))
            {
                // The scope bits are cleared before Static is set, so Static is the only scope
                // modifier. The access bits from the mapping are kept.
                methodRef.Attributes = (methodRef.Attributes & ~MemberAttributes.ScopeMask) | MemberAttributes.Static;
            }

            foreach (var p in paramInfo)
            {
                // typeof(void) counts as an unset parameter type and is rejected, with the
                // parameter name in the message.
                if (p.ParamType == typeof(void))
                {
                    throw new ArgumentException("CodeGen.AddMethod: undefined param type for " + p.ParamName);
                }

                var paramDeclaration = new CodeParameterDeclarationExpression(p.ParamType, p.ParamName);

                if (p.AddParamsKeyword)
                {
                    // The flag tracks whether an earlier parameter was already marked, so a second
                    // marked parameter throws. The position of a single marked parameter is not
                    // checked.
                    if (addParamsAttribute)
                    {
                        throw new ArgumentException("CodeGen.AddMethod: only the last parameter can be marked with Params.");
                    }

                    // The attribute is named by its full name string rather than a Type, so it is
                    // emitted exactly as written.
                    paramDeclaration.CustomAttributes.Add(new CodeAttributeDeclaration("System.ParamArrayAttribute"));

                    addParamsAttribute = true;
                }

                // ParamDirection carries in, out or ref through to the declaration unchanged.
                paramDeclaration.Direction = p.ParamDirection;
                methodRef.Parameters.Add(paramDeclaration);
            }

            classDeclaration.Members.Add(methodRef);

            return methodRef;
        }

        /// <summary>
        /// A snippet member is raw text: the provider places it in the class body unchanged,
        /// without translating it for the target language.
        /// </summary>
        public CodeTypeMember AddErrorDirective(CodeTypeDeclaration classDeclaration, string message)
        {
            // The message is added as given, with no escaping, so a newline in it would end the
            // directive line early.
            string code = "#error - " + message;
            var error = new CodeSnippetTypeMember(code);

            classDeclaration.Members.Add(error);

            return error;
        }

        /// <summary>
        /// With a null type the reference has no target, so it emits just the bare field name. With
        /// a type, the field is qualified by that type, as for a static field.
        /// </summary>
        public CodeFieldReferenceExpression CreateFieldRef(Type objectType, string variableName)
        {
            if (objectType == null)
            {
                return new CodeFieldReferenceExpression(null, variableName);
            }
            
            var typeRef = new CodeTypeReferenceExpression(objectType);

            return new CodeFieldReferenceExpression(typeRef, variableName);
        }

        /// <summary>
        /// A null type again gives an unqualified call. The call is built with no arguments;
        /// callers add them to the Parameters of the returned expression.
        /// </summary>
        public CodeMethodInvokeExpression CreateStaticMethodCall(Type objectType, string methodName)
        {
            if (objectType == null)
            {
                return new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(null, methodName));
            }

            var typeRef = new CodeTypeReferenceExpression(new CodeTypeReference(objectType));

            return new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(typeRef, methodName));
        }

        /// <summary>
        /// The target is a local variable or parameter referenced by name. The name is not checked
        /// against anything declared.
        /// </summary>
        public CodeMethodInvokeExpression CreateMethodCall(string variableName, string methodName)
        {
            var fieldRef = new CodeVariableReferenceExpression(variableName);

            return new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(fieldRef, methodName));
        }

        public CodePropertyReferenceExpression CreateStaticPropertyCall(Type objectType, string propertyName)
        {
            if (objectType == null)
            {
                return new CodePropertyReferenceExpression(null, propertyName);
            }

            var typeRef = new CodeTypeReferenceExpression(new CodeTypeReference(objectType));

            return new CodePropertyReferenceExpression(typeRef, propertyName);
        }

        /// <summary>
        /// Same as the Type overload, but the class is given by name, so it can refer to a class
        /// that only exists in the generated code, such as one added with AddClass.
        /// </summary>
        public CodePropertyReferenceExpression CreateStaticPropertyCall(string className, string propertyName)
        {
            // Both null and the empty string mean an unqualified property reference.
            if (string.IsNullOrEmpty(className))
            {
                return new CodePropertyReferenceExpression(null, propertyName);
            }

            var typeRef = new CodeTypeReferenceExpression(new CodeTypeReference(className));

            return new CodePropertyReferenceExpression(typeRef, propertyName);
        }

        /// <summary>
        /// Uses the variable-reference form, so the name is emitted as written and not qualified by
        /// any type.
        /// </summary>
        public CodePropertyReferenceExpression CreatePropertyCall(string variableName, string propertyName)
        {
            var typeRef = new CodeVariableReferenceExpression(variableName);

            return new CodePropertyReferenceExpression(typeRef, propertyName);
        }

        //////////////////////////////////////////////////////////////////////////////
        //
        // Internal Methods
        //
        //////////////////////////////////////////////////////////////////////////////

        private CodeTypeDeclaration AddClass(CodeTypeDeclaration outerClassDeclaration, Visibility visibility, Partial makePartial, Sealed makeSealed, string className, bool nestedClass)
        {
            // Shared by AddClass and AddInnerClass. Where the class goes depends only on whether
            // an outer declaration is given, while nestedClass only changes how visibility is
            // mapped.
            var typeRef = new CodeTypeDeclaration(className);
            var typeAttributes = ConvertVisibilityToTypeAttributes(visibility, nestedClass);

            typeRef.IsClass = true;

            // When the provider lacks partial-type support, the class is emitted non-partial with
            // no error.
            if (CanMakePartial(makePartial))
            {
                typeRef.IsPartial = true;
            }

            // Sealed is set whenever asked for, with no provider check, unlike partial and static.
            if (CanMakeSealed(makeSealed))
            {
                typeAttributes |= TypeAttributes.Sealed;
            }

            // Assigned after the sealed bit is OR-ed in, so the visibility and sealed bits reach
            // the declaration together.
            typeRef.TypeAttributes = typeAttributes;

            if (outerClassDeclaration != null)
            {
                outerClassDeclaration.Members.Add(typeRef);
            }
            else
            {
                _codeNamespace.Types.Add(typeRef);
            }

            return typeRef;
        }

        private static CodeAttributeDeclaration AddAttribute(CodeTypeMember typeMember, Type attributeType, CodeTypeReferenceOptions options, params CodeAttributeArgument[] attributeArguments)
        {
            // The nested initializer sets Options on the type reference created in the constructor
            // call, rather than replacing that reference.
            var attribute = new CodeAttributeDeclaration(new CodeTypeReference(attributeType)) {AttributeType = {Options = options}};

            // A params array is null only when a caller passes null explicitly. Passing no
            // arguments gives an empty array, and AddRange then adds nothing.
            if (attributeArguments != null)
            {
                attribute.Arguments.AddRange(attributeArguments);
            }

            typeMember.CustomAttributes.Add(attribute);

            return attribute;
        }

        /// <summary>
        /// Top-level types accept only Public (mapped to Public) and Internal (mapped to
        /// NotPublic). Protected, ProtectedInternal and Private exist only for nested types and
        /// throw otherwise.
        /// </summary>
        private static TypeAttributes ConvertVisibilityToTypeAttributes(Visibility visibility, bool nestedType)
        {
            // This is the result for any enum value that no case matches.
            var typeAttributes = TypeAttributes.Public;

            switch (visibility)
            {
                case Visibility.Public:
                    typeAttributes = nestedType ? TypeAttributes.NestedPublic : TypeAttributes.Public;
                    break;

                case Visibility.Protected:
                    if (nestedType)
                    {
                        typeAttributes = TypeAttributes.NestedFamily;
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException("visibility", "The visibility is not valid here.");
                    }
                    break;

                case Visibility.Internal:
                    typeAttributes = nestedType ? TypeAttributes.NestedAssembly : TypeAttributes.NotPublic;
                    break;

                case Visibility.ProtectedInternal:
                    if (nestedType)
                    {
                        // VisibilityMask has the value 7, the same as NestedFamORAssem, so a
                        // nested protected internal type gets that attribute.
                        typeAttributes = TypeAttributes.VisibilityMask;
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException("visibility", "The visibility is not valid here.");
                    }
                    break;

                case Visibility.Private:
                    if (nestedType)
                    {
                        typeAttributes = TypeAttributes.NestedPrivate;
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException("visibility", "The visibility is not valid here.");
                    }
                    break;
            }

            return typeAttributes;
        }

        /// <summary>
        /// Maps the shared Visibility enum onto the member access bits only. Scope bits such as
        /// Static are added afterwards by the callers.
        /// </summary>
        private static MemberAttributes ConvertVisibilityToMemberAttributes(Visibility visibility)
        {
            // A value that no case matches falls back to Public.
            var memberAttributes = MemberAttributes.Public;

            switch (visibility)
            {
                case Visibility.Public:
                    memberAttributes = MemberAttributes.Public;
                    break;

                case Visibility.Protected:
                    memberAttributes = MemberAttributes.Family;
                    break;

                case Visibility.Internal:
                    memberAttributes = MemberAttributes.Assembly;
                    break;

                case Visibility.ProtectedInternal:
                    memberAttributes = MemberAttributes.FamilyOrAssembly;
                    break;

                case Visibility.Private:
                    memberAttributes = MemberAttributes.Private;
                    break;
            }

            return memberAttributes;
        }

        /// <summary>
        /// Both conditions must hold: for example Static.Yes with a provider that reports no
        /// PublicStaticMembers support gives false.
        /// </summary>
        private bool CanMakeStatic(Static makeStatic)
        {
            return makeStatic == Static.Yes && _codeProvider.Supports(GeneratorSupport.PublicStaticMembers);
        }

        /// <summary>
        /// Partial is gated the same way, on the provider's PartialTypes support.
        /// </summary>
        private bool CanMakePartial(Partial makePartial)
        {
            return makePartial == Partial.Yes && _codeProvider.Supports(GeneratorSupport.PartialTypes);
        }

        /// <summary>
        /// Takes no provider query, so it is static and depends only on the flag.
        /// </summary>
        private static bool CanMakeSealed(Sealed makeSealed)
        {
            return makeSealed == Sealed.Yes;
        }
    }
}
