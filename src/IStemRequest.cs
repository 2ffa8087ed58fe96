/// <summary>
/// Anything that asks MusicPlayer to hold a music stem.
/// </summary>
public interface IStemRequest
{
}
