/*
 * Adapts the framework's IGameAnalytics calls to the static GameAnalytics SDK API. Most methods
 * pass their arguments straight through. The event methods that take framework enums first map
 * each value to the matching SDK enum, with a default for any value that no case matches.
 * BusinessEvent adds Google Play receipt data from the current billing object when that object
 * exposes one, so the SDK call can carry the signed purchase data and signature.
 */
using Moon.Framework.Billing;
using Moon.Framework.Platform.Analytics;
using Moon.Framework.Platform.Billing;

namespace WelveVo
{
    public class GameAnal : IGameAnalytics
    {
        public void DesignEvent(string name)
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(name);
        }

        public void DesignEvent(string name, int value)
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(name, value);
        }

        public void BusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            var signedData = ""; //purchase data from google used for validation
            var signature = ""; //data signature by your google account

            // The billing object is cast to IReceiptFetch with as. If it does not implement that
            // interface, or Billing is null, the ?. yields null and the receipt lookup is skipped.
            AndroidReceiptData receipt = (BillingFacade.Billing as IReceiptFetch)?.Receipt;
            if (receipt != null)
            {
                // Either field of a receipt may be null. The ?? then keeps the SDK arguments as
                // empty strings, the same values used when there is no receipt.
                signedData = receipt.SignedData ?? "";
                signature = receipt.Signature ?? "";
            }

            GameAnalyticsSDK.GameAnalytics.NewBusinessEventGooglePlay(currency, amount, itemType, itemId, cartType, signedData, signature);
        }

        public void ErrorEvent(Severity severity, string message)
        {
            // Warning is the fallback. A Severity value outside the five cases below, for example
            // an integer cast to Severity that matches no member, is reported as Warning.
            GameAnalyticsSDK.GAErrorSeverity errorSeverity = GameAnalyticsSDK.GAErrorSeverity.Warning;
            switch (severity)
            {
                case Severity.Critical:
                    errorSeverity = GameAnalyticsSDK.GAErrorSeverity.Critical;
                    break;

                case Severity.Debug:
                    errorSeverity = GameAnalyticsSDK.GAErrorSeverity.Debug;
                    break;

                case Severity.Error:
                    errorSeverity = GameAnalyticsSDK.GAErrorSeverity.Error;
                    break;

                case Severity.Info:
                    errorSeverity = GameAnalyticsSDK.GAErrorSeverity.Info;
                    break;

                case Severity.Warning:
                    errorSeverity = GameAnalyticsSDK.GAErrorSeverity.Warning;
                    break;
            }
            GameAnalyticsSDK.GameAnalytics.NewErrorEvent(errorSeverity, message);
        }

        public void ProgressEvent(ProgressStatus status, string progress1, string progress2, string progress3)
        {
            // Start is the fallback for any status that none of the three cases match, so the SDK
            // always receives a defined progression status.
            GameAnalyticsSDK.GAProgressionStatus progressStatus = GameAnalyticsSDK.GAProgressionStatus.Start;
            switch (status)
            {
                case ProgressStatus.Complete:
                    progressStatus = GameAnalyticsSDK.GAProgressionStatus.Complete;
                    break;

                case ProgressStatus.Fail:
                    progressStatus = GameAnalyticsSDK.GAProgressionStatus.Fail;
                    break;

                case ProgressStatus.Start:
                    progressStatus = GameAnalyticsSDK.GAProgressionStatus.Start;
                    break;
            }
            GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(progressStatus, progress1, progress2, progress3);
        }

        public void ResourceEvent(ResourceFlowType type, string currency, int amount, string itemType, string itemId)
        {
            // Sink is the default, so only Source changes the value, and any other
            // ResourceFlowType is sent as Sink.
            GameAnalyticsSDK.GAResourceFlowType flowTypeSDK = GameAnalyticsSDK.GAResourceFlowType.Sink;
            switch (type)
            {
                case ResourceFlowType.Sink:
                    flowTypeSDK = GameAnalyticsSDK.GAResourceFlowType.Sink;
                    break;

                case ResourceFlowType.Source:
                    flowTypeSDK = GameAnalyticsSDK.GAResourceFlowType.Source;
                    break;
            }

            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(flowTypeSDK, currency, amount, itemType, itemId);
        }

        /// <summary>
        /// The SetAvailable methods register the allowed values for each custom dimension slot, and
        /// SetCurrencies and SetItemsTypes do the same for resource currencies and item types. The
        /// SetDimension methods choose the active value, which the SDK checks against these
        /// registered lists.
        /// </summary>
        public void SetAvailableDimensions01(string[] dimensions)
        {
            GameAnalyticsSDK.GameAnalytics.SetAvailableCustomDimensions01(dimensions);
        }

        public void SetAvailableDimensions02(string[] dimensions)
        {
            GameAnalyticsSDK.GameAnalytics.SetAvailableCustomDimensions02(dimensions);
        }

        public void SetAvailableDimensions03(string[] dimensions)
        {
            GameAnalyticsSDK.GameAnalytics.SetAvailableCustomDimensions03(dimensions);
        }

        public void SetCurrencies(string[] currencies)
        {
            GameAnalyticsSDK.GameAnalytics.SetAvailableResourceCurrencies(currencies);
        }

        public void SetDimension03(string dimension)
        {
            GameAnalyticsSDK.GameAnalytics.SetCustomDimension03(dimension);
        }

        public void SetDimension01(string dimension)
        {
            GameAnalyticsSDK.GameAnalytics.SetCustomDimension01(dimension);
        }

        public void SetDimension02(string dimension)
        {
            GameAnalyticsSDK.GameAnalytics.SetCustomDimension02(dimension);
        }

        public void SetItemsTypes(string[] types)
        {
            GameAnalyticsSDK.GameAnalytics.SetAvailableResourceItemTypes(types);
        }
    }
}
