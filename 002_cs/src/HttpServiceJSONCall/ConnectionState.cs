/*
 * Holds a connection's status and numeric status code in two public mutable fields.
 */
namespace HttpServiceJSONCall
{
	public class ConnectionState
	{
		public ConnectionStateStatus Status;

		public int StatusCode;

		public ConnectionState()
		{
		}
	}
}
