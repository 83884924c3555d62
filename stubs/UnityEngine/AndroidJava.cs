// Stand-in for Unity's UnityEngine.AndroidJavaObject and AndroidJavaClass: no Java here; each call is recorded and answers default values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Every construction and call, e.g. "CallStatic com.x.Launcher.launch(a, b)", in order.</summary>
        internal static readonly List<string> Calls = new List<string>();

        internal readonly string className;

        // Made through AndroidJavaClass (the only way the game makes one).
        internal AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Record("CallStatic", methodName, args);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            Record("GetStatic", fieldName, null);
            return default(FieldType);
        }

        internal void Record(string kind, string member, object[] args)
        {
            List<string> parts = new List<string>();
            if (args != null)
            {
                foreach (object a in args)
                {
                    parts.Add(a == null ? "null" : a.ToString());
                }
            }
            string entry = kind + " " + className + (member.Length > 0 ? "." + member : "") + "(" + string.Join(", ", parts) + ")";
            lock (Calls)
            {
                Calls.Add(entry);
            }
            Debug.Log("[AndroidJava] " + entry);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
            Record("class", "", null);
        }
    }
}
