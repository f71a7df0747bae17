/*
 * Carries one command to send: its command id, sequence number and body bytes, filled by the
 * constructor or by Set. PackCodec.PackData reads these to build the packet header and body.
 */
namespace Network
{
    public class CmdPack
    {
        public uint cmdId;
        public uint seqNO;
        public byte[] buf;

        public CmdPack()
        {
        }

        public CmdPack(uint cID, uint sNO, byte[] buffer)
        {
            Set(cID, sNO, buffer);
        }

        public void Set(uint cID, uint sNO, byte[] buffer)
        {
            cmdId = cID;
            seqNO = sNO;
            buf = buffer;
        }
    }
}
