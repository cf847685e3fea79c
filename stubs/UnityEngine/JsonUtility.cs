// Stand-in for UnityEngine.JsonUtility: public and [SerializeField] fields to and from JSON, through System.Text.Json.
using System;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        static readonly JsonSerializerOptions pretty = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
            => string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize(json, type, options);
    }
}
