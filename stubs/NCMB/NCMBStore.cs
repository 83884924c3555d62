// Stand-in for the NCMB (NIFTY Cloud mBaaS) server: users, password hashes, saved fields and the device's current session, kept in <persistentDataPath>/ncmb.json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace NCMB
{
    internal static class NCMBStore
    {
        internal sealed class UserRecord
        {
            public string objectId { get; set; }
            public string passwordHash { get; set; }
            public Dictionary<string, JsonElement> fields { get; set; } = new Dictionary<string, JsonElement>();
        }

        internal sealed class Data
        {
            public Dictionary<string, UserRecord> users { get; set; } = new Dictionary<string, UserRecord>();
            /// <summary>The user name of the device's session (the SDK keeps it on the device), or null.</summary>
            public string currentUser { get; set; }
        }

        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { WriteIndented = true };

        /// <summary>
        /// The accounts, passwords and saved fields live in this one file on the device, so a user
        /// signed up here exists only on this device and app install, unlike NCMB, where accounts
        /// are held on the server and can be logged into from any device.
        /// </summary>
        internal static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "ncmb.json"); }
        }

        internal static Data Load()
        {
            string path = FilePath;
            if (!File.Exists(path))
            {
                return new Data();
            }
            Data data = JsonSerializer.Deserialize<Data>(File.ReadAllText(path));
            return data ?? new Data();
        }

        internal static void Save(Data data)
        {
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(data, Options));
        }

        internal static string Hash(string password)
        {
            byte[] bytes = SHA256.HashData(Encoding.UTF8.GetBytes(password ?? ""));
            return Convert.ToHexString(bytes);
        }

        internal static string NewObjectId()
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            var sb = new StringBuilder();
            for (int i = 0; i < 16; i++)
            {
                sb.Append(chars[RandomNumberGenerator.GetInt32(chars.Length)]);
            }
            return sb.ToString();
        }

        /// <summary>A field value as JSON, the way the SDK sends it.</summary>
        internal static JsonElement ToJson(object value)
        {
            return JsonSerializer.SerializeToElement(value, value == null ? typeof(object) : value.GetType());
        }

        /// <summary>A field value read back, typed as the SDK's JSON parser types it: long, double, string, bool, List&lt;object&gt;, Dictionary&lt;string, object&gt; or null.</summary>
        internal static object FromJson(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long l;
                    if (element.TryGetInt64(out l))
                    {
                        return l;
                    }
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        list.Add(FromJson(item));
                    }
                    return list;
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JsonProperty prop in element.EnumerateObject())
                    {
                        dict[prop.Name] = FromJson(prop.Value);
                    }
                    return dict;
                default:
                    return null;
            }
        }
    }
}
