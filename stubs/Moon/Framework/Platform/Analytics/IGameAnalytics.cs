// Stand-in for the Moon engine's game analytics service: design, business, error, progress and resource events.
namespace Moon.Framework.Platform.Analytics
{
	public interface IGameAnalytics
	{
		void DesignEvent(string name);

		void DesignEvent(string name, int value);

		void BusinessEvent(string currency, int amount, string itemType, string itemId, string cartType);

		void ErrorEvent(Severity severity, string message);

		void ProgressEvent(ProgressStatus status, string progress1, string progress2, string progress3);

		void ResourceEvent(ResourceFlowType type, string currency, int amount, string itemType, string itemId);

		void SetAvailableDimensions01(string[] dimensions);

		void SetAvailableDimensions02(string[] dimensions);

		void SetAvailableDimensions03(string[] dimensions);

		void SetCurrencies(string[] currencies);

		void SetDimension01(string dimension);

		void SetDimension02(string dimension);

		void SetDimension03(string dimension);

		void SetItemsTypes(string[] types);
	}
}
