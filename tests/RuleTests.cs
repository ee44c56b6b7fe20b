/*
 * Tests the rules underneath the generator directly: StringFormatValidator, which counts
 * placeholders, rejects gaps and stray braces, and reads typed parameters from a resource comment,
 * and CodeGen, which refuses bad parameter lists and maps visibility to type attributes. Each test
 * calls one rule with small inputs and checks either the value it returns or the exact exception
 * message.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;
using ResXFileCodeGenerator.Internal;
using Xunit;

namespace ResXFileCodeGenerator.Tests
{
    public class RuleTests
    {
        [Fact]
        public void ValidateCountsDistinctPlaceholders()
        {
            // Validate returns the number of distinct placeholders, and doubled braces are text,
            // so this string has none.
            Assert.Equal(0, StringFormatValidator.Validate("R", "{{0}} and }} stay text", null));
            // Indexes 0 and 1 appear twice each, with alignments and formats, and count once each:
            // 2.
            Assert.Equal(2, StringFormatValidator.Validate("R", "{1,-5:N2} {0,+3} {1:yyyy-MM-dd} {0}", null));
            // A comment containing "$EXCLUDE$", in any case, skips the checks, so the gap and the
            // lone brace here give 0 and no exception.
            Assert.Equal(0, StringFormatValidator.Validate("R", "{0} {2} {", "$EXCLUDE$ anything"));
        }

        [Fact]
        public void ValidateRejectsGapsAndStrayBraces()
        {
            // Index 1 is missing between {0} and {2}.
            var gap = Assert.Throws<FormatException>(() => StringFormatValidator.Validate("Gap", "{0} {2}", null));
            Assert.Equal("The placeholders of the resource 'Gap' must be numbered from {0} on without a gap.", gap.Message);

            var stray = Assert.Throws<FormatException>(() => StringFormatValidator.Validate("Stray", "a}b", null));
            // The message names the index of the brace, 1 in "a}b", then the text before it, the
            // brace and the text after it.
            Assert.Equal("The text of the resource 'Stray' has a brace at position 1 that opens or closes no placeholder, in: a}b\nBefore: a\nError: }\nAfter: b", stray.Message);

            var alone = Assert.Throws<FormatException>(() => StringFormatValidator.Validate("Alone", "{", null));
            // A lone "{" gives the short message without the quoted text and its split.
            Assert.Equal("The text of the resource 'Alone' has a brace at position 0 that opens or closes no placeholder.", alone.Message);
        }

        [Fact]
        public void ParseParamInfoReadsTypesNamesAndDocText()
        {
            // Type names match in any case, entries split at commas and line breaks, "///" starts
            // doc text, a line starting with "//" is skipped, a trailing "//" remark is dropped,
            // and "@price" keeps its "@".
            ParamInfo[] parameters = StringFormatValidator.ParseParamInfo("R",
                "Int count /// how many\n// a comment line\nSTRING name, decimal @price // not doc");

            Assert.Equal(3, parameters.Length);
            Assert.Equal(typeof(int), parameters[0].ParamType);
            Assert.Equal("count", parameters[0].ParamName);
            Assert.Equal(" how many", parameters[0].ParamComments);
            Assert.Equal(typeof(string), parameters[1].ParamType);
            Assert.Equal("name", parameters[1].ParamName);
            Assert.Null(parameters[1].ParamComments);
            Assert.Equal(typeof(decimal), parameters[2].ParamType);
            Assert.Equal("@price", parameters[2].ParamName);
            Assert.Null(parameters[2].ParamComments);
            // "$exclude$" anywhere in the comment gives no parameters.
            Assert.Empty(StringFormatValidator.ParseParamInfo("R", "int a $exclude$"));
        }

        [Fact]
        public void ParseParamInfoRejectsUnknownTypesAndBadEntries()
        {
            var unknown = Assert.Throws<FormatException>(() => StringFormatValidator.ParseParamInfo("R", "int a, DateTime b"));
            Assert.StartsWith("The parameter type 'DateTime' is not known", unknown.Message);

            // An entry needs both a type and a name; "int" alone is refused.
            var bad = Assert.Throws<FormatException>(() => StringFormatValidator.ParseParamInfo("Bad", "int a, int"));
            Assert.Equal("The comment of the resource 'Bad' has an entry that is not a type and a name: 'int'.", bad.Message);
        }

        [Fact]
        public void AddMethodRefusesUntypedAndSecondParamsParameters()
        {
            var code = new CodeGen(CodeDomProvider.CreateProvider("C#"), "N");
            CodeTypeDeclaration type = code.AddClass(Visibility.Public, Partial.No, Sealed.No, "C");

            // A parameter with no type is refused, and so is a second params parameter.
            Assert.Throws<ArgumentException>(() => code.AddMethod(type, Visibility.Public, Static.Yes, typeof(string), "M",
                new ParamInfo { ParamType = typeof(int), ParamName = "a" }, new ParamInfo { ParamName = "b" }));
            Assert.Throws<ArgumentException>(() => code.AddMethod(type, Visibility.Public, Static.Yes, typeof(string), "M",
                new ParamInfo { ParamType = typeof(object[]), ParamName = "a", AddParamsKeyword = true },
                new ParamInfo { ParamType = typeof(object[]), ParamName = "b", AddParamsKeyword = true }));
            // Neither refused call left a member behind, so the checks run before anything is
            // added.
            Assert.Empty(type.Members);
        }

        [Fact]
        public void VisibilityRulesForTopLevelAndNestedClasses()
        {
            var code = new CodeGen(CodeDomProvider.CreateProvider("C#"), "N");

            // A top-level internal class maps to NotPublic.
            Assert.Equal(TypeAttributes.NotPublic, code.AddClass(Visibility.Internal, Partial.No, Sealed.No, "I").TypeAttributes);
            CodeTypeDeclaration outer = code.AddClass(Visibility.Public, Partial.No, Sealed.Yes, "O");
            Assert.Equal(TypeAttributes.Public | TypeAttributes.Sealed, outer.TypeAttributes);
            // Protected and private are refused for a top-level class.
            foreach (var visibility in new[] { Visibility.Protected, Visibility.ProtectedInternal, Visibility.Private })
            {
                Assert.Throws<ArgumentOutOfRangeException>(() => code.AddClass(visibility, Partial.No, Sealed.No, "X"));
            }

            // Nested classes take each of the five visibilities, mapped to the Nested type
            // attributes.
            Assert.Equal(TypeAttributes.NestedPublic, code.AddInnerClass(outer, Visibility.Public, Partial.No, Sealed.No, "A").TypeAttributes);
            Assert.Equal(TypeAttributes.NestedFamily, code.AddInnerClass(outer, Visibility.Protected, Partial.No, Sealed.No, "B").TypeAttributes);
            Assert.Equal(TypeAttributes.NestedAssembly, code.AddInnerClass(outer, Visibility.Internal, Partial.No, Sealed.No, "C").TypeAttributes);
            Assert.Equal(TypeAttributes.NestedFamORAssem, code.AddInnerClass(outer, Visibility.ProtectedInternal, Partial.No, Sealed.No, "D").TypeAttributes);
            Assert.Equal(TypeAttributes.NestedPrivate, code.AddInnerClass(outer, Visibility.Private, Partial.No, Sealed.No, "E").TypeAttributes);
        }
    }
}
