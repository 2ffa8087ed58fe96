/*
 * A key token holding the text found between a '<' and the following '>'.
 */
namespace RenvaTra.Globalization
{
	public class ChevronToken : IChevronToken
	{
		public string key { get; private set; }

		public ChevronToken(string pKey)
		{
			key = pKey;
		}
	}
}
