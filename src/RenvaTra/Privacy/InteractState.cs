/*
 * Two-valued state for something that is either opened or closed.
 */
namespace RenvaTra.Privacy
{
	public enum InteractState
	{
		OPENED, CLOSED
	}
}
