using System;

namespace ResXFileCodeGenerator.Internal
{
    /// <summary>
    /// Contains information about a resource item that did not pass a check.
    /// </summary>
    internal sealed class ResourceError
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="item">
        /// The resource item that did not pass the check.
        /// </param>
        /// <param name="errorMessage">A message describing the error.</param>
        public ResourceError( ResourceData item, String errorMessage )
        {
            // The item is kept as given so the error can point back to its name and its position
            // in the .resx file.
            Item    = item;
            // Stored unchanged; this class neither checks nor formats the text.
            Message = errorMessage;
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets an instance of the resource item that did not pass
        /// the resource check.
        /// </summary>
        public ResourceData Item
        {
            // Read only after construction, so an error always refers to the same item.
            get; private set;
        }

        /// <summary>
        /// Gets a message describing the current error.
        /// </summary>
        public String Message
        {
            get; private set;
        }

        #endregion
    }
}
