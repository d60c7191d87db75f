/*
 * Receives license-check results and records them in Settings.Default.FiledLicense on the
 * handler's thread. Allow clears the flag, while application errors and non-Retry denials set it.
 * A Retry denial re-runs the check instead, up to a bounded count.
 */
using Android.App;
using Android.OS;

using LicenseVerificationLibrary;
using Moon.Framework.Utilities;

namespace WelveVo
{
	internal class LicenseCheckerCallback : ILicenseCheckerCallback
	{
		private readonly Activity _activity;
		private readonly LicenseChecker _checker;
		private readonly Handler _h;

		public LicenseCheckerCallback(Activity activity, LicenseChecker checker)
		{
			_activity = activity;
			// A Handler built without a looper uses the looper of the constructing thread, so the
			// posted actions run on that thread.
			_h = new Handler();
			_checker = checker;
		}

		public void Allow(PolicyServerResponse reason)
		{
			_h.Post(() =>
			{
				Settings.Default.FiledLicense = false;
			});
		}

		public void ApplicationError(CallbackErrorCode errorCode)
		{
			_h.Post(() =>
			{
				Settings.Default.FiledLicense = true;
			});
		}

		public void DontAllow(PolicyServerResponse reason)
		{
			if (reason != PolicyServerResponse.Retry)
			{
				_h.Post(() =>
				{
					Settings.Default.FiledLicense = true;
				});
			}
			else
			{
				// _retryCounter starts at 0 and is incremented before each retry. Counters 0
				// through 10 each trigger a re-check, which gives 11 retries. At 11 this returns,
				// so later Retry answers leave the flag unchanged.
				if (_retryCounter > 10)
				{
					return;
				}
				_retryCounter++;
				_h.Post(() =>
				{
					_checker.CheckAccess(this);
				});
			}
		}

		private int _retryCounter;
	}
}
