/*
 * Process-wide store of named values grouped per target object, reachable only through the lazily
 * created Instance. Each target maps to its own name-to-value dictionary, created on the first
 * add. Every add, read and removal locks the outer dictionary, so these calls do not interleave.
 * Targets are matched by Equals and GetHashCode, and a target's entry stays after its last
 * parameter is removed.
 */
using System.Collections.Generic;

namespace PrilaDex.Puchatek.AppClient
{
    internal sealed class ParametersContainer
    {
        private static object instanceSyncLock = new object();

        private static ParametersContainer instance;

        private Dictionary<object, Dictionary<string, object>> container;

        private ParametersContainer()
        {
            container = new Dictionary<object, Dictionary<string, object>>();
        }

        public static ParametersContainer Instance
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the instance exists,
                // and the inner check stops two threads that both saw null from creating two
                // instances.
                if (instance == null)
                {
                    lock (instanceSyncLock)
                    {
                        if (instance == null)
                            instance = new ParametersContainer();
                    }
                }
                return instance;
            }
        }

        public void AddParameter(object target, string paramName, object paramValue)
        {
            lock (container)
            {
                Dictionary<string, object> paramSet;
                if (container.ContainsKey(target))
                {
                    paramSet = container[target];
                }
                else
                {
                    paramSet = new Dictionary<string, object>();
                    container.Add(target, paramSet);
                }
                // An existing value under the same name is replaced, so Add never meets a
                // duplicate key.
                if (paramSet.ContainsKey(paramName))
                    paramSet.Remove(paramName);
                paramSet.Add(paramName, paramValue);
            }
        }

        public bool GetParameter(object target, string paramName, out object paramValue)
        {
            bool result = false;
            paramValue = null;
            lock (container)
            {
                if (container.ContainsKey(target))
                {
                    Dictionary<string, object> paramSet = container[target];
                    if (paramSet.ContainsKey(paramName))
                    {
                        paramValue = paramSet[paramName];
                        result = true;
                    }
                }
            }
            return result;
        }

        public bool GetParameter<TValue>(object target, string paramName, out TValue paramValue)
        {
            object paramValueTemp = null;
            var result = GetParameter(target, paramName, out paramValueTemp);
            if (result)
            {
                // The cast is direct: a stored value of another type throws InvalidCastException,
                // and a stored null throws NullReferenceException when TValue is a non-nullable
                // value type.
                paramValue = (TValue)paramValueTemp;
                return result;
            }
            // When nothing is found, the method returns false with default(TValue), for example 0
            // for int or null for a reference type.
            paramValue = default(TValue);
            return result;
        }

        public void RemoveParameter(object target, string paramName)
        {
            lock (container)
            {
                if (container.ContainsKey(target))
                {
                    var paramSet = container[target];
                    // Removing an absent target or name does nothing.
                    if (paramSet.ContainsKey(paramName))
                        paramSet.Remove(paramName);
                }
            }
        }
    }
}
