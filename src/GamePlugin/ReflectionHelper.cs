/*
 * Thin wrappers over System.Reflection: they look up a field or method on T with the given binding
 * flags and read a field's value from an instance, or from null for a static field.
 */
using System.Reflection;
using UnityEngine;

namespace GamePlugin
{
    public static class ReflectionHelper
    {
        public static FieldInfo GetField<T>(string fieldName, BindingFlags flags)
        {
            var type = typeof(T);
            // Searches typeof(T), the compile-time type, not the runtime type of whatever instance
            // is later passed in.
            return type.GetField(fieldName, flags);
        }

        /// <summary>
        /// A null field value gives default(TV); any other value is cast, so a mismatched TV throws
        /// InvalidCastException. An unknown field name makes GetField return null, and GetValue
        /// then throws.
        /// </summary>
        public static TV GetFieldValue<T, TV>(T instance, string fieldName, BindingFlags flags)
        {
            object fieldValue = GetField<T>(fieldName, flags).GetValue(instance);
            if (fieldValue == null)
            {
                return default(TV);
            }

            return (TV)fieldValue;
        }

        public static MethodInfo GetMethod<T>(T instance, string methodName, BindingFlags flags)
        {
            var type = typeof(T);
            return type.GetMethod(methodName, flags);
        }

        public static TV GetStaticFieldValue<T, TV>(string fieldName, BindingFlags flags)
        {
            object fieldValue = GetField<T>(fieldName, flags).GetValue(null);
            if (fieldValue == null)
            {
                return default(TV);
            }

            return (TV)fieldValue;
        }
    }
}
