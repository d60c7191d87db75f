/*
 * Computes a SHA digest of each signing certificate of a package and returns them as uppercase hex
 * strings. It returns null when the context or its package manager is null, or when any step of
 * the lookup throws.
 */
using System;

using Android.Content;
using Android.Content.PM;

using Java.Math;
using Java.Security;

namespace WelveVo
{
	public static class CertificateFingerprintHelper
	{
		public static string[] GetCertificateFingerprint(Context ctx, string packageName)
		{
			try
			{
				if (ctx == null || (ctx.PackageManager == null))
				{
					return null;
				}
				var info = ctx.PackageManager.GetPackageInfo(packageName, PackageInfoFlags.Signatures);
				// The array has one slot per signature and is filled in the order the package
				// manager lists them.
				var ret = new string[info.Signatures.Count];
				var i = 0;
				foreach (var ss in info.Signatures)
				{
					var md = MessageDigest.GetInstance("SHA");
					md.Update(ss.ToByteArray());
					ret[i++] = ToHex(md.Digest());
				}
				return ret;
			}
			catch (Exception)
			{
				return null;
			}
		}

		private static string ToHex(byte[] bytes)
		{
			var bi = new BigInteger(1, bytes);
			// The width is two hex digits per byte, so a 20-byte digest formats as "%040X" and
			// keeps its leading zeros. Signum 1 makes BigInteger read the bytes as a non-negative
			// number.
			return Java.Lang.String.Format("%0" + (bytes.Length << 1) + "X", bi);
		}
	}
}
