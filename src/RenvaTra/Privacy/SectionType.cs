/*
 * The privacy sections a decision can be stored for.
 */
namespace RenvaTra.Privacy
{
	public enum SectionType
	{
		ANALYTICS, ADVERTISING
	}
}
