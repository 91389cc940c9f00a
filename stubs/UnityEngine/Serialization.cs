// Stand-in for UnityEngine (Unity's engine API): Unity's field serialization rules, Instantiate's copy, JsonUtility.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine.Events;

namespace UnityEngine
{
    static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ValueType); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsNotSerialized && IsSerializable(f.FieldType))
                    {
                        list.Add(f);
                    }
                }
            }
            return fieldCache[type] = list.ToArray();
        }

        internal static bool IsSerializable(Type t)
        {
            Type e = ElementType(t);
            if (e != null)
            {
                return ElementType(e) == null && IsSerializable(e);
            }
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsSerializableClass(t) || typeof(UnityEventBase).IsAssignableFrom(t);
        }

        static bool IsSerializableClass(Type t) => !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && (t.Attributes & TypeAttributes.Serializable) != 0;

        internal static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        internal static void Normalize(object obj) => CopyFields(obj, obj, null, 0);

        internal static void CopyFields(object from, object to, Func<Object, Object> remap, int depth)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, remap, depth));
            }
        }

        static object CopyValue(object value, Type type, Func<Object, Object> remap, int depth)
        {
            if (type.IsPrimitive || type.IsEnum || type.IsValueType && type.Assembly == typeof(Object).Assembly)
            {
                return value;
            }
            if (type == typeof(string))
            {
                return value ?? "";
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return value == null || remap == null ? value : remap((Object)value);
            }
            if (typeof(UnityEventBase).IsAssignableFrom(type))
            {
                // When copying (remap set), the event is always replaced by a new empty one,
                // whereas Unity's Instantiate keeps the persistent listeners and drops only the
                // runtime ones.
                return remap == null && value != null ? value : Activator.CreateInstance(type);
            }
            Type element = ElementType(type);
            if (element != null)
            {
                IList source = (IList)value ?? Array.Empty<object>();
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, source.Count);
                    for (int i = 0; i < source.Count; i++)
                    {
                        array.SetValue(CopyValue(source[i], element, remap, depth + 1), i);
                    }
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in source)
                {
                    list.Add(CopyValue(item, element, remap, depth + 1));
                }
                return list;
            }
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (value == null && (depth > 7 || ctor == null))
            {
                return null;
            }
            object copy = ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value ?? copy, copy, remap, depth + 1);
            return copy;
        }

        static readonly UnityContractResolver fieldsResolver = new UnityContractResolver(false), assetsResolver = new UnityContractResolver(true);

        internal static JsonSerializerSettings Settings(bool assets, JsonConverter referenceConverter) => new JsonSerializerSettings
        {
            ContractResolver = assets ? assetsResolver : fieldsResolver,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Converters = referenceConverter == null ? new List<JsonConverter>() : new List<JsonConverter> { referenceConverter, new Newtonsoft.Json.Converters.StringEnumConverter() }
        };

        class UnityContractResolver : DefaultContractResolver
        {
            readonly bool assets;

            public UnityContractResolver(bool assets)
            {
                this.assets = assets;
            }

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = Fields(objectType).Cast<MemberInfo>().ToList();
                if (assets)
                {
                    members.AddRange(objectType.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                        .Where(p => p.DeclaringType.Assembly == typeof(Object).Assembly && p.CanWrite && p.SetMethod.IsPublic && p.GetIndexParameters().Length == 0 && members.All(m => m.Name != p.Name)));
                }
                return members;
            }

            protected override JsonContract CreateContract(Type objectType) => typeof(Object).IsAssignableFrom(objectType) ? CreateObjectContract(objectType) : base.CreateContract(objectType);

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = Serialization.Settings(false, null);

        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);

        public static T FromJson<T>(string json)
        {
            // Any type with a parameterless constructor, public or not, is built here, including
            // types derived from UnityEngine.Object, which Unity's FromJson rejects with an
            // exception.
            object obj = Activator.CreateInstance(typeof(T), true);
            JsonConvert.PopulateObject(json, obj, settings);
            Serialization.Normalize(obj);
            return (T)obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, settings);
    }
}
