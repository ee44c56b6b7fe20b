using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;

using ResXFileCodeGenerator.Internal;

using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace ResXFileCodeGenerator
{
    /// <summary>
    /// Access level applied to the generated wrapper class; the concrete generators shown pass
    /// Public or Internal.
    /// </summary>
    public enum Visibility
    { Public
    , Protected
    , Internal
    , ProtectedInternal
    , Private
    }


    /// <summary>
    /// Whether the generated class is emitted as partial, so other source files can add members to
    /// it.
    /// </summary>
    public enum Partial
    { No
    , Yes
    }


    /// <summary>
    /// Whether the generated class is marked sealed, so no class can derive from it.
    /// </summary>
    public enum Sealed
    { No
    , Yes
    }


    /// <summary>
    /// Whether a generated field, property or method is emitted as static.
    /// </summary>
    public enum Static
    { No
    , Yes
    }

    /// <summary>
    /// Implements a single file generator that's used to create strongly types resource
    /// wrapper classes. The produced class is depending on the .ResX file to store all
    /// the information about the resources.
    /// </summary>
    [Guid( "A78A356E-6D7F-401b-BD93-FFDFC3AA8413" )]
    [ComVisible( true )]
    public sealed class ResXFileCodeGeneratorEx: ResXFileCodeGeneratorBase
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public ResXFileCodeGeneratorEx( )
            : base( "ResXFileCodeGeneratorEx", Visibility.Internal, Partial.Yes )
        {
        }
    }
}
