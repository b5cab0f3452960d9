// Stand-in for Steamworks.NET's SteamAPI and its dispatch (SteamAPICall_t, Callback<T>, CallResult<T>):
// the stand-in's calls queue their answers, and RunCallbacks (each frame, through SteamManager.Update)
// hands each one to the CallResult set on its call and to every Callback of its type.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public struct SteamAPICall_t
    {
        public ulong m_SteamAPICall;

        public SteamAPICall_t(ulong call)
        {
            m_SteamAPICall = call;
        }
    }

    public static class SteamAPI
    {
        static readonly List<(ulong Call, object Answer, Action Arrived)> queue = new List<(ulong, object, Action)>();
        static ulong lastCall;
        internal static readonly List<Action<ulong, object>> Listeners = new List<Action<ulong, object>>();

        public static bool Init() => true;

        public static void RunCallbacks()
        {
            var due = queue.ToArray();
            queue.Clear();
            foreach (var (call, answer, arrived) in due)
            {
                arrived?.Invoke();
                foreach (var listener in Listeners.ToArray())
                {
                    listener(call, answer);
                }
            }
        }

        /// <summary>Queues an answer; arrived runs when it is delivered, before anyone sees it.</summary>
        internal static SteamAPICall_t Post(object answer, Action arrived = null)
        {
            queue.Add((++lastCall, answer, arrived));
            return new SteamAPICall_t(lastCall);
        }
    }

    public sealed class Callback<T> : IDisposable
    {
        public delegate void DispatchDelegate(T param);
        readonly Action<ulong, object> listener;

        Callback(DispatchDelegate func)
        {
            listener = (call, answer) =>
            {
                if (answer is T t) func(t);
            };
            SteamAPI.Listeners.Add(listener);
        }

        public static Callback<T> Create(DispatchDelegate func) => new Callback<T>(func);

        public void Dispose() => SteamAPI.Listeners.Remove(listener);
    }

    public sealed class CallResult<T>
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);
        APIDispatchDelegate func;
        ulong pending;

        CallResult(APIDispatchDelegate func)
        {
            this.func = func;
            SteamAPI.Listeners.Add((call, answer) =>
            {
                if (call == pending && answer is T t)
                {
                    pending = 0;
                    this.func?.Invoke(t, false);
                }
            });
        }

        public static CallResult<T> Create(APIDispatchDelegate func = null) => new CallResult<T>(func);

        /// <summary>Waits for the answer to this call; a call set earlier and not yet answered is forgotten.</summary>
        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
        {
            if (func != null) this.func = func;
            pending = hAPICall.m_SteamAPICall;
        }

        /// <summary>The answer to the call set last is no longer wanted.</summary>
        public void Cancel() => pending = 0;
    }
}
