// Stand-in for UnityEngine.AudioSource: a source "plays" its clip for the clip's length as frames pass; no sound.
namespace UnityEngine;
public class AudioSource : Behaviour
{
	bool playing, paused;
	float delay, shot;
	public AudioClip clip { get; set; }
	public float volume { get; set; } = 1;
	public bool loop { get; set; }
	public float time { get; set; }
	/// <summary>
	/// This ignores the enabled state; in Unity, a disabled source stops playing.
	/// </summary>
	public bool isPlaying => playing || shot > 0;
	public void Play()
	{
		if (!paused) time = 0;
		playing = true;
		paused = false;
		delay = 0;
	}
	public void PlayDelayed(float delay)
	{
		paused = false;
		Play();
		this.delay = delay;
	}
	public void Pause()
	{
		paused = playing;
		playing = false;
	}
	public void Stop()
	{
		playing = paused = false;
		time = shot = 0;
	}
	public void PlayOneShot(AudioClip clip) => shot = Mathf.Max(shot, clip.length);
	internal void Advance(float deltaTime)
	{
		shot -= deltaTime;
		if (!playing || (delay -= deltaTime) > 0) return;
		time -= delay;
		delay = 0;
		float length = clip ? clip.length : 0;
		if (time < length) return;
		if (loop && length > 0) time %= length;
		else Stop();
	}
}
