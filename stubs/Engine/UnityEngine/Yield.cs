// Stand-in for the Unity engine: what a coroutine can wait on (WaitForSeconds, AsyncOperation, Coroutine, WWW).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal volatile bool done;
        public bool isDone { get { return done; } }
        /// <summary>
        /// Jumps straight from 0 to 1 here; Unity reports partial progress while a load runs.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
    }

    /// <summary>A running coroutine: a stack of enumerators (nested ones on top) and what the top one waits on.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float waitUntil;
        internal int lastFrame = -1;
        internal volatile bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool Ready()
        {
            object w = wait;
            if (w == null) return true;
            if (w is WaitForSeconds) return Time.mTime >= waitUntil;
            if (w is AsyncOperation op) return op.isDone;
            if (w is WWW www) return www.isDone;
            if (w is Coroutine co) return co.done;
            // Any other yielded value counts as ready at once, so nothing here waits on types such
            // as Unity's WaitForEndOfFrame.
            return true;
        }

        /// <summary>Runs the routine up to its next yield; done is set when it ends or throws.</summary>
        internal void Step()
        {
            lastFrame = EngineHost.frameCount;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { EngineHost.LogException(e); done = true; return; }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                wait = y;
                if (y is WaitForSeconds ws) waitUntil = Time.mTime + ws.seconds;
                return;
            }
        }
    }

    /// <summary>A real HTTP GET run on a background task.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool done;
        string mText, mError;

        public WWW(string url)
        {
            if (url != null && !url.Contains("://")) url = "http://" + url;
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await client.GetAsync(url))
                    {
                        mText = await response.Content.ReadAsStringAsync();
                        if (!response.IsSuccessStatusCode) mError = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception e) { mError = e.Message; }
                finally { done = true; }
            });
        }

        public bool isDone { get { return done; } }
        public string text { get { return done ? mText ?? "" : ""; } }
        public string error { get { return done ? mError : null; } }
        /// <summary>
        /// Does nothing here; Unity's Dispose stops a download that is still running.
        /// </summary>
        public void Dispose() { }
    }
}
