// STAND-IN for the members of the maker's MonoGame fork that MonoGame 3.8.3 lacks: the fork made
// Microsoft.Xna.Framework.Threading public and added a processor setting for its threads. Only the
// members the game calls are here. The UI-thread work is handed on to MonoGame's own (internal)
// Threading class; MonoGame 3.8.3 has no per-thread processor assignment, so that setting is kept
// and has no further effect.
using System;
using System.Reflection;

namespace Microsoft.Xna.Framework
{
    public static class Threading
    {
        public enum Type
        {
            AssignedProcessorsPerThread,
        }

        private static readonly global::System.Type ms_monoGameThreading = typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading", true);
        private static Type ms_threadType;

        /// <summary>
        /// Number of processors the fork spread its threads over.
        /// </summary>
        public static int ProcessorCount { get; set; } = Environment.ProcessorCount;

        public static void SetThreadType(Type i_type)
        {
            ms_threadType = i_type;
        }

        /// <summary>
        /// MonoGame takes the thread that first uses its Threading class as the UI thread and throws
        /// when called from any other: called first thing in Main, it makes the main thread the UI thread.
        /// </summary>
        public static void EnsureUIThread()
        {
            CallMonoGame("EnsureUIThread", new global::System.Type[0], new object[0]);
        }

        /// <summary>
        /// Runs the action on the UI thread (at once when called from it) and waits for it to end.
        /// </summary>
        public static void BlockOnUIThread(Action i_action)
        {
            CallMonoGame("BlockOnUIThread", new[] { typeof(Action) }, new object[] { i_action });
        }

        private static void CallMonoGame(string i_sName, global::System.Type[] i_parameterTypes, object[] i_args)
        {
            MethodInfo method = ms_monoGameThreading.GetMethod(i_sName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, i_parameterTypes, null);
            try
            {
                method.Invoke(null, i_args);
            }
            catch (TargetInvocationException e)
            {
                global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
