/*
 * Fans each game analytics call out to a list of analytics. Each method calls the same method with
 * the same arguments on every entry, in list order. The container keeps no state of its own beyond
 * the list.
 */
using Moon.Framework.Platform.Analytics;
using System.Collections.Generic;

namespace WelveVo
{
    /// <summary>
    /// Passes each game analytics call on to every analytics in its list, in list order.
    /// </summary>
    public class GameAnalContainer : IGameAnalytics
    {
        /// <summary>
        /// The caller's list is stored, not a copy. Entries added or removed later are seen by the
        /// next call, but changing the list from inside a forwarded call makes List.ForEach throw.
        /// </summary>
        private readonly List<IGameAnalytics> _analytics;

        /// <summary>
        /// A null list is stored as is, and every later call then throws NullReferenceException.
        /// </summary>
        public GameAnalContainer(List<IGameAnalytics> analytics)
        {
            _analytics = analytics;
        }

        /// <summary>
        /// An exception from one entry stops the loop, so the entries after it miss that event.
        /// </summary>
        public void DesignEvent(string name) => _analytics.ForEach(a => a.DesignEvent(name));

        public void DesignEvent(string name, int value) => _analytics.ForEach(a => a.DesignEvent(name, value));

        public void BusinessEvent(string currency, int amount, string itemType, string itemId, string cartType) => _analytics.ForEach(a => a.BusinessEvent(currency, amount, itemType, itemId, cartType));

        public void ErrorEvent(Severity severity, string message) => _analytics.ForEach(a => a.ErrorEvent(severity, message));

        public void ProgressEvent(ProgressStatus status, string progress1, string progress2, string progress3) => _analytics.ForEach(a => a.ProgressEvent(status, progress1, progress2, progress3));

        public void ResourceEvent(ResourceFlowType type, string currency, int amount, string itemType, string itemId) => _analytics.ForEach(a => a.ResourceEvent(type, currency, amount, itemType, itemId));

        /// <summary>
        /// Every entry receives the same array instance, so an entry that modifies the array
        /// changes what the entries after it see.
        /// </summary>
        public void SetAvailableDimensions01(string[] dimensions) => _analytics.ForEach(a => a.SetAvailableDimensions01(dimensions));

        public void SetAvailableDimensions02(string[] dimensions) => _analytics.ForEach(a => a.SetAvailableDimensions02(dimensions));

        public void SetAvailableDimensions03(string[] dimensions) => _analytics.ForEach(a => a.SetAvailableDimensions03(dimensions));

        public void SetCurrencies(string[] currencies) => _analytics.ForEach(a => a.SetCurrencies(currencies));

        public void SetDimension01(string dimension) => _analytics.ForEach(a => a.SetDimension01(dimension));

        public void SetDimension02(string dimension) => _analytics.ForEach(a => a.SetDimension02(dimension));

        public void SetDimension03(string dimension) => _analytics.ForEach(a => a.SetDimension03(dimension));

        public void SetItemsTypes(string[] types) => _analytics.ForEach(a => a.SetItemsTypes(types));
    }
}
