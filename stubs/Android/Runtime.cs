// Stand-in for Xamarin.Android's Android.Runtime: JNI handle kinds, the enum marker and the resource id fix-up.
using System;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class GeneratedEnumAttribute : Attribute
	{
	}

	/// <summary>
	/// Copies the app's resource ids into its libraries' Resource classes once, by calling each loaded
	/// Resource class's static UpdateIdValues.
	/// </summary>
	public static class ResourceIdManager
	{
		private static bool _updated;

		public static void UpdateIdValues()
		{
			if (_updated)
			{
				return;
			}
			_updated = true;
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
			{
				Type[] types;
				try
				{
					types = assembly.GetExportedTypes();
				}
				catch (Exception)
				{
					continue;
				}
				foreach (var type in types.Where(t => t.Name == "Resource"))
				{
					type.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null)?.Invoke(null, null);
				}
			}
		}
	}
}
