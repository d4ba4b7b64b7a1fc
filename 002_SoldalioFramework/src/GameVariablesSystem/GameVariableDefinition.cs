using System;

using Soldalio.Framework.DefinitionsSystem;

namespace Soldalio.Framework.GameVariablesSystem
{
    /// <summary>
    /// A variable definition
    /// </summary>
    [Serializable]
    public class GameVariableDefinition : Definition
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public object Value
        {
            // Raw deserialised value. GetValueOrDefault converts it to the caller's requested
            // type.
            get;
            set;
        }
    }
}
