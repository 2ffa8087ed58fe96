/*
 * A token standing for a key, replaced with text when the tokens are joined.
 */
namespace RenvaTra.Globalization
{
	public interface IChevronToken : ITokenPrimitive
	{
		string key { get; }
	}
}
