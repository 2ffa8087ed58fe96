/*
 * The in-game HUD. OnValidateView binds the texts, buttons, hint groups, minimap, sequences and
 * anchor transforms. The Play methods set a text first and then start the sequence that shows it.
 * Gold and the flag button each have opposing sequences, and Swap stops one before playing the
 * other. PlayCat credits gold at once but holds the cat sequence until TryPlayCat, and catWaiting
 * links the two calls. PlayIncreaseLives also changes the session's extra lives.
 */
using UnityEngine;
using Sequences;
using RenvaTra.InCommon;

/// <summary>
/// The in-game HUD: lives, flags, gold, timer, the minimap and the help and hint groups.
/// </summary>
public class ViewGameRunning : View
{
	public tk2dTextMesh livesText;
	public tk2dTextMesh livesMaxText;
	public tk2dTextMesh bestTimeText;
	public tk2dTextMesh timerText;
	public OnApplicationFocusAction applicationFocus;
	public DefaultButton buttonEveryplay;
	public DefaultButton buttonPause;
	public DefaultButton buttonGold;
	public DefaultButton buttonFlags;
	public DefaultButton buttonLives;
	public DefaultButton buttonPlaceFlag;
	public DefaultButton buttonLeftScreen;
	public DefaultButton buttonRightScreen;
	public GameObject groupPlaceFlag;
	public Minimap minimap;
	public SequencePlayer sequenceCountDown;
	public Transform matchToCurrentCheckpoint;
	public Transform largeFireballSpawnPoint;
	public Transform largeFireballDespawnOrigo;
	public Transform lowerLeftScreenCornerOrigo;
	/// <summary>
	/// Both gold sequences animate this counter between the numbers given to SetRange.
	/// </summary>
	private TickingTk2dText goldText;
	private tk2dTextMesh flagsText;
	private tk2dTextMesh poolFlagsText;
	private tk2dTextMesh countDownText;
	private tk2dTextMesh catGoldText;
	private GameObject groupGoldFrame;
	private GameObject groupHoldJump;
	private GameObject groupPlaceFlagHint;
	private GameObject groupHelpLeft;
	private GameObject groupHelpRight;
	private SequencePlayer sequenceIncreaseGold;
	private SequencePlayer sequenceDecreaseGold;
	private SequencePlayer sequenceIncreaseLives;
	private SequencePlayer sequenceIncreaseFlags;
	private SequencePlayer sequenceCat;
	private SequencePlayer sequenceEnableFlagButton;
	private SequencePlayer sequenceDissableFlagButton;
	/// <summary>
	/// Set by PlayCat and cleared by TryPlayCat, so each award plays the cat at most once.
	/// </summary>
	private bool catWaiting;

	protected override void OnValidateView(OperationResultHandler pResultHandler)
	{
		livesText 			= GetElement<tk2dTextMesh>("*/TextLives");
		livesMaxText 		= GetElement<tk2dTextMesh>("*/TextLivesMax");
		bestTimeText 		= GetElement<tk2dTextMesh>("*/TextBestTime");
		timerText 			= GetElement<tk2dTextMesh>("*/TextTimer");
		goldText 			= GetElement<TickingTk2dText>("*/TextGold");
		flagsText 			= GetElement<tk2dTextMesh>("*/TextFlags");
		poolFlagsText 		= GetElement<tk2dTextMesh>("*/TextPoolFlags");
		countDownText 		= GetElement<tk2dTextMesh>("*/TextCountDown");
		catGoldText 		= GetElement<tk2dTextMesh>("*/TextCatGold");

		// Found without a path, unlike the other elements.
		applicationFocus 	= GetElement<OnApplicationFocusAction>();

		buttonEveryplay 	= GetElement<DefaultButton>("*/ButtonEveryplay");
		buttonPause 		= GetElement<DefaultButton>("*/ButtonPause");
		buttonGold 			= GetElement<DefaultButton>("*/ButtonGold");
		buttonFlags 		= GetElement<DefaultButton>("*/ButtonFlags");
		buttonLives 		= GetElement<DefaultButton>("*/ButtonLives");
		buttonPlaceFlag 	= GetElement<DefaultButton>("*/ButtonPlaceFlag");
		buttonLeftScreen 	= GetElement<DefaultButton>("*/ButtonLeftScreen");
		buttonRightScreen 	= GetElement<DefaultButton>("*/ButtonRightScreen");

		groupPlaceFlag 		= Group("*/GroupPlaceFlag");
		groupGoldFrame 		= Group("*/GroupGoldFrame");
		groupHoldJump 		= Group("*/GroupHoldJump");
		groupPlaceFlagHint 	= Group("*/GroupPlaceFlagHint");
		groupHelpLeft 		= Group("*/GroupHelpLeft");
		groupHelpRight 		= Group("*/GroupHelpRight");

		minimap 			= GetElement<Minimap>("*/Minimap");

		sequenceCountDown 			= GetElement<SequencePlayer>("*/_Sequences/SequenceCountDown");
		sequenceIncreaseGold 		= GetElement<SequencePlayer>("*/_Sequences/SequenceIncreaseGold");
		sequenceDecreaseGold 		= GetElement<SequencePlayer>("*/_Sequences/SequenceDecreaseGold");
		sequenceIncreaseLives 		= GetElement<SequencePlayer>("*/_Sequences/SequenceIncreaseLives");
		sequenceIncreaseFlags 		= GetElement<SequencePlayer>("*/_Sequences/SequenceIncreaseFlags");
		sequenceCat 				= GetElement<SequencePlayer>("*/_Sequences/SequenceCat");
		sequenceEnableFlagButton 	= GetElement<SequencePlayer>("*/_Sequences/SequenceEnableFlagButton");
		sequenceDissableFlagButton 	= GetElement<SequencePlayer>("*/_Sequences/SequenceDissableFlagButton");

		matchToCurrentCheckpoint 	= GetElement<Transform>("*/MatchToCurrentCheckpoint");
		largeFireballSpawnPoint 	= GetElement<Transform>("*/LargeFireballSpawnPoint");
		largeFireballDespawnOrigo 	= GetElement<Transform>("*/LargeFireballDespawnOrigo");
		lowerLeftScreenCornerOrigo 	= GetElement<Transform>("*/LowerLeftScreenCornerOrigo");
	}

	/// <summary>
	/// Stopping first keeps the increase and decrease sequences from running over each other.
	/// </summary>
	private void Swap(SequencePlayer pStop, SequencePlayer pPlay)
	{
		pStop.Stop();
		pPlay.Play();
	}

	public void PlayIncreaseGold(int pFrom, int pTo)
	{
		// Shows pFrom at once; the count reaches pTo only when the counter is sampled at 1.
		goldText.SetRange(pFrom, pTo);
		Swap(sequenceDecreaseGold, sequenceIncreaseGold);
	}

	public void PlayDecreaseGold(int pFrom, int pTo)
	{
		goldText.SetRange(pFrom, pTo);
		Swap(sequenceIncreaseGold, sequenceDecreaseGold);
	}

	// The lives are added here, up to pMaxLives; callers set the text to the old count first.
	public void PlayIncreaseLives(GameSession pSession, int pMaxLives, int pAmount)
	{
		// Capped at pMaxLives. For example, 3 extra lives plus 5 with a maximum of 6 gives Min(8,
		// 6) = 6, shown as "06".
		pSession.extraLives = Mathf.Min(pSession.extraLives + pAmount, pMaxLives);
		// "d2" pads to two digits. A negative count shows as "00", while the session keeps the
		// negative value.
		livesText.text = Mathf.Max(0, pSession.extraLives).ToString("d2");
		sequenceIncreaseLives.Play();
	}

	// Flags gained at checkpoints; FormatFlagsText shows the owned flags left to place.
	public void PlayIncreaseFlags(int pCurrent, int pMax)
	{
		// Uses flagsText, while FormatFlagsText writes poolFlagsText; the two counters are
		// separate.
		flagsText.text = string.Format("{0}/{1}", pCurrent, pMax);
		sequenceIncreaseFlags.Play();
	}

	public void FormatFlagsText(int pCurrent, int pMax)
	{
		// Only sets the text; no sequence plays.
		poolFlagsText.text = string.Format("{0}/{1}", pCurrent, pMax);
	}

	public void PlayCountDown(int pFrom, int pTo)
	{
		countDownText.text = pFrom.ToString();
		// pTo replaces pFrom only in the completion callback, so it appears once the countdown
		// sequence has finished.
		sequenceCountDown.Play(() => countDownText.text = pTo.ToString());
	}

	// The death award is paid at once; the cat shows up at the next TryPlayCat.
	public void PlayCat(int pGoldAmount)
	{
		// Read before crediting, so the counter ticks from the old balance to the new one. The int
		// cast drops any fraction.
		int gold = (int)Unibiller.GetCurrencyBalance("Gold");
		Unibiller.CreditBalance("Gold", pGoldAmount);
		PlayIncreaseGold(gold, gold + pGoldAmount);
		// The award is shown with a leading plus, for example "+25".
		catGoldText.text = string.Format("+{0}", pGoldAmount);
		catWaiting = true;
	}

	public void TryPlayCat()
	{
		// Cleared before playing, so a second call before another PlayCat does nothing.
		if(!catWaiting) return;
		catWaiting = false;
		sequenceCat.Play();
	}

	/// <summary>
	/// Both help groups open together, and each is closed by its own Stop method.
	/// </summary>
	public void PlayHelp()
	{
		groupHelpLeft.SetActive(true);
		groupHelpRight.SetActive(true);
	}

	public void StopHelpLeft() { groupHelpLeft.SetActive(false); }
	public void StopHelpRight() { groupHelpRight.SetActive(false); }
	public void ShowGoldFrame() { groupGoldFrame.SetActive(true); }
	public void HideGoldFrame() { groupGoldFrame.SetActive(false); }
	public void ShowHoldJump() { groupHoldJump.SetActive(true); }
	public void HideHoldJump() { groupHoldJump.SetActive(false); }
	public void ShowPlaceFlag() { groupPlaceFlagHint.SetActive(true); }
	public void HidePlaceFlag() { groupPlaceFlagHint.SetActive(false); }
	public void PlayEnableFlagButton() { Swap(sequenceDissableFlagButton, sequenceEnableFlagButton); }
	public void PlayDissableFlagButton() { Swap(sequenceEnableFlagButton, sequenceDissableFlagButton); }
}
