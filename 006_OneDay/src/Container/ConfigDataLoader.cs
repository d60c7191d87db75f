/*
 * Loads ConfigDataModel from JSON embedded in this assembly using Json.NET. A private contract
 * resolver lets get-only properties be filled through their private fields.
 */
using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using OneDay.Model;

namespace OneDay.Container
{
    /// <summary>
    /// Reads the game data shipped with the part (Data/config.json, embedded). The models expose
    /// get-only properties, so each one is written through its backing field: "_name" or the
    /// compiler's field of an auto-property.
    /// </summary>
    public static class ConfigDataLoader
    {
        /// <summary>
        /// Each call builds a new model. If the resource is missing, the stream is null and the
        /// StreamReader constructor throws ArgumentNullException.
        /// </summary>
        public static ConfigDataModel Load()
        {
            using (var stream = typeof(ConfigDataLoader).Assembly.GetManifestResourceStream("OneDay.Data.config.json"))
            using (var reader = new StreamReader(stream))
            {
                var settings = new JsonSerializerSettings { ContractResolver = new BackingFieldResolver() };
                return JsonConvert.DeserializeObject<ConfigDataModel>(reader.ReadToEnd(), settings);
            }
        }

        private class BackingFieldResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                // Writable members and anything that is not a property are left to Json.NET's
                // default handling, so only get-only properties are redirected.
                if (property.Writable || !(member is PropertyInfo info))
                    return property;

                const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                // For a property MaxDays the field "_maxDays" is tried first. Only if that field
                // is absent is "<MaxDays>k__BackingField" tried, and both lookups search
                // non-public instance fields of the declaring type only.
                var field = info.DeclaringType.GetField("_" + char.ToLowerInvariant(info.Name[0]) + info.Name.Substring(1), flags)
                    ?? info.DeclaringType.GetField($"<{info.Name}>k__BackingField", flags);
                // If neither field is found, the property stays read-only and Json.NET does not
                // assign its JSON value.
                if (field != null)
                {
                    // The value provider reads and writes the field itself, which lets Json.NET
                    // set a property that has no setter.
                    property.ValueProvider = new ReflectionValueProvider(field);
                    property.Writable = true;
                }
                return property;
            }
        }
    }
}
