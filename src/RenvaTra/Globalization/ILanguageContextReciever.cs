/*
 * Something handed a StringDatabase to read its texts from.
 */
namespace RenvaTra.Globalization
{
	public interface ILanguageContextReciever
	{
		void SetLanguageDatabase(StringDatabase pDatabase);
	}
}
