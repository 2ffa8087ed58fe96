namespace RenvaTra.Globalization
{
	public class ChevronToken : IChevronToken
	{
		public string key { get; private set; }

		public string text { get { return "<" + key + ">"; } }

		public ChevronToken(string pKey)
		{
			key = pKey;
		}
	}
}
