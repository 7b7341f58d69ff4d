/*
 * Starts the Java class norderix.sdk.NordeRixTerms from C# through four initialize overloads that
 * differ only in whether they pass settings, forceShow, both or neither. Each overload repeats the
 * steps of the NordeRixSdk bridge: a UnitySendMessage to Main Camera, a read of
 * UnityPlayer.currentActivity, and a static Java call with the activity first and the hash second.
 * Overloads that take settings build a NordeRixSettings Java object from the struct's three
 * fields, in declaration order. Nothing is cached, so each call creates and disposes its own Java
 * handles.
 */
using UnityEngine;

namespace norderix.sdk
{
    /// <summary>
    /// Same bridge as NordeRixSdk but targets norderix.sdk.NordeRixTerms, the variant that can show
    /// the consent screen first.
    /// </summary>
    public static class NordeRixTerms
    {
        /// <summary>
        /// This is the widest overload, passing activity, hash, settings object and forceShow in
        /// that order.
        /// </summary>
        public static void initialize(string sdkHash, NordeRixSettings settings, bool forceShow)
        {
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                // This is the same notification NordeRixSdk sends, and every initialize overload
                // here sends it before the Java call.
                cls_UnityPlayer.CallStatic("UnitySendMessage", "Main Camera", "JavaMessage", "NewMessage");

                AndroidJavaObject currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

                using (AndroidJavaObject settingsObject = new AndroidJavaObject(
                    "norderix.sdk.NordeRixSettings",
                    settings._isRunOnlyOnCharge, settings._isRunOnlyOnIdle, settings._minChargePercentToRun))
                {
                    using (AndroidJavaClass jc = new AndroidJavaClass("norderix.sdk.NordeRixTerms"))
                    {
                        // Needs a Java overload taking (activity, String, NordeRixSettings,
                        // boolean); a mismatch fails at run time, not at compile time.
                        jc.CallStatic("initialize", currentActivity, sdkHash, settingsObject, forceShow);
                    }
                }
            }
        }
        
        /// <summary>
        /// This matches the NordeRixSdk settings overload but dispatches to NordeRixTerms. Because
        /// no forceShow argument is passed, the three-argument Java overload decides that
        /// behaviour.
        /// </summary>
        public static void initialize(string sdkHash, NordeRixSettings settings)
        {
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                cls_UnityPlayer.CallStatic("UnitySendMessage", "Main Camera", "JavaMessage", "NewMessage");

                AndroidJavaObject currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

                using (AndroidJavaObject settingsObject = new AndroidJavaObject(
                    "norderix.sdk.NordeRixSettings",
                    settings._isRunOnlyOnCharge, settings._isRunOnlyOnIdle, settings._minChargePercentToRun))
                {
                    using (AndroidJavaClass jc = new AndroidJavaClass("norderix.sdk.NordeRixTerms"))
                    {
                        jc.CallStatic("initialize", currentActivity, sdkHash, settingsObject);
                    }
                }
            }
        }

        /// <summary>
        /// Only the activity and hash are passed, so any settings come from the Java side.
        /// </summary>
        public static void initialize(string sdkHash)
        {
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                cls_UnityPlayer.CallStatic("UnitySendMessage", "Main Camera", "JavaMessage", "NewMessage");

                AndroidJavaObject currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

                using (AndroidJavaClass jc = new AndroidJavaClass("norderix.sdk.NordeRixTerms"))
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

                using (AndroidJavaClass jc = new AndroidJavaClass("norderix.sdk.NordeRixTerms"))
                {
                    // forceShow is sent as a Java boolean with no settings, so NordeRixTerms must
                    // declare an initialize(activity, String, boolean) overload.
                    jc.CallStatic("initialize", currentActivity, sdkHash, forceShow);
                }
            }
        }
        
    }
}
