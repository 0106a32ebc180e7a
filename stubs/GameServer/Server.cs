// Stands in for the game's server: a plain console program on 127.0.0.1 that answers every
// message the client sends from per-account state kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
    /// <summary>What the server keeps per account.</summary>
    public class Account
    {
        public string Acc;
        public int DBID;
        public string Name;
        public Hashtable Record;
        public Hashtable Var = new Hashtable();
        public int Zhuanshi;
        public int Chongzhi;
        public int CardDays;
        public long CardDay = -1;
        public long WelfareDay = -1;
        public List<int> Owned = new List<int>();
        public int MaxStage;
        public int Rebirths;
        public long ContestId;
        public int ContestT;
    }

    public class Server
    {
        static void Main(string[] args)
        {
            string dir = FindConfigDir();
            Server server = FromConfig(dir);
            server.Start();
            Console.WriteLine("game server listening on {0}:{1} ({2} artifacts, config {3})", server.Ip, server.Port, server.artifacts.Count, dir);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Unix seconds now; tests may replace it.</summary>
        public Func<long> Clock = () => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        public readonly string Ip;
        public readonly int Port;

        readonly List<int> artifacts;
        readonly List<Dictionary<string, string>> vipRows;
        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        // Contest id → participant → stage reached.
        readonly Dictionary<long, Dictionary<Account, int>> contests = new Dictionary<long, Dictionary<Account, int>>();
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly object gate = new object();
        TcpListener listener;

        /// <param name="artifactIds">the ID column of the client's shengwu table, in row order</param>
        /// <param name="vipRows">rows of the client's Vip table (billingId, monery, ID), for 8019</param>
        public Server(string ip, int port, IEnumerable<int> artifactIds, IEnumerable<Dictionary<string, string>> vipRows)
        {
            Ip = ip;
            Port = port;
            artifacts = artifactIds.ToList();
            this.vipRows = vipRows.ToList();
        }

        /// <summary>Reads server.txt ("ip:port"), shengwu.txt and Vip.txt from a config folder.</summary>
        public static Server FromConfig(string configDir)
        {
            string address = File.ReadAllText(Path.Combine(configDir, "server.txt")).Trim();
            int colon = address.LastIndexOf(':');
            List<int> ids = ReadTable(Path.Combine(configDir, "shengwu.txt")).Select(r => int.Parse(r["ID"])).ToList();
            return new Server(address.Substring(0, colon), int.Parse(address.Substring(colon + 1)), ids, ReadTable(Path.Combine(configDir, "Vip.txt")));
        }

        /// <summary>src/Resources/config under the working folder, or under a parent of the program's folder.</summary>
        public static string FindConfigDir()
        {
            string rel = Path.Combine("src", "Resources", "config");
            if (Directory.Exists(rel))
            {
                return Path.GetFullPath(rel);
            }
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                if (Directory.Exists(Path.Combine(d.FullName, rel)))
                {
                    return Path.Combine(d.FullName, rel);
                }
            }
            throw new DirectoryNotFoundException(rel);
        }

        /// <summary>A config table as the client reads it: tab-separated, row 0 headers, row 1 skipped.</summary>
        public static List<Dictionary<string, string>> ReadTable(string path)
        {
            List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
            string[] lines = File.ReadAllText(path).Split('\n');
            string[] keys = lines[0].TrimEnd('\r').Split('\t');
            for (int i = 2; i < lines.Length; i++)
            {
                string[] values = lines[i].TrimEnd('\r').Split('\t');
                if (values.Length != keys.Length)
                {
                    continue;
                }
                Dictionary<string, string> row = new Dictionary<string, string>();
                for (int j = 0; j < keys.Length; j++)
                {
                    row[keys[j]] = values[j];
                }
                rows.Add(row);
            }
            return rows;
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Parse(Ip), Port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (TcpClient c in clients)
                {
                    c.Close();
                }
                clients.Clear();
            }
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient c = listener.AcceptTcpClient();
                    lock (clients)
                    {
                        clients.Add(c);
                    }
                    new Thread(() => Serve(c)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        // One connection: frames in, one reply frame out per request. The connection is bound to an
        // account by 8004; it stays open until the client closes it.
        void Serve(TcpClient c)
        {
            Account account = null;
            try
            {
                NetworkStream s = c.GetStream();
                while (true)
                {
                    byte[] head = ReadFull(s, 2);
                    if (head == null)
                    {
                        break;
                    }
                    byte[] buf = ReadFull(s, Math.Max(0, (head[0] | head[1] << 8) - 2));
                    if (buf == null)
                    {
                        break;
                    }
                    if (buf.Length < 4)
                    {
                        continue;
                    }
                    int type = BitConverter.ToInt32(buf, 0);
                    int cb = 0;
                    object reply;
                    try
                    {
                        int pos = 4;
                        cb = Convert.ToInt32(Codec.Read(buf, ref pos));
                        object body = Codec.Read(buf, ref pos);
                        if (type == 8004)
                        {
                            // Bind first, then the type-0 frame that opens the client's send queue.
                            string acc = (body as Hashtable)?["acc"] as string;
                            account = acc == null ? null : GetAccount(acc);
                            Console.WriteLine("8004 acc={0} -> {1}", acc, acc == null ? "no acc, no identity frame" : "identity frame, DBID " + account.DBID);
                            if (account != null)
                            {
                                s.Write(Codec.Frame(0, 0, 0));
                            }
                            continue;
                        }
                        lock (gate)
                        {
                            reply = Handle(type, body, account);
                        }
                    }
                    catch (Exception e) when (!(e is IOException || e is ObjectDisposedException))
                    {
                        reply = false;
                        Console.WriteLine("bad {0}: {1}", type, e.Message);
                    }
                    Console.WriteLine("{0} acc={1} cb={2} -> {3}", type, account == null ? "-" : account.Acc, cb, Text(reply));
                    if (cb != 0)
                    {
                        // A reply's type is the request's callback id; type 0 is only the identity frame.
                        s.Write(Codec.Frame(cb, 0, reply));
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            lock (clients)
            {
                clients.Remove(c);
            }
            c.Close();
        }

        static byte[] ReadFull(Stream s, int n)
        {
            byte[] b = new byte[n];
            for (int got = 0; got < n; )
            {
                int r = s.Read(b, got, n - got);
                if (r <= 0)
                {
                    return null;
                }
                got += r;
            }
            return b;
        }

        Account GetAccount(string acc)
        {
            lock (gate)
            {
                Account a;
                if (!accounts.TryGetValue(acc, out a))
                {
                    a = new Account { Acc = acc, DBID = accounts.Count + 1 };
                    accounts[acc] = a;
                }
                return a;
            }
        }

        long Today()
        {
            // Days are UTC days of the server clock.
            return Clock() / 86400;
        }

        /// <summary>The reply body for one request; type = message id.</summary>
        object Handle(int type, object body, Account a)
        {
            if (type == 6001)
            {
                // Version check: the client sends [channel, version].
                ArrayList v = body as ArrayList;
                return v != null && v.Count == 2;
            }
            if (type == 8017)
            {
                return (int)Clock();
            }
            if (a == null)
            {
                // Nothing but 6001 is answerable before 8004 binds the connection.
                return false;
            }
            ArrayList list = body as ArrayList;
            switch (type)
            {
                case 8005:
                    return Login(a, (Hashtable)body);
                case 8006:
                    return Buy(a, Convert.ToInt32(list[0]), Convert.ToInt32(list[1]));
                case 8007:
                    {
                        // [ShengWuMoney, price] → an artifact the account does not own, or 0.
                        if (Convert.ToInt64(list[0]) < Convert.ToInt64(list[1]))
                        {
                            return 0;
                        }
                        return Grant(a);
                    }
                case 8008:
                    // [ShengWuMoney, artifactID, price]: upgrade an owned artifact that is affordable.
                    return a.Owned.Contains(Convert.ToInt32(list[1])) && Convert.ToInt64(list[0]) >= Convert.ToInt64(list[2]);
                case 8009:
                    return new ArrayList
                    {
                        Ranking(x => x.MaxStage),
                        Ranking(x => x.Rebirths),
                        Ranking(x => x.Owned.Count)
                    };
                case 8010:
                    a.MaxStage = Math.Max(a.MaxStage, Convert.ToInt32(body));
                    a.Rebirths++;
                    return true;
                case 8011:
                    return Join(a, Convert.ToInt32(body));
                case 8012:
                case 8013:
                    {
                        int stage = Convert.ToInt32(body);
                        a.MaxStage = Math.Max(a.MaxStage, stage);
                        Dictionary<Account, int> players;
                        if (a.ContestId == 0 || !contests.TryGetValue(a.ContestId, out players) || !players.ContainsKey(a))
                        {
                            return type == 8012 ? new ArrayList { false, new ArrayList() } : (object)false;
                        }
                        players[a] = stage;
                        return type == 8012 ? new ArrayList { true, ContestRows(a.ContestId, a, 8) } : (object)true;
                    }
                case 8014:
                    // The ended contest's reward is claimed (the client adds the diamonds itself).
                    a.ContestId = 0;
                    return new ArrayList { 0 };
                case 8015:
                    {
                        Dictionary<Account, int> players;
                        if (contests.TryGetValue(a.ContestId, out players))
                        {
                            players.Remove(a);
                        }
                        a.ContestId = 0;
                        return new ArrayList { 0 };
                    }
                case 8016:
                    // [owned count, artifactID, refund, diamond price]: smelt an owned artifact.
                    return a.Owned.Remove(Convert.ToInt32(list[1]));
                case 8019:
                    return TopUp(a, Convert.ToInt32(body));
                case 8020:
                    a.Var = (Hashtable)body;
                    return true;
                case 8021:
                    return Grant(a);
            }
            return false;
        }

        // 8005: the uploaded record becomes the account's record, with the keys only the server
        // writes laid over it. A fresh-install upload (RoleName an int, no hero or skill)
        // for an account that already has a record gets the stored record back.
        Hashtable Login(Account a, Hashtable upload)
        {
            bool fresh = !(upload["RoleName"] is string) && !upload.ContainsKey("hero") && !upload.ContainsKey("skill");
            if (a.Record == null)
            {
                // A save from an earlier server run still carries that run's vip and var.
                ArrayList vip = upload["vip"] as ArrayList;
                if (vip != null && vip.Count >= 4)
                {
                    a.Chongzhi = Convert.ToInt32(vip[0]);
                    a.CardDays = Convert.ToInt32(vip[2]);
                }
                if (upload["var"] is Hashtable)
                {
                    a.Var = (Hashtable)upload["var"];
                }
            }
            if (a.Record == null || !fresh)
            {
                a.Record = upload;
                object name = upload["RoleName"];
                if (name is string && ((string)name).Length > 0)
                {
                    a.Name = (string)name;
                }
                else if (a.Name == null)
                {
                    a.Name = name == null ? "玩家" + a.DBID : Convert.ToString(name);
                }
                a.Zhuanshi = ToInt(upload["Zhuanshi"]);
                a.MaxStage = Math.Max(a.MaxStage, ToInt(upload["BigGuanKa"]));
                ArrayList rebirths = upload["ZhuanshenCount"] as ArrayList;
                if (rebirths != null)
                {
                    // BigNumber [head×100, exponent].
                    a.Rebirths = (int)Math.Round(Convert.ToDouble(rebirths[0]) / 100 * Math.Pow(10, Convert.ToDouble(rebirths[1])));
                }
            }
            Hashtable reply = (Hashtable)a.Record.Clone();
            a.Owned.Clear();
            ArrayList shengwu = reply["shengwu"] as ArrayList;
            if (shengwu != null)
            {
                foreach (ArrayList s in shengwu)
                {
                    a.Owned.Add(Convert.ToInt32(s[0]));
                }
            }
            reply["Zhuanshi"] = a.Zhuanshi;
            reply["DBID"] = a.DBID;
            reply["RoleName"] = a.Name;
            reply["vip"] = Vip(a);
            reply["var"] = a.Var;
            reply["time"] = (int)Clock();
            reply["bisai"] = Contest(a);
            return reply;
        }

        static int ToInt(object v)
        {
            return v == null ? 0 : Convert.ToInt32(v);
        }

        // [top-up total, unused, weekly-card days left, 1 if today's card reward was claimed].
        ArrayList Vip(Account a)
        {
            return new ArrayList { a.Chongzhi, 0, a.CardDays, a.CardDay == Today() ? 1 : 0 };
        }

        // 8006 [diamonds, propId]: 0 = daily VIP welfare, 3 = weekly card, other = shop prop (there
        // diamonds is already the balance after the price). The diamonds become the best-known balance.
        bool Buy(Account a, int diamonds, int prop)
        {
            a.Zhuanshi = diamonds;
            if (prop == 0)
            {
                // Once a day, for an account that has topped up.
                if (a.Chongzhi <= 0 || a.WelfareDay == Today())
                {
                    return false;
                }
                a.WelfareDay = Today();
                return true;
            }
            if (prop == 3)
            {
                // Weekly card: one claim of 20 diamonds a day while days are left.
                if (a.CardDays <= 0 || a.CardDay == Today())
                {
                    return false;
                }
                a.CardDay = Today();
                a.CardDays--;
                a.Zhuanshi = diamonds + 20;
                return true;
            }
            return diamonds >= 0;
        }

        // 8019 with product index = billingId − 1. The Vip row with that billingId is the product;
        // its price is the number in its "monery" text ("6元") and adds to the top-up total. Row ID 1
        // is the weekly card: 70 diamonds now and 7 days of 20. Any other row gives the diamonds
        // named by the number in its "type" text ("60钻石"). An index with no Vip row (a shop prop
        // bought by billing, which the client grants itself) credits nothing.
        ArrayList TopUp(Account a, int index)
        {
            Dictionary<string, string> row = vipRows.FirstOrDefault(r => r.ContainsKey("billingId") && r["billingId"] == (index + 1).ToString());
            if (row != null)
            {
                a.Chongzhi += Number(row["monery"]);
                if (row["ID"] == "1")
                {
                    a.Zhuanshi += 70;
                    a.CardDays = 7;
                    a.CardDay = -1;
                }
                else
                {
                    a.Zhuanshi += Number(row["type"]);
                }
            }
            return new ArrayList { a.Zhuanshi, Vip(a) };
        }

        static int Number(string text)
        {
            Match m = Regex.Match(text, @"\d+");
            return m.Success ? int.Parse(m.Value) : 0;
        }

        // 8007 / 8021: the first artifact of the table the account does not own, or 0 if none.
        int Grant(Account a)
        {
            foreach (int id in artifacts)
            {
                if (!a.Owned.Contains(id))
                {
                    a.Owned.Add(id);
                    return id;
                }
            }
            return 0;
        }

        ArrayList Ranking(Func<Account, int> value)
        {
            ArrayList rows = new ArrayList();
            foreach (Account x in accounts.Values.Where(x => x.Record != null).OrderByDescending(value).ThenBy(x => x.DBID).Take(20))
            {
                rows.Add(new ArrayList { x.DBID, x.Name, value(x) });
            }
            return rows;
        }

        // 8011: join today's contest (one a day: id = days since 1970, T = that day's 00:00 UTC,
        // running for 24 h) with the stage reached; the reply is the running "bisai" entry.
        ArrayList Join(Account a, int stage)
        {
            long id = Today();
            Dictionary<Account, int> players;
            if (!contests.TryGetValue(id, out players))
            {
                players = new Dictionary<Account, int>();
                contests[id] = players;
            }
            players[a] = stage;
            a.MaxStage = Math.Max(a.MaxStage, stage);
            a.ContestId = id;
            a.ContestT = (int)(id * 86400);
            return new ArrayList { (int)id, a.ContestT };
        }

        // The "bisai" entry: [0] no contest, [id, T] running, [id, T, rows] ended and unclaimed: the
        // top rows with the player among them, at most 8 (the reward panel's 8 rank labels).
        ArrayList Contest(Account a)
        {
            if (a.ContestId == 0)
            {
                return new ArrayList { 0 };
            }
            if (Clock() < a.ContestT + 86400L)
            {
                return new ArrayList { (int)a.ContestId, a.ContestT };
            }
            return new ArrayList { (int)a.ContestId, a.ContestT, ContestRows(a.ContestId, a, 8) };
        }

        // Rows [DBID, name, stage] best first, at most max; when self is ranked past max it takes the
        // last row, so the client always finds itself.
        ArrayList ContestRows(long id, Account self, int max)
        {
            List<KeyValuePair<Account, int>> sorted = contests[id].OrderByDescending(p => p.Value).ThenBy(p => p.Key.DBID).ToList();
            List<KeyValuePair<Account, int>> shown = sorted.Take(max).ToList();
            if (!shown.Any(p => p.Key == self))
            {
                shown[max - 1] = sorted.First(p => p.Key == self);
            }
            ArrayList rows = new ArrayList();
            foreach (KeyValuePair<Account, int> p in shown)
            {
                rows.Add(new ArrayList { p.Key.DBID, p.Key.Name, p.Value });
            }
            return rows;
        }

        // A short text of a reply for the log line.
        static string Text(object v)
        {
            if (v is Hashtable)
            {
                return "D{" + string.Join(",", ((Hashtable)v).Keys.Cast<object>()) + "}";
            }
            if (v is ArrayList)
            {
                return "[" + string.Join(",", ((ArrayList)v).Cast<object>().Select(Text)) + "]";
            }
            return v is string ? "\"" + v + "\"" : Convert.ToString(v);
        }
    }
}
