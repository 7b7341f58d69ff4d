using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the Unity player: it registers the scenes and prefabs, loads the first scene,
/// runs frames and carries out the commands it reads, one a line.
/// </summary>
public static class Host
{
    public static bool Mobile;

    /// <summary>A fresh player: every scene and prefab registered, PlayerPrefs read from prefsPath.</summary>
    public static void Setup(string prefsPath, bool mobile, string start)
    {
        Engine.Reset();
        PhotonNetwork.Reset();
        Mobile = mobile;
        Application.isMobilePlatform = mobile;
        Screen.SetResolution(1024, 768, false);
        PlayerPrefs.Path = prefsPath;
        Scenes.Register(start);
        Prefabs.Register();
    }

    /// <summary>Setup, then the first scene loaded and its first frames run.</summary>
    public static void Start(string prefsPath, bool mobile, string start)
    {
        Setup(prefsPath, mobile, start);
        Engine.LoadScene(start);
        Engine.Frame();
        Engine.Frame();
    }

    public static int Main(string[] args)
    {
        string start = "Preloader", file = null;
        string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
        bool mobile = false;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--start") start = args[++i];
            else if (args[i] == "--mobile") mobile = true;
            else if (args[i] == "--prefs") prefs = args[++i];
            else file = args[i];
        }
        Start(prefs, mobile, start);
        using (var input = file == null ? Console.In : new StreamReader(file))
        {
            string line;
            while (!Engine.HasQuit && (line = input.ReadLine()) != null) Execute(line);
        }
        if (Engine.QuitRequested && !Engine.HasQuit) Engine.Frame();
        PlayerPrefs.Save();
        if (Engine.HasQuit) Console.WriteLine("[quit]");
        return 0;
    }

    public static void Execute(string line)
    {
        int hash = line.IndexOf('#');
        if (hash >= 0) line = line.Substring(0, hash);
        var w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            switch (w[0])
            {
                case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
                case "axis": Axis(Number(w[1]), Number(w[2])); break;
                case "send": Send(w[1], w[2], w.Length > 3 ? Argument(string.Join(" ", w.Skip(3))) : null); break;
                case "hit": Hit(Find(w[1]), Find(w[2]), Number(w[3])); break;
                case "join": Join(w[1]); break;
                case "ready": Ready(w[1]); break;
                case "leave": PhotonNetwork.RemovePlayer(Other(w[1])); break;
                case "show": Show(Find(w[1])); break;
                case "prefs": foreach (var p in PlayerPrefs.All) Console.WriteLine(p.Key + " = " + Format(p.Value)); break;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e) { Console.WriteLine(w[0] + ": " + e.Message); }
    }

    class HostException : Exception { public HostException(string m) : base(m) { } }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static object Argument(string s)
    {
        int i; float f; bool b;
        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        if (bool.TryParse(s, out b)) return b;
        return s;
    }

    static string Format(object v) { return v is float ? ((float)v).ToString("0.###", CultureInfo.InvariantCulture) : v.ToString(); }

    static GameObject Find(string path)
    {
        var go = Engine.Find(path);
        if (go == null) throw new HostException("no object " + path);
        return go;
    }

    public static void Axis(float h, float v)
    {
        Input.SetAxis("Horizontal", h);
        Input.SetAxis("Vertical", v);
        if (!Mobile) return;
        foreach (var j in Engine.Components<CnControls.SimpleJoystick>())
        {
            j.HorizintalAxis.Value = h;
            j.VerticalAxis.Value = v;
        }
    }

    /// <summary>
    /// Another player joins the room, and its menu does what ours does on joining (UIMPMenu.OnJoinedRoom):
    /// it publishes its viewID and Ready=false, and every peer reloads its slots.
    /// </summary>
    public static void Join(string name)
    {
        if (!PhotonNetwork.inRoom) throw new HostException("not in a Photon room");
        var player = PhotonNetwork.AddPlayer(name);
        var menu = Menu();
        if (menu == null) return;
        player.CustomProperties["viewID"] = menu.photonView.viewID;
        player.CustomProperties["Ready"] = false;
        menu.photonView.RPC("RpcReloadSlots", PhotonTargets.All);
    }

    static UIMPMenu Menu() { return Engine.Components<UIMPMenu>().FirstOrDefault(m => m.isActiveAndEnabled); }

    static PhotonPlayer Other(string name)
    {
        var player = PhotonNetwork.playerList.FirstOrDefault(p => p.NickName == name && p != PhotonNetwork.player);
        if (player == null) throw new HostException("no other player " + name + " in the room");
        return player;
    }

    /// <summary>That player's menu does UILobby.ChangeReadyState: it flips its Ready and every peer reloads its slots.</summary>
    public static void Ready(string name)
    {
        var player = Other(name);
        var menu = Menu();
        if (menu == null) throw new HostException("no Photon menu");
        object ready = player.CustomProperties["Ready"];
        player.CustomProperties["Ready"] = !(ready != null && (bool)ready);
        menu.photonView.RPC("RpcReloadSlots", PhotonTargets.All);
    }

    public static void Send(string path, string method, object arg)
    {
        var go = Engine.Find(path, true);
        if (go == null) throw new HostException("no active object " + path);
        go.SendMessage(method, arg);
    }

    /// <summary>OTHER's rigidbody, moving at speed towards OBJ, collides with OBJ; both are told.</summary>
    public static void Hit(GameObject obj, GameObject other, float speed)
    {
        Collider2D a = obj.GetComponent<Collider2D>(), b = other.GetComponent<Collider2D>();
        if (a == null || b == null) throw new HostException((a == null ? obj : other).name + " has no collider");
        if (Physics2D.GetIgnoreCollision(a, b)) return;
        Rigidbody2D ra = Body(obj.transform), rb = Body(other.transform);
        if (rb == null) throw new HostException(other.name + " has no rigidbody to move");
        Vector2 dir = ((Vector2)(obj.transform.position - other.transform.position)).normalized;
        if (dir.magnitude < 0.5f) dir = new Vector2(1, 0);
        rb.velocity = dir * speed;
        Vector2 va = ra == null ? Vector2.zero : ra.velocity;
        Vector2 point = (Vector2)(obj.transform.position + other.transform.position) / 2;
        obj.SendMessage("OnCollisionEnter2D", new Collision2D(b, rb, rb.velocity - va, new[] { new ContactPoint2D { point = point, normal = dir } }), SendMessageOptions.DontRequireReceiver);
        other.SendMessage("OnCollisionEnter2D", new Collision2D(a, ra, va - rb.velocity, new[] { new ContactPoint2D { point = point, normal = -dir } }), SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>A collider's body: the Rigidbody2D on its object or its nearest parent's.</summary>
    static Rigidbody2D Body(Transform t)
    {
        var body = t.GetComponent<Rigidbody2D>();
        return body != null || t.parent == null ? body : Body(t.parent);
    }

    public static void Show(GameObject go) { Show(go.transform, 0); foreach (var l in GUI.Labels) Console.WriteLine("[gui] " + l); }

    static void Show(Transform t, int depth)
    {
        var go = t.gameObject;
        var s = new List<string> { new string(' ', depth * 2) + go.name, go.activeSelf ? "active" : "inactive" };
        var text = go.GetComponent<Text>();
        if (text != null) s.Add("text=\"" + text.text + "\"");
        var image = go.GetComponent<Image>();
        if (image != null) s.Add("image=" + image.color + " fill=" + Format(image.fillAmount) + " material=" + image.material.name);
        var sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null) s.Add("sprite=" + sprite.color);
        var group = go.GetComponent<CanvasGroup>();
        if (group != null) s.Add("alpha=" + Format(group.alpha));
        var toggle = go.GetComponent<Toggle>();
        if (toggle != null) s.Add("toggle=" + toggle.isOn);
        var dropdown = go.GetComponent<Dropdown>();
        if (dropdown != null) s.Add("dropdown=" + dropdown.value);
        var slider = go.GetComponent<Slider>();
        if (slider != null) s.Add("slider=" + Format(slider.value));
        var button = go.GetComponent<Button>();
        if (button != null) s.Add("interactable=" + button.interactable + " normal=" + button.colors.normalColor);
        var body = go.GetComponent<Rigidbody2D>();
        if (body != null) s.Add("body=" + body.bodyType + " position=" + body.position);
        var animator = go.GetComponent<Animator>();
        if (animator != null) s.Add("animator=" + animator.state);
        var disabled = go.GetComponents<Behaviour>().Where(b => !b.enabled).Select(b => b.GetType().Name).ToList();
        if (disabled.Count > 0) s.Add("disabled=" + string.Join(",", disabled));
        Console.WriteLine(string.Join(" ", s));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
    }
}
