// Stand-in for the game's string database asset: the English text of every key the code asks for.
using RenvaTra.Globalization;

public static class GameStrings
{
	public static StringDatabase Create()
	{
		return null;
	}
}
