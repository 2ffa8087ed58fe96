using System.Collections;

namespace RenvaTra.Services
{
	public interface IAchievementsService
	{
		/// <summary>
		/// Reports an achievement; the enumerable is stepped until the report is done.
		/// </summary>
		IEnumerable Report(int id, string name);
	}
}
