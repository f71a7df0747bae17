/*
 * Outcome of a call: Error, or Success once a reply parsed.
 */
namespace HttpServiceJSONCall
{
	public enum ConnectionStateStatus
	{
		Error,
		Success
	}
}
