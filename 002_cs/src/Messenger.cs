/*
 * A string-keyed event bus held in static state: each event type maps to one multicast delegate,
 * whose type fixes the signature every later listener for that type must share. Broadcast runs the
 * listeners at once, while BroadcastAsync queues the call until Update is next called. Each call
 * is wrapped in a message object that captures the delegate and arguments at broadcast time and
 * goes back to a per-type pool after it runs. Disabled event types are dropped at broadcast, and
 * Cleanup removes every type not marked permanent.
 */
using System;
using System.Collections.Generic;

internal static class Messenger
{
    public class BroadcastException : Exception
    {
        public BroadcastException(string msg) : base(msg)
        {
        }
    }

    public class ListenerException : Exception
    {
        public ListenerException(string msg) : base(msg)
        {
        }
    }

    /// <summary>
    /// RemoveListener drops a type's entry once its last handler is gone, and Remove also purges
    /// that type's queued async messages.
    /// </summary>
    public static Dictionary<string, Delegate> m_eventListenTable = new Dictionary<string, Delegate>();
    public static List<string> permanentMessages = new List<string>();
    /// <summary>
    /// Async broadcasts waiting for the next Update, in broadcast order.
    /// </summary>
    static List<AsyncMsgInfoBase> m_eventTypeAsyncList = new List<AsyncMsgInfoBase>();
    /// <summary>
    /// Scratch list for Update, so broadcasts raised by callbacks during processing land in the
    /// emptied queue instead.
    /// </summary>
    static List<AsyncMsgInfoBase> m_eventForUpdate = new List<AsyncMsgInfoBase>();
    /// <summary>
    /// Broadcasts of these types are dropped; their listeners stay registered.
    /// </summary>
    static List<string> m_eventDisableTable = new List<string>();
    /// <summary>
    /// At most one idle message object per event type, reused by that type's next broadcast.
    /// </summary>
    static Dictionary<string, AsyncMsgInfoBase> m_eventTypeList_Pool = new Dictionary<string, AsyncMsgInfoBase>();

    abstract public class AsyncMsgInfoBase
    {
        public string eventType;
        protected string strLog;

        public AsyncMsgInfoBase(string type)
        {
            eventType = type;
        }

        virtual public void Excute()
        {
            strLog = String.Empty;
        }
    }

    public class AsyncMsgInfo : AsyncMsgInfoBase
    {
        Callback cb;

        public AsyncMsgInfo(string type) : base(type)
        {
        }

        public void SetParam(Callback c)
        {
            cb = c;
        }

        /// <summary>
        /// Runs the delegate captured at broadcast time. An exception is logged, not rethrown, and
        /// handlers after the throwing one in the same invocation list do not run.
        /// </summary>
        public override void Excute()
        {
            base.Excute();
            try
            {
                cb();
            }
            catch(Exception e)
            {
                UnityEngine.Logger.LogError(e.ToString());
            }
        }
    }

    public class AsyncMsgInfo<T> : AsyncMsgInfoBase
    {
        Callback<T> cb;
        T param1;

        public AsyncMsgInfo(string type) : base(type)
        {
        }

        public void SetParam(Callback<T> c, T p)
        {
            cb = c;
            param1 = p;
        }

        public override void Excute()
        {
            base.Excute();
            try
            {
                cb(param1);
            }
            catch(Exception e)
            {
                UnityEngine.Logger.LogError(e.ToString());
            }
        }
    }

    public class AsyncMsgInfo<T, U> : AsyncMsgInfoBase
    {
        Callback<T, U> cb;
        T param1;
        U param2;

        public AsyncMsgInfo(string type) : base(type)
        {
        }

        public void SetParam(Callback<T, U> c, T p1, U p2)
        {
            cb = c;
            param1 = p1;
            param2 = p2;
        }

        public override void Excute()
        {
            base.Excute();
            try
            {
                cb(param1, param2);
            }
            catch(Exception e)
            {
                UnityEngine.Logger.LogError(e.ToString());
            }
        }
    }

    public class AsyncMsgInfo<T, U, V> : AsyncMsgInfoBase
    {
        Callback<T, U, V> cb;
        T param1;
        U param2;
        V param3;

        public AsyncMsgInfo(string type) : base(type)
        {
        }

        public void SetParam(Callback<T, U, V> c, T p1, U p2, V p3)
        {
            cb = c;
            param1 = p1;
            param2 = p2;
            param3 = p3;
        }

        public override void Excute()
        {
            base.Excute();
            try
            {
                cb(param1, param2, param3);
            }
            catch(Exception e)
            {
                UnityEngine.Logger.LogError(e.ToString());
            }
        }
    }

    /// <summary>
    /// Mark a message as permanent. Permanent messages will not be removed on cleanup.
    /// </summary>
    /// <param name="eventType">Message to make permanent</param>
    public static void MarkAsPermanent(string eventType)
    {
        // Duplicate marks are kept but add nothing.
        permanentMessages.Add(eventType);
    }

    /// <summary>
    /// Clear all listeners and other messages that are not marked as permanent
    /// </summary>
    public static void Cleanup()
    {
        // Keys are collected first because Remove changes the dictionary, and changing it inside
        // the foreach over it would throw. The disabled list and the pool are left as they are.
        List<string> messagesToRemove = new List<string>();

        foreach(var pair in m_eventListenTable)
        {
            bool wasFound = false;
            foreach(var message in permanentMessages)
            {
                if(pair.Key == message)
                {
                    wasFound = true;
                    break;
                }
            }

            if(!wasFound) messagesToRemove.Add(pair.Key);
        }

        foreach(var message in messagesToRemove)
        {
            Remove(message);
        }
    }

    /// <summary>
    /// Pending BroadcastAsync calls of the removed type never run, since their queue entries go
    /// with the listener entry.
    /// </summary>
    static void Remove(string message)
    {
        for(int i = m_eventTypeAsyncList.Count, j = 0; j < i; j++)
        {
            if(m_eventTypeAsyncList[j].eventType == message)
            {
                m_eventTypeAsyncList.RemoveAt(j);
                // After a removal, j is incremented back to 0 so the scan restarts against the
                // shorter count. Example: queue [A, B, A], removing A: index 0 goes, rescanning
                // [B, A] removes index 1, leaving [B].
                j = -1;
                i = m_eventTypeAsyncList.Count;
            }
        }

        m_eventListenTable.Remove(message);
    }

    /// <summary>
    /// Each id is stored once, so a single EnableEvents call re-enables it however often it was
    /// disabled.
    /// </summary>
    public static void DisableEvents(params string[] eventIDs)
    {
        for(int i = 0; i < eventIDs.Length; i++)
        {
            if(!m_eventDisableTable.Contains(eventIDs[i]))
            {
                m_eventDisableTable.Add(eventIDs[i]);
            }
        }
    }

    public static void EnableEvents(params string[] eventIDs)
    {
        for(int i = 0; i < eventIDs.Length; i++)
        {
            if(m_eventDisableTable.Contains(eventIDs[i]))
            {
                m_eventDisableTable.Remove(eventIDs[i]);
            }
        }
    }

    public static void OnListenerAdding(string eventType, Delegate listenerBeingAdded)
    {
        // The null entry lets the indexer reads in AddListener work for a new event type.
        if(!m_eventListenTable.ContainsKey(eventType))
        {
            m_eventListenTable.Add(eventType, null);
        }

        Delegate d = m_eventListenTable[eventType];
        // After a Callback<int> is added for a type, adding a Callback<string> or a plain Callback
        // for it throws ListenerException.
        if(d != null && d.GetType() != listenerBeingAdded.GetType())
        {
            throw new ListenerException(string.Format("Attempting to add listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being added has type {2}", eventType, d.GetType().Name, listenerBeingAdded.GetType().Name));
        }
    }

    /// <summary>
    /// Returns false when the type has no entry, so RemoveListener does nothing; throws when the
    /// entry is null or of another delegate type.
    /// </summary>
    public static bool OnListenerRemoving(string eventType, Delegate listenerBeingRemoved)
    {
        if(m_eventListenTable.ContainsKey(eventType))
        {
            Delegate d = m_eventListenTable[eventType];

            if(d == null)
            {
                throw new ListenerException(string.Format("Attempting to remove listener with for event type \"{0}\" but current listener is null.", eventType));
            }
            else if(d.GetType() != listenerBeingRemoved.GetType())
            {
                throw new ListenerException(string.Format("Attempting to remove listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being removed has type {2}", eventType, d.GetType().Name, listenerBeingRemoved.GetType().Name));
            }

            return true;
        }

        return false;
    }

    public static bool OnBroadcasting(string eventType, bool bAsync)
    {
        // A disabled type is dropped, not deferred; enabling it later does not replay the
        // broadcast.
        if(m_eventDisableTable.Contains(eventType))
        {
            UnityEngine.Logger.LogWarning("msg disabled:" + eventType);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Only builds the exception; nothing here throws it.
    /// </summary>
    public static BroadcastException CreateBroadcastSignatureException(string eventType)
    {
        return new BroadcastException(string.Format("Broadcasting message \"{0}\" but listeners have a different signature than the broadcaster.", eventType));
    }

    // No parameters
    public static void AddListener(string eventType, Callback handler)
    {
        OnListenerAdding(eventType, handler);
        // Combine with a null current value returns the handler alone; adding the same handler
        // twice makes it run twice per broadcast.
        m_eventListenTable[eventType] = (Callback)Delegate.Combine((Callback)m_eventListenTable[eventType], handler);
    }

    // Single parameter
    public static void AddListener<T>(string eventType, Callback<T> handler)
    {
        OnListenerAdding(eventType, handler);
        m_eventListenTable[eventType] = (Callback<T>)Delegate.Combine((Callback<T>)m_eventListenTable[eventType], handler);
    }

    // Two parameters
    public static void AddListener<T, U>(string eventType, Callback<T, U> handler)
    {
        OnListenerAdding(eventType, handler);
        m_eventListenTable[eventType] = (Callback<T, U>)Delegate.Combine((Callback<T, U>)m_eventListenTable[eventType], handler);
    }

    // Three parameters
    public static void AddListener<T, U, V>(string eventType, Callback<T, U, V> handler)
    {
        OnListenerAdding(eventType, handler);
        m_eventListenTable[eventType] = (Callback<T, U, V>)Delegate.Combine((Callback<T, U, V>)m_eventListenTable[eventType], handler);
    }

    public static void RemoveAllListener(string eventType)
    {
        Remove(eventType);
    }

    public static void RemoveListener(string eventType, Callback handler)
    {
        if(OnListenerRemoving(eventType, handler))
        {
            // Delegate.Remove takes out the last occurrence of handler; when none remain the
            // result is null and the whole type is removed, queued async messages included.
            m_eventListenTable[eventType] = (Callback)Delegate.Remove((Callback)m_eventListenTable[eventType], handler);

            if(m_eventListenTable[eventType] == null)
            {
                Remove(eventType);
            }
        }
    }

    public static void RemoveListener<T>(string eventType, Callback<T> handler)
    {
        if(OnListenerRemoving(eventType, handler))
        {
            m_eventListenTable[eventType] = (Callback<T>)Delegate.Remove((Callback<T>)m_eventListenTable[eventType], handler);

            if(m_eventListenTable[eventType] == null)
            {
                Remove(eventType);
            }
        }
    }

    public static void RemoveListener<T, U>(string eventType, Callback<T, U> handler)
    {
        if(OnListenerRemoving(eventType, handler))
        {
            m_eventListenTable[eventType] = (Callback<T, U>)Delegate.Remove((Callback<T, U>)m_eventListenTable[eventType], handler);

            if(m_eventListenTable[eventType] == null)
            {
                Remove(eventType);
            }
        }
    }

    public static void RemoveListener<T, U, V>(string eventType, Callback<T, U, V> handler)
    {
        if(OnListenerRemoving(eventType, handler))
        {
            m_eventListenTable[eventType] = (Callback<T, U, V>)Delegate.Remove((Callback<T, U, V>)m_eventListenTable[eventType], handler);

            if(m_eventListenTable[eventType] == null)
            {
                Remove(eventType);
            }
        }
    }

    // No parameters
    public static void Broadcast(string eventType)
    {
        DoBroadcast(eventType, false);
    }

    public static void BroadcastAsync(string eventType)
    {
        DoBroadcast(eventType, true);
    }

    // Single parameter
    public static void Broadcast<T>(string eventType, T arg1)
    {
        DoBroadcast(eventType, arg1, false);
    }

    public static void BroadcastAsync<T>(string eventType, T arg1)
    {
        DoBroadcast(eventType, arg1, true);
    }

    // Two parameters
    public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
    {
        DoBroadcast(eventType, arg1, arg2, false);
    }

    public static void BroadcastAsync<T, U>(string eventType, T arg1, U arg2)
    {
        DoBroadcast(eventType, arg1, arg2, true);
    }

    // Three parameters
    public static void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3)
    {
        DoBroadcast(eventType, arg1, arg2, arg3, false);
    }

    public static void BroadcastAsync<T, U, V>(string eventType, T arg1, U arg2, V arg3)
    {
        DoBroadcast(eventType, arg1, arg2, arg3, true);
    }

    static void ReadyBroadcast(AsyncMsgInfoBase info, bool bAsync)
    {
        // Null means no listener entry or a signature mismatch, and the broadcast is silently
        // skipped.
        if(info != null)
        {
            if(bAsync)
            {
                // The queued object holds the delegate present now, so listeners added before
                // Update are not called and removed ones still are, as long as the type keeps an
                // entry.
                m_eventTypeAsyncList.Add(info);
            }
            else
            {
                info.Excute();
                RemoveMsgInfo(info);
            }
        }
    }

    static void DoBroadcast(string eventType, bool bAsync)
    {
        if(OnBroadcasting(eventType, bAsync))
        {
            ReadyBroadcast(GetMsgInfo(eventType), bAsync);
        }
    }

    static void DoBroadcast<T>(string eventType, T arg1, bool bAsync)
    {
        if(OnBroadcasting(eventType, bAsync))
        {
            ReadyBroadcast(GetMsgInfo<T>(eventType, arg1), bAsync);
        }
    }

    static void DoBroadcast<T, U>(string eventType, T arg1, U arg2, bool bAsync)
    {
        if(OnBroadcasting(eventType, bAsync))
        {
            ReadyBroadcast(GetMsgInfo<T, U>(eventType, arg1, arg2), bAsync);
        }
    }

    static void DoBroadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3, bool bAsync)
    {
        if(OnBroadcasting(eventType, bAsync))
        {
            ReadyBroadcast(GetMsgInfo<T, U, V>(eventType, arg1, arg2, arg3), bAsync);
        }
    }

    public static void Update()
    {
        // The queue is moved and cleared before any callback runs, so async broadcasts made inside
        // callbacks wait for the next Update instead of extending this pass.
        int i = m_eventTypeAsyncList.Count;
        for(int j = 0; j < i; j++)
        {
            m_eventForUpdate.Add(m_eventTypeAsyncList[j]);
        }
        m_eventTypeAsyncList.Clear();
        DoProcessCallbacks(m_eventForUpdate);
        m_eventForUpdate.Clear();
    }

    public static void DoProcessCallbacks(List<AsyncMsgInfoBase> eventTypeList)
    {
        if(eventTypeList.Count > 0)
        {
            int count = eventTypeList.Count;
            for(int i = 0; i < count; i++)
            {
                // A message whose type lost its listener entry after it was queued, including
                // through a callback earlier in this pass, is skipped and not pooled.
                if(m_eventListenTable.ContainsKey(eventTypeList[i].eventType))
                {
                    eventTypeList[i].Excute();
                    RemoveMsgInfo(eventTypeList[i]);
                }
            }
        }
    }

    /// <summary>
    /// Returns null when the type has no entry or its delegate is not a parameterless Callback, so
    /// broadcasting with the wrong argument count does nothing. Otherwise it fills the pooled
    /// object for this type, or a new one, with the current delegate.
    /// </summary>
    static AsyncMsgInfoBase GetMsgInfo(string eventType)
    {
        Delegate d;
        if(m_eventListenTable.TryGetValue(eventType, out d))
        {
            Callback callback = d as Callback;

            if(callback != null)
            {
                // A pooled object of another closed type, left after the type was re-registered
                // with a different signature, fails the cast and is replaced.
                AsyncMsgInfo info = GetFromPool(eventType) as AsyncMsgInfo;
                if(info == null)
                {
                    info = new AsyncMsgInfo(eventType);
                }
                info.SetParam(callback);
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Same path as the parameterless case; the argument type T must match the listeners' delegate
    /// type exactly, or the cast gives null and nothing is sent.
    /// </summary>
    static AsyncMsgInfoBase GetMsgInfo<T>(string eventType, T arg1)
    {
        Delegate d;
        if(m_eventListenTable.TryGetValue(eventType, out d))
        {
            Callback<T> callback = d as Callback<T>;

            if(callback != null)
            {
                AsyncMsgInfo<T> info = GetFromPool(eventType) as AsyncMsgInfo<T>;
                if(info == null)
                {
                    info = new AsyncMsgInfo<T>(eventType);
                }
                info.SetParam(callback, arg1);
                return info;
            }
        }
        return null;
    }

    static AsyncMsgInfoBase GetMsgInfo<T, U>(string eventType, T arg1, U arg2)
    {
        Delegate d;
        if(m_eventListenTable.TryGetValue(eventType, out d))
        {
            Callback<T, U> callback = d as Callback<T, U>;

            if(callback != null)
            {
                AsyncMsgInfo<T, U> info = GetFromPool(eventType) as AsyncMsgInfo<T, U>;
                if(info == null)
                {
                    info = new AsyncMsgInfo<T, U>(eventType);
                }
                info.SetParam(callback, arg1, arg2);
                return info;
            }
        }
        return null;
    }

    static AsyncMsgInfoBase GetMsgInfo<T, U, V>(string eventType, T arg1, U arg2, V arg3)
    {
        Delegate d;
        if(m_eventListenTable.TryGetValue(eventType, out d))
        {
            Callback<T, U, V> callback = d as Callback<T, U, V>;

            if(callback != null)
            {
                AsyncMsgInfo<T, U, V> info = GetFromPool(eventType) as AsyncMsgInfo<T, U, V>;
                if(info == null)
                {
                    info = new AsyncMsgInfo<T, U, V>(eventType);
                }
                info.SetParam(callback, arg1, arg2, arg3);
                return info;
            }
        }
        return null;
    }

    static void RemoveMsgInfo(AsyncMsgInfoBase eventInfo)
    {
        AddToPool(eventInfo);
    }

    /// <summary>
    /// Keeps only the first returned object per type. When two async broadcasts of one type were
    /// queued, the second gets a new object, which is discarded after it runs.
    /// </summary>
    static void AddToPool(AsyncMsgInfoBase eventInfo)
    {
        if(!m_eventTypeList_Pool.ContainsKey(eventInfo.eventType))
        {
            m_eventTypeList_Pool.Add(eventInfo.eventType, eventInfo);
        }
    }

    /// <summary>
    /// Taking an object removes it from the pool, so a second broadcast of the same type before the
    /// first finishes gets its own object and the two do not share arguments.
    /// </summary>
    static AsyncMsgInfoBase GetFromPool(string eventType)
    {
        if(m_eventTypeList_Pool.ContainsKey(eventType))
        {
            AsyncMsgInfoBase info = m_eventTypeList_Pool[eventType];
            m_eventTypeList_Pool.Remove(eventType);
            return info;
        }
        return null;
    }
}
