/*
 * Bridges C# calls into a Java SDK on Android through Unity's JNI helpers. Every public method
 * follows the same sequence: it opens the UnityPlayer class, posts a UnitySendMessage to the
 * object named Main Camera, reads the current activity, then calls a static method of
 * norderix.sdk.NordeRixSdk with that activity as the first argument. When settings are given, the
 * struct is first turned into a Java NordeRixSettings object, which is disposed when its using
 * block ends. No state is kept on the C# side between calls.
 */
using System;
using UnityEngine;

namespace norderix.sdk
{
    /// <summary>
    /// Mirrors the Java class norderix.sdk.NordeRixSettings; the three fields are passed positionally
    /// to its constructor, so their order must match that constructor's parameter order.
    /// </summary>
    [Serializable]
    public struct NordeRixSettings
    {
        public bool _isRunOnlyOnCharge;
        public bool _isRunOnlyOnIdle;
        /// <summary>
        /// This is passed to Java as an int, and no range check happens here, so a negative value
        /// or a value above 100 reaches the Java constructor unchanged.
        /// </summary>
        public int _minChargePercentToRun;

        public NordeRixSettings(bool isRunOnlyOnCharge, bool isRunOnlyOnIdle, int minChargePercentToRun)
        {
            _isRunOnlyOnCharge = isRunOnlyOnCharge;
            _isRunOnlyOnIdle = isRunOnlyOnIdle;
            _minChargePercentToRun = minChargePercentToRun;
        }
    }

    /// <summary>
    /// Thin static wrappers over the Java class norderix.sdk.NordeRixSdk; each call must run on
    /// Android, since AndroidJavaClass needs a Java VM.
    /// </summary>
    public static class NordeRixSdk
    {
        public static void initialize(string sdkHash, NordeRixSettings settings)
        {
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                // This posts the string NewMessage to a method named JavaMessage on a GameObject
                // named Main Camera. Delivery is by GameObject name, so renaming that object
                // changes who receives it. The message is sent before any SDK call.
                cls_UnityPlayer.CallStatic("UnitySendMessage", "Main Camera", "JavaMessage", "NewMessage");

                // Each Java call below takes this running activity as its first argument.
                AndroidJavaObject currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

                // The Java settings object exists only inside this using block, so the initialize
                // call that uses it must stay inside the block.
                using (AndroidJavaObject settingsObject = new AndroidJavaObject(
                    "norderix.sdk.NordeRixSettings",
                    settings._isRunOnlyOnCharge, settings._isRunOnlyOnIdle, settings._minChargePercentToRun))
                {
                    using (AndroidJavaClass jc = new AndroidJavaClass("norderix.sdk.NordeRixSdk"))
                    {
                        // Overload resolution on the Java side is chosen by argument count and
                        // types, so this argument list must match a Java initialize(activity,
                        // String, NordeRixSettings).
                        jc.CallStatic("initialize", currentActivity, sdkHash, settingsObject);
                    }
                }
            }
        }

        /// <summary>
        /// This two-argument form builds no settings object, so any defaults come from the matching
        /// Java overload.
        /// </summary>
        public static void initialize(string sdkHash)
        {
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                cls_UnityPlayer.CallStatic("UnitySendMessage", "Main Camera", "JavaMessage", "NewMessage");

                AndroidJavaObject currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

                using (AndroidJavaClass jc = new AndroidJavaClass("norderix.sdk.NordeRixSdk"))
                {
                    jc.CallStatic("initialize", currentActivity, sdkHash);
                }
            }
        }
        
        public static void initialize(string sdkHash, bool forceShow)
        {
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                cls_UnityPlayer.CallStatic("UnitySendMessage", "Main Camera", "JavaMessage", "NewMessage");

                AndroidJavaObject currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

                using (AndroidJavaClass jc = new AndroidJavaClass("norderix.sdk.NordeRixSdk"))
                {
                    // The bool is marshalled as a Java boolean, so this call needs a Java
                    // initialize(activity, String, boolean) overload.
                    jc.CallStatic("initialize", currentActivity, sdkHash, forceShow);
                }
            }
        }

        public static void Enable(bool onoff)
        {
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                cls_UnityPlayer.CallStatic("UnitySendMessage", "Main Camera", "JavaMessage", "NewMessage");

                AndroidJavaObject currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

                using (AndroidJavaClass jc = new AndroidJavaClass("norderix.sdk.NordeRixSdk"))
                {
                    // true maps to the Java static method on and false maps to off. Both take only
                    // the activity.
                    if(onoff)
                        jc.CallStatic("on", currentActivity);
                    else
                        jc.CallStatic("off", currentActivity);
                }
            }
        }
    }
}
