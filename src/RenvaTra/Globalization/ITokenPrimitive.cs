namespace RenvaTra.Globalization
{
	public interface ITokenPrimitive
	{
		string text { get; }
	}
}
