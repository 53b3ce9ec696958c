/*
 * Read-only ApiVersion, Secret and Key values that a request context supplies.
 */
namespace Mogade
{
	public interface IRequestContext
	{
		string ApiVersion { get; }
		string Secret { get; }
		string Key { get; }
	}
}
