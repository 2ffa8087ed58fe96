/*
 * Binds the result screen's buttons, texts, icons, sequences and sounds to named child elements,
 * and fills in the painting. It moves a selection marker over six buttons laid out as a grid. Move
 * walks in one direction over the grid, skips buttons whose objects are inactive, and never wraps
 * to another row. Select keeps the chosen index and the marker's target in step, and
 * ResetSelectedButton starts over at the first button.
 */
using UnityEngine;
using Sequences;
using RenvaTra.InCommon;
using RenvaTra.Globalization;

/// <summary>
/// The result screen: the level's painting, time, deaths, gold bonuses, the cat and the ways on.
/// </summary>
public class ViewGameResult : View
{
	/// <summary>
	/// Buttons per row in selectables. Vertical steps move by this many indices.
	/// </summary>
	private const int COLUMNS = 3;
	public DefaultButton buttonAd;
	public DefaultButton buttonNext;
	public DefaultButton buttonTwitter;
	public DefaultButton buttonSwag;
	public DefaultButton buttonHome;
	public DefaultButton buttonContinue;
	public DefaultButton buttonTV;
	public GameObject inputBlocker;
	public GameObject adBonusContainer;
	public GameObject groupNewVideo;
	public Globalizedtk2dTextMesh dialogueText;
	public Globalizedtk2dTextMesh tvText;
	public string keyTVNoEveryplay;
	public tk2dTextMesh textTime;
	public tk2dTextMesh textLevelNumber;
	public tk2dTextMesh textDeaths;
	public tk2dTextMesh textDailyBonusNumber;
	public tk2dTextMesh textGoldBonus;
	public tk2dTextMesh textGoldAdBonus;
	public MeshRenderer iconSwag;
	public MeshRenderer iconNext;
	public MeshRenderer iconCake;
	public MeshRenderer goldFrameSwagStore;
	public MeshRenderer goldFrameContinue;
	public MeshRenderer goldTagContinue;
	public MeshRenderer goldTagSwagStore;
	public SequencePlayer sequencePainting;
	public SequencePlayer sequencePaintingPost;
	public SequencePlayer sequenceDailyBonus;
	public SequencePlayer sequenceWatchMax;
	public SequencePlayer sequenceShareVideo;
	public AudioSource audioPaintingExplosion;
	public AudioSource audioPaintingOnlyExplosion;
	public CatController catController;
	public ImageSwitcher watchMaxImages;
	public Transform cursorStartLocation;
	private ImageSwitcher painting;
	private MeshRenderer paintingGoldFrame;
	private SelectionMarker selectionMarker;

	// Rows of COLUMNS buttons; the selection skips hidden ones.
	private DefaultButton[] selectables;
	/// <summary>
	/// Index into selectables; changed only through Select.
	/// </summary>
	private int selected;

	protected override void OnValidateView(OperationResultHandler pResultHandler)
	{
		buttonAd 			= GetElement<DefaultButton>("*/ButtonAd");
		buttonNext 			= GetElement<DefaultButton>("*/ButtonNext");
		buttonTwitter 		= GetElement<DefaultButton>("*/ButtonTwitter");
		buttonSwag 			= GetElement<DefaultButton>("*/ButtonSwag");
		buttonHome 			= GetElement<DefaultButton>("*/ButtonHome");
		buttonContinue 		= GetElement<DefaultButton>("*/ButtonContinue");
		buttonTV 			= GetElement<DefaultButton>("*/ButtonTV");

		inputBlocker 		= Group("*/InputBlocker");
		adBonusContainer 	= Group("*/AdBonusContainer");
		groupNewVideo 		= Group("*/GroupNewVideo");

		dialogueText 		= GetElement<Globalizedtk2dTextMesh>("*/TextDialogue");
		tvText 				= GetElement<Globalizedtk2dTextMesh>("*/TextTV");

		textTime 				= GetElement<tk2dTextMesh>("*/TextTime");
		textLevelNumber 		= GetElement<tk2dTextMesh>("*/TextLevelNumber");
		textDeaths 				= GetElement<tk2dTextMesh>("*/TextDeaths");
		textDailyBonusNumber 	= GetElement<tk2dTextMesh>("*/TextDailyBonusNumber");
		textGoldBonus 			= GetElement<tk2dTextMesh>("*/TextGoldBonus");
		textGoldAdBonus 		= GetElement<tk2dTextMesh>("*/TextGoldAdBonus");

		iconSwag 			= GetElement<MeshRenderer>("*/IconSwag");
		iconNext 			= GetElement<MeshRenderer>("*/IconNext");
		iconCake 			= GetElement<MeshRenderer>("*/IconCake");
		goldFrameSwagStore 	= GetElement<MeshRenderer>("*/GoldFrameSwagStore");
		goldFrameContinue 	= GetElement<MeshRenderer>("*/GoldFrameContinue");
		goldTagContinue 	= GetElement<MeshRenderer>("*/GoldTagContinue");
		goldTagSwagStore 	= GetElement<MeshRenderer>("*/GoldTagSwagStore");
		paintingGoldFrame 	= GetElement<MeshRenderer>("*/PaintingGoldFrame");

		sequencePainting 		= GetElement<SequencePlayer>("*/_Sequences/SequencePainting");
		sequencePaintingPost 	= GetElement<SequencePlayer>("*/_Sequences/SequencePaintingPost");
		sequenceDailyBonus 		= GetElement<SequencePlayer>("*/_Sequences/SequenceDailyBonus");
		sequenceWatchMax 		= GetElement<SequencePlayer>("*/_Sequences/SequenceWatchMax");
		sequenceShareVideo 		= GetElement<SequencePlayer>("*/_Sequences/SequenceShareVideo");

		audioPaintingExplosion 		= GetElement<AudioSource>("*/AudioPaintingExplosion");
		audioPaintingOnlyExplosion 	= GetElement<AudioSource>("*/AudioPaintingOnlyExplosion");

		catController 		= GetElement<CatController>("*/Cat");
		watchMaxImages 		= GetElement<ImageSwitcher>("*/WatchMaxImages");
		painting 			= GetElement<ImageSwitcher>("*/Painting");
		cursorStartLocation = GetElement<Transform>("*/CursorStartLocation");
		selectionMarker 	= GetElement<SelectionMarker>("*/SelectionMarker");

		// The order sets the grid: row 0 holds continue, swag and home; row 1 holds Twitter, TV
		// and ad. Reordering it changes which button each arrow reaches.
		selectables = new DefaultButton[] { buttonContinue, buttonSwag, buttonHome, buttonTwitter, buttonTV, buttonAd };
	}

	// The continue and swag store gold frames belong to the state, which sets them after this.
	public void SetupLevelPainting(LevelObject pLevel, bool pGoldFrame)
	{
		// Images are zero-based, so level 1 shows image 0.
		painting.SetImage(pLevel.levelNumber - 1);
		paintingGoldFrame.enabled = pGoldFrame;
		textLevelNumber.text = pLevel.levelNumber.ToString();
	}

	public void ResetSelectedButton()
	{
		// Selects continue even when its object is inactive; the active check happens only in
		// Move.
		Select(0);
	}

	public void SelectionLeft() { Move(-1); }
	public void SelectionRight() { Move(1); }
	public void SelectionUp() { Move(-COLUMNS); }
	public void SelectionDown() { Move(COLUMNS); }

	private void Move(int pStep)
	{
		// A horizontal step must stay in the start row, and a vertical step only has to stay in
		// range. For example, from swag (1), moving right tries home (2); moving right from home
		// tries 3, which lies in row 1, so the loop stops. From swag, moving down tries TV (4) and
		// then 7, which is out of range. If TV is hidden, the selection stays put.
		for (int i = selected + pStep; i >= 0 && i < selectables.Length && (pStep % COLUMNS == 0 || i / COLUMNS == selected / COLUMNS); i += pStep)
		{
			// Uses activeSelf, so a button whose parent is inactive still counts as shown.
			if(selectables[i].gameObject.activeSelf)
			{
				Select(i);
				return;
			}
		}
	}

	private void Select(int pIndex)
	{
		selected = pIndex;
		// The marker follows the button's transform, not a copy of its position.
		selectionMarker.target = selectables[pIndex].transform;
	}
}
