using System.Runtime.InteropServices;

namespace ResXFileCodeGenerator
{
    /// <summary>
    /// Implements a single file generator that's used to create strongly types resource
    /// wrapper classes. The produced class is depending on the .ResX file to store all
    /// the information about the resources.
    /// </summary>
    [Guid( "67A13F54-4297-4df2-ABFD-CDB88A340288" )]
    [ComVisible( true )]
    public sealed class PublicResXFileCodeGeneratorEx : ResXFileCodeGeneratorBase
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public PublicResXFileCodeGeneratorEx()
            : base( "PublicResXFileCodeGeneratorEx", Visibility.Public, Partial.Yes )
        {
        }
    }
}
