// Stand-in for the Java side of the Android bridge: com.unity3d.player.UnityPlayer and the
// norderix.sdk Java classes. They keep what they are given and log it; nothing runs on a device.
using UnityEngine;

namespace AndroidJava
{
    /// <summary>The current activity, the context handed to the Java calls.</summary>
    public class Activity { public override string ToString() { return "activity"; } }

    [JavaClass("com.unity3d.player.UnityPlayer")]
    public static class UnityPlayer
    {
        public static Activity currentActivity = new Activity();

        /// <summary>
        /// The message is delivered at once, within this call, while the Unity player's
        /// UnitySendMessage queues it and delivers it later on the Unity main thread.
        /// </summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            var target = GameObject.Find(objectName);
            if (target == null) { Debug.Log("SendMessage: object " + objectName + " not found!"); return; }
            target.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
        }
    }

    [JavaClass("norderix.sdk.NordeRixSettings")]
    public class JavaNordeRixSettings
    {
        public readonly bool isRunOnlyOnCharge, isRunOnlyOnIdle;
        public readonly int minChargePercentToRun;
        public JavaNordeRixSettings(bool isRunOnlyOnCharge, bool isRunOnlyOnIdle, int minChargePercentToRun)
        {
            this.isRunOnlyOnCharge = isRunOnlyOnCharge; this.isRunOnlyOnIdle = isRunOnlyOnIdle; this.minChargePercentToRun = minChargePercentToRun;
        }
        public override string ToString() { return string.Format("NordeRixSettings({0}, {1}, {2})", isRunOnlyOnCharge, isRunOnlyOnIdle, minChargePercentToRun); }
    }

    /// <summary>What one Java call was given.</summary>
    public class JavaCall
    {
        public string method, sdkHash;
        public Activity activity;
        public JavaNordeRixSettings settings;
        public bool? forceShow;

        internal static JavaCall Log(string cls, string method, Activity activity, string sdkHash = null, JavaNordeRixSettings settings = null, bool? forceShow = null)
        {
            var call = new JavaCall { method = method, activity = activity, sdkHash = sdkHash, settings = settings, forceShow = forceShow };
            Debug.Log(string.Format("[java] {0}.{1}({2}{3}{4}{5})", cls, method, activity, sdkHash == null ? "" : ", " + sdkHash,
                settings == null ? "" : ", " + settings, forceShow == null ? "" : ", " + forceShow));
            return call;
        }
    }

    [JavaClass("norderix.sdk.NordeRixSdk")]
    public static class JavaNordeRixSdk
    {
        public static JavaCall last;
        const string Name = "norderix.sdk.NordeRixSdk";
        public static void initialize(Activity a, string hash, JavaNordeRixSettings s) { last = JavaCall.Log(Name, "initialize", a, hash, s); }
        public static void initialize(Activity a, string hash) { last = JavaCall.Log(Name, "initialize", a, hash); }
        public static void initialize(Activity a, string hash, bool forceShow) { last = JavaCall.Log(Name, "initialize", a, hash, null, forceShow); }
        public static void on(Activity a) { last = JavaCall.Log(Name, "on", a); }
        public static void off(Activity a) { last = JavaCall.Log(Name, "off", a); }
    }

    [JavaClass("norderix.sdk.NordeRixTerms")]
    public static class JavaNordeRixTerms
    {
        public static JavaCall last;
        const string Name = "norderix.sdk.NordeRixTerms";
        public static void initialize(Activity a, string hash, JavaNordeRixSettings s, bool forceShow) { last = JavaCall.Log(Name, "initialize", a, hash, s, forceShow); }
        public static void initialize(Activity a, string hash, JavaNordeRixSettings s) { last = JavaCall.Log(Name, "initialize", a, hash, s); }
        public static void initialize(Activity a, string hash) { last = JavaCall.Log(Name, "initialize", a, hash); }
        public static void initialize(Activity a, string hash, bool forceShow) { last = JavaCall.Log(Name, "initialize", a, hash, null, forceShow); }
    }
}
