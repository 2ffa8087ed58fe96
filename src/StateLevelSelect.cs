/*
 * Runs the level-select screen. Begin starts menu music with stem 1, shows the level list,
 * wallpaper and pointer, and wires each level button. It also scans every level's record to decide
 * whether the one-life challenge and time attack buttons appear or only a progress count is shown.
 * Picking a level or a challenge clears the button callbacks, sets session.mode and the exit
 * sequence, then changes state, tearing down first when another scene is loaded. A purchase
 * restore listens for the billing event only until one result arrives.
 */
using RenvaTra.Applications;
using UnityEngine;
using System;

public class StateLevelSelect : StateGUIBase
{
    private int menuMusic = 1;

    private ViewWallpaper viewWallpaper;
    private ViewLevelSelect viewLevelSelect;
    private ViewInfoMessage viewInfoMessage;

    private GameDesign gameDesign;

    public override void Begin()
    {
        base.Begin();
        gameDesign = moduleGlobal.database.GetFirstAttribute<GameDesign>();

        session.musicPlayer.SetNextMusicMenu();
        session.musicPlayer.PlayIfNew();
        session.musicPlayer.AddStemRequest(this, menuMusic);
        
        viewWallpaper = moduleGUI.viewManager.GetView<ViewWallpaper>();
        viewLevelSelect = moduleGUI.viewManager.GetView<ViewLevelSelect>();
        viewInfoMessage = moduleGUI.viewManager.GetView<ViewInfoMessage>();
        // Until a later message sets its own handler, pressing the info message button does
        // nothing.
        viewInfoMessage.button.onReleaseInside = (x) =>
        {
        };
        moduleGUI.viewManager.SetShowingViews
        (
            viewLevelSelect,
            viewWallpaper,
            moduleGUI.viewManager.GetView<ViewPointer>()
        );
        viewLevelSelect.buttonBack.onReleaseInside = GotoHome;
        viewLevelSelect.buttonRestorePurchases.onReleaseInside = RestorePurchases;

        // bestTimesTotal counts levels whose bestTime is not 1e+09f. fewestDeathsTotal counts only
        // those among them with zero deaths.
        int fewestDeathsTotal = 0;
        int bestTimesTotal = 0;

        for (int i = 0; i < viewLevelSelect.buttonArrayLevels.Length; i++)
        {
            var levelButton = viewLevelSelect.buttonArrayLevels[i];
            // A level is open if it has no required level, or if the required level's bestTime is
            // anything but the 1e+09f value.
            bool unlocked = levelButton.levelObject.requiredLevel == null || levelButton.levelObject.requiredLevel.bestTime != 1e+09f;
            levelButton.Setup(unlocked);

            if (levelButton.levelObject.bestTime != 1e+09f)
            {
                bestTimesTotal++;
                if (levelButton.levelObject.fewestDeaths == 0)
                {
                    fewestDeathsTotal++;
                }
            }

            // levelButton and unlocked are declared inside the loop body, so each lambda keeps its
            // own iteration's values. A press on a locked button is ignored.
            viewLevelSelect.buttonArrayLevels[i].onReleaseInside = (finger) =>
            {
                if (unlocked)
                {
                    GotoLevel(levelButton.levelObject);
                }
            };
        }

        bool completedChallenge = true;
        bool completedTimeAttack = true;
        // Both modes need every level to have a bestTime other than 1e+09f, so the first level
        // without one clears both flags and stops the scan. The one-life challenge also needs zero
        // fewest deaths everywhere. For example, three timed levels with deaths 0, 2, 0 open time
        // attack only.
        for (int i = 0; i < gameDesign.levels.Count; i++)
        {
            var level = gameDesign.levels[i].level;
            if (level.bestTime == 1e+09f)
            {
                // Can't have been played yet
                completedChallenge = false;
                completedTimeAttack = false;
                break;
            }
            if (level.fewestDeaths > 0)
            {
                completedChallenge = false;
            }
        }
        
        if (completedChallenge)
        {
            viewLevelSelect.foreshadowingOneLifeChallenge.SetActive(false);
            viewLevelSelect.buttonOneLifeChallenge.gameObject.SetActive(true);

            // Negative stored values show as 0, e.g. "0/12" with twelve levels.
            viewLevelSelect.textOneLifeChallenge.text = string.Format("{0}/{1}", Mathf.Max(session.furthestOneLifeChallenge, 0), gameDesign.levels.Count);
            viewLevelSelect.buttonOneLifeChallenge.onReleaseInside = (finger) => { StartOneLifeChallenge(); };
        
        }
        else
        {
            viewLevelSelect.foreshadowingOneLifeChallenge.SetActive(true);
            viewLevelSelect.textForeshadowingOneLifeChallenge.text = string.Format("{0}/{1}", fewestDeathsTotal, gameDesign.levels.Count);

            viewLevelSelect.buttonOneLifeChallenge.gameObject.SetActive(false);
            // The hidden button gets an empty handler so it no longer starts the challenge.
            viewLevelSelect.buttonOneLifeChallenge.onReleaseInside = (finger) => { };
        
        }


        if (completedTimeAttack)
        {
            viewLevelSelect.foreshadowingTimeAttack.SetActive(false);
            viewLevelSelect.buttonTimeAttack.gameObject.SetActive(true);

            viewLevelSelect.textTimeAttack.text = GetChallengeTimeString(session.fastestTimeAttack);
            viewLevelSelect.buttonTimeAttack.onReleaseInside = (finger) => { StartTimeAttack(); };
        
        }
        else
        {
            viewLevelSelect.foreshadowingTimeAttack.SetActive(true);
            viewLevelSelect.textForeshadowingTimeAttack.text = string.Format("{0}/{1}", Mathf.Max(bestTimesTotal, 0), gameDesign.levels.Count);

            viewLevelSelect.buttonTimeAttack.gameObject.SetActive(false);
            viewLevelSelect.buttonTimeAttack.onReleaseInside = (finger) => { };
        }
    }

    public override void End()
    {
        base.End();

        session.musicPlayer.RemoveStemRequest(this, menuMusic);
    }

    private void RestorePurchases(RenvaTra.MultiTouch.FingerSession pSession)
    {
        // The restore listener is attached before the connecting message appears, and
        // restoreTransactions runs only once that message's transition has finished.
        if (CheckInternetConnection.HasAccessToInternet())
        {
            StartListenToRestore();
            viewInfoMessage.TransitionIn(viewInfoMessage.keyConnecting, () =>
            {
                Unibiller.restoreTransactions();
            });
        }
        else
        {
            viewInfoMessage.TransitionIn(viewInfoMessage.keyNoInternet, () =>
            {
                viewInfoMessage.button.onReleaseInside = (x) =>
                {
                    viewInfoMessage.TransitionOut(null);
                };
            });
        }
    }

    private void StartListenToRestore()
    {
        Unibiller.onTransactionsRestored += OnTransactionsRestored;
    }

    private void StopListenToRestore()
    {
        Unibiller.onTransactionsRestored -= OnTransactionsRestored;
    }

    private void OnTransactionsRestored(bool successful)
    {
        // Unsubscribing first means each restore request gets one answer. The message reports
        // either restored purchases or nothing to restore, and its button is rewired to close it.
        StopListenToRestore();

        string theKey = viewInfoMessage.keyNothingToRestore;
        if (successful)
        {
            theKey = viewInfoMessage.keyPurchasesRestored;
        }
        viewInfoMessage.TransitionIn(theKey, () =>
        {
            viewInfoMessage.button.onReleaseInside = (x) =>
            {
                viewInfoMessage.TransitionOut(null);
            };
        });
    }

    private void GotoHome(RenvaTra.MultiTouch.FingerSession finger)
    {
        ClearButtonCallbacks();
        
        viewLevelSelect.sequenceOut = viewLevelSelect.sequenceOutDefault;
        ChangeState(new StateHome(session, moduleGlobal.database.GetFirstAttribute<GameDesign>().levels, false, false));
    }

    private void GotoLevel(LevelObject level)
    {
        ClearButtonCallbacks();

        viewLevelSelect.sequenceOut = viewLevelSelect.sequenceOutNoMoves;

        session.mode = ApplicationSession.Mode.Normal;
        // If the level's scene is already loaded, the game starts directly. Otherwise
        // StateGameTeardown runs first and is handed the startup state to move to next.
        if (level.sceneName == session.currentLevelName)
        {
            ChangeState(new StateGameStartup(level.sceneName, false));
        }
        else
        {
            ChangeState(new StateGameTeardown(new StateGameStartup(level.sceneName, false), false));
        }
    }

    /// <summary>
    /// Empty handlers on the back, restore and level buttons mean presses during the state change
    /// start nothing else.
    /// </summary>
    private void ClearButtonCallbacks()
    {
        viewLevelSelect.buttonBack.onReleaseInside = (x) => { };
        viewLevelSelect.buttonRestorePurchases.onReleaseInside = (x) => { };
        for (int i = 0; i < viewLevelSelect.buttonArrayLevels.Length; i++)
        {
            viewLevelSelect.buttonArrayLevels[i].onReleaseInside = (finger) => { };
        }
    }

    public override void Update()
    {
        base.Update();
    }

    private void StartOneLifeChallenge()
    {
        ClearButtonCallbacks();

        viewLevelSelect.sequenceOut = viewLevelSelect.sequenceOutNoMoves;

        session.mode = ApplicationSession.Mode.OneLifeChallange;
        // The one-life challenge and StartTimeAttack both start from the first entry of
        // gameDesign.levels. They use GotoLevel's scene check but pass true to StateGameStartup.
        var level = gameDesign.levels[0].level;
        if (level.sceneName == session.currentLevelName)
        {
            ChangeState(new StateGameStartup(level.sceneName, true));
        }
        else
        {
            ChangeState(new StateGameTeardown(new StateGameStartup(level.sceneName, true), false));
        }
    }

    private void StartTimeAttack()
    {
        ClearButtonCallbacks();

        viewLevelSelect.sequenceOut = viewLevelSelect.sequenceOutNoMoves;

        session.mode = ApplicationSession.Mode.TimeAttack;
        var level = gameDesign.levels[0].level;
        if (level.sceneName == session.currentLevelName)
        {
            ChangeState(new StateGameStartup(level.sceneName, true));
        }
        else
        {
            ChangeState(new StateGameTeardown(new StateGameStartup(level.sceneName, true), false));
        }
    }

    /// <summary>
    /// Formats seconds as mm:ss.cc, with hh: in front when there is at least one hour. Hundredths
    /// are milliseconds times 0.1, truncated. For example, 75.5 s gives "01:15.50" and 3725.25 s
    /// gives "01:02:05.25". The value 1e+09f gives an empty string.
    /// </summary>
    private string GetChallengeTimeString(float time)
    {
        if (time == 1e+09f)
        {
            return string.Empty;
        }

        var timeSpan = TimeSpan.FromSeconds(time);
        if (timeSpan.Hours > 0)
        {
            return string.Format("{0:00}:{1:00}:{2:00}.{3:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds, (int)(timeSpan.Milliseconds * 0.1f));
        }
        return string.Format("{0:00}:{1:00}.{2:00}", timeSpan.Minutes, timeSpan.Seconds, (int)(timeSpan.Milliseconds * 0.1f));
    }
}
