// Stand-in for the Unity engine's Android calls and for the Android device behind them. There is
// no device here: each call is printed as one line "android: <object>.<method>(<args>)", an object
// asked for is a new AndroidJavaObject named after the call, a static string field gives its own
// name, an AndroidJavaRunnable argument runs at once, as runOnUiThread would, and Dispose has no
// reference to release.
using System;
using System.Linq;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        readonly string name;

        public AndroidJavaObject(string className, params object[] args)
        {
            name = className;
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return name;
        }

        public T GetStatic<T>(string fieldName)
        {
            Console.WriteLine("android: " + name + "." + fieldName);
            return Result<T>(fieldName, name + "." + fieldName);
        }

        public void Call(string methodName, params object[] args)
        {
            Print(name + "." + methodName, args);
            foreach (AndroidJavaRunnable runnable in args.OfType<AndroidJavaRunnable>())
            {
                runnable();
            }
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Print(name + "." + methodName, args);
            return Result<T>(null, name + "." + methodName + "()");
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Call<T>(methodName, args);
        }

        static void Print(string call, object[] args)
        {
            Console.WriteLine("android: " + call + "(" + string.Join(", ", args.Select(a => a is Delegate d ? d.Method.Name : a)) + ")");
        }

        static T Result<T>(string text, string objectName)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(objectName);
            }
            return typeof(T) == typeof(string) && text != null ? (T)(object)text : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
