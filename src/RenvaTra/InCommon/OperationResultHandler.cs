/*
 * Callback receiving each check's result, such as LogFailure, which warns only on failure.
 */
namespace RenvaTra.InCommon
{
	public delegate void OperationResultHandler(OperationResultMessage pMessage);
}
