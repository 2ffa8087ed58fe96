using System;
using System.Collections.Generic;
using UnityEngine;
using RenvaTra.MultiTouch;
using Sequences;

/// <summary>
/// The runner: runs right while movement is held, jumps from the ground (higher while jump is held),
/// falls, and reports death, checkpoints and the goal. Its position is its feet.
/// </summary>
public class Player : MonoBehaviour
{
	private const float SKIN = 0.5f;
	private const float GROUND_DISTANCE = 0.1f;
	private const float STRIDE = 2f;
	public Checkpoint currentCheckpoint;
	public Transform cameraTarget;
	public float deathAnimationDuration;
	public Vector3 lastGroundedPos;
	public Transform lastGroundedTransform;
	public SequencePlayer sequenceSpawn;
	public FootStepAudioPlayer footStepPlayer;
	public FlagPlacer flagPlacer;
	public List<FingerSession> fingersMovement = new List<FingerSession>();
	public List<FingerSession> fingersAction = new List<FingerSession>();
	public Action onDeath;
	public Action onGoalEnter;
	public Action onGoalExit;
	public Action<int> onCheckpoint;
	[SerializeField]
	private float runSpeed = 8f;
	[SerializeField]
	private float jumpSpeed = 12f;
	[SerializeField]
	private float holdJumpDuration = 0.2f;
	[SerializeField]
	private float gravity = 40f;
	[SerializeField]
	private float killHeight = -10f;
	[SerializeField]
	private Checkpoint startPoint;
	private PlayerInput input;
	private SheTimeProvider time;
	private bool physics, active, paused, dead, atGoal, wasGrounded, leftFoot;
	private float velocityY, jumpStart, stride;
	private int actionCount;

	public void Setup(Checkpoint pStartPoint, LevelObject pLevel, PlayerInput pInput)
	{
		startPoint = currentCheckpoint = pStartPoint;
		input = pInput;
	}

	public void Activate(SheTimeProvider pTime)
	{
		time = pTime;
		active = true;
	}

	public void Deactivate()
	{
		active = false;
	}

	public void ActivatePhysics()
	{
		physics = true;
	}

	public void Pause()
	{
		paused = true;
	}

	public void Resume()
	{
		paused = false;
	}

	public void ResetPlayer(bool pResetCheckpoint)
	{
		if(pResetCheckpoint)
		{
			ResetCheckpoint();
		}
		transform.position = currentCheckpoint.transform.position;
		velocityY = 0f;
		dead = atGoal = false;
	}

	public void ResetCheckpoint()
	{
		currentCheckpoint = startPoint;
	}

	public bool IsCurrentCheckpoint(Checkpoint pCheckpoint)
	{
		return currentCheckpoint == pCheckpoint;
	}

	public void ClearCallbacks()
	{
		onDeath = onGoalEnter = onGoalExit = null;
		onCheckpoint = null;
	}

	void Update()
	{
		// A finger counts as a jump press on the frame it is added.
		bool tapped = fingersAction.Count > actionCount;
		actionCount = fingersAction.Count;
		if(!physics || paused || dead)
		{
			return;
		}
		float dt = Time.deltaTime;
		Vector3 p = transform.position;
		RaycastHit2D hit = Physics2D.Raycast(p + Vector3.up * SKIN, Vector2.down, SKIN + GROUND_DISTANCE - Mathf.Min(0f, velocityY * dt), LayerMask.GetMask("Ground"));
		bool grounded = velocityY <= 0f && hit.collider != null && !hit.collider.isTrigger;
		flagPlacer.SetGround(grounded && active && !atGoal ? hit.transform : null);
		if(grounded)
		{
			if(!wasGrounded)
			{
				footStepPlayer.LandSFX();
			}
			p.y = hit.point.y;
			velocityY = 0f;
			lastGroundedPos = p;
			lastGroundedTransform = hit.transform;
		}
		else
		{
			velocityY -= gravity * dt;
		}
		wasGrounded = grounded;
		if(active)
		{
			if(grounded && (tapped || input.Jump.WasPressed))
			{
				velocityY = jumpSpeed;
				jumpStart = time.Now();
			}
			else if(velocityY > 0f && (fingersAction.Count > 0 || input.Jump.IsPressed) && time.Now() - jumpStart < holdJumpDuration)
			{
				velocityY = jumpSpeed;
			}
			// Past the goal the player runs on by itself until it leaves the goal.
			if(atGoal || fingersMovement.Count > 0 || input.Run.IsPressed)
			{
				p.x += runSpeed * dt;
				// The run animation's step events: a foot lands every STRIDE units run on the ground.
				if(grounded && (stride += runSpeed * dt) >= STRIDE)
				{
					stride = 0f;
					if(leftFoot = !leftFoot) footStepPlayer.LeftFootSFX(); else footStepPlayer.RightFootSFX();
				}
			}
		}
		p.y += velocityY * dt;
		transform.position = p;
		if(p.y < killHeight)
		{
			Die();
		}
	}

	void Die()
	{
		// Once in the goal the level is won, so nothing kills the player any more.
		if(active && !dead && !atGoal)
		{
			dead = true;
			onDeath?.Invoke();
		}
	}

	void OnTriggerEnter2D(Collider2D pOther)
	{
		if(!active || dead)
		{
			return;
		}
		if(pOther.CompareTag("Goal"))
		{
			atGoal = true;
			onGoalEnter?.Invoke();
		}
		else if(pOther.GetComponent<StaticTrap>() || pOther.GetComponent<Fireball>() || pOther.GetComponent<FireballLarge>())
		{
			Die();
		}
	}

	void OnTriggerExit2D(Collider2D pOther)
	{
		if(active && !dead && pOther.CompareTag("Goal"))
		{
			onGoalExit?.Invoke();
		}
	}
}
