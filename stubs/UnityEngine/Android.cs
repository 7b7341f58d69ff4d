// Stand-in for Unity's Android Java bridge: AndroidJavaClass and AndroidJavaObject reach the C#
// stand-ins of Java classes (stubs/AndroidJava) by their Java names, choosing the overload by
// argument count and types.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public class JavaClassAttribute : Attribute { public readonly string Name; public JavaClassAttribute(string name) { Name = name; } }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly Type javaType;
        internal readonly object instance;

        internal AndroidJavaObject(Type type, object instance) { javaType = type; this.instance = instance; }
        protected AndroidJavaObject(string className) { javaType = Lookup(className); }
        public AndroidJavaObject(string className, params object[] args) : this(className)
        {
            var raw = Unwrap(args);
            var ctor = javaType.GetConstructors().FirstOrDefault(c => Fits(c.GetParameters(), raw));
            // A missing class, constructor or method raises a plain Exception carrying the Java
            // error text, where Unity throws AndroidJavaException.
            if (ctor == null) throw new Exception("java.lang.NoSuchMethodError: no constructor of " + className + " fits the arguments");
            instance = ctor.Invoke(raw);
        }

        static Type Lookup(string className)
        {
            var type = typeof(AndroidJavaObject).Assembly.GetTypes().FirstOrDefault(t =>
                t.GetCustomAttributes(typeof(JavaClassAttribute), false).Cast<JavaClassAttribute>().Any(a => a.Name == className));
            if (type == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
            return type;
        }

        static object[] Unwrap(object[] args) { return args.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).instance : a).ToArray(); }

        static bool Fits(ParameterInfo[] ps, object[] args)
        {
            return ps.Length == args.Length && ps.Zip(args, (p, a) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a)).All(b => b);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            var raw = Unwrap(args);
            var m = javaType.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(x => x.Name == methodName && Fits(x.GetParameters(), raw));
            if (m == null) throw new Exception("java.lang.NoSuchMethodError: no static method " + methodName + " with these arguments");
            try { m.Invoke(null, raw); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public T GetStatic<T>(string fieldName)
        {
            var f = javaType.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (f == null) throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
            object v = f.GetValue(null);
            if (typeof(T) == typeof(AndroidJavaObject)) v = new AndroidJavaObject(f.FieldType, v);
            return (T)v;
        }

        /// <summary>
        /// This does nothing here, while in Unity Dispose deletes the Java reference the object
        /// holds.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
