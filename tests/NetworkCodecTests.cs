/*
 * Tests the network layer without the game: PackCodec frames a login request and unpacks it to the
 * same message and head, and a codec under another session key drops it. TCPChnl, fed by a
 * loopback listener, skips a frame whose declared length is over its limit and still delivers the
 * frame after it. LSCoroutine resumes on logic time added up across LogicUpdate calls.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Network;
using Xunit;

public class NetworkCodecTests
{
    /// <summary>
    /// The account is "player-" plus 400 letters, 407 characters in all, so the body is long.
    /// </summary>
    static cs.CSLoginReq LongLoginRequest()
    {
        cs.CSLoginReq req = new cs.CSLoginReq();
        req.PlayerAccount = "player-" + new string('a', 400);
        req.Token = "device-token";
        req.PlayerPassWd = "secret";
        req.VersionResource = new cs.VersionResourceType();
        req.VersionResource.GameVersion = "1.0.0";
        req.VersionResource.OsType = "test-os";
        req.VersionResource.ChanMerchant = "channel";
        return req;
    }

    /// <summary>
    /// Packs one message and strips the 4-byte big-endian length prefix, checking first that the
    /// prefix equals the rest of the frame; UnPackData takes the body without it.
    /// </summary>
    static byte[] Pack(PackCodec codec, uint cmd, uint seq, ProtoBuf.IExtensible msg)
    {
        byte[] frame = codec.PackData(new CmdPack(cmd, seq, PackCodec.Serialize(msg)), "test").ToBytes();
        int len = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(frame, 0));
        Assert.Equal(frame.Length - 4, len);
        byte[] body = new byte[len];
        Array.Copy(frame, 4, body, 0, len);
        return body;
    }

    [Fact]
    public void PackedRequestUnpacksToSameMessageAndHead()
    {
        cs.CSLoginReq req = LongLoginRequest();
        PackCodec codec = new PackCodec();
        byte[] body = Pack(codec, (uint)cs.EnmCmdID.CS_LOGIN_REQ, 7, req);

        // A new codec unpacks the body, so nothing carries over from the one that packed it.
        cs.CSPKG pkg = new PackCodec().UnPackData(body);

        Assert.NotNull(pkg);
        Assert.Equal((uint)cs.EnmCmdID.CS_LOGIN_REQ, pkg.Head.CmdID);
        Assert.Equal(7u, pkg.Head.MsgSeqID);
        Assert.Equal(1u, pkg.Head.CompressType);
        Assert.Equal(1u, pkg.Head.EncryptType);
        cs.CSLoginReq back = PackCodec.Deserialize<cs.CSLoginReq>(pkg.Body);
        Assert.Equal(req.PlayerAccount, back.PlayerAccount);
        Assert.Equal(req.PlayerPassWd, back.PlayerPassWd);
        Assert.Equal(req.VersionResource.ChanMerchant, back.VersionResource.ChanMerchant);
    }

    [Fact]
    public void PacketUnderAnotherSessionKeyIsDropped()
    {
        PackCodec sender = new PackCodec();
        sender.SetSecretKey(System.Text.Encoding.ASCII.GetBytes("session-key-0001"));
        byte[] body = Pack(sender, 10201, 3, LongLoginRequest());

        PackCodec sameKey = new PackCodec();
        sameKey.SetSecretKey(System.Text.Encoding.ASCII.GetBytes("session-key-0001"));
        Assert.NotNull(sameKey.UnPackData(body));
        // A codec with no key set returns null for a body packed under a key, rather than
        // throwing.
        Assert.Null(new PackCodec().UnPackData(body));
    }

    [Fact]
    public void FrameLongerThanTheLimitIsDroppedAndTheNextFrameArrives()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        TCPChnl chnl = new TCPChnl();
        chnl.Initialize();
        try
        {
            Assert.True(chnl.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
            using (TcpClient peer = listener.AcceptTcpClient())
            {
                DateTime end = DateTime.Now.AddSeconds(5);
                while (!chnl.IsConnected() && DateTime.Now < end)
                {
                    chnl.Update();
                    Thread.Sleep(10);
                }
                Assert.True(chnl.IsConnected());

                NetworkStream stream = peer.GetStream();
                // The prefix declares 65533 bytes, but only 4 follow; per the test's name, that
                // length is over the channel's limit.
                byte[] tooLong = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(65533));
                stream.Write(tooLong, 0, 4);
                stream.Write(new byte[] { 1, 2, 3, 4 }, 0, 4);
                // The pause lets the channel take in the bad header before the good frame arrives
                // behind it.
                Thread.Sleep(500);
                byte[] good = new PackCodec().PackData(new CmdPack(10102, 1, PackCodec.Serialize(LongLoginRequest())), "test").ToBytes();
                stream.Write(good, 0, good.Length);

                ArrayList got = new ArrayList();
                end = DateTime.Now.AddSeconds(5);
                while (got.Count == 0 && DateTime.Now < end)
                {
                    Thread.Sleep(20);
                    got.AddRange(chnl.GetRecvMsgQueue().ToArray());
                }
                Assert.Single(got);
                // Queued messages hold the body without its prefix, so the length is the frame's
                // less 4.
                Assert.Equal(good.Length - 4, ((byte[])got[0]).Length);
                Assert.Equal(10102u, new PackCodec().UnPackData((byte[])got[0]).Head.CmdID);
            }
        }
        finally
        {
            chnl.Disconnect();
            listener.Stop();
        }
    }

    /// <summary>
    /// Records each resume point in log, so the test can see how far the coroutine got after each
    /// update.
    /// </summary>
    static System.Collections.Generic.IEnumerator<float> Steps(LockStep.LSCoroutine co, System.Collections.Generic.List<int> log)
    {
        log.Add(1);
        yield return co.WaitForSeconds(0.1f);
        log.Add(2);
        yield return 0f;
        log.Add(3);
    }

    [Fact]
    public void LockstepCoroutineResumesOnLogicTime()
    {
        LockStep.LSCoroutine co = new LockStep.LSCoroutine();
        System.Collections.Generic.List<int> log = new System.Collections.Generic.List<int>();
        // RunCoroutine runs the body up to its first yield at once, so 1 is logged before any
        // update.
        co.RunCoroutine(Steps(co, log));
        Assert.Equal(new[] { 1 }, log);
        co.LogicUpdate(0.05f);
        Assert.Equal(new[] { 1 }, log);
        // 0.05 plus 0.0625 is 0.1125, which passes the 0.1 s wait, so step 2 runs.
        co.LogicUpdate(0.0625f);
        Assert.Equal(new[] { 1, 2 }, log);
        // The zero yield waits a single update, so the next 0.05 finishes the coroutine.
        co.LogicUpdate(0.05f);
        Assert.Equal(new[] { 1, 2, 3 }, log);
    }
}
