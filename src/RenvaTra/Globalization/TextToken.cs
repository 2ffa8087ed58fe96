/*
 * Plain text copied into the joined result unchanged.
 */
namespace RenvaTra.Globalization
{
	public class TextToken : ITokenPrimitive
	{
		public string text { get; private set; }

		public TextToken(string pText)
		{
			text = pText;
		}
	}
}
