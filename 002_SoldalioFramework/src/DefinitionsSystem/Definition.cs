using System;

using Soldalio.Framework.Json;

namespace Soldalio.Framework.DefinitionsSystem
{
    /// <summary>
    /// A Definition, containing an ID, name, and description
    /// </summary>
    [Serializable]
    public abstract class Definition
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The I.
        /// </value>
        public int ID
        {
            // Key of the definitions map. With duplicate IDs, the map keeps the last entry and the
            // Definitions list keeps the first.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get;
            set;
        }
    }
}
