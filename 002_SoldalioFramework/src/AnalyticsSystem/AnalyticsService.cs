/*
 * Sends each analytics report to every provider registered so far, in registration order, and
 * passes the event name, dimensions and purchase data through unchanged. The provider list is
 * created on the first successful RegisterProvider call, so reports made before any registration
 * do nothing. Each Report method loops over the same list and makes one call per entry. Nothing is
 * buffered, so a report sent before a provider registers is not replayed to it later.
 */
using System.Collections.Generic;
using Soldalio.Framework.PurchasesSystem;
using Soldalio.Framework.ServicesSystem;

namespace Soldalio.Framework.AnalyticsSystem
{
    /// <summary>
    /// Supports multiple analytics providers. Designed for similar domain like game
    /// servers, marketplaces, or analytics for telemetry or user flow.
    /// </summary>
    internal class AnalyticsService : BaseService, IAnalyticsService
    {
        #region Data

        /// <summary>
        /// Registered providers in the order they were added. Stays null until the first non-null
        /// provider arrives. Duplicates are kept, so a provider registered twice receives every
        /// report twice.
        /// </summary>
        List<IAnalyticsProvider> AnalyticsProviders;

        #endregion

        #region BaseService Overrides

        /// <summary>
        /// Nothing to set up here, because RegisterProvider creates the provider list lazily.
        /// </summary>
        protected override void OnInitialize()
        {

        }

        #endregion

        #region IAnalyticsService Implementation

        public void RegisterProvider(IAnalyticsProvider analyticsProvider)
        {
            // A null provider is ignored without any log, so the list only ever receives non-null
            // entries.
            if (analyticsProvider != null)
            {
                if (AnalyticsProviders == null)
                    AnalyticsProviders = new List<IAnalyticsProvider>();

                AnalyticsProviders.Add(analyticsProvider);
            }
        }

        public void ReportInstall(Dictionary<string, string> dimensions = null)
        {
            // With no list or an empty list the report is dropped; providers registered afterwards
            // never see it.
            if(AnalyticsProviders != null && AnalyticsProviders.Count > 0)
            {
                for(int i=0; i < AnalyticsProviders.Count; ++i)
                {
                    var analyticsProvider = AnalyticsProviders[i];

                    if(analyticsProvider != null)
                    {
                        analyticsProvider.ReportInstall(dimensions);
                    }
                }
            }
        }

        public void ReportSessionStart(string eventName, Dictionary<string, string> dimensions = null)
        {
            if (AnalyticsProviders != null && AnalyticsProviders.Count > 0)
            {
                for (int i = 0; i < AnalyticsProviders.Count; ++i)
                {
                    var analyticsProvider = AnalyticsProviders[i];

                    if (analyticsProvider != null)
                    {
                        analyticsProvider.ReportSessionStart(eventName, dimensions);
                    }
                }
            }
        }

        public void ReportSessionStop(string eventName, Dictionary<string, string> dimensions = null)
        {
            if (AnalyticsProviders != null && AnalyticsProviders.Count > 0)
            {
                for (int i = 0; i < AnalyticsProviders.Count; ++i)
                {
                    var analyticsProvider = AnalyticsProviders[i];

                    if (analyticsProvider != null)
                    {
                        analyticsProvider.ReportSessionStop(eventName, dimensions);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other report methods, dimensions has no default value here, but a null value
        /// is still forwarded to each provider as is.
        /// </summary>
        public void ReportEvent(string eventName, Dictionary<string, string> dimensions)
        {
            if (AnalyticsProviders != null && AnalyticsProviders.Count > 0)
            {
                for (int i = 0; i < AnalyticsProviders.Count; ++i)
                {
                    var analyticsProvider = AnalyticsProviders[i];

                    if (analyticsProvider != null)
                    {
                        analyticsProvider.ReportEvent(eventName, dimensions);
                    }
                }
            }
        }

        /// <summary>
        /// The purchase info is forwarded as given; this service neither reads nor checks it.
        /// </summary>
        public void ReportTransaction(string eventName, Dictionary<string, string> dimensions, IPurchaseInfo purchaseInfo)
        {
            if (AnalyticsProviders != null && AnalyticsProviders.Count > 0)
            {
                for (int i = 0; i < AnalyticsProviders.Count; ++i)
                {
                    var analyticsProvider = AnalyticsProviders[i];

                    if (analyticsProvider != null)
                    {
                        analyticsProvider.ReportTransaction(eventName, dimensions, purchaseInfo);
                    }
                }
            }
        }
        #endregion
    }
}
