/*
 * Checks the generated code end to end: each test runs a generator through GeneratorRun on a small
 * .resx and searches the code and the reported errors for expected text. The tests cover
 * visibility, formatted strings turned into methods, typed and file-referenced resources, error
 * directives with positions, reserved and invalid names, a Visual Basic language service, the base
 * name read from the project's default namespace, and finally compiling the C# output and reading
 * real resources through it.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using CustomToolHost;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CSharp;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Xunit;
using static ResXFileCodeGenerator.Tests.GeneratorRun;

namespace ResXFileCodeGenerator.Tests
{
    public class GeneratorTests
    {
        [Fact]
        public void InternalGeneratorWritesAnInternalClassNamedAfterTheFile()
        {
            // No site is given, so the extension is the C# one and "Acme.App" supplies both the
            // namespace and the resource base name.
            var run = Run(new ResXFileCodeGeneratorEx(), Data("Title", "Acme Notes"));

            Assert.Equal(".Designer.cs", run.Extension);
            Assert.Contains("namespace Acme.App", run.Code);
            Assert.Contains("internal partial class Texts", run.Code);
            Assert.Contains("internal static global::System.Resources.ResourceManager ResourceManager", run.Code);
            Assert.Contains("internal static global::System.Globalization.CultureInfo Culture", run.Code);
            Assert.Contains("internal static string Format(string formatString, params object[] args)", run.Code);
            Assert.Contains("internal static string Title", run.Code);
            // The public property reads through the nested _Raw class, which holds the plain
            // GetString call.
            Assert.Contains("return _Raw.Title;", run.Code);
            Assert.Contains("internal partial class _Raw", run.Code);
            Assert.Contains("ResourceManager.GetString(\"Title\", Culture)", run.Code);
            Assert.Contains("/// Gets the string: Acme Notes", run.Code);
            Assert.Contains("new System.Resources.ResourceManager(\"Acme.App.Texts\", typeof(Texts).Assembly)", run.Code);
            Assert.Empty(run.Errors);
        }

        [Fact]
        public void PublicGeneratorWritesAPublicClass()
        {
            var run = Run(new PublicResXFileCodeGeneratorEx(), Data("Title", "Acme Notes"));

            Assert.Contains("public partial class Texts", run.Code);
            Assert.Contains("public static string Title", run.Code);
            Assert.Contains("public partial class _Raw", run.Code);
            // Not one "internal " appears anywhere, so every generated member follows the public
            // visibility.
            Assert.DoesNotContain("internal ", run.Code);
        }

        [Fact]
        public void FormattedStringBecomesATypedMethodUnlessExcluded()
        {
            // The comment declares the parameters in placeholder order, and text after "///"
            // becomes the doc text of the parameter before it; "$exclude$" keeps Braces a plain
            // property, and "{{{0}}}" is escaped braces around one placeholder.
            var run = Run(new ResXFileCodeGeneratorEx(),
                Data("ItemsLeft", "{0} has {1:N0} items left", "string owner, int count /// how many are left") +
                Data("Braces", "Keep {0} as is", "$exclude$") +
                Data("Quoted", "Name: {{{0}}}", "string name"));

            Assert.Contains("internal static string ItemsLeft(string owner, int count)", run.Code);
            Assert.Contains("return Format(_Raw.ItemsLeft, owner, count);", run.Code);
            Assert.Contains("/// <param name=\"count\">", run.Code);
            // The doc text keeps the space that followed "///" in the comment, which gives the two
            // spaces here.
            Assert.Contains("///  how many are left", run.Code);
            Assert.Contains("internal static string Braces", run.Code);
            Assert.DoesNotContain("Braces(", run.Code);
            Assert.Contains("internal static string Quoted(string name)", run.Code);
            Assert.Empty(run.Errors);
        }

        [Fact]
        public void OtherResourcesBecomeTypedPropertiesReadRelativeToTheResx()
        {
            // An Int32 value becomes an int property read with GetObject and a cast, a text file
            // reference becomes a string whose doc shows the file's content, and a MemoryStream
            // file reference becomes a stream read with GetStream.
            var run = Run(new ResXFileCodeGeneratorEx(),
                "<data name=\"MaxItems\" type=\"System.Int32, mscorlib\"><value>42</value></data>\n" +
                FileRef("Notes", "notes.txt;System.String, mscorlib;utf-8") +
                FileRef("Save", "save.dat;System.IO.MemoryStream, mscorlib"));

            Assert.Contains("internal static int MaxItems", run.Code);
            Assert.Contains("object obj = ResourceManager.GetObject(\"MaxItems\", Culture);", run.Code);
            Assert.Contains("return ((int)(obj));", run.Code);
            Assert.Contains("internal static System.IO.UnmanagedMemoryStream Save", run.Code);
            Assert.Contains("return ResourceManager.GetStream(\"Save\", Culture);", run.Code);
            Assert.Contains("/// Gets the string: Text from a file", run.Code);
            Assert.Empty(run.Errors);
        }

        [Fact]
        public void ErrorsAreWrittenAsDirectivesAndReportedWithThePosition()
        {
            var run = Run(new ResXFileCodeGeneratorEx(),
                Data("Title", "Fine") +
                Data("Stray", "Hello { world") +
                Data("Undeclared", "Hello {0}") +
                Data("Unknown", "Hello {0}", "widget w"));

            Assert.Contains("#error - No member could be generated for the resource 'Stray'.", run.Code);
            Assert.Contains("#error - The resource 'Undeclared' has placeholders, but its comment declares no parameters for them.", run.Code);
            Assert.Contains("#error - No member could be generated for the resource 'Unknown'.", run.Code);
            // After all per-resource directives, the code ends with one closing #error that points
            // to the error list.
            Assert.EndsWith("#error - The custom tool found errors in the .resx file; see the error list.", run.Code);
            // In "Hello { world" the brace is at index 6, counting H as 0.
            Assert.Contains("The text of the resource 'Stray' has a brace at position 6 that opens or closes no placeholder, in: Hello { world\nBefore: Hello \nError: {\nAfter:  world", run.Errors);
            Assert.Contains("The parameter type 'widget' is not known; use string, int, long, bool, char, byte, float, double, decimal, short, sbyte, ushort, uint or ulong.", run.Errors);
            Assert.Contains("(3,2) No member could be generated for the resource 'Stray'.", run.Errors);
            Assert.Contains("(4,2) No member could be generated for the resource 'Undeclared'.", run.Errors);
            Assert.Contains("(5,2) No member could be generated for the resource 'Unknown'.", run.Errors);
            // Resources with errors do not stop the valid ones from being generated.
            Assert.Contains("internal static string Title", run.Code);
        }

        [Fact]
        public void ReservedNamesAreReportedAsErrors()
        {
            // These three names are members the generator writes itself, so each must be refused.
            var run = Run(new ResXFileCodeGeneratorEx(),
                Data("ResourceManager", "a") + Data("Culture", "b") + Data("_Raw", "c"));

            foreach (string name in new[] { "ResourceManager", "Culture", "_Raw" })
            {
                string message = "The resource '" + name + "' cannot become an identifier: its name is not valid, clashes with a generated member, or its type is void.";
                Assert.Contains("#error - " + message, run.Code);
                // Starting with "(" shows the error carries a line and column.
                Assert.Contains(run.Errors, e => e.EndsWith(message, StringComparison.Ordinal) && e.StartsWith("(", StringComparison.Ordinal));
            }
        }

        [Fact]
        public void NamesBecomeIdentifiersAndInternalNamesAreSkipped()
        {
            // Names and the namespace are turned into identifiers: "/", "-", "." and spaces become
            // "_" and a leading digit gets a "_" prefix, while names starting with "$this" or ">>"
            // are left out with no error at all.
            var run = Run(new ResXFileCodeGeneratorEx(),
                Data("icons/save.png", "a") + Data("save-as", "b") + Data("1st", "c") + Data("$this.Text", "c") + Data(">>Label.Name", "d"),
                fileName: "my texts.resx", namespaceName: "My App");

            Assert.Contains("namespace My_App", run.Code);
            Assert.Contains("internal partial class my_texts", run.Code);
            Assert.Contains("internal static string icons_save_png", run.Code);
            Assert.Contains("ResourceManager.GetString(\"icons/save.png\", Culture)", run.Code);
            Assert.Contains("internal static string save_as", run.Code);
            Assert.Contains("internal static string _1st", run.Code);
            Assert.DoesNotContain("$this", run.Code);
            Assert.DoesNotContain("Label", run.Code);
            Assert.Empty(run.Errors);
        }

        [Fact]
        public void VisualBasicLanguageServiceGivesVisualBasicCode()
        {
            // HostSite answers the language service with a VB provider, so the extension and the
            // syntax follow Visual Basic.
            var run = Run(new ResXFileCodeGeneratorEx(), Data("Title", "Acme Notes"),
                new HostSite(CodeDomProvider.CreateProvider("VB"), "Acme.App"));

            Assert.Equal(".Designer.vb", run.Extension);
            Assert.Contains("Partial Friend Class Texts", run.Code);
            Assert.Contains("Friend Shared ReadOnly Property Title() As String", run.Code);

            // The VB output is compiled against the core library and the assembly holding Uri, and
            // only errors fail the test, not warnings.
            var compilation = VisualBasicCompilation.Create("Texts", new[] { VisualBasicSyntaxTree.ParseText(run.Code) },
                new[] { MetadataReference.CreateFromFile(typeof(object).Assembly.Location), MetadataReference.CreateFromFile(typeof(Uri).Assembly.Location) },
                new VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
            Assert.Empty(compilation.GetDiagnostics().Where(diagnostic => diagnostic.Severity == DiagnosticSeverity.Error));
        }

        [Fact]
        public void ResourceManagerBaseNameComesFromTheProjectRootNamespace()
        {
            // The site's default namespace sets the resource base name, while the namespace of the
            // code still comes from the argument.
            var run = Run(new ResXFileCodeGeneratorEx(), Data("Title", "Acme Notes"),
                new HostSite(CodeDomProvider.CreateProvider("C#"), "Acme.Root"));

            Assert.Equal(".Designer.cs", run.Extension);
            Assert.Contains("new System.Resources.ResourceManager(\"Acme.Root.Texts\", typeof(Texts).Assembly)", run.Code);
            Assert.Contains("namespace Acme.App", run.Code);

            // When reading the project throws, the base name falls back to the namespace argument.
            run = Run(new ResXFileCodeGeneratorEx(), Data("Title", "Acme Notes"), new UnreadableProjectSite());
            Assert.Contains("new System.Resources.ResourceManager(\"Acme.App.Texts\", typeof(Texts).Assembly)", run.Code);
        }

        // A project item site whose project cannot be read, as when the IDE's call fails.
        private sealed class UnreadableProjectSite : IVsBrowseObject
        {
            /// <summary>
            /// This site is no service provider, so the generator also falls back to C# for the
            /// language.
            /// </summary>
            public int GetProjectItem(out IVsHierarchy pHier, out uint pItemid)
            {
                throw new COMException("The project item is not available.", VSConstants.E_FAIL);
            }
        }

        [Fact]
        public void GeneratedCodeCompilesAndReadsTheResources()
        {
            var run = Run(new PublicResXFileCodeGeneratorEx(),
                Data("Title", "Acme Notes") +
                Data("ItemsLeft", "{0} has {1} items left", "string owner, int count") +
                "<data name=\"MaxItems\" type=\"System.Int32, mscorlib\"><value>42</value></data>\n",
                new HostSite(CodeDomProvider.CreateProvider("C#"), "Acme.App"));

            // The file name is the manifest name the generated ResourceManager looks for,
            // "Acme.App" plus the class name.
            string resources = Path.Combine(Path.GetDirectoryName(run.ResxPath), "Acme.App.Texts.resources");
            // Disposing the writer writes the .resources file, which must happen before it is
            // embedded in the compile below.
            using (var reader = new ResXResourceReader(run.ResxPath))
            using (var writer = new ResourceWriter(resources))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    writer.AddResource((string)entry.Key, entry.Value);
                }
            }

            // mscorlib is referenced implicitly; System.dll is named so the generated code finds
            // what it needs outside it.
            var parameters = new CompilerParameters(new[] { "System.dll" }) { GenerateInMemory = true };
            parameters.EmbeddedResources.Add(resources);
            var results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, run.Code);
            Assert.Empty(results.Errors);

            Type texts = results.CompiledAssembly.GetType("Acme.App.Texts");
            Assert.Equal("Acme Notes", texts.GetProperty("Title").GetValue(null));
            // ItemsLeft formats "{0} has {1} items left" with "Ann" and 3, giving "Ann has 3 items
            // left".
            Assert.Equal("Ann has 3 items left", texts.GetMethod("ItemsLeft").Invoke(null, new object[] { "Ann", 3 }));
            Assert.Equal(42, texts.GetProperty("MaxItems").GetValue(null));
        }
    }
}
