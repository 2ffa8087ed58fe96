/*
 * A decision on a privacy section; UNDECIDED is the enum's default value.
 */
namespace RenvaTra.Privacy
{
	public enum PrivacyState
	{
		UNDECIDED, APPROVE, DECLINE
	}
}
