/*
 * Runs a kill timer in SheTimeProvider time for the result screen's bird. When the timer reaches
 * killAt, the bird dies and plays Die unless it has been saved by then. Pausing stores the time
 * left, and resuming counts it from the new now.
 */
using System;
using UnityEngine;

/// <summary>
/// The cat on the result screen and its bird, which dies when the kill timer runs out unless it was saved.
/// </summary>
public class CatController : MonoBehaviour
{
	public bool hasPooped;
	public Action onPoopDone;
	[SerializeField]
	private float killTime = 10f;
	[SerializeField]
	private Animator animator;
	private SheTimeProvider time;
	private float killAt;
	private float timeLeft;
	private bool running;
	private bool paused;
	private bool birdSaved;
	private bool dead;

	public void Setup(SheTimeProvider pTime, bool pBirdSaved)
	{
		time 		= pTime;
		killAt 		= time.Now() + killTime;
		running 	= true;
		hasPooped 	= paused = dead = false;
		SetBirdSaved(pBirdSaved);
	}

	private void Update()
	{
		if(running && time.Now() >= killAt)
		{
			running = false;
			if(!birdSaved)
			{
				dead = true;
				animator.Play("Die");
			}
		}
	}

	public bool CheckDeadOrDying()
	{
		return dead;
	}

	public void PauseKillTimer()
	{
		if(!running) return;
		// Example: with killAt at 15, pausing at 12 gives timeLeft 3, and resuming at 20 sets
		// killAt to 23. Once the timer has run out, pause and resume do nothing.
		timeLeft 	= killAt - time.Now();
		running 	= false;
		paused 		= true;
	}

	public void ResumeKillTimer()
	{
		if(!paused) return;
		killAt 		= time.Now() + timeLeft;
		running 	= true;
		paused 		= false;
	}

	public void SetBirdSaved(bool pSaved)
	{
		birdSaved = pSaved;
		if(!dead) animator.Play(pSaved ? "Saved" : "Idle");
	}

	public void FlagPoopReady()
	{
		hasPooped = true;
		animator.Play("Poop");
		onPoopDone?.Invoke();
	}
}
