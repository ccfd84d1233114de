// Stand-in for the Unity engine's frame loop, with simulated time.
// The one stand-in-only call for the host (the example and the tests): Frames.RunUntilIdle(), which
// runs frames until no Start, coroutine or Destroy is pending. Each frame runs the pending Starts,
// then resumes the coroutines that are due, then removes the destroyed objects.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Frames
    {
        public const float deltaTime = 0.02f;

        internal static int frame;
        internal static List<MonoBehaviour> starting = new List<MonoBehaviour>();
        internal static List<Coroutine> running = new List<Coroutine>();
        internal static List<Object> dying = new List<Object>();

        internal static float time
        {
            get { return frame * deltaTime; }
        }

        public static void RunUntilIdle()
        {
            while (starting.Count > 0 || running.Count > 0 || dying.Count > 0)
            {
                Frame();
            }
        }

        static void Frame()
        {
            frame++;
            Coroutine[] due = running.ToArray();
            List<MonoBehaviour> starts = new List<MonoBehaviour>(starting);
            starting.Clear();
            foreach (MonoBehaviour behaviour in starts)
            {
                if (behaviour.on && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (Coroutine coroutine in due)
            {
                if (!coroutine.done && coroutine.wakeAt <= time + 0.001f)
                {
                    Step(coroutine);
                }
            }
            running.RemoveAll(coroutine => coroutine.done);
            List<Object> gone = new List<Object>(dying);
            dying.Clear();
            foreach (Object obj in gone)
            {
                if (obj is GameObject gameObject)
                {
                    gameObject.DestroyNow();
                }
                obj.destroyed = true;
            }
        }

        // Runs the coroutine up to its next yield: WaitForSeconds waits in simulated time, anything
        // else one frame.
        internal static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext() || !coroutine.owner.on)
            {
                coroutine.done = true;
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.wakeAt = time + (wait != null ? wait.seconds : 0f);
            if (!running.Contains(coroutine))
            {
                running.Add(coroutine);
            }
        }

        internal static void Stop(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in running)
            {
                if (coroutine.owner == owner)
                {
                    coroutine.done = true;
                }
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wakeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
