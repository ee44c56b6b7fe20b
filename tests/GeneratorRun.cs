/*
 * Runs a single-file generator against a .resx it writes to a fresh temporary folder, much as the
 * IDE does, and keeps the returned code, the default extension and every reported error for the
 * tests to inspect. Run builds the file from Header plus the caller's data elements and writes two
 * small files beside it for file references to point at. If a site is given, Run sets it, then
 * calls DefaultExtension and Generate, passing the run itself as the progress sink so that
 * GeneratorError calls land in Errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;

namespace ResXFileCodeGenerator.Tests
{
    // Runs a generator the way the IDE does and keeps what it returned and reported.
    internal sealed class GeneratorRun : IVsGeneratorProgress
    {
        private const string Header =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root>" +
            "<resheader name=\"resmimetype\"><value>text/microsoft-resx</value></resheader>" +
            "<resheader name=\"version\"><value>2.0</value></resheader>" +
            "<resheader name=\"reader\"><value>System.Resources.ResXResourceReader, System.Windows.Forms</value></resheader>" +
            "<resheader name=\"writer\"><value>System.Resources.ResXResourceWriter, System.Windows.Forms</value></resheader>\n";

        public readonly List<string> Errors = new List<string>();
        public string Extension;
        public string Code;
        public string ResxPath;

        /// <summary>
        /// The name, value and comment are inserted as written, so they must already be valid XML
        /// content.
        /// </summary>
        public static string Data(string name, string value, string comment = null)
        {
            return "<data name=\"" + name + "\" xml:space=\"preserve\"><value>" + value + "</value>" +
                (comment == null ? "" : "<comment>" + comment + "</comment>") + "</data>\n";
        }

        public static string FileRef(string name, string reference)
        {
            return "<data name=\"" + name + "\" type=\"System.Resources.ResXFileRef, System.Windows.Forms\"><value>" + reference + "</value></data>\n";
        }

        public static GeneratorRun Run(IVsSingleFileGenerator generator, string data, object site = null, string fileName = "Texts.resx", string namespaceName = "Acme.App")
        {
            var run = new GeneratorRun();
            // A new folder per run keeps the files of one test from meeting those of another.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // These two files are what FileRef entries such as "notes.txt;System.String,
            // mscorlib;utf-8" name, relative to the .resx folder.
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "Text from a file");
            File.WriteAllText(Path.Combine(folder, "save.dat"), "SAVE");
            run.ResxPath = Path.Combine(folder, fileName);
            string text = Header + data + "</root>";
            File.WriteAllText(run.ResxPath, text);

            // With no site, the generator falls back to C# and to the namespace argument for the
            // resource base name.
            if (site != null)
            {
                ((IObjectWithSite)generator).SetSite(site);
            }

            AssertSucceeded(generator.DefaultExtension(out run.Extension));
            var output = new IntPtr[1];
            uint size;
            // The text is passed as well as the path; the path still matters for resolving file
            // references.
            AssertSucceeded(generator.Generate(run.ResxPath, text, namespaceName, output, out size, run));
            var bytes = new byte[size];
            Marshal.Copy(output[0], bytes, 0, (int)size);
            // The output buffer is COM task memory, so it is freed here once the bytes are copied.
            Marshal.FreeCoTaskMem(output[0]);
            run.Code = new StreamReader(new MemoryStream(bytes)).ReadToEnd();
            return run;
        }

        private static void AssertSucceeded(int result)
        {
            Xunit.Assert.Equal(VSConstants.S_OK, result);
        }

        int IVsGeneratorProgress.GeneratorError(int fWarning, uint dwLevel, string bstrError, uint dwLine, uint dwColumn)
        {
            // A line of uint.MaxValue marks an error without a position; others are kept as
            // "(line,column) message".
            Errors.Add(dwLine == uint.MaxValue ? bstrError : "(" + dwLine + "," + dwColumn + ") " + bstrError);
            return VSConstants.S_OK;
        }

        int IVsGeneratorProgress.Progress(uint nComplete, uint nTotal)
        {
            return VSConstants.S_OK;
        }
    }
}
