/*
 * Trace entry points: the shorter Trace overloads funnel into the four-argument form, filling in a
 * null origin and priority -1 when these are omitted. DoTrace shows how a trace line is composed
 * from its parts.
 */
using System;

namespace CommonLib
{
    public static class DebugView
    {
        /// <summary>
        /// Conditional("TRACE") makes the compiler drop calls to this method, including the
        /// evaluation of their arguments, from callers built without the TRACE symbol.
        /// </summary>
        [System.Diagnostics.Conditional("TRACE")]
        public static void WriteLine(string message)
        {
        }

        #region ::::  TraceView : Debug in Service  ::::
        
        /// <summary>
        /// module별 trace를 한곳에서 관리하기 위함.
        /// </summary>
        public static void Trace(object originClass, int priority, string message, params object[] obj)
        {
        }
        public static void Trace(int priority, string message, params object[] obj) { Trace(originClass: null, priority: priority, message: message, obj: obj); }
        public static void Trace(string message, params object[] obj) { Trace(-1, message, obj); }

        /// <summary>
        /// Puts each argument in place of its positional placeholder by plain text replacement, so
        /// format specifiers such as {0:X} are not handled, and a null argument becomes "null". For
        /// "cam {0} at {1}" with (5, null) the text becomes "cam 5 at null". It then gains a
        /// "[ClassName] " prefix when an origin is given, and a priority suffix unless the priority
        /// is -1.
        /// </summary>
        private static void DoTrace(object[] obj, string message, object originClass, int priority)
        {
            int i = 0;
            foreach (object param in obj)
            {
                string replaceStr = "{" + i + "}";
                if (param == null) message = message.Replace(replaceStr, "null");
                else message = message.Replace(replaceStr, param.ToString());
                i++;
            }

            String className = String.Empty;
            if (originClass != null)
            {
                className = originClass.GetType().Name;
            }

            System.Text.StringBuilder buffer = new System.Text.StringBuilder();
            if (originClass != null) buffer.Append("[" + className + "] ");
            buffer.Append(message);
            if (priority != -1) buffer.Append("(Priority : " + priority + ")");
        }

        #endregion ::::  TraceView : Debug in Service  ::::
    }


}
