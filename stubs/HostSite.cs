// Part of the stand-in for the IDE's custom-tool host (see Program.cs): the site handed to a
// generator, and the project hierarchy behind it.
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Designer.Interfaces;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace CustomToolHost
{
    // Stands in for the project item site that the IDE hands to a custom tool: it answers the
    // language service (a C# or VB CodeDomProvider) and the project's default namespace.
    public sealed class HostSite : IOleServiceProvider, IVsBrowseObject, IVSMDCodeDomProvider
    {
        private readonly ProjectHierarchy hierarchy;

        public HostSite(CodeDomProvider codeProvider, string defaultNamespace)
        {
            this.CodeDomProvider = codeProvider;
            this.hierarchy = new ProjectHierarchy(defaultNamespace);
        }

        public object CodeDomProvider { get; private set; }

        public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            ppvObject = IntPtr.Zero;
            // Only the language service is answered in this stub; the IDE's own site answers many
            // other services as well.
            if (guidService != typeof(SVSMDCodeDomProvider).GUID)
            {
                return VSConstants.E_NOINTERFACE;
            }

            IntPtr unknown = Marshal.GetIUnknownForObject(this);
            try
            {
                return Marshal.QueryInterface(unknown, ref riid, out ppvObject);
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }

        public int GetProjectItem(out IVsHierarchy pHier, out uint pItemid)
        {
            pHier = this.hierarchy;
            // This stub always gives the project root, whereas the IDE gives the item id of the
            // .resx file itself.
            pItemid = VSConstants.VSITEMID_ROOT;
            return VSConstants.S_OK;
        }
    }

    // Stands in for the project's hierarchy: only the default namespace is answered.
    public sealed class ProjectHierarchy : IVsHierarchy
    {
        private readonly string defaultNamespace;

        public ProjectHierarchy(string defaultNamespace)
        {
            this.defaultNamespace = defaultNamespace;
        }

        public int GetProperty(uint itemid, int propid, out object pvar)
        {
            pvar = propid == (int)__VSHPROPID.VSHPROPID_DefaultNamespace ? this.defaultNamespace : null;
            return pvar == null ? VSConstants.E_NOTIMPL : VSConstants.S_OK;
        }

        // The generator asks for nothing else of the hierarchy.
        public int AdviseHierarchyEvents(IVsHierarchyEvents pEventSink, out uint pdwCookie) { pdwCookie = 0; return VSConstants.E_NOTIMPL; }
        public int Close() { return VSConstants.E_NOTIMPL; }
        public int GetCanonicalName(uint itemid, out string pbstrName) { pbstrName = null; return VSConstants.E_NOTIMPL; }
        public int GetGuidProperty(uint itemid, int propid, out Guid pguid) { pguid = Guid.Empty; return VSConstants.E_NOTIMPL; }
        public int GetNestedHierarchy(uint itemid, ref Guid iidHierarchyNested, out IntPtr ppHierarchyNested, out uint pitemidNested) { ppHierarchyNested = IntPtr.Zero; pitemidNested = 0; return VSConstants.E_NOTIMPL; }
        public int GetSite(out IOleServiceProvider ppSP) { ppSP = null; return VSConstants.E_NOTIMPL; }
        public int ParseCanonicalName(string pszName, out uint pitemid) { pitemid = 0; return VSConstants.E_NOTIMPL; }
        public int QueryClose(out int pfCanClose) { pfCanClose = 0; return VSConstants.E_NOTIMPL; }
        public int SetGuidProperty(uint itemid, int propid, ref Guid rguid) { return VSConstants.E_NOTIMPL; }
        public int SetProperty(uint itemid, int propid, object var) { return VSConstants.E_NOTIMPL; }
        public int SetSite(IOleServiceProvider psp) { return VSConstants.E_NOTIMPL; }
        public int UnadviseHierarchyEvents(uint dwCookie) { return VSConstants.E_NOTIMPL; }
        public int Unused0() { return VSConstants.E_NOTIMPL; }
        public int Unused1() { return VSConstants.E_NOTIMPL; }
        public int Unused2() { return VSConstants.E_NOTIMPL; }
        public int Unused3() { return VSConstants.E_NOTIMPL; }
        public int Unused4() { return VSConstants.E_NOTIMPL; }
    }
}
