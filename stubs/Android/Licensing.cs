// Stand-in for the Android licence verification library: its licence server always refuses.
using Android.Content;

namespace LicenseVerificationLibrary
{
	public enum PolicyServerResponse
	{
		Licensed,
		NotLicensed,
		Retry
	}

	public enum CallbackErrorCode
	{
		InvalidPackageName,
		NonMatchingUid,
		NotMarketManaged,
		CheckInProgress,
		InvalidPublicKey,
		MissingPermission
	}

	public interface ILicenseCheckerCallback
	{
		void Allow(PolicyServerResponse reason);

		void DontAllow(PolicyServerResponse reason);

		void ApplicationError(CallbackErrorCode errorCode);
	}

	public interface IPolicy
	{
	}

	public class LicenseChecker : Java.Lang.Object
	{
		public LicenseChecker(Context context, IPolicy policy, string encodedPublicKey)
		{
		}

		/// <summary>
		/// The server's answer is always "not licensed"; no key, policy or setting changes it.
		/// </summary>
		public void CheckAccess(ILicenseCheckerCallback callback)
		{
			callback.DontAllow(PolicyServerResponse.NotLicensed);
		}

		public void OnDestroy()
		{
		}
	}
}

namespace LicenseVerificationLibrary.Obfuscator
{
	public interface IObfuscator
	{
	}

	public class AesObfuscator : IObfuscator
	{
		public AesObfuscator(byte[] salt, string applicationId, string deviceId)
		{
		}
	}
}

namespace LicenseVerificationLibrary.Policy
{
	using LicenseVerificationLibrary.Obfuscator;

	public class ServerManagedPolicy : IPolicy
	{
		public ServerManagedPolicy(Context context, IObfuscator obfuscator)
		{
		}
	}
}
