// Stand-in for Xamarin.Android's Android.Preferences, Android.Provider, Android.Util and Android.Graphics: stored preferences, the device id, the log and pixel formats.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Android.Content;

namespace Android.Preferences
{
	public static class PreferenceManager
	{
		private static readonly Dictionary<string, SharedPreferences> _files = new Dictionary<string, SharedPreferences>();

		/// <summary>
		/// One preferences store per package, kept for the life of the process.
		/// </summary>
		public static ISharedPreferences GetDefaultSharedPreferences(Context context)
		{
			lock (_files)
			{
				if (!_files.TryGetValue(context.PackageName, out var preferences))
				{
					_files[context.PackageName] = preferences = new SharedPreferences();
				}
				return preferences;
			}
		}

		private class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
		{
			private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
			private readonly Dictionary<string, object> _edits = new Dictionary<string, object>();

			public bool Contains(string key) => _values.ContainsKey(key);

			public string GetString(string key, string defValue) => _values.TryGetValue(key, out var value) ? (string)value : defValue;

			public bool GetBoolean(string key, bool defValue) => _values.TryGetValue(key, out var value) ? (bool)value : defValue;

			public ISharedPreferencesEditor Edit() => this;

			public ISharedPreferencesEditor PutString(string key, string value)
			{
				_edits[key] = value;
				return this;
			}

			public ISharedPreferencesEditor PutBoolean(string key, bool value)
			{
				_edits[key] = value;
				return this;
			}

			public bool Commit()
			{
				foreach (var edit in _edits)
				{
					_values[edit.Key] = edit.Value;
				}
				_edits.Clear();
				// Edits only reach this process's in-memory values, whereas Android's commit also
				// writes them to the preferences file.
				return true;
			}
		}
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public static class Secure
		{
			public const string AndroidId = "android_id";

			/// <summary>
			/// The device id is 16 hex digits derived from the machine's name.
			/// </summary>
			public static string GetString(ContentResolver resolver, string name)
			{
				if (name != AndroidId)
				{
					return null;
				}
				using (var sha = SHA1.Create())
				{
					var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName));
					return BitConverter.ToString(hash, 0, 8).Replace("-", "").ToLowerInvariant();
				}
			}
		}
	}
}

namespace Android.Util
{
	public static class Log
	{
		public static int Debug(string tag, string msg)
		{
			Console.Error.WriteLine("D/" + tag + ": " + msg);
			// Android returns the number of bytes written to the log, not 0.
			return 0;
		}
	}
}

namespace Android.Graphics
{
	public enum Format
	{
		Rgba8888 = 1
	}
}
