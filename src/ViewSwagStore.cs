/*
 * Store screen that binds its child elements by path during validation, builds a previewer for
 * each equippable, tombstone and checkpoint item at Start, and runs a horizontal swipe panel.
 * Swipe input only moves swipeTargetX, which is clamped between -swipeContainerMaxLength and 0,
 * and UpdateView eases the panel's local x toward it every frame. Each change of the target
 * re-evaluates the left and right arrows. Their show and hide sequences and callbacks fire only
 * when an end is reached or left, or after the arrows were disabled.
 */
using System;

using UnityEngine;
using RenvaTra.Signals;

using Sequences;

using RenvaTra.InCommon;
using RenvaTra.MultiTouch;
using RenvaTra.Globalization;

public class ViewSwagStore : View
{
	public SelectionMarker selectionMarker;
	public SwagInventory inventory;

	public SelectableButtonSharedMemory buttonBuy;
	public SelectableButtonSharedMemory buttonExit;

	public InputListener buttonGold;
	public InputListener buttonBackground;
	public InputListener buttonWatchAd;

	/// <summary>
	/// While true, arrow evaluation is deferred and replayed in full on EnableArrows.
	/// </summary>
	public bool arrowsDissabled { get; private set; }

	[SerializeField]
	private int swipeLength = 500;

	public float unlockDelay = .2f; //swipes the last amount unlocking the skin.
	public float swipeDecayTime;  //time before swiping stops completely
	public AnimationCurve swipeDecayCurve;

	[SerializeField]
	private int swipeContainerMaxLength = 2600;

	[SerializeField]
	float extraWaitSwipeBeforeUnlock;

	public float swipeInitialJumpStrenght;
	public float swipeTapMaxTime;
	public float swipeTapStrenght;

	public float swipeWarmupDeadzone; //so it doesn't try to warmup on accidental inputs of the highly precise joystick
	[SerializeField]
	float swipeWarmupTime;

	[SerializeField]
	AnimationCurve swipeCurve;
	public InputListener buttonLeft;
	public InputListener buttonRight;

	[SerializeField]
	Transform swipePanel;
	[SerializeField]
	float swipeLerpSpeed;

	float swipeTargetX = 0;

	public SwagStoreItemButton[] swagButtons;

	public MeshRenderer iconNext;
	public MeshRenderer iconCake;
	public MeshRenderer iconHome;
	public TickingTk2dText tickingCurrentGold;
	public SequencePlayer sequenceIncreaseGold;
	public SequencePlayer sequenceDecreaseGold;

	public SequencePlayer sequenceShowLeft;
	public SequencePlayer sequenceHideLeft;
	public SequencePlayer sequenceShowRight;
	public SequencePlayer sequenceHideRight;

	private Transform previewers;

	private SwagRigPlayer rigPlayer;
	private SwagRigSimple rigTombstone;
	private SwagRigSimple rigCheckpoint;

	protected override void OnValidateView(OperationResultHandler pResultHandler)
	{
		// swipeWarmupTime divides the held duration in the smooth swipe methods, so a value of
		// zero is reported as a failed validation.
		if (swipeWarmupTime == 0) pResultHandler(new OperationResultMessage(){ success = false, source = this, message = "swipeWarmupTime == 0, division by zero imminent!"});

		selectionMarker = GetElement<SelectionMarker>("*/SelectionMarker");

		AssertNotNull<SwagInventory>(inventory, "inventory");

		buttonBuy 		= GetElement<SelectableButtonSharedMemory>("*/ButtonBuy");
		buttonExit 		= GetElement<SelectableButtonSharedMemory>("*/ButtonExit");
		buttonGold 		= GetElement<InputListener>("*/ButtonGold");
		buttonBackground = GetElement<InputListener>("*/ButtonBackground");
		buttonWatchAd 	= GetElement<InputListener>("*/ButtonWatchAd");
		buttonRight		= GetElement<InputListener>("*/FUSKRight");
		buttonLeft 		= GetElement<InputListener>("*/FUSKLeft");
		swipePanel 		= GetElement<Transform>("*/SwipeContainer");

		// Includes inactive children, so hidden item buttons are wired as well.
		swagButtons 	= GetComponentsInChildren<SwagStoreItemButton>(true);

		for (int i = 0; i < swagButtons.Length; i++)
		{
			swagButtons[i].SetNeighboursFrom(swagButtons, null, buttonBuy, null, null);

		}

		iconNext 		= GetElement<MeshRenderer>("*/IconNext");
		iconCake 		= GetElement<MeshRenderer>("*/IconCake");
		iconHome 		= GetElement<MeshRenderer>("*/IconHome");
		tickingCurrentGold = GetElement<TickingTk2dText>("*/TextGold");
		sequenceIncreaseGold 	= GetElement<SequencePlayer>("*/_Sequences/SequenceIncreaseGold");
		sequenceDecreaseGold 	= GetElement<SequencePlayer>("*/_Sequences/SequenceDecreaseGold");
		sequenceShowLeft 	= GetElement<SequencePlayer>("*/_Sequences/SequenceShowLeft");
		sequenceHideLeft 	= GetElement<SequencePlayer>("*/_Sequences/SequenceHideLeft");
		sequenceShowRight 	= GetElement<SequencePlayer>("*/_Sequences/SequenceShowRight");
		sequenceHideRight 	= GetElement<SequencePlayer>("*/_Sequences/SequenceHideRight");

		rigPlayer 		= GetElement<SwagRigPlayer>("*/PlayerRig");
		rigTombstone 	= GetElement<SwagRigSimple>("*/RigTombstone");
		rigCheckpoint 	= GetElement<SwagRigSimple>("*/RigCheckpoint");

		// In play mode only, pressing any item button also invokes buttonBackground.PressInside.
		if(Application.isPlaying)
		{
			for (int i = 0; i < swagButtons.Length; i++)
			{
				swagButtons[i].extraOnPress = buttonBackground.PressInside;
			}
		}
	}

	private void Start()
	{
		// A null previewers field guards against building the previewer tree twice.
		if(Application.isPlaying && previewers == null)
		{
			previewers 				= new GameObject(string.Format("Previewers")).GetComponent<Transform>();
			previewers.parent 		= transform;
			previewers.localPosition= Vector3.zero;
			previewers.localEulerAngles = Vector3.zero;
			previewers.localScale 	= Vector3.one;

			SwagItem[] equips 				= inventory.GetAllEquipment();
			for (int i = 0; i < equips.Length; i++)
			{
				SetupPreviewer(listenTo: equips[i], rig: rigPlayer);
			}

			SwagItem[] tombstones 			= inventory.GetAllInSlot(SwagItem.Category.TOMBSTONE);
			for (int i = 0; i < tombstones.Length; i++)
			{
				SetupPreviewer(listenTo: tombstones[i], rig: rigTombstone);
			}

			SwagItem[] checkpoints 			= inventory.GetAllInSlot(SwagItem.Category.CHECKPOINT);
			for (int i = 0; i < checkpoints.Length; i++)
			{
				SetupPreviewer(listenTo: checkpoints[i], rig: rigCheckpoint);
			}

		}
	}

	/// <summary>
	/// Returns the button's world x relative to the swipe panel's origin. If no button holds the
	/// item, it logs a warning and returns 0.
	/// </summary>
	public float GetXPositionOffItemButton(SwagItem item)
	{
		for (int i = 0; i < swagButtons.Length; i++)
		{
			if(swagButtons[i].item == item) return swagButtons[i].transform.position.x-GetSwipePanelOrigoX();
		}
		Debug.LogWarning(string.Format("Found no button matching item {0}", item.name));
		return 0;
	}

	private float GetSwipePanelOrigoX()
	{
		return swipePanel.position.x;
	}


	/// <summary>
	/// Arrow states from the last evaluation, compared so that sequences play only on a change.
	/// </summary>
	private bool previousLeftMaxed;
	private bool previousRightMaxed;
	/// <summary>
	/// Set while the arrows were disabled; it forces the next evaluation to re-apply both sides.
	/// </summary>
	private bool skippedEvaluation = false;

	public Action 	onEnableLeft;

	public Action 	onDissableLeft;

	public Action 	onEnableRight;

	public Action 	onDissableRight;

	/// <summary>
	/// Returns 1/swipeLerpSpeed plus the extra wait, e.g. a speed of 5 with an extra 0.3 gives 0.2
	/// + 0.3 = 0.5 seconds.
	/// </summary>
	public float GetUnlockSwipeWait()
	{
		return (1/swipeLerpSpeed) + extraWaitSwipeBeforeUnlock;
	}

	public void PlayIncreaseGold(int from, int to)
	{
		// Stops a running increase first, so the sequence restarts with the new range.
		if(sequenceIncreaseGold.isPlaying)
		{
			sequenceIncreaseGold.Stop();
		}

		tickingCurrentGold.SetRange(from: from, to: to);
		sequenceIncreaseGold.Play();
	}

	public void SwipeLeftSmooth(float duration)
	{
		// Acts only while the panel itself is not yet at the left end, local x 0.
		if(swipePanel.localPosition.x < 0)
		{
			// Held duration divided by the warmup time samples the curve. For example, 0.25 s held
			// with a 0.5 s warmup samples it at 0.5, and that fraction of swipeLength per second
			// moves the target.
			float swipeAmount = swipeCurve.Evaluate(duration / swipeWarmupTime);
			Swipe(swipeLength * swipeAmount * Time.deltaTime);
		}
	}

	public void SwipeRightSmooth(float duration)
	{
		if(swipePanel.localPosition.x > swipeContainerMaxLength*-1)
		{
			float swipeAmount = swipeCurve.Evaluate(duration / swipeWarmupTime);
			// A negative change moves the target toward -swipeContainerMaxLength, the right end.
			Swipe(-swipeLength * swipeAmount * Time.deltaTime);
		}
	}

	public void Swipe(float changeInX)
	{
		SwipeTo(swipeTargetX + changeInX);
	}

	public void SwipeTo(float target)
	{
		// Clamped so the target stays within [-swipeContainerMaxLength, 0], e.g. with a maximum of
		// 2600, -3000 becomes -2600.
		swipeTargetX = Mathf.Clamp(target, -swipeContainerMaxLength, 0);
		EvaluateArrows();
	}

	public void EvaluateArrows()
	{
		if(arrowsDissabled)
		{
			skippedEvaluation = true;
			return;
		}

		bool rightMaxed = false;
		bool leftMaxed 	= false;

		// Exact equality holds because SwipeTo clamps onto these bounds exactly.
		if(swipeTargetX == 0)
		{
			leftMaxed 		= true;
		}
		else if(swipeTargetX == -swipeContainerMaxLength)
		{
			rightMaxed 		= true;
		}

		// Fires only on a transition, or on both sides after a skipped evaluation.
		if(skippedEvaluation || rightMaxed != previousRightMaxed)
		{
			if(rightMaxed)
			{
				DissableRight();
			}
			else
			{
				EnableRight();
			}
		}

		if(skippedEvaluation || leftMaxed != previousLeftMaxed)
		{
			if(leftMaxed)
			{
				DissableLeft();
			}
			else
			{
				EnableLeft();
			}
		}

		previousLeftMaxed 	= leftMaxed;
		previousRightMaxed 	= rightMaxed;
		skippedEvaluation = false;
	}

	/// <summary>
	/// Hides both arrows at once; the skip flag makes EnableArrows re-show whichever sides apply.
	/// </summary>
	public void DissableArrows()
	{
		arrowsDissabled = true;
		DissableLeft();
		DissableRight();
		skippedEvaluation = true;
	}

	public void EnableArrows()
	{
		arrowsDissabled = false;
		EvaluateArrows();
	}

	private void EnableLeft()
	{
		// Stopping the opposite sequence first keeps a half-played hide from running alongside the
		// show.
		if(sequenceHideLeft.isPlaying)
		{
			sequenceHideLeft.Stop();
		}
		sequenceShowLeft.Play();
		if(onEnableLeft != null) onEnableLeft();
	}
	private void DissableLeft()
	{
		if(sequenceShowLeft.isPlaying)
		{
			sequenceShowLeft.Stop();
		}
		sequenceHideLeft.Play();
		if(onDissableLeft != null) onDissableLeft();
	}
	private void EnableRight()
	{
		if(sequenceHideRight.isPlaying)
		{
			sequenceHideRight.Stop();
		}
		sequenceShowRight.Play();
		if(onEnableRight != null) onEnableRight();
	}
	private void DissableRight()
	{
		if(sequenceShowRight.isPlaying)
		{
			sequenceShowRight.Stop();
		}
		sequenceHideRight.Play();
		if(onDissableRight != null) onDissableRight();
	}

	protected override void UpdateView()
	{
		base.UpdateView();
		Vector3 pos 			= swipePanel.localPosition;
		// Each frame closes the fraction deltaTime*swipeLerpSpeed of the remaining gap, e.g. 0.016
		// * 10 = 0.16 of it.
		pos.x 					= Mathf.Lerp(a: pos.x, b: swipeTargetX, t: Time.deltaTime*swipeLerpSpeed);
		swipePanel.localPosition= pos;
	}

	private void SetupPreviewer(SwagItem listenTo, SwagRig rig)
	{
		// Each previewer becomes a new child of previewers with an identity local transform and is
		// bound to the inventory and one item. Its listeners are added before Synch is called.
		SwagPreviewer previewer 				= new GameObject(string.Format("Previewer_{0}", listenTo.name), typeof(SwagPreviewer)).GetComponent<SwagPreviewer>();
		previewer.rig 							= rig;
		previewer.transform.parent 				= previewers;
		previewer.transform.localPosition 		= Vector3.zero;
		previewer.transform.localEulerAngles 	= Vector3.zero;
		previewer.transform.localScale 			= Vector3.one;
		previewer.swagInventory 				= inventory;
		previewer.listenTo 						= listenTo;
		previewer.AddPreviewListeners();
		previewer.Synch();
	}

	protected override void OnViewEnabled()
	{
	}

	protected override void OnViewDisabled()
	{
	}
}
