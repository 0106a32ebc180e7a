using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game once as a player would, through the Player's own frame loop: first with no
/// server (the login screen's error), then with the server stand-in up: splash, loading to 100%,
/// login screen, login tap, main screen. Tests in the "Game" collection play on from there.
/// </summary>
public class GameFixture : IDisposable
{
    public const string Unreachable = "连接服务器失败，请打开网络再重试";
    public readonly Player Player = new Player(20f);
    public readonly GameServer.Server Server;
    public bool SawUnreachable, SawSplash, LoadingGone, LoginAfterLoading;
    public float LoadingFill;

    readonly FileStream portLock;

    public GameFixture()
    {
        // One test run at a time owns the server port of config/server.txt.
        string lockFile = Path.Combine(Path.GetTempPath(), "game-tests.lock");
        for (int i = 0; portLock == null; i++)
        {
            try { portLock = new FileStream(lockFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None); }
            catch (IOException) when (i < 600) { System.Threading.Thread.Sleep(500); }
        }
        TestScene.Fresh();
        Player.Start();
        SawSplash = Active("GongsiUI") != null;
        // The socket thread also writes its own error to that label, so the check runs over
        // several of the screen's 5 s retries.
        for (float t = 0; t < 31f && !SawUnreachable; t += Player.Step)
        {
            Frame();
            SawUnreachable = Label("LoginUI", 0) == Unreachable;
        }

        Server = GameServer.Server.FromConfig(Path.Combine(AppContext.BaseDirectory, "Resources", "config"));
        Server.Start();
        for (float t = 0; t < 30f && !(LoadingFill == 1f && Active("loadingjiemian(Clone)") == null); t += Player.Step)
            Frame();
        LoadingGone = Active("loadingjiemian(Clone)") == null;
        LoginAfterLoading = Active("LoginUI") != null && Active("GongsiUI") == null;

        Login();
    }

    void Login()
    {
        Player.Do("tap denglu");
        for (int i = 0; i < 2000 && !(ZhujiemianUI.Instance && ZhujiemianUI.Instance.gameObject.activeInHierarchy); i++)
            Player.Wait(Player.Step);
        Player.Wait(0.5f);
    }

    /// <summary>Quits and starts the game again on the same save, as a second start does: splash,
    /// loading, login.</summary>
    public void Restart()
    {
        Host.Quit();
        // A second start is a new process: the game's state that outlives a scene begins anew.
        foreach (Type t in new[] { typeof(Role), typeof(AchievementData), typeof(AchievementData1), typeof(GameTime), typeof(VipTequanMgr) })
            t.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        BaseProperty.GlobalPropEvent = null;
        Host.Reset();
        poolManger.pool.Clear();
        Player.Start();
        Player.Wait(15f);
        Login();
    }

    /// <summary>Another client of the server stand-in: binds the account acc, logs in with the record
    /// (if any), sends one request and returns its reply.</summary>
    public object Ask(string acc, Hashtable record, int type, object body)
    {
        using (TcpClient c = new TcpClient(Server.Ip, Server.Port))
        {
            NetworkStream s = c.GetStream();
            s.Write(GameServer.Codec.Frame(8004, 0, new Hashtable { { "acc", acc } }));
            Reply(s);
            if (record != null)
            {
                s.Write(GameServer.Codec.Frame(8005, 1, record));
                Reply(s);
            }
            s.Write(GameServer.Codec.Frame(type, 2, body));
            return Reply(s);
        }
    }

    static object Reply(NetworkStream s)
    {
        byte[] b = new byte[2];
        s.ReadExactly(b, 0, 2);
        Array.Resize(ref b, b[0] | b[1] << 8);
        s.ReadExactly(b, 2, b.Length - 2);
        int pos = 6;
        GameServer.Codec.Read(b, ref pos);
        return GameServer.Codec.Read(b, ref pos);
    }

    void Frame()
    {
        Player.Wait(Player.Step);
        GameObject loading = Active("loadingjiemian(Clone)");
        if (loading != null) LoadingFill = loading.GetComponent<UIBind>().getUI<UISprite>(0).fillAmount;
    }

    public static GameObject Active(string name) { return Host.ActiveObjects().Find(g => g.name == name); }

    public static string Label(string panel, int slot)
    {
        GameObject g = Active(panel);
        return g == null ? null : g.GetComponent<UIBind>().getUI<UILabel>(slot).text;
    }

    /// <summary>Taps an object (it must be tappable) and runs a frame.</summary>
    public void Tap(GameObject go)
    {
        Assert.True(UICamera.Tap(go));
        Player.Wait(Player.Step);
    }

    /// <summary>Rebirth through the role tab's 蜕变 row (at role level 30 or more), until the role is back at level 1.</summary>
    public void Rebirth()
    {
        Role.Instance.Level = Math.Max(Role.Instance.Level, 30);
        Player.Do("tap btn_zhujue");
        Tap(Player.Find("jineng_btn@蜕变"));
        Player.Do("tap tuibianTIPS_ok");
        Until(() => Role.Instance.Level == 1);
    }

    /// <summary>Runs frames until the condition holds (or 10 s of play pass).</summary>
    public void Until(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++) Player.Wait(Player.Step);
    }

    public void Dispose() { Server.Stop(); portLock.Dispose(); }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture> { }
