using UnityEngine;
using Soldalio.Framework.ConfigurationSystem;
using Soldalio.Framework.Logging;
using Soldalio.Framework.ServicesSystem;

namespace Soldalio.Framework
{
    /// <summary>
    /// Abstracts min-spec / systems setup for Soldalio Unity framework.
    /// </summary>
    public enum SoldalioUnityFrameworkState { Unknown, ServicesCreated, ServicesInitialized, Initialized, NonOverwritable, UnknownFailure, ServicesCreationFailed, ServicesInitializationFailed, ShuttingDown };
}
