/*
 * Keeps one service object per type, filed under the generic type argument given to BindService
 * rather than the object's runtime type, and hands services back by type or all together in
 * binding order.
 */
using System;
using System.Collections.Generic;

namespace Framework
{
    public interface IServiceLocator
    {
        void BindService<T>(T service) where T : class;
        T GetService<T>() where T : class;
        object GetService(Type type);
    }

    /// <summary>
    /// Services by type. AllServices yields them in the order they were bound; binding a type again
    /// replaces the service in its first place.
    /// </summary>
    public class ServiceContainer : IServiceLocator
    {
        private Dictionary<Type, object> m_services = new Dictionary<Type, object>();
        private List<Type> m_order = new List<Type>();

        public void BindService<T>(T service) where T : class
        {
            if (!m_services.ContainsKey(typeof(T)))
            {
                // Only a new type is appended to m_order, so rebinding keeps the type's first
                // place and AllServices never yields it twice.
                m_order.Add(typeof(T));
            }
            m_services[typeof(T)] = service;
        }

        public T GetService<T>() where T : class
        {
            return GetService(typeof(T)) as T;
        }

        public object GetService(Type type)
        {
            object service;
            // An unbound type leaves service null, so both GetService overloads return null rather
            // than throw.
            m_services.TryGetValue(type, out service);
            return service;
        }

        public IEnumerable<object> AllServices
        {
            get
            {
                for (int i = 0; i < m_order.Count; i++)
                {
                    yield return m_services[m_order[i]];
                }
            }
        }
    }
}
