// Stand-in for StrangeIoC's injection: bindings per context falling back to a shared cross-context binder, [Inject] on fields and properties.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.injector.impl;

/// <summary>
/// Takes no name here, unlike StrangeIoC's Inject, so named bindings cannot be told apart.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
}

namespace strange.extensions.injector.api
{
    public interface IInjectionBinder
    {
        Injector injector { get; }

        InjectionBinding Bind<T>();
    }
}

namespace strange.extensions.injector.impl
{
    using strange.extensions.injector.api;

    public class InjectionBinder : IInjectionBinder
    {
        internal readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();
        internal readonly InjectionBinder crossContextBinder;

        public InjectionBinder(InjectionBinder crossContextBinder)
        {
            this.crossContextBinder = crossContextBinder;
            injector = new Injector(this);
            Bind<IInjectionBinder>().ToValue(this);
        }

        public Injector injector { get; }

        public InjectionBinding Bind<T>()
        {
            InjectionBinding binding = new InjectionBinding(this, typeof(T));
            bindings[typeof(T)] = binding;
            return binding;
        }

        public T GetInstance<T>() => (T)GetInstance(typeof(T));

        public object GetInstance(Type type)
        {
            InjectionBinding binding = GetBinding(type);
            // A type bound in neither binder gives a null binding and then a
            // NullReferenceException here, where StrangeIoC throws its InjectionException.
            if (!binding.isValue && !binding.isSingleton)
            {
                return injector.Inject(Activator.CreateInstance(binding.valueType, true), null);
            }
            if (!binding.isValue)
            {
                binding.value = Activator.CreateInstance(binding.valueType, true);
                binding.isValue = true;
            }
            if (binding.toInject)
            {
                binding.toInject = false;
                injector.Inject(binding.value, null);
            }
            return binding.value;
        }

        internal InjectionBinding GetBinding(Type type) => bindings.TryGetValue(type, out InjectionBinding binding) ? binding : crossContextBinder?.GetBinding(type);
    }

    public class InjectionBinding
    {
        private InjectionBinder binder;
        private readonly Type key;
        internal Type valueType;
        internal object value;
        internal bool isValue, isSingleton, toInject = true;

        internal InjectionBinding(InjectionBinder binder, Type key)
        {
            this.binder = binder;
            this.key = key;
            valueType = key;
        }

        public InjectionBinding To<T>()
        {
            valueType = typeof(T);
            return this;
        }

        public InjectionBinding ToSingleton()
        {
            isSingleton = true;
            return this;
        }

        public InjectionBinding ToValue(object v)
        {
            value = v;
            isValue = true;
            return this;
        }

        public InjectionBinding CrossContext()
        {
            binder.bindings.Remove(key);
            binder = binder.crossContextBinder;
            binder.bindings[key] = this;
            return this;
        }
    }

    public class Injector
    {
        private static readonly Dictionary<Type, List<MemberInfo>> injectedMembers = new Dictionary<Type, List<MemberInfo>>();
        private readonly InjectionBinder binder;

        internal Injector(InjectionBinder binder)
        {
            this.binder = binder;
        }

        /// <summary>
        /// The flag is ignored here, and no [PostConstruct] methods run after injection, unlike
        /// StrangeIoC.
        /// </summary>
        public object Inject(object target, bool attemptConstructorInjection) => Inject(target, null);

        internal object Inject(object target, Dictionary<Type, object> values)
        {
            foreach (MemberInfo member in Members(target.GetType()))
            {
                FieldInfo field = member as FieldInfo;
                PropertyInfo property = member as PropertyInfo;
                Type type = field != null ? field.FieldType : property.PropertyType;
                object value = values != null && values.TryGetValue(type, out object v) ? v : binder.GetInstance(type);
                if (field != null)
                {
                    field.SetValue(target, value);
                }
                else
                {
                    property.SetValue(target, value);
                }
            }
            return target;
        }

        private static List<MemberInfo> Members(Type type)
        {
            if (injectedMembers.TryGetValue(type, out List<MemberInfo> members))
            {
                return members;
            }
            members = new List<MemberInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                members.AddRange(Array.FindAll(t.GetFields(flags), f => f.IsDefined(typeof(InjectAttribute), false)));
                members.AddRange(Array.FindAll(t.GetProperties(flags), p => p.IsDefined(typeof(InjectAttribute), false)));
            }
            return injectedMembers[type] = members;
        }
    }
}
