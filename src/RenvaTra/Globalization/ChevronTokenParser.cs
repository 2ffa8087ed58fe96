/*
 * Turns text into a list of plain-text and key tokens, then rebuilds a string by asking
 * onChevronToken for each key's replacement.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace RenvaTra.Globalization
{
	/// <summary>
	/// Splits a text into plain parts and &lt;key&gt; tokens; GetString joins them, each token replaced by onChevronToken.
	/// </summary>
	public class ChevronTokenParser
	{
		public Func<IChevronToken, string> onChevronToken;

		public IEnumerable<ITokenPrimitive> CreateTokens(string pText)
		{
			List<ITokenPrimitive> tokens = new List<ITokenPrimitive>();
			int start = 0;
			// For "a<b>c" the tokens are text "a", key "b", text "c". A '<' with no later '>'
			// leaves the rest as plain text. "<>" gives an empty key, and "<a<b>" gives the key
			// "a<b".
			while (start < pText.Length)
			{
				int open = pText.IndexOf('<', start);
				int close = open < 0 ? -1 : pText.IndexOf('>', open);
				if (close < 0)
				{
					tokens.Add(new TextToken(pText.Substring(start)));
					break;
				}
				if (open > start)
				{
					tokens.Add(new TextToken(pText.Substring(start, open - start)));
				}
				tokens.Add(new ChevronToken(pText.Substring(open + 1, close - open - 1)));
				start = close + 1;
			}
			return tokens;
		}

		public string GetString(IEnumerable<ITokenPrimitive> pTokens)
		{
			StringBuilder result = new StringBuilder();
			foreach (ITokenPrimitive token in pTokens)
			{
				// onChevronToken has to be set before any key token is joined.
				result.Append(token is IChevronToken ? onChevronToken(token as IChevronToken) : (token as TextToken).text);
			}
			return result.ToString();
		}
	}
}
