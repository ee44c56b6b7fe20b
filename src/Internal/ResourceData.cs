using System;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;

namespace ResXFileCodeGenerator.Internal
{
    /// <summary>
    /// Contains information about a single resource item taken from the .resx file.
    /// </summary>
    internal sealed class ResourceData
    {
        #region Fields

        /// <summary>
        /// The information taken from the .resx file.
        /// </summary>
        private readonly ResXDataNode _resXNode;

        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="resXNode">The information of the .resx file.</param>
        public ResourceData( ResXDataNode resXNode )
        {
            _resXNode = resXNode;

            // Passing no assembly names makes the node report the type name stored in the .resx
            // file as it is.
            string valueTypeName = resXNode.GetValueTypeName((AssemblyName[])null);
            // Type.GetType returns null when the name cannot be resolved from the loaded
            // assemblies; ResType then stays null and IsResString is false.
            ResType = Type.GetType(valueTypeName);

            // Only string values are loaded eagerly; other types, such as file references or
            // images, are never deserialized here.
            if (IsResString == true)
            {
                // The cast holds because IsResString has just confirmed the resolved type is
                // String.
                ResString = (string)resXNode.GetValue((AssemblyName[])null);
            }
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets the name of the resource.
        /// </summary>
        public String ResName
        {
            get
            {
                return _resXNode.Name;
            }
        }

        /// <summary>
        /// Gets the type of the resource value, resolved from the type name
        /// stored in the .resx file.
        /// </summary>
        public Type ResType
        {
            get; private set;
        }

        /// <summary>
        /// Gets whether the resource refers to an external file or not.
        /// </summary>
        public Boolean IsResFile
        {
            get
            {
                return (_resXNode.FileRef != null);
            }
        }

        /// <summary>
        /// True only when the stored type resolved exactly to String; an unresolved type gives
        /// false.
        /// </summary>
        public Boolean IsResString
        {
            get
            {
                return (ResType == typeof(String));
            }
        }

        /// <summary>
        /// Stays null for every resource that is not a string.
        /// </summary>
        public String ResString
        {
            get; private set;
        }

        /// <summary>
        /// Gets a point determining the exact line and character position in the
        /// .resx file. It can be used to set the exact position in the text editor.
        /// </summary>
        public Point ResLocation
        {
            get
            {
                return _resXNode.GetNodePosition();
            }
        }

        /// <summary>
        /// Gets the comment string entered by the user.
        /// </summary>
        public String ResComment
        {
            get
            {
                return _resXNode.Comment;
            }
        }

        /// <summary>
        /// False while IdentifierName is null or empty, so an item is valid only after a non-empty
        /// name has been assigned.
        /// </summary>
        public Boolean IsValidIdentifier
        {
            get
            {
                return (String.IsNullOrEmpty(IdentifierName) == false);
            }
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the identifier name used for the resource.
        /// </summary>
        public String IdentifierName
        {
            // Starts as null and is filled in after construction, since the constructor never sets
            // it.
            get;
            set;
        }

        #endregion
    }
}
