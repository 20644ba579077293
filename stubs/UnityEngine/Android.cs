// Stand-in for Unity's Android Java bridge (UnityEngine.AndroidJavaObject/AndroidJavaClass). There is no
// Java VM on this platform: making one fails as it does off Android, so the Android paths are followed
// through the code and not run.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new Exception("AndroidJavaObject " + className + ": no Java VM outside Android.");
        }
        public void Call(string methodName, params object[] args) { }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
        public ReturnType Get<ReturnType>(string fieldName) { return default(ReturnType); }
        public void Set<FieldType>(string fieldName, FieldType val) { }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
        public void CallStatic(string methodName, params object[] args) { }
        public ReturnType GetStatic<ReturnType>(string fieldName) { return default(ReturnType); }
        public IntPtr GetRawObject() { return IntPtr.Zero; }
        public IntPtr GetRawClass() { return IntPtr.Zero; }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
