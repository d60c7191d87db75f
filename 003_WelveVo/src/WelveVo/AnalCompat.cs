/*
 * Adapts game analytics calls to a plain IAnalytics by turning each call into a named event.
 * Error, progress and resource calls become events named "error", "progress" and "resource". Their
 * text fields go into a string map, and numbers go into a separate float map. The list and
 * dimension setters do nothing, so values given to them never appear in any event sent here.
 */
using Moon.Framework.Platform.Analytics;
using System.Collections.Generic;

namespace WelveVo
{
    /// <summary>
    /// Lets a plain analytics (such as FireBaseAnal) take game analytics calls: each becomes an event,
    /// a business event becomes a purchase. The dimension, currency and item-type lists have no
    /// counterpart there and are dropped.
    /// </summary>
    public class AnalCompat : IGameAnalytics
    {
        /// <summary>
        /// This is the target of every forwarded call, and it is fixed at construction.
        /// </summary>
        private readonly IAnalytics _analytics;

        public AnalCompat(IAnalytics analytics)
        {
            _analytics = analytics;
        }

        public void DesignEvent(string name)
        {
            _analytics.Event(name);
        }

        public void DesignEvent(string name, int value)
        {
            // The int is sent as a float under "value", for example 7 becomes 7.0. The string map
            // is passed as null, so only the number goes out.
            _analytics.Event(name, null, new Dictionary<string, float> { { "value", value } });
        }

        public void BusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            // Purchase has no place for itemType and cartType, so they are not passed on.
            _analytics.Purchase(currency, amount, itemId);
        }

        public void ErrorEvent(Severity severity, string message)
        {
            // The severity is sent as its enum member name through ToString.
            _analytics.Event("error", new Dictionary<string, string> { { "severity", severity.ToString() }, { "message", message } });
        }

        public void ProgressEvent(ProgressStatus status, string progress1, string progress2, string progress3)
        {
            // All three progress levels are sent under their own keys even when they are empty or
            // null, and the status is sent by its enum name.
            _analytics.Event("progress", new Dictionary<string, string> { { "status", status.ToString() }, { "progress1", progress1 }, { "progress2", progress2 }, { "progress3", progress3 } });
        }

        public void ResourceEvent(ResourceFlowType type, string currency, int amount, string itemType, string itemId)
        {
            // The amount goes in the float map, so an amount of 3 arrives as 3.0 under "amount".
            // The flow type is sent as text.
            _analytics.Event("resource", new Dictionary<string, string> { { "flow_type", type.ToString() }, { "currency", currency }, { "item_type", itemType }, { "item_id", itemId } }, new Dictionary<string, float> { { "amount", amount } });
        }

        /// <summary>
        /// The body is empty, so any dimension set here is never attached to the events above.
        /// </summary>
        public void SetAvailableDimensions01(string[] dimensions)
        {
        }

        public void SetAvailableDimensions02(string[] dimensions)
        {
        }

        public void SetAvailableDimensions03(string[] dimensions)
        {
        }

        public void SetCurrencies(string[] currencies)
        {
        }

        public void SetDimension01(string dimension)
        {
        }

        public void SetDimension02(string dimension)
        {
        }

        public void SetDimension03(string dimension)
        {
        }

        public void SetItemsTypes(string[] types)
        {
        }
    }
}
