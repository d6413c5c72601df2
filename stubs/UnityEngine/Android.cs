// Stand-in for Unity's Android bridge and the device behind it, not Android: a Java object records the calls
// made on it, and an activity's startActivity keeps the intent that it was given, for the host to report.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static readonly Dictionary<string, string> constants = new Dictionary<string, string>
        {
            { "ACTION_SEND", "android.intent.action.SEND" },
            { "EXTRA_SUBJECT", "android.intent.extra.SUBJECT" },
            { "EXTRA_TEXT", "android.intent.extra.TEXT" },
        };
        public static AndroidJavaObject Started;
        public readonly string className;
        public readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className) { this.className = className; }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return this is T self ? self : default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "startActivity") Started = (AndroidJavaObject)args[0];
        }

        public T GetStatic<T>(string fieldName)
        {
            object value = fieldName == "currentActivity" ? new AndroidJavaObject("android.app.Activity") : constants[fieldName];
            return (T)value;
        }

        public override string ToString() { return className + " " + string.Join(" ", calls); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
