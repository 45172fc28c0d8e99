/*
 * Static entry points that forward banner ad requests to one Android bridge class. Each method
 * looks up that class through ReferenceManager and calls one static Java method. Positions and
 * sizes cross the bridge as the text their ToString returns, and cargo crosses as a JSON string.
 */
using System.Collections;
using UnityEngine;

namespace Evsarix.BannerAd {
    public class BannerAds
        {
                private const string BannerAdsBridgeClass = "evsarix.unity.androidbridge.bannerad.BannerAdsBridge";

                public BannerAds ()
                {
                }

                public static void LoadBannerAd (string name, Hashtable cargo)
                {
                        AndroidJavaClass javaClass = ReferenceManager.INSTANCE.GetAndroidJavaClass(BannerAdsBridgeClass);
                        // A null cargo is sent as "{}", so the Java method always receives a JSON
                        // object string.
                        javaClass.CallStatic ("loadBannerAd", name, (null != cargo) ? cargo.toJson () : "{}");
                }

                /// <summary>
                /// RegisterBannerAd and SetBannerAd send identical argument lists; only the Java
                /// method name differs.
                /// </summary>
                public static void RegisterBannerAd (string eventName, BannerPosition bannerPosition, BannerSize bannerSize, bool isVisible)
                {
                        AndroidJavaClass javaClass = ReferenceManager.INSTANCE.GetAndroidJavaClass(BannerAdsBridgeClass);
                        javaClass.CallStatic ("registerBannerAd", eventName, bannerPosition.ToString (),
                                                         bannerSize.ToString (), isVisible);
                }

                public static void SetBannerAd (string eventName, BannerPosition bannerPosition, BannerSize bannerSize, bool isVisible)
                {
                        AndroidJavaClass javaClass = ReferenceManager.INSTANCE.GetAndroidJavaClass(BannerAdsBridgeClass);
                        javaClass.CallStatic ("setBannerAd", eventName, bannerPosition.ToString (),
                                                         bannerSize.ToString (), isVisible);
                }

                /// <summary>
                /// Same arguments as SetBannerAd but without an event name.
                /// </summary>
                public static void SetDefaultBannerAd (BannerPosition bannerPosition, BannerSize bannerSize, bool isVisible)
                {
                        AndroidJavaClass javaClass = ReferenceManager.INSTANCE.GetAndroidJavaClass(BannerAdsBridgeClass);
                        javaClass.CallStatic ("setDefaultBannerAd", bannerPosition.ToString (),
                                                         bannerSize.ToString (), isVisible);
                }
        }
}
