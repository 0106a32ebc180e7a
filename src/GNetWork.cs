/*
 * Keeps a TCP connection to a game server on a background thread and exchanges length-prefixed
 * frames with it. Callers queue messages through sendMsg, which serializes values with PackOne.
 * The Run thread connects, sends a version check (type 6001) and a login (type 8004) directly,
 * drains the send queue once bCheckIdentity is set, and turns incoming frames into a receive
 * queue. Update, on the caller's thread, handles one received message per call, giving it to a
 * handler kept by type or to a one-shot callback stored when the request was sent. The queues and
 * callback dictionary are shared across the two threads under locks, while connectState and
 * bCheckIdentity are plain flags both threads read and write.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Threading;
public class GNetWork
{
    private Socket ClientSocket;
    private Queue<GMsgBase> m_Recvqueue;
    private Queue<MemoryStream> m_Sendqueue;
    /// <summary>
    /// Handlers that stay registered, keyed by message type and run on every matching message.
    /// </summary>
    private Dictionary<int, CallBackBase_Arg2<object,int>> m_staticMsgDict;
    /// <summary>
    /// One-shot callbacks keyed by an id from getDyMsgID; Update looks them up by the incoming
    /// message's type, so a reply carries that id as its type.
    /// </summary>
    private Dictionary<int, CallBackBase_Arg2<object,int>> m_dyMsgDict;
    public delegate void SocketConnectEventHandler();
    /// <summary>
    /// Callback ids start at dMsgIndex, offset by dCurIndex; dMsgLen is where the offset wraps
    /// inside getDyMsgID.
    /// </summary>
    int dMsgIndex = 2000;
    int dCurIndex = 0;
    int dMsgLen = 100;
    private string mIp;
    private int mPort;
    private static GNetWork instance = null;
    /// <summary>
    /// Set to ask Run to hold a connection; while it is true and the socket is down, Run retries
    /// about every 10 ms.
    /// </summary>
    private bool connectState = false;
    private Thread mRunThread;
    private CallBackBase_Arg1<string> mConnectFun;
    /// <summary>
    /// Invoked from the Run thread after each failed connect attempt, not on the thread that called
    /// Connect.
    /// </summary>
    public static SocketConnectEventHandler SocketConnetcFun;
    /// <summary>
    /// Gates the send queue: Run sends queued frames only while this is true, and clears it
    /// whenever the socket is down.
    /// </summary>
    public bool bCheckIdentity = false;
    public GNetWork()
    {
        ClientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        m_Recvqueue = new Queue<GMsgBase>();
        m_Sendqueue = new Queue<MemoryStream>();
        m_staticMsgDict = new Dictionary<int, CallBackBase_Arg2<object, int>>();
        m_dyMsgDict = new Dictionary<int, CallBackBase_Arg2<object, int>>();
    }
    public static GNetWork Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GNetWork();
            }
            return instance;
        }
    }
    void Awake()
    {
        // Makes this object the one Instance returns, replacing any created earlier.
        instance = this;
    }

    public bool Connect(string ip, int port)
    {
        // An existing connection is kept as is, so ip and port from this call are ignored then.
        if (ClientSocket.Connected)
        {
            return true;
        }
        try
        {
            connectState = true;
            ClientSocket.Blocking = true;
            mIp = ip;
            mPort = port;
            Debug.Log(SystemInfo.deviceUniqueIdentifier);

            // The actual connect happens on this thread. The method returns true before any
            // connection exists. One thread serves every later connect, since Run never ends.
            if (mRunThread == null)
            {
                mRunThread = new Thread(this.Run);
                mRunThread.Start();
            }

            ClientSocket.SendBufferSize = 65536;
            ClientSocket.ReceiveBufferSize = 65536;
            return true;
        }
        catch (Exception e)
        {
            Debug.Log("登录服务器失败，请确认服务器是否正常工作！"+e.Message);
            return false;
        }
    }
    public void ReConnect()
    {
        connectState = true;
        Debug.Log("ReConnect");
    }
    public void DisConnect()
    {
        Debug.Log("DisConnect");
        // Clearing connectState stops Run from reconnecting until ReConnect or Connect sets it
        // again.
        connectState = false;
        bCheckIdentity = false;
        if (ClientSocket.Connected)
        {
            ClientSocket.Shutdown(SocketShutdown.Both);
        }
        // A fresh socket replaces the shut-down one so that Run's next Connect has an unconnected
        // socket to use.
        ClientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
    }
    public void RegistMsg(int type, CallBackBase_Arg2<object,int> fun)
    {
        // Overwrites any handler already registered for the type.
        m_staticMsgDict[type] = fun;
    }

    private void OnCheckIdentityBack(object msg,int backID)
    {
        bCheckIdentity = true;
    }
    public void RemoveMsg(int type)
    {
        if (m_staticMsgDict.ContainsKey(type))
        {
            // Type 0 is never removed: it falls back to OnCheckIdentityBack, so a later type 0
            // answer still opens the send queue.
            if (type == 0)
            {
                m_staticMsgDict[type] = new CallBack0_Arg2<object, int>(OnCheckIdentityBack);
            }
            else
            {
                m_staticMsgDict.Remove(type);
            }

        }
    }
    /// <summary>
    /// Runs as the parked type 0 handler; the last two parameters receive that answer and are not
    /// used. Setting both flags first lets sendMsg take its connected branch and queue the message.
    /// </summary>
    public void ReSendMsg(int Type, object resendMsg, CallBackBase_Arg2<object, int> fun, object msg, int backID)
    {
        Debug.Log("重发信息");
        connectState = true;
        bCheckIdentity = true;
        Debug.Log(Type);
        sendMsg(Type, resendMsg, fun);
    }
    public void sendMsg(int Type, object Msg, CallBackBase_Arg2<object, int> fun = null)
    {
        // Not connected: the message is parked as the type 0 handler, which resends it once the
        // server answers type 0, and a reconnect is requested. The handler it replaces is put back
        // and run first on that answer, so earlier parked messages go out before it, and none of
        // them is sent again by a later type 0 answer.
        if (connectState && ClientSocket.Connected)     //增加断线重连时发送数据恢复机制
        { }
        else
        {
            CallBackBase_Arg2<object, int> earlier = m_staticMsgDict.ContainsKey(0) ? m_staticMsgDict[0] : new CallBack0_Arg2<object, int>(OnCheckIdentityBack);
            CallBackBase_Arg2<object, int> resend = new CallBack3_Arg2<int, object, CallBackBase_Arg2<object, int>, object, int>(ReSendMsg, Type, Msg, fun);
            GNetWork.Instance.RegistMsg(0, new CallBack0_Arg2<object, int>(delegate(object msg, int backID)
            {
                RegistMsg(0, earlier);
                earlier.excute(msg, backID);
                resend.excute(msg, backID);
            }));
            ReConnect();
            return;
        }
        // Worked example: sendMsg(5, 1) packs type 5 as 05 00 00 00, callback id 0 as one byte,
        // and 1 as one byte, six bytes in all, so the queued frame is 08 00 05 00 00 00 00 01.
        MemoryStream Stream = new MemoryStream();
        WriteInt(Stream, Type);
        // An id of 0 means no reply callback is expected.
        int backid = 0;
        if (fun != null)
        {
            lock (m_dyMsgDict)
            {
                backid = getDyMsgID();
                m_dyMsgDict[backid] = fun;
            }
        }
        // The id goes through PackOne, so its size varies: 0 takes one byte, while 2000 is written
        // as 'H' plus two bytes.
        PackOne(Stream, backid);
        PackOne(Stream, Msg);
        MemoryStream LenStream = new MemoryStream();
        // Frame layout: 2-byte little-endian total length, then 4-byte type, packed callback id,
        // packed body. The length counts itself: a 10-byte payload is sent as 12. It is read
        // unsigned, so Convert.ToUInt16 throws only if the total passes 65535.
        WriteShort(LenStream, (short)Convert.ToUInt16(Stream.Length + 2));
        LenStream.Write(Stream.ToArray(), 0, Convert.ToInt32(Stream.Length));
        Stream.Close();
        lock (m_Sendqueue)
        {
            m_Sendqueue.Enqueue(LenStream);
        }
    }
    /// <summary>
    /// Builds the same frame as sendMsg but returns it without checking the connection or queueing
    /// it, so Run and CheckCallBack can send it straight to the socket before the queue is opened.
    /// </summary>
    public MemoryStream MakeMsg(int Type, object Msg, CallBackBase_Arg2<object, int> fun = null)
    {
        MemoryStream Stream = new MemoryStream();
        WriteInt(Stream, Type);
        int backid = 0;
        if (fun != null)
        {
            lock (m_dyMsgDict)
            {
                backid = getDyMsgID();
                m_dyMsgDict[backid] = fun;
            }
        }
        PackOne(Stream, backid);
        PackOne(Stream, Msg);
        MemoryStream LenStream = new MemoryStream();
        WriteShort(LenStream, (short)Convert.ToUInt16(Stream.Length + 2));
        LenStream.Write(Stream.ToArray(), 0, Convert.ToInt32(Stream.Length));
        Stream.Close();
        return LenStream;
    }

    /// <summary>
    /// Called under the m_dyMsgDict lock. Example with dCurIndex 0 and ids 2000 and 2001 in use:
    /// 2000 is taken, then 2001 is taken, then 2002 is free and returned, leaving dCurIndex at 3.
    /// The offset wraps to 0 only inside the collision branch.
    /// </summary>
    int getDyMsgID()
    {
        int ret = dMsgIndex + dCurIndex;
        dCurIndex++;
        while(true)
        {
            if(m_dyMsgDict.ContainsKey(ret))
            {
                ret = dMsgIndex+ dCurIndex;
                dCurIndex++;
                if(dCurIndex>dMsgLen)
                {
                    dCurIndex = 0;
                }
            }
            else
            {
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// 打包基本类型
    /// </summary>
    public static void PackOne(MemoryStream dos, object Msg)
    {
        // Strings are 'S', a two-byte byte count, then the UTF-8 bytes; Convert.ToInt16 throws if
        // the encoding passes 32767 bytes.
        if (Msg is string)
        {
            String s = Convert.ToString(Msg);
            dos.WriteByte(Convert.ToByte('S'));
            byte[] Bytes = Encoding.UTF8.GetBytes(s);
            WriteShort(dos, Convert.ToInt16(Bytes.Length));
            dos.Write(Bytes, 0, Bytes.Length);
            dos.Flush();
        }
        else if (Msg is uint || Msg is int || Msg is byte || Msg is char || Msg is long || Msg is short || Msg is ushort)
        {
            long i = Convert.ToInt64(Msg);
            if (i.CompareTo(Int32.MaxValue) == 1 || i.CompareTo(Int32.MinValue) == -1)
            { // 超出 int型范围，以 long类型处理
                dos.WriteByte(Convert.ToByte('K'));
                WriteLong(dos, i);
            }
            else if (i.CompareTo(Int16.MaxValue) == 1 || i.CompareTo(Int16.MinValue) == -1)
            { // 超出 short型范围，以 int类型处理
                dos.WriteByte(Convert.ToByte('I'));
                WriteInt(dos, Convert.ToInt32(i));
            }
            else
            {
                // Negatives go as 'H' too: 'B' carries one unsigned byte.
                if (i.CompareTo(127) == 1 || i.CompareTo(0) == -1)
                { // 超出 byte型范围，以 short类型处理
                    dos.WriteByte(Convert.ToByte('H'));
                    WriteShort(dos, Convert.ToInt16(i));
                }
                else if ((i.CompareTo(0) == 1 || i.CompareTo(0) == 0) && i.CompareTo(64) == -1)
                {
                    // Values 0 to 63 go untagged: every tag is an uppercase letter with a code of
                    // 65 or more, so such a byte cannot be read as a tag.
                    dos.WriteByte(Convert.ToByte(i));
                }
                else
                {
                    dos.WriteByte(Convert.ToByte('B'));
                    dos.WriteByte(Convert.ToByte(i));
                }
            }
        }
        else if (Msg is bool)
        {
            bool b = Convert.ToBoolean(Msg);
            // A bool is a tag alone: 'Z' for true, 'J' for false.
            if (b == true)
                dos.WriteByte(Convert.ToByte('Z'));
            else
                dos.WriteByte(Convert.ToByte('J'));
        }
        else if (Msg is ArrayList)
        {
            dos.WriteByte(Convert.ToByte('L'));
            ArrayList array = (ArrayList)Msg;
            // Lists are 'L', a two-byte count, then each item packed in turn, nesting through this
            // same method.
            WriteShort(dos, Convert.ToInt16(array.Count));
            foreach (object item in array)
            {
                PackOne(dos, item);
            }
        }
        else if (Msg is Hashtable)
        {
            dos.WriteByte(Convert.ToByte('D'));
            Hashtable table = (Hashtable)Msg;
            // Tables are 'D', a two-byte count, then key and value pairs in the table's
            // enumeration order.
            WriteShort(dos, Convert.ToInt16(table.Count));
            foreach (DictionaryEntry entry in table)
            {
                PackOne(dos, entry.Key);
                PackOne(dos, entry.Value);
            }
        }
    }
    /// <summary>
    /// Answer to the 6001 version check: true sends the login frame straight to the socket, since
    /// the queue stays closed until bCheckIdentity is set; false reports through mConnectFun that
    /// the client must be updated.
    /// </summary>
    void CheckCallBack(object msg, int backID)
    {
        bool bcheck = Convert.ToBoolean(msg);
        if (bcheck)
        {
            Debug.Log("开始登录");
            Hashtable login = new Hashtable();
            login.Add("acc", SystemInfo.deviceUniqueIdentifier);
            login.Add("pa", "test");
            MemoryStream loginStream = GNetWork.Instance.MakeMsg(8004, login);
            Byte[] bytes = loginStream.ToArray();
            int pended = 0;
            try
            {
                ClientSocket.Send(bytes, pended, bytes.Length - pended, SocketFlags.None);
                loginStream.Close();
            }
            catch(Exception)
            {
                Debug.Log("失去连接!");
                // DisConnect then ReConnect drops the socket but leaves connectState true, so Run
                // builds a fresh connection and repeats the version check.
                DisConnect();
                ReConnect();
            }
            
        }
        else
        {
            Debug.Log("须要更新版本才能玩");
            if (mConnectFun != null)
            {
                mConnectFun.excute("版本太低，请更新版本");
            }
        }
    }
    public void setConnectFun(CallBackBase_Arg1<string> fun)
    {
        mConnectFun = fun;
    }
    public bool Connected
    {
        get { return ClientSocket.Connected; }
    }

    /// <summary>
    /// Runs forever on the thread Connect starts. Each pass does at most one thing: connect, read a
    /// length header, read a body, send one queued frame, or sleep for 10 ms. Reading comes before
    /// sending.
    /// </summary>
    public void Run()
    {
        int recvlen = 0;
        while (true)
        {
            if (connectState && !ClientSocket.Connected)
            {

                try
                {
                    Debug.Log("TryConnect");
                    IPAddress address = IPAddress.Parse(mIp);
                    IPEndPoint endPoint = new IPEndPoint(address, mPort);
                    ClientSocket.Connect(endPoint);
                    // The version message carries [1, 100000] and registers CheckCallBack, which
                    // continues the handshake when the server replies.
                    connectState = true;
                    ArrayList version = new ArrayList();
                    version.Add(1);
                    version.Add(100000);
                    MemoryStream Stream = GNetWork.Instance.MakeMsg(6001, version, new CallBack0_Arg2<object, int>(CheckCallBack));
                    Byte[] bytes = Stream.ToArray();
                    int pended = 0;
                    // Send can take fewer bytes than offered, so it loops until the whole frame is
                    // out.
                    while (pended != bytes.Length)
                    {
                        pended += ClientSocket.Send(bytes, pended, bytes.Length - pended, SocketFlags.None);
                    }
                    Stream.Close();
                }
                catch (Exception)
                {
                    // connectState stays true, so the next pass falls to the sleep branch and then
                    // tries again.
                    if (mConnectFun != null)
                    {
                        mConnectFun.excute("请打开网络再进行游戏");
                    }
                    if (SocketConnetcFun != null)
                    {
                        SocketConnetcFun();
                    }
                }
            }
            if (ClientSocket.Connected)
            {
                // recvlen 0 means the next bytes are a length header. The header counts its own
                // two bytes, so a value of 12 leaves 10 body bytes, and a value of 2 yields an
                // empty body that is skipped.
                if (recvlen == 0 && ClientSocket.Available >= sizeof(ushort))
                {
                    byte[] lenBuffer = new byte[sizeof(ushort)];
                    ClientSocket.Receive(lenBuffer, sizeof(ushort), SocketFlags.None);
                    int frameLen = GetShort(lenBuffer);
                    Debug.Log(frameLen);
                    // A length below 2 cannot be a valid header, so the stream is treated as
                    // broken and the connection is rebuilt.
                    if (frameLen < sizeof(ushort))
                    {
                        Debug.Log("失去连接!");
                        recvlen = 0;
                        DisConnect();
                        ReConnect();
                        continue;
                    }
                    recvlen = frameLen - 2;
                }
                else if (recvlen != 0 && ClientSocket.Available >= recvlen)
                {
                    byte[] buff = new byte[recvlen];
                    ClientSocket.Receive(buff, recvlen, SocketFlags.None);
                    // GMsgBase parses the body; the message is then left for Update to handle on
                    // the other thread.
                    GMsgBase netmsg = new GMsgBase(buff, recvlen, true);
                    recvlen = 0;
                    lock (m_Recvqueue)
                    {
                        m_Recvqueue.Enqueue(netmsg);
                    }
                }
                else if (bCheckIdentity&&m_Sendqueue.Count>0)
                {
                    lock (m_Sendqueue)
                    {
                        // A frame leaves the queue only once sent, so a failed one stays at the
                        // head, ahead of anything queued after it.
                        MemoryStream Stream = m_Sendqueue.Peek();
                        Byte[] bytes = Stream.ToArray();
                        int pended = 0;
                        try
                        {
                            ClientSocket.Send(bytes, pended, bytes.Length - pended, SocketFlags.None);
                            m_Sendqueue.Dequeue();
                            Stream.Close();
                        }
                        catch(Exception)
                        {
                            Debug.Log("失去连接!");
                            DisConnect();
                            ReConnect();
                        }
                    }
                }
                else
                {
                    Thread.Sleep(10);
                }
            }
            else
            {
                // With the socket down, the queue is closed again until a new type 0 answer
                // arrives.
                bCheckIdentity = false;
                Thread.Sleep(10);
            }
        }
    }

    /// <summary>
    /// Completion handler for an asynchronous send: the socket arrives as AsyncState, and EndSend
    /// returns the number of bytes written.
    /// </summary>
    void sendBack(IAsyncResult ar)
    {
        Socket socket = (Socket)ar.AsyncState;
        int sent = socket.EndSend(ar);
        Debug.Log("sendEnd Out:" + sent);
    }
    /// <summary>
    /// Little-endian: 0x1234 is written as 34 12. Negative values keep their two's-complement bits
    /// through the ushort cast.
    /// </summary>
    public static void WriteShort(MemoryStream dos, short s)
    {
        byte[] targets = new byte[2];
        ushort s2 = (ushort)s;
        targets[1] = (byte)((s2 >> 8) & 0xFF);
        targets[0] = (byte)(s2 & 0xFF);
        dos.Write(targets, 0, targets.Length);
    }
    public static void WriteInt(MemoryStream dos, int s)
    {
        byte[] targets = new byte[4];
        uint s2 = (uint)s;
        targets[3] = (byte)((s2 >> 24) & 0xFF);
        targets[2] = (byte)((s2 >> 16) & 0xFF);
        targets[1] = (byte)((s2 >> 8) & 0xFF);
        targets[0] = (byte)(s2 & 0xFF);
        dos.Write(targets, 0, targets.Length);
    }
    public static void WriteLong(MemoryStream dos, long s)
    {
        byte[] targets = new byte[8];
        ulong s2 = (ulong)s;
        targets[7] = (byte)((s2 >> 56) & 0xFF);
        targets[6] = (byte)((s2 >> 48) & 0xFF);
        targets[5] = (byte)((s2 >> 40) & 0xFF);
        targets[4] = (byte)((s2 >> 32) & 0xFF);
        targets[3] = (byte)((s2 >> 24) & 0xFF);
        targets[2] = (byte)((s2 >> 16) & 0xFF);
        targets[1] = (byte)((s2 >> 8) & 0xFF);
        targets[0] = (byte)(s2 & 0xFF);
        dos.Write(targets, 0, targets.Length);
    }
    /// <summary>
    /// Raw UTF-8 with no tag or length, unlike the 'S' form PackOne writes.
    /// </summary>
    public static void WriteString(MemoryStream dos, string s)
    {
        byte[] targets = Encoding.UTF8.GetBytes(s);
        dos.Write(targets, 0, targets.Length);
    }

    /// <summary>
    /// Inverse of WriteShort: bytes 0C 00 read as 12.
    /// </summary>
    public static ushort GetShort(byte[] buf)
    {
        int highByte = buf[1];
        int lowByte = buf[0];
        return (ushort)((((highByte & 0xff) << 8) + (lowByte & 0xff)));
    }

    /// <summary>
    /// Handles at most one message per call. A static handler for the type wins over a one-shot
    /// callback with the same key. Callbacks run while both locks are held, so Run cannot enqueue
    /// received data until they return; a callback that calls sendMsg re-enters the m_dyMsgDict
    /// lock on the same thread, which Monitor allows.
    /// </summary>
    public void Update()
    {
        lock (m_Recvqueue)
        lock (m_dyMsgDict)
        {
            if (m_Recvqueue.Count > 0)
            {
                GMsgBase msg = m_Recvqueue.Dequeue();
                if (m_staticMsgDict.ContainsKey(msg.Type))
                {
                    m_staticMsgDict[msg.Type].excute(msg.getOne(), msg.CallbckID);
                }
                else if (m_dyMsgDict.ContainsKey(msg.Type))
                {
                    m_dyMsgDict[msg.Type].excute(msg.getOne(), msg.CallbckID);
                    // One-shot callbacks are removed after running, which frees their id for
                    // getDyMsgID.
                    m_dyMsgDict.Remove(msg.Type);
                }
                else
                {
                    Debug.Log("msg type:" + msg.Type + "not exist!");
                }
            }
        }
    }
}
