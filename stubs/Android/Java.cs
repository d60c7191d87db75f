// Stand-in for the Java side of Xamarin.Android (Java.Lang, Java.Util, Java.Security, Java.Math): only what 003 calls.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Android.Runtime;

namespace Java.Lang
{
	public class Object
	{
		public Object()
		{
		}

		public Object(IntPtr handle, JniHandleOwnership transfer)
		{
		}
	}

	public class Throwable : Exception
	{
		public Throwable()
		{
		}

		public Throwable(string message) : base(message)
		{
		}

		public void PrintStackTrace()
		{
			Console.Error.WriteLine(ToString());
		}
	}

	public class Error : Throwable
	{
		public Error(string message) : base(message)
		{
		}
	}

	public class UnsatisfiedLinkError : Error
	{
		public UnsatisfiedLinkError(string message) : base(message)
		{
		}
	}

	public class Thread : Object
	{
		public interface IUncaughtExceptionHandler
		{
			void UncaughtException(Thread thread, Throwable ex);
		}

		[ThreadStatic]
		private static Thread _current;

		public static IUncaughtExceptionHandler DefaultUncaughtExceptionHandler { get; set; }

		public static Thread CurrentThread()
		{
			return _current ?? (_current = new Thread());
		}

		public static void Sleep(long millis)
		{
			System.Threading.Thread.Sleep((int)millis);
		}
	}

	/// <summary>
	/// Native libraries come from the app's folder, as an APK's lib folder on a device.
	/// </summary>
	public static class JavaSystem
	{
		public static void LoadLibrary(string libname)
		{
			var file = "lib" + libname + ".so";
			// This only checks that the file exists in the app's base folder and loads nothing,
			// unlike Java's loadLibrary, which loads and links the library.
			if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file)))
			{
				throw new UnsatisfiedLinkError("couldn't find \"" + file + "\"");
			}
		}
	}

	public class Runtime : Object
	{
		private static readonly Runtime _runtime = new Runtime();

		public static Runtime GetRuntime()
		{
			return _runtime;
		}

		public long TotalMemory()
		{
			// Gives the bytes the .NET heap counts as in use, while Java's totalMemory gives the
			// whole heap size, free part included.
			return GC.GetTotalMemory(false);
		}
	}

	public static class String
	{
		/// <summary>
		/// Java's formatter for the conversions %s, %d, %x and %X with an optional zero flag and width.
		/// </summary>
		public static string Format(string format, params Object[] args)
		{
			var next = 0;
			// Any other specifier, such as %f or %%, is left in the text as written, where Java
			// would convert it.
			return Regex.Replace(format, "%(0?)(\\d*)([sdxX])", m =>
			{
				var arg = args[next++];
				var value = arg is Math.BigInteger big ? big.Value : (object)arg?.ToString();
				string text;
				switch (m.Groups[3].Value)
				{
					case "d":
						text = value.ToString();
						break;
					case "x":
					case "X":
						var hex = ((System.Numerics.BigInteger)value).ToString("X").TrimStart('0');
						text = hex.Length == 0 ? "0" : hex;
						text = m.Groups[3].Value == "x" ? text.ToLowerInvariant() : text;
						break;
					default:
						text = value?.ToString() ?? "null";
						break;
				}
				var width = m.Groups[2].Value.Length > 0 ? int.Parse(m.Groups[2].Value) : 0;
				return text.PadLeft(width, m.Groups[1].Value == "0" ? '0' : ' ');
			});
		}
	}
}

namespace Java.Math
{
	public class BigInteger : Java.Lang.Object
	{
		public BigInteger(int signum, byte[] magnitude)
		{
			var bytes = magnitude.Reverse().Concat(new byte[] { 0 }).ToArray();
			Value = signum * new System.Numerics.BigInteger(bytes);
		}

		internal System.Numerics.BigInteger Value { get; }

		public override string ToString()
		{
			return Value.ToString();
		}
	}
}

namespace Java.Security
{
	public class MessageDigest : Java.Lang.Object
	{
		private readonly HashAlgorithm _algorithm;
		private readonly MemoryStream _input = new MemoryStream();

		private MessageDigest(HashAlgorithm algorithm)
		{
			_algorithm = algorithm;
		}

		public static MessageDigest GetInstance(string algorithm)
		{
			switch (algorithm.ToUpperInvariant())
			{
				case "SHA":
				case "SHA-1":
				case "SHA1":
					return new MessageDigest(SHA1.Create());
			}
			// Java also provides digests such as MD5 and SHA-256, which here throw this exception.
			throw new NoSuchAlgorithmException(algorithm + " MessageDigest not available");
		}

		public void Update(byte[] input)
		{
			_input.Write(input, 0, input.Length);
		}

		public byte[] Digest()
		{
			var digest = _algorithm.ComputeHash(_input.ToArray());
			_input.SetLength(0);
			return digest;
		}
	}

	public class NoSuchAlgorithmException : Java.Lang.Throwable
	{
		public NoSuchAlgorithmException(string message) : base(message)
		{
		}
	}
}

namespace Java.Util
{
	public class Locale : Java.Lang.Object
	{
		private Locale(CultureInfo culture)
		{
			Language = culture.TwoLetterISOLanguageName;
		}

		/// <summary>
		/// The device locale is the process's current culture.
		/// </summary>
		public static Locale Default => new Locale(CultureInfo.CurrentCulture);

		public string Language { get; }
	}
}
