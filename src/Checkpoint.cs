using UnityEngine;

/// <summary>
/// A respawn point, reached when the player touches it. It stays locked while fewer flag tiers are
/// owned than requiredFlagTier; reaching it gives its bonus lives once until it is reset.
/// </summary>
public class Checkpoint : MonoBehaviour
{
	public int requiredFlagTier;
	public int bonusLives;
	private bool reached;

	public bool Locked { get; private set; }

	void Awake()
	{
		UpdateState();
	}

	/// <summary>
	/// A checkpoint unlocked by a tier bought during the level shows at once.
	/// </summary>
	public void UpdateState()
	{
		bool wasLocked = Locked;
		Locked = UnibillUtility.OwnedFlagTiers() < requiredFlagTier;
		if(wasLocked && !Locked)
			gameObject.SetActive(true);
	}

	public void FakeReach(Player pPlayer)
	{
		if(Locked || reached)
		{
			return;
		}
		reached = true;
		pPlayer.currentCheckpoint = this;
		pPlayer.onCheckpoint?.Invoke(bonusLives);
	}

	public void ResetCheckpoint()
	{
		reached = false;
	}

	void OnTriggerEnter2D(Collider2D pOther)
	{
		Player player = pOther.GetComponent<Player>();
		if(player != null)
		{
			FakeReach(player);
		}
	}
}
