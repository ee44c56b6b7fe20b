using System;
using System.CodeDom;

namespace ResXFileCodeGenerator.Internal
{
    /// <summary>
    /// Contains information describing a single parameter created for the
    /// <see cref="System.CodeDom.CodeMemberMethod"/> class.
    /// </summary>
    internal sealed class ParamInfo
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public ParamInfo( )
        {
            // Defaults describe a plain by-value parameter with no params keyword.
            ParamDirection     = FieldDirection.In;
            AddParamsKeyword   = false;
            // void serves only as a placeholder and is not a usable parameter type, so ParamType
            // must be set before the parameter is emitted.
            ParamType          = typeof( void );
            // The empty name must likewise be replaced before the parameter is emitted.
            ParamName          = String.Empty;
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the paramer flow direction value.
        /// </summary>
        public FieldDirection ParamDirection
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets whether the 'params' keyword will be added.
        /// </summary>
        public Boolean AddParamsKeyword
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the type of the paramer.
        /// </summary>
        public Type ParamType
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the name of the paramer.
        /// </summary>
        public String ParamName
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the comment associated with the paramer.
        /// </summary>
        public String ParamComments
        {
            // Not set by the constructor, so it stays null unless assigned.
            get; set;
        }

        #endregion
    }
}
