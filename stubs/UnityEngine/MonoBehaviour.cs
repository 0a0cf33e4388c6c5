// Stand-in for the Unity engine: MonoBehaviour with Invoke and coroutines in scaled game time,
// and the yield instruction WaitForSeconds.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Calls the named method, private ones too, after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add(new PlayerLoop.Pending(this, methodName, null, Time.time + time));
        }

        public void CancelInvoke()
        {
            PlayerLoop.invokes.RemoveAll(pending => pending.owner == this);
        }

        /// <summary>Runs the routine at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Resume(new PlayerLoop.Pending(this, null, routine, 0f));
            return new Coroutine();
        }
    }

    public sealed class Coroutine
    {
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        /// <summary>Scaled game time in seconds since the run started.</summary>
        public static float time;
    }
}
