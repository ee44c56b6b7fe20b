/*
 * Implements the Visual Studio single-file generator contract on top of two abstract hooks.
 * Derived classes supply an output extension and turn the input text into a stream. The base class
 * records the input path, namespace and progress sink for the current call, copies the stream into
 * COM task memory for the caller, and sends errors and warnings to the progress sink. Generate
 * stores these values first, so the protected properties and reporting helpers only hold
 * meaningful values during or after a Generate call.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace ResXFileCodeGenerator.Microsoft
{
    public abstract class CodeGeneratorBase : IVsSingleFileGenerator
    {
        protected abstract string GetDefaultExtension();
        protected abstract Stream GenerateCode(string inputFileContent);
        protected string DefaultNamespace { get; private set; }
        protected string InputFilePath { get; private set; }

        int IVsSingleFileGenerator.DefaultExtension(out string pbstrDefaultExtension)
        {
            // An exception from GetDefaultExtension is not passed on: it is written to Trace, and
            // the caller gets E_FAIL with an empty extension.
            try
            {
                pbstrDefaultExtension = this.GetDefaultExtension();
                return VSConstants.S_OK;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("The call to GetDefaultExtension() has failed due to the exception:");
                Trace.WriteLine(ex.ToString());
                pbstrDefaultExtension = string.Empty;
                return VSConstants.E_FAIL;
            }
        }

        int IVsSingleFileGenerator.Generate(string wszInputFilePath, string bstrInputFileContents,
            string wszDefaultNamespace, IntPtr[] rgbOutputFileContents, out uint pcbOutput,
            IVsGeneratorProgress pGenerateProgress)
        {
            // Null input throws instead of returning an HRESULT; an empty string still goes
            // through to GenerateCode.
            if (bstrInputFileContents == null)
            {
                throw new System.ArgumentNullException("bstrInputFileContents");
            }

            // These are set before GenerateCode runs, so derived code can read InputFilePath and
            // DefaultNamespace and report errors while it generates.
            this.InputFilePath = wszInputFilePath;
            this.DefaultNamespace = wszDefaultNamespace;
            this.CodeGeneratorProgress = pGenerateProgress;

            Stream outputStream;
            try
            {
                outputStream = this.GenerateCode(bstrInputFileContents);

            }
            catch (Exception ex)
            {
                // A generation failure is reported to the progress sink and then rethrown. This
                // differs from copy failures below, which only return E_FAIL.
                this.ReportError(ex.Message);
                throw;
            }

            try
            {
                // A null or zero-length stream counts as failure: pcbOutput is 0 and no memory is
                // allocated.
                if (outputStream == null || outputStream.Length < 1)
                {
                    pcbOutput = 0;
                    return VSConstants.E_FAIL;
                }

                int outputLength;
                byte[] outputBytes;
                try
                {
                    // copy the generated file content into the output byte array
                    outputLength = (int)outputStream.Length;
                    outputBytes = new byte[outputLength];
                    // The caller receives this COM task-memory buffer through
                    // rgbOutputFileContents[0].
                    rgbOutputFileContents[0] = Marshal.AllocCoTaskMem(outputLength);
                    // GenerateCode may leave the position at the end after writing. Without this
                    // rewind, Read would return no bytes.
                    outputStream.Seek(0, SeekOrigin.Begin);
                    outputStream.Read(outputBytes, 0, outputLength);
                    Marshal.Copy(outputBytes, 0, rgbOutputFileContents[0], outputLength);
                    pcbOutput = (uint)outputLength;

                    // return success
                    return VSConstants.S_OK;
                }
                catch (Exception ex)
                {
                    this.ReportError(ex.Message);
                    pcbOutput = 0;
                    return VSConstants.E_FAIL;
                }
            }
            finally
            {
                // Runs on every path, including the early E_FAIL return, so the stream from
                // GenerateCode is always disposed here.
                if (outputStream != null)
                {
                    outputStream.Dispose();
                }
            }
        }

        protected virtual void Progress(uint complete, uint total)
        {
            var progress = this.CodeGeneratorProgress;
            if (progress != null)
            {
                progress.Progress(complete, total);
            }
        }

        protected virtual void ReportError(string message)
        {
            // Passes uint.MaxValue for both line and column instead of a real position.
            this.ReportError(message, uint.MaxValue, uint.MaxValue);
        }

        protected virtual void ReportError(string message, uint line, uint column)
        {
            var progress = this.CodeGeneratorProgress;
            if (progress != null)
            {
                // The first argument is the warning flag: 0 is an error, 1 is a warning.
                progress.GeneratorError(0, 0, message, line, column);
            }
        }

        protected virtual void ReportWarning(string message)
        {
            this.ReportWarning(message, uint.MaxValue, uint.MaxValue);
        }

        protected virtual void ReportWarning(string message, uint line, uint column)
        {
            var progress = this.CodeGeneratorProgress;
            if (progress != null)
            {
                // The first argument is the warning flag: 0 is an error, 1 is a warning.
                progress.GeneratorError(1, 0, message, line, column);
            }
        }

        /// <summary>
        /// Holds the sink from the most recent Generate call. It is null before any call or when
        /// none was supplied, and then Progress, ReportError and ReportWarning do nothing.
        /// </summary>
        private IVsGeneratorProgress CodeGeneratorProgress { get; set; }
    }
}
