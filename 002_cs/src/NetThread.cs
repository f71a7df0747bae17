/*
 * Abstract thread base that receives one NetworkStream at construction and exposes it read-only to
 * subclasses.
 */
using System.Net.Sockets;
abstract class NetThread : BasicThread  {
	private NetworkStream netStream;
	public NetThread (NetworkStream stream)
	{
		netStream = stream;
	}
	protected NetworkStream NetStream
	{
		get
		{
			return netStream;
		}
	}
}
