// Stands in for the IDE's custom-tool host: it loads a generator from the generator assembly,
// sites it, asks its default extension, runs Generate on a .resx and writes the result beside it.
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using ResXFileCodeGenerator;

namespace CustomToolHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            bool vb = Array.IndexOf(args, "--vb") >= 0;
            args = Array.FindAll(args, a => a != "--vb");
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: CustomToolHost.exe ResXFileCodeGeneratorEx|PublicResXFileCodeGeneratorEx <file.resx> <namespace> [--vb]");
                return 2;
            }

            string inputPath = Path.GetFullPath(args[1]);
            var generator = (IVsSingleFileGenerator)Activator.CreateInstance(
                typeof(ResXFileCodeGeneratorBase).Assembly.GetType("ResXFileCodeGenerator." + args[0], true));
            ((IObjectWithSite)generator).SetSite(new HostSite(CodeDomProvider.CreateProvider(vb ? "VB" : "C#"), args[2]));

            string extension;
            generator.DefaultExtension(out extension);
            var output = new IntPtr[1];
            uint size;
            int result;
            try
            {
                result = generator.Generate(inputPath, File.ReadAllText(inputPath), args[2], output, out size, new ConsoleProgress(inputPath));
            }
            catch (Exception)
            {
                // The generator has reported the error through the progress sink already.
                return 1;
            }

            if (result != VSConstants.S_OK)
            {
                return 1;
            }

            var bytes = new byte[size];
            Marshal.Copy(output[0], bytes, 0, (int)size);
            Marshal.FreeCoTaskMem(output[0]);
            string outputPath = Path.Combine(Path.GetDirectoryName(inputPath), Path.GetFileNameWithoutExtension(inputPath) + extension);
            File.WriteAllBytes(outputPath, bytes);
            Console.WriteLine(outputPath);
            return 0;
        }
    }

    // Stands in for the IDE's error list: errors and warnings go to standard error.
    public sealed class ConsoleProgress : IVsGeneratorProgress
    {
        private readonly string file;

        public ConsoleProgress(string file)
        {
            this.file = file;
        }

        public int GeneratorError(int fWarning, uint dwLevel, string bstrError, uint dwLine, uint dwColumn)
        {
            string position = dwLine == uint.MaxValue ? string.Empty : "(" + dwLine + "," + dwColumn + ")";
            Console.Error.WriteLine("{0}{1}: {2}: {3}", this.file, position, fWarning != 0 ? "warning" : "error", bstrError);
            return VSConstants.S_OK;
        }

        public int Progress(uint nComplete, uint nTotal)
        {
            return VSConstants.S_OK;
        }
    }
}
