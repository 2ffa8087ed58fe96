/*
 * Marker shared by text and key tokens, so a parsed text is one sequence of both.
 */
namespace RenvaTra.Globalization
{
	public interface ITokenPrimitive
	{
	}
}
