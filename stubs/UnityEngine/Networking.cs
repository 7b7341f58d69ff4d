// Stand-in for UNet (UnityEngine.Networking): the host sets isServer, isClient and isLocalPlayer,
// and copies SyncVars from a server object to a client object through NetworkWriter/NetworkReader,
// using Unity.GeneratedNetworkCode's writer and reader for struct types.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Networking
{
    [AttributeUsage(AttributeTargets.Field)] public class SyncVarAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class CommandAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public class NetworkSettingsAttribute : Attribute { public int channel; public float sendInterval = 0.1f; }

    public class NetworkBehaviour : MonoBehaviour
    {
        /// <summary>
        /// UNet's isServer, isClient and isLocalPlayer are read-only and set by the network system.
        /// Here they are plain settable properties that the host fills in.
        /// </summary>
        public bool isServer { get; set; }
        public bool isClient { get; set; }
        public bool isLocalPlayer { get; set; }

        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Serializes every [SyncVar] of this object, as the server sends them.</summary>
        public byte[] SerializeSyncVars()
        {
            var writer = new NetworkWriter();
            foreach (var f in SyncVars())
            {
                var v = f.GetValue(this);
                if (v is Vector2) writer.Write((Vector2)v);
                else if (v is float) writer.Write((float)v);
                else Generated("_Write", f.FieldType).Invoke(null, new[] { writer, v });
            }
            return writer.ToArray();
        }

        /// <summary>Reads what SerializeSyncVars wrote into this object's [SyncVar]s, as a client does.</summary>
        public void DeserializeSyncVars(byte[] data)
        {
            var reader = new NetworkReader(data);
            foreach (var f in SyncVars())
            {
                if (f.FieldType == typeof(Vector2)) f.SetValue(this, reader.ReadVector2());
                else if (f.FieldType == typeof(float)) f.SetValue(this, reader.ReadSingle());
                else f.SetValue(this, Generated("_Read", f.FieldType).Invoke(null, new object[] { reader }));
            }
        }

        FieldInfo[] SyncVars()
        {
            return GetType().GetFields(Fields).Where(f => f.IsDefined(typeof(SyncVarAttribute))).OrderBy(f => f.MetadataToken).ToArray();
        }

        static MethodInfo Generated(string prefix, Type type)
        {
            var code = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("Unity.GeneratedNetworkCode")).First(t => t != null);
            return code.GetMethod(prefix + type.Name + "_" + type.DeclaringType.Name);
        }
    }

    public class NetworkWriter
    {
        readonly MemoryStream stream = new MemoryStream();
        readonly BinaryWriter writer;
        public NetworkWriter() { writer = new BinaryWriter(stream); }
        public void Write(float value) { writer.Write(value); }
        public void Write(Vector2 value) { writer.Write(value.x); writer.Write(value.y); }
        public byte[] ToArray() { writer.Flush(); return stream.ToArray(); }
    }

    public class NetworkReader
    {
        readonly BinaryReader reader;
        public NetworkReader(byte[] buffer) { reader = new BinaryReader(new MemoryStream(buffer)); }
        public float ReadSingle() { return reader.ReadSingle(); }
        public Vector2 ReadVector2() { return new Vector2(reader.ReadSingle(), reader.ReadSingle()); }
    }
}
