/// <summary>
/// The game's video recording over Everyplay; isActive is the player's choice to record.
/// </summary>
public class EveryplayWrapper
{
	public bool isActive				{ get; private set; }
	public bool isPaused				{ get { return Everyplay.IsPaused(); } }
	public bool isRecordingSupported	{ get { return Everyplay.IsRecordingSupported(); } }

	public void SetActive(bool pActive)
	{
		isActive = pActive;
	}

	public void PauseRecording()	{ Everyplay.PauseRecording(); }
	public void ResumeRecording()	{ Everyplay.ResumeRecording(); }
	public void StopRecording()		{ Everyplay.StopRecording(); }
	public void ShowSharingModal()	{ Everyplay.ShowSharingModal(); }
}
