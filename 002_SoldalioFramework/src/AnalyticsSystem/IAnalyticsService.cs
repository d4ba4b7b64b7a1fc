using System.Collections.Generic;
using Soldalio.Framework.PurchasesSystem;

namespace Soldalio.Framework.AnalyticsSystem
{
    /// <summary>
    /// Base interface for analytics providers.
    /// </summary>
    public interface IAnalyticsProvider
    {
        /// <summary>
        /// Providers receive null dimensions when the caller omits them.
        /// </summary>
        void ReportInstall(Dictionary<string, string> dimensions);
        /// <summary>
        /// The event name and dimensions are the caller's, forwarded as they were given.
        /// </summary>
        void ReportSessionStart(string eventName, Dictionary<string, string> dimensions);
        void ReportSessionStop(string eventName, Dictionary<string, string> dimensions);
        void ReportEvent(string eventName, Dictionary<string, string> dimensions);
        /// <summary>
        /// purchaseInfo is forwarded unchanged and may be null if the caller passes null.
        /// </summary>
        void ReportTransaction(string eventName, Dictionary<string, string> dimensions, IPurchaseInfo purchaseInfo);
    }

    /// <summary>
    /// A service class for recording certain "events" within a program's execution.
    /// This service tracks generalized events:
    /// - "ReportInstall" - Tracks an installation of a program.
    /// - "ReportSessionStart" and "ReportSessionStop" - Tracks a session of a program running.
    /// - "ReportEvent" - Tracks a specific event.
    /// - "ReportTransaction" - Tracks a transaction made within the program.
    /// Analytics providers may be registered to responsd to any or all of those events.
    /// </summary>
    public interface IAnalyticsService
    {
        /// <summary>
        /// Registers a new Analytics Provider
        /// </summary>
        /// <param name="analyticsProvider">The Analytics Provider to register.</param>
        void RegisterProvider(IAnalyticsProvider analyticsProvider);

        /// <summary>
        /// Reports Installation of the program.
        /// </summary>
        /// <param name="dimensions">The dimensions to report for this installation.</param>
        void ReportInstall(Dictionary<string, string> dimensions = null);

        /// <summary>
        /// Reports a Session Start event.
        /// </summary>
        /// <param name="eventName">The name of the event to report.</param>
        /// <param name="dimensions">The dimensions to report for this event.</param>
        void ReportSessionStart(string eventName, Dictionary<string, string> dimensions = null);

        /// <summary>
        /// Reports a Session Stop event.
        /// </summary>
        /// <param name="eventName">The name of the event to report.</param>
        /// <param name="dimensions">The dimensions to report for this event.</param>
        void ReportSessionStop(string eventName, Dictionary<string, string> dimensions = null);

        /// <summary>
        /// Reports a general event.
        /// </summary>
        /// <param name="eventName">The name of the event to report.</param>
        /// <param name="dimensions">The dimensions to report for this event.</param>
        void ReportEvent(string eventName, Dictionary<string, string> dimensions);

        /// <summary>
        /// Reports a transaction.
        /// </summary>
        /// <param name="eventName">The name of the event to report.</param>
        /// <param name="dimensions">The dimensions to report for this event.</param>
        /// <param name="purchaseInfo">The purchase which occurred during this transaction.</param>
        void ReportTransaction(string eventName, Dictionary<string, string> dimensions, IPurchaseInfo purchaseInfo);
    }
}
