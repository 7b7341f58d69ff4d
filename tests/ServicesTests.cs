/*
 * Checks the services around the game: ad lifetime and schedule, the start banner fetched over
 * HTTP, the screenshot key, the Java SDK bridge and UNet ragdoll sync. Banners lays out a
 * temporary banner site in a temp folder. WithBannerServer serves it through http_proxy for only
 * the first 0.1 s of a start, so the banner request must finish in that window. Java calls are
 * seen through the log and through the last-call records on the Java side classes.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using AndroidJava;
using norderix.sdk;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

public class ServicesTests
{
    [Fact]
    public void AdsInitializeOnceAndShowOnTheirTurn()
    {
        using (var play = new Play())
        {
            // The ad helper survives a reload of Preloader as the same single instance, and its
            // initialization is logged once.
            var helper = AdmobHelper.instance;
            Assert.True(helper.interstitial.IsLoaded());
            UnityEngine.SceneManagement.SceneManager.LoadScene("Preloader");
            play.Do("wait 0.1");
            Assert.Same(helper, AdmobHelper.instance);
            Assert.Single(Engine.Components<AdmobHelper>());
            Assert.Single(play.Log, l => l.StartsWith("[ads] initialized"));

            // ArenaShowedADS counts level loads: from 2 a load only raises it to 3, and the next
            // load shows the interstitial and resets it to 1.
            PlayerPrefs.SetInt("ArenaShowedADS", 2);
            play.Do("send GameController LoadLevel Level1");
            Assert.True(helper.interstitial.IsLoaded());
            Assert.Equal(3, PlayerPrefs.GetInt("ArenaShowedADS"));
            play.Do("wait 2.1", "send GameController LoadLevel Level2");
            Assert.Contains("[ads] shown ca-app-pub-0000000000000000/0000000000", play.Log);
            Assert.Equal(1, PlayerPrefs.GetInt("ArenaShowedADS"));

            // RequestVideo(true) shows a second ad unit; RequestVideo(false) shows nothing, so
            // that unit stays logged once.
            helper.RequestVideo(true);
            play.Do("wait 2.1");
            Assert.Contains("[ads] shown ca-app-pub-0000000000000000/0000000001", play.Log);
            helper.RequestVideo(false);
            play.Do("wait 2.1");
            Assert.Single(play.Log, l => l == "[ads] shown ca-app-pub-0000000000000000/0000000001");

            // Confirming exit from the main menu shows a third ad unit.
            play.Do("send GameController LoadLevel MainMenu", "wait 2.1", "send MainMenu ConfirmExit", "wait 0.1");
            Assert.Contains("[ads] shown ca-app-pub-0000000000000000/0000000002", play.Log);
        }
    }

    static string Banners(params string[] entries)
    {
        var root = Path.Combine(Path.GetTempPath(), "banners-" + Guid.NewGuid());
        Directory.CreateDirectory(Path.Combine(root, "baners"));
        foreach (var png in new[] { "wide.png", "tiny.png" })
            File.Copy(Path.Combine(AppContext.BaseDirectory, "www", "baners", png), Path.Combine(root, "baners", png));
        // Entries are joined by a line of three dashes, and each holds an image URL line, then a
        // site URL line. UTF8Encoding(true) writes a byte order mark first.
        File.WriteAllText(Path.Combine(root, "baners", "Banners.txt"), string.Join("\n---\n", entries), new UTF8Encoding(true));
        return root;
    }

    static Play WithBannerServer(string root, bool running = true)
    {
        // Port 0 lets the system pick a free port, which is then read back from the endpoint.
        var server = BannerServer.Start(root, 0);
        int port = ((IPEndPoint)server.LocalEndpoint).Port;
        // Stopping before the start makes every banner request fail.
        if (!running) server.Stop();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        // http_proxy is global to the process and is cleared in finally. The server also stops
        // there, so only what arrived during the 0.1 s wait is used.
        try { return new Play().Do("wait 0.1"); }
        finally
        {
            Environment.SetEnvironmentVariable("http_proxy", null);
            server.Stop();
        }
    }

    [Fact]
    public void TheStartBannerShowsAWideImageAndOpensItsSite()
    {
        using (var play = WithBannerServer(Banners("http://banners.example/baners/wide.png\nhttp://site.example/wide")))
        {
            // A 320-pixel-wide image is shown and Banner is saved as 1; pressing it opens its
            // site, and the close button hides it.
            Assert.Equal(1, PlayerPrefs.GetInt("Banner"));
            Assert.True(play.Find("StartBanner/Banner").activeSelf);
            Assert.Equal(320, play.Get<RawImage>("StartBanner/Banner").texture.width);
            play.Do("send StartBanner/Banner Press", "send StartBanner/Banner/CloseButton Press");
            Assert.Contains("[OpenURL] http://site.example/wide", play.Log);
            Assert.False(play.Find("StartBanner/Banner").activeSelf);
        }
    }

    [Fact]
    public void ANarrowImageOrNoServerKeepsTheBannerHidden()
    {
        // A narrow image keeps the banner hidden; with no server it stays hidden as well and the
        // menu still answers presses.
        using (var play = WithBannerServer(Banners("http://banners.example/baners/tiny.png\nhttp://site.example/tiny")))
            Assert.False(play.Find("StartBanner/Banner").activeSelf);
        using (var play = WithBannerServer(Banners("x"), false))
        {
            Assert.False(play.Find("StartBanner/Banner").activeSelf);
            play.Do("send MainMenu/MainPanel/SettingsButton Press", "wait 1.1");
            Assert.True(play.Find("MainMenu/SettingsPanel").activeSelf);
        }
    }

    [Fact]
    public void SpaceSavesABlankScreenshotTheSizeOfTheScreen()
    {
        var dir = Path.Combine(Path.GetTempPath(), "shot-" + Guid.NewGuid());
        Directory.CreateDirectory(dir);
        var cwd = Environment.CurrentDirectory;
        // The screenshot goes to the working directory, so it is pointed at a fresh folder and
        // restored in finally.
        Environment.CurrentDirectory = dir;
        try
        {
            using (var play = new Play())
            {
                // Resolution index 6 gives 1280 × 720, and Space in Level1 saves Test.png.
                play.Do("send GameSettings OnResolution 6").Enter("Level1").Do("key Space", "wait 0.1");
                var png = File.ReadAllBytes("Test.png");
                Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
                // PNG stores width and height big-endian at bytes 16 and 20. The length read at 33
                // and the data at 41 assume the image data chunk directly follows the 25-byte IHDR
                // chunk.
                Assert.Equal(1280, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
                Assert.Equal(720, png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
                int length = png[33] << 24 | png[34] << 16 | png[35] << 8 | png[36];
                var pixels = new MemoryStream();
                using (var z = new ZLibStream(new MemoryStream(png, 41, length), CompressionMode.Decompress)) z.CopyTo(pixels);
                // Each decompressed row holds a filter byte plus 3 bytes per pixel: 720 × (1 +
                // 3840) = 2,765,520 bytes. All of them are zero for a black image with no
                // filtering.
                Assert.Equal(720 * (1 + 1280 * 3), pixels.Length);
                Assert.All(pixels.ToArray(), b => Assert.Equal(0, b));
            }
        }
        finally
        {
            Environment.CurrentDirectory = cwd;
            Directory.Delete(dir, true);
        }
    }

    /// <summary>
    /// Receives the bridge's reply, which arrives by SendMessage to a method named JavaMessage on
    /// the camera's object.
    /// </summary>
    class Listener : MonoBehaviour
    {
        public string message;
        void JavaMessage(string m) { message = m; }
    }

    [Fact]
    public void TheSdkBridgeReachesTheJavaSide()
    {
        using (var play = new Play())
        {
            // The bridge is initialized once at start, with the activity and a fixed hash.
            Assert.Contains("[java] norderix.sdk.NordeRixSdk.initialize(activity, 0123456789abcdef)", play.Log);
            UnityEngine.SceneManagement.SceneManager.LoadScene("Preloader");
            play.Do("wait 0.02");
            var camera = GameObject.Find("Main Camera");
            var listener = camera.AddComponent<Listener>();
            var settings = new NordeRixSettings(true, false, 40);

            // Initializing with settings replies NewMessage and passes the three settings and the
            // current activity to the Java side.
            NordeRixSdk.initialize("h1", settings);
            Assert.Equal("NewMessage", listener.message);
            var s = JavaNordeRixSdk.last.settings;
            Assert.Equal(new object[] { true, false, 40 }, new object[] { s.isRunOnlyOnCharge, s.isRunOnlyOnIdle, s.minChargePercentToRun });
            Assert.Same(UnityPlayer.currentActivity, JavaNordeRixSdk.last.activity);
            NordeRixSdk.initialize("h2", true);
            Assert.Equal(true, JavaNordeRixSdk.last.forceShow);
            NordeRixSdk.Enable(true);
            Assert.Equal("on", JavaNordeRixSdk.last.method);
            NordeRixSdk.Enable(false);
            Assert.Equal("off", JavaNordeRixSdk.last.method);

            // The terms overloads differ in what they pass: leaving out forceShow gives null,
            // leaving out settings gives null settings, and a bool alone sets forceShow.
            NordeRixTerms.initialize("t1", settings, false);
            Assert.Equal(new object[] { "t1", 40, false }, new object[] { JavaNordeRixTerms.last.sdkHash, JavaNordeRixTerms.last.settings.minChargePercentToRun, JavaNordeRixTerms.last.forceShow });
            NordeRixTerms.initialize("t2", settings);
            Assert.Null(JavaNordeRixTerms.last.forceShow);
            NordeRixTerms.initialize("t3");
            Assert.Null(JavaNordeRixTerms.last.settings);
            NordeRixTerms.initialize("t4", true);
            Assert.Equal(new object[] { "t4", true }, new object[] { JavaNordeRixTerms.last.sdkHash, JavaNordeRixTerms.last.forceShow });

            // Rerunning Awake with ToS set starts the terms with the script's own hash and
            // forceShow true.
            camera.GetComponent<MonkeyExample>().ToS = true;
            camera.SendMessage("Awake");
            Assert.Equal(new object[] { "0123456789abcdef", true }, new object[] { JavaNordeRixTerms.last.sdkHash, JavaNordeRixTerms.last.forceShow });
        }
    }

    [Fact]
    public void TheUNetClientEasesItsLimbsToTheServersPose()
    {
        using (var play = new Play("UNetRagdoll"))
        {
            // In the UNet scene the client's ragdoll is kinematic with its joints off, while the
            // host's stays dynamic.
            Assert.Contains("132", play.Log);
            Assert.True(play.Get<Rigidbody2D>("Client/Head").isKinematic);
            Assert.All(play.Find("Client").GetComponentsInChildren<HingeJoint2D>(), j => Assert.False(j.enabled));
            Assert.False(play.Get<Rigidbody2D>("Host/Head").isKinematic);
            // After half a second of pushing and half a second at rest, the client's head trails
            // the host's by at most 3, and the lower left legs match within 0.01.
            play.Do("axis 1 0", "wait 0.5", "axis 0 0", "wait 0.5");
            var host = play.Find("Host/Head").transform.position;
            Assert.True(host.x > -3 + 5);
            Assert.InRange(play.Find("Client/Head").transform.position.x, host.x - 3, host.x);
            Assert.True((play.Find("Client/LeftLeg/LeftLeg_Lower").transform.position - play.Find("Host/LeftLeg/LeftLeg_Lower").transform.position).magnitude < 0.01f);
        }
    }
}
