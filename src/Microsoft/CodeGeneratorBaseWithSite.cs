using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Designer.Interfaces;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;

using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace ResXFileCodeGenerator.Microsoft
{
    /// <summary>
    /// Keeps the site the editor hands in, and picks the code provider of the project's language
    /// through it; without a site or a language service the code is C#.
    /// </summary>
    public abstract class CodeGeneratorBaseWithSite : CodeGeneratorBase, IObjectWithSite
    {
        private object site;
        private CodeDomProvider codeProvider;

        void IObjectWithSite.SetSite(object pUnkSite)
        {
            this.site = pUnkSite;
            // A provider read through an earlier site may belong to another language.
            this.codeProvider = null;
        }

        void IObjectWithSite.GetSite(ref Guid riid, out IntPtr ppvSite)
        {
            ppvSite = IntPtr.Zero;
            if (this.site == null)
            {
                return;
            }

            // The pointer handed back is AddRef'd for the caller; a site without the interface
            // leaves it zero.
            IntPtr unknown = Marshal.GetIUnknownForObject(this.site);
            try
            {
                Marshal.QueryInterface(unknown, ref riid, out ppvSite);
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }

        protected CodeDomProvider CodeProvider
        {
            get
            {
                if (this.codeProvider == null)
                {
                    this.codeProvider = this.GetLanguageServiceProvider() ?? CodeDomProvider.CreateProvider("C#");
                }

                return this.codeProvider;
            }
        }

        protected override string GetDefaultExtension()
        {
            return "." + this.CodeProvider.FileExtension;
        }

        private CodeDomProvider GetLanguageServiceProvider()
        {
            var serviceProvider = this.site as IOleServiceProvider;
            if (serviceProvider == null)
            {
                return null;
            }

            // QueryService is called directly, since the Shell's ServiceProvider class expects the
            // editor's main thread.
            Guid service = typeof(SVSMDCodeDomProvider).GUID;
            Guid riid = typeof(IVSMDCodeDomProvider).GUID;
            IntPtr pointer;
            if (serviceProvider.QueryService(ref service, ref riid, out pointer) != VSConstants.S_OK || pointer == IntPtr.Zero)
            {
                return null;
            }

            try
            {
                var languageService = Marshal.GetObjectForIUnknown(pointer) as IVSMDCodeDomProvider;
                return languageService == null ? null : languageService.CodeDomProvider as CodeDomProvider;
            }
            finally
            {
                Marshal.Release(pointer);
            }
        }
    }
}
