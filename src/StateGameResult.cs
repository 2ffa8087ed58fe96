/*
 * Runs the level-complete screen as one application state: Begin reads the finished session,
 * updates the level's records, works out new unlocks and a possible discount item, pays gold and
 * achievements, and wires every button on ViewGameResult. The buttons then leave through
 * StateGameTeardown to the next level, home, the swag store, the ending or a tweeting flow. A
 * tweeting flow returns here through a new StateGameResult(true), which skips the intro and so
 * pays no gold twice. Update blocks input while a rewarded ad runs, resumes paused music one frame
 * later and, once hasSkipped is set, drives menu navigation and an eleven-step input sequence.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using System.Collections;
using System.Collections.Generic;
using RenvaTra.Applications;
using RenvaTra.MultiTouch;
using RenvaTra.ChainReactions;

public class StateGameResult : StateGUIBase
{
    /// <summary>
    /// Holds the rewarded-ad coroutine; Update pumps it every frame and ignores input while it
    /// still has entries.
    /// </summary>
    ChainReaction adsChainReaction = new ChainReaction();

    /// <summary>
    /// Stem id passed to the music player. The same value must go to RemoveStemRequest in End.
    /// </summary>
    int resultMusic = 16;
    /// <summary>
    /// Gold paid by AwardGold, kept as the base for the ad bonus in OnAdsEnd. It stays 0 when the
    /// intro is skipped.
    /// </summary>
    int goldAwarded;
    /// <summary>
    /// Progress through the input sequence checked in Update, from 0 to 10.
    /// </summary>
    int cheatIndex;
    /// <summary>
    /// Frames left before music resumes. Setting it to 1 makes the next unblocked Update call Play.
    /// </summary>
    int resumeMusicInUpdates;

    ViewGameResult viewGameResult;
    ViewWallpaper viewWallpaper;

    bool skipIntro;
    /// <summary>
    /// Gates Update's input handling. It is true from the start only when the intro is skipped,
    /// otherwise OnNextPressed sets it.
    /// </summary>
    bool hasSkipped;

    /// <summary>
    /// Items to be shown as new this result: those already waiting for unlock plus locked rewards
    /// of this level.
    /// </summary>
    List<SwagItem> unlocks;
    SwagItem discountItem;

    /// <summary>
    /// True when the level was last completed on an earlier calendar day. It must be read in Begin
    /// before AwardGold overwrites lastCompletedDate.
    /// </summary>
    bool newDay;
    GameDesign gameDesign;

    bool setCursor;

    /// <summary>
    /// skipIntro is used when returning from the tweeting flow: no painting sequence, no gold, and
    /// navigation input is live at once. setCursor moves the emulated cursor to the view's start
    /// point.
    /// </summary>
    public StateGameResult(bool skipIntro = false, bool setCursor = false)
    {
        this.skipIntro = skipIntro;
        hasSkipped = skipIntro;
        this.setCursor = setCursor;
    }

    public override System.Collections.IEnumerable PreloadRoutine()
    {
        yield return base.PreloadRoutine();

        // Loads the game scene, or reuses it if already present, before Begin runs. The callback
        // does nothing.
        yield return LoadOrGetScene<GameRoot>("SceneGame", true, (x) =>
            {
            }
        );
    }

    public override void Begin()
    {
        base.Begin();

        // Compares dates only, so a replay later on the same day is not a new day.
        newDay = session.gameSession.currentLevel.lastCompletedDate.Date != DateTime.Today;

        session.musicPlayer.AddStemRequest(this, resultMusic);
        gameDesign = moduleGlobal.database.GetFirstAttribute<GameDesign>();

        session.everyplay.StopRecording();

        // levelNumber is 1-based, so level 1 reads rewards[0].
        int levelIndex = session.gameSession.currentLevel.levelNumber - 1;
        List<GameDesign.Reward> rewards = gameDesign.rewards[levelIndex].rewards;

        unlocks = new List<SwagItem>();
        unlocks.AddRange(session.swagInventory.GetAll(SwagItem.Availability.WAITING_FOR_UNLOCK));

        // Adds each LOCKED reward not already listed and tags it for unlocking. The Contains check
        // stops duplicates when a reward is already waiting. Rewards in any other state are
        // skipped.
        for(int i = 0; i < rewards.Count; i++)
        {
            if(!unlocks.Contains(rewards[i].reward))
            {
                if(rewards[i].reward.availability == SwagItem.Availability.LOCKED)
                {
                    rewards[i].reward.TagForUnlocking();
                    unlocks.Add(rewards[i].reward);
                }
            }
        }

        // A discount item is only chosen for a deathless run. It is picked from unlocked but
        // unbought items, excluding this result's unlocks, and may be null.
        if(session.gameSession.deaths == 0)
        {
            discountItem = session.swagInventory.GetRandomItem(SwagItem.Availability.UNLOCKED_NOT_BOUGHT, unlocks.ToArray());
        }

        LevelObject level = session.gameSession.currentLevel;
        // Saved before it is overwritten so the first-completion dialogue check below can see
        // whether the level had been beaten before.
        float previousBest = level.bestTime;

        // The all-levels time check runs only when this run sets a new best time.
        if(level.currentTime < level.bestTime)
        {
            level.bestTime = level.currentTime;

            //update achievement "Play through all levels in under 9 minutes;
            bool areAllEligible = true;
            float totalTime = 0;
            // Sums every level's best time. It stops at the first level whose best time still
            // equals 1e9f, which makes the achievement impossible this time.
            for(int i = 0; i < gameDesign.levels.Count; i++)
            {
                LevelObject levelObject = gameDesign.levels[i].level;
                if(levelObject.bestTime == 1e9f)
                {
                    areAllEligible = false;
                    break;
                }
                totalTime += levelObject.bestTime;
            }

            Debug.Log("eligible: " + areAllEligible + " time: " + totalTime);
            if(areAllEligible && totalTime < AchievementManager.TIME_ALL_LEVELS)
            {
                AchievementManager.Instance.AwardAchievement(AchievementManager.AchievementTypes.TimeAllLevels);
            }
        }
       
        // A fewestDeaths of -1 is always replaced, otherwise only a lower count replaces it.
        if(level.fewestDeaths == -1 || session.gameSession.deaths < level.fewestDeaths)
        {
            level.fewestDeaths = session.gameSession.deaths;
        }

        viewGameResult = moduleGUI.viewManager.GetView<ViewGameResult>();
        viewWallpaper = moduleGUI.viewManager.GetView<ViewWallpaper>();

        viewGameResult.SetupLevelPainting(level, session.gameSession.deaths == 0);

        moduleGUI.viewManager.SetShowingViews(viewGameResult, viewWallpaper, moduleGUI.viewManager.GetView<ViewPointer>());
        viewGameResult.ResetSelectedButton();

        // On a normal entry the painting sequence plays, then the daily-bonus sequence on a new
        // day, and gold and achievements are paid. On re-entry from tweeting, only the cat's kill
        // timer resumes, undoing the pause made in GotoTwitter.
        if(!skipIntro)
        {
            hasSkipped = false;
            viewGameResult.sequencePainting.Play(() =>
                {
                    if(newDay)
                    {
                        viewGameResult.sequenceDailyBonus.Play();
                    }
                }
            );

            AwardGold();
            AwardAchievements();

            viewGameResult.audioPaintingExplosion.PlayDelayed(0.2f);
        }
        else
        {
            viewGameResult.catController.ResumeKillTimer();
        }

        viewGameResult.inputBlocker.gameObject.SetActive(false);

        // The ad button is shown only if an ad is ready now. Otherwise it gets a no-op handler so
        // an old OnAdsPressed cannot fire.
        if(Advertisement.IsReady())
        {
            viewGameResult.buttonAd.gameObject.SetActive(true);
            viewGameResult.buttonAd.onReleaseInside = OnAdsPressed;
        }
        else
        {
            viewGameResult.buttonAd.gameObject.SetActive(false);
            viewGameResult.buttonAd.onReleaseInside = (FingerSession x) =>
            {

            };
        }

        viewGameResult.adBonusContainer.gameObject.SetActive(false);

        viewGameResult.buttonNext.onReleaseInside = OnNextPressed;
        viewGameResult.buttonTwitter.onReleaseInside = GotoTwitter;

        // The final level beaten for the first time, with the best time still 1e9f before this
        // run, gets a special cat line. Other completions use the level's own dialogue key.
        if(level.nextLevel == null && previousBest == 1e9f)
        {
            viewGameResult.dialogueText.key = "cat_quote_win_first_game_complete";
        }
        else
        {
            viewGameResult.dialogueText.key = level.dialogueKey;
        }
        viewGameResult.dialogueText.ApplyAllContexts();

        viewGameResult.textTime.text = level.GetCurrentTimeAsString();
        viewGameResult.textLevelNumber.text = level.levelNumber.ToString();

        // Counts of 10000 or more show as ">9999"; 42 deaths shows "x 42".
        if(session.gameSession.deaths >= 10000)
        {
            viewGameResult.textDeaths.text = ">9999";
        }
        else
        {
            viewGameResult.textDeaths.text = string.Format("x {0}", session.gameSession.deaths.ToString());
        }

        // With new unlocks, the swag button is hidden and Continue leads to the swag store, so the
        // unlocks are seen before moving on. Gold tags and frames only appear when a discount item
        // exists.
        bool hasNew = unlocks.Count > 0;

        viewGameResult.iconSwag.enabled = hasNew;
        viewGameResult.goldFrameSwagStore.enabled = !hasNew && discountItem != null;
        viewGameResult.goldTagContinue.enabled = hasNew && discountItem != null;
        viewGameResult.goldTagSwagStore.enabled = !hasNew && discountItem != null;
        viewGameResult.buttonSwag.gameObject.SetActive(!hasNew);

        if(hasNew)
        {
            viewGameResult.buttonSwag.onReleaseInside = (FingerSession x) =>
            {
                // Do nothing because it doesn't have a destination
            };
        }
        else
        {
            viewGameResult.buttonSwag.onReleaseInside = GotoSwagStore;
        }

        // Last level: Continue goes to the ending, or to the store when there are unlocks, and the
        // home button shows only without unlocks. Other levels: home is hidden and disarmed, and
        // Continue goes to the next level or the store.
        if(level.nextLevel == null)
        {
            viewGameResult.buttonHome.gameObject.SetActive(!hasNew);
            viewGameResult.buttonHome.onReleaseInside = GotoHome;

            viewGameResult.iconNext.enabled = false;
            viewGameResult.iconCake.enabled = !hasNew;
            viewGameResult.goldFrameContinue.enabled = true;

            if(hasNew)
            {
                viewGameResult.buttonContinue.onReleaseInside = GotoSwagStore;
            }
            else
            {
                viewGameResult.buttonContinue.onReleaseInside = GotoFinishGame;
            }
        }
        else
        {
            viewGameResult.buttonHome.gameObject.SetActive(false);
            viewGameResult.buttonHome.onReleaseInside = (FingerSession finger) =>
            {

            };

            viewGameResult.iconNext.enabled = !hasNew;
            viewGameResult.iconCake.enabled = false;
            viewGameResult.goldFrameContinue.enabled = hasNew && discountItem != null;

            if(hasNew)
            {
                viewGameResult.buttonContinue.onReleaseInside = GotoSwagStore;
            }
            else
            {
                viewGameResult.buttonContinue.onReleaseInside = GotoNextLevel;
            }
        }

        viewGameResult.watchMaxImages.SetImage(session.settingsFetcher.watchMaxDieIndex);
        viewGameResult.buttonTV.onReleaseInside = GotoWatchMax;
        viewGameResult.sequenceWatchMax.Play();
        viewGameResult.tvText.key = viewGameResult.keyTVNoEveryplay;

        if(viewGameResult.sequenceShareVideo.isPlaying)
        {
            viewGameResult.sequenceShareVideo.Stop();
        }
        // The new-video badge shows while the latest index is above the last one the player
        // opened; GotoWatchMax raises the seen index.
        viewGameResult.groupNewVideo.SetActive(session.lastSeenMaxIndex < session.settingsFetcher.watchMaxDieIndex);

        viewGameResult.tvText.ApplyAllContexts();

        // Saves after all record, date and gold changes made above.
        session.SaveAll(gameDesign.levels);

        if(setCursor)
        {
            // Turns the start marker's offset from the view into screen pixels around the centre.
            // For example, on a 1920x1080 screen the offset is added to (960, 540).
            ControllerEmulatedFingerSession.SetPosition(viewGameResult.cursorStartLocation.position - viewGameResult.transform.position + new Vector3(0.5f * Screen.width, 0.5f * Screen.height, 0));
        }
    }

    /// <summary>
    /// Gold = (base + rewardTimesLevelNumber*(level-1) + rewardPerUnusedLife*extraLives) * diminish
    /// * goldFrame, then times dailyFirst. Example: base 10, level 3 at 5 each gives 10, 2 lives at
    /// 3 gives 6, so the sum is 26. With diminish 0.5 and goldFrame 2 this is 26. A daily
    /// multiplier of 1.5 shows +13 bonus and +26 gold, and credits ceil(39) = 39.
    /// </summary>
    void AwardGold()
    {
        // A new day resets the level's diminishing factor to 1 before it is read, so the first
        // clear of the day is paid in full.
        if(newDay)
        {
            session.gameSession.currentLevel.goldDiminishingReturns = 1;
        }

        int baseReward = gameDesign.baseRewardForLevelCompletion;
        int levelReward = (gameDesign.rewardTimesLevelNumber * (session.gameSession.currentLevel.levelNumber - 1));
        int extraLivesReward = (gameDesign.rewardPerUnusedLife * session.gameSession.extraLives);
        float diminish = session.gameSession.currentLevel.goldDiminishingReturns;
        float dailyFirst = 1;
        float goldFrame = 1;

        if(session.gameSession.deaths == 0)
        {
            goldFrame = gameDesign.rewardGoldFrameMultiplier;
        }

        if(newDay)
        {
            dailyFirst = gameDesign.dailyFirstMultiplier;
        }
        else
        {
            // Repeat clears on the same day shrink the factor for the next clear. The current
            // clear still uses the value read above.
            session.gameSession.currentLevel.goldDiminishingReturns *= gameDesign.goldDiminishingReturns;
        }

        session.gameSession.currentLevel.lastCompletedDate = DateTime.Now;

        float total = (baseReward + levelReward + extraLivesReward) * diminish * goldFrame;

        // Shows only the daily extra part. It is 0 when dailyFirst is 1.
        viewGameResult.textDailyBonusNumber.text = string.Format("+{0}", Mathf.CeilToInt(total * (dailyFirst - 1)));
        viewGameResult.textGoldBonus.text = string.Format("+{0}", Mathf.CeilToInt(total));
        goldAwarded = Mathf.CeilToInt(total * dailyFirst);
        Unibiller.CreditBalance("Gold", goldAwarded);
    }

    /// <summary>
    /// Counts over all levels, not just this one. Beaten means a best time other than 1e9f, and a
    /// gold frame means a zero-death record. Each threshold calls AwardAchievement on every visit.
    /// </summary>
    void AwardAchievements()
    {
        int numBeaten = 0;
        int numGoldFrame = 0;
        for(int i = 0; i < gameDesign.levels.Count; i++)
        {
            if(gameDesign.levels[i].level.bestTime != 1e9f)
            {
                numBeaten++;
            }

            if(gameDesign.levels[i].level.fewestDeaths == 0)
            {
                numGoldFrame++;
            }
        }

        if(numBeaten >= 1)
        {
            AchievementManager.Instance.AwardAchievement(AchievementManager.AchievementTypes.BeatLevel_1);
        }
        if(numBeaten >= 10)
        {
            AchievementManager.Instance.AwardAchievement(AchievementManager.AchievementTypes.BeatLevel_10);
        }
        if(numGoldFrame >= 1)
        {
            AchievementManager.Instance.AwardAchievement(AchievementManager.AchievementTypes.GetGoldFrame_1);
        }
        if(numGoldFrame >= 10)
        {
            AchievementManager.Instance.AwardAchievement(AchievementManager.AchievementTypes.GetGoldFrame_10);
        }
    }

    /// <summary>
    /// Like the other Goto handlers, it turns on the input blocker before changing state so no
    /// second press starts another transition.
    /// </summary>
    void GotoLevelSelect(FingerSession finger)
    {
        viewGameResult.inputBlocker.gameObject.SetActive(true);
        ChangeState(new StateGameTeardown(new StateLevelSelect()));
    }

    /// <summary>
    /// Falls back to the home state when there is no next level.
    /// </summary>
    void GotoNextLevel(FingerSession finger)
    {
        if(viewGameResult.sequencePaintingPost.isPlaying)
        {
            viewGameResult.sequencePaintingPost.Stop();
        }
        viewGameResult.inputBlocker.gameObject.SetActive(true);

        LevelObject nextLevel = session.gameSession.currentLevel.nextLevel;
        if(nextLevel == null)
        {
            ChangeState(new StateGameTeardown(new StateHome(session, gameDesign.levels, false, false)));
        }
        else
        {
            ChangeState(new StateGameTeardown(new StateGameStartup(nextLevel.sceneName)));
        }
    }

    void GotoSwagStore(FingerSession pSession)
    {
        if(viewGameResult.sequencePaintingPost.isPlaying)
        {
            viewGameResult.sequencePaintingPost.Stop();
        }
        viewGameResult.inputBlocker.gameObject.SetActive(true);

        // The state change waits for the view's exit transition. The store then returns to the
        // next level (NEXT icon), the ending when unlocks exist (CAKE), or home (HOME).
        viewGameResult.TransitionOut(() =>
            {
                LevelObject nextLevel = session.gameSession.currentLevel.nextLevel;
                if(nextLevel != null)
                {
                    ChangeState(new StateGameTeardown(new StateSwagStore(new StateGameStartup(nextLevel.sceneName), discountItem, unlocks.ToArray(), StateSwagStore.Icon.NEXT)));
                }
                else if(unlocks.Count > 0)
                {
                    ChangeState(new StateGameTeardown(new StateSwagStore(new StateGameFinished(), discountItem, unlocks.ToArray(), StateSwagStore.Icon.CAKE)));
                }
                else
                {
                    ChangeState(new StateGameTeardown(new StateSwagStore(new StateHome(session, gameDesign.levels, false, false), discountItem, unlocks.ToArray(), StateSwagStore.Icon.HOME)));
                }
            }
        );
    }

    void GotoFinishGame(FingerSession finger)
    {
        viewGameResult.inputBlocker.gameObject.SetActive(true);
        ChangeState(new StateGameTeardown(new StateGameFinished()));
    }

    void GotoHome(FingerSession finger)
    {
        viewGameResult.inputBlocker.gameObject.SetActive(true);
        ChangeState(new StateGameTeardown(new StateHome(session, gameDesign.levels, false, false)));
    }

    /// <summary>
    /// Does nothing while the cat is dead or dying. With no internet, an info message opens whose
    /// button only becomes a close action after its transition in ends.
    /// </summary>
    void GotoTwitter(FingerSession finger)
    {
        if(viewGameResult.catController.CheckDeadOrDying())
        {
            return;
        }

        if(!CheckInternetConnection.HasAccessToInternet())
        {
            ViewInfoMessage viewInfoMessage = moduleGUI.viewManager.GetView<ViewInfoMessage>();

            viewInfoMessage.button.onReleaseInside = (FingerSession x) =>
            {
            };

            viewInfoMessage.TransitionIn(viewInfoMessage.keyNoInternet, () =>
                {
                    viewInfoMessage.button.onReleaseInside = (FingerSession x) =>
                    {
                        viewInfoMessage.TransitionOut();
                    };
                }
            );

            return;
        }

        // Return state after tweeting: the same screen with the intro skipped, so no gold is paid
        // again.
        ApplicationState gotoState = new StateGameResult(true);

        // With the bird already saved, the tweet starts only after the cat's poop finishes. If it
        // has already pooped, the press does nothing.
        if(session.savedTweetBird)
        {
            if(!viewGameResult.catController.hasPooped)
            {
                viewGameResult.inputBlocker.gameObject.SetActive(true);
                viewGameResult.catController.onPoopDone = () =>
                    {
                        ChangeState(new StateTweetingPre(gotoState, () =>
                            {
                                ChangeState(gotoState);
                            },
                            ViewTweeting.Mode.LEVEL, viewWallpaper, viewGameResult));
                    };
                viewGameResult.catController.FlagPoopReady();
            }
        }
        else
        {
            // Otherwise the save-bird tweet runs with the kill timer paused. On completion this
            // screen returns and the bird is marked saved.
            viewGameResult.inputBlocker.gameObject.SetActive(true);
            viewGameResult.catController.PauseKillTimer();
            ChangeState(new StateTweetingPre(gotoState, () =>
                {
                    ChangeState(gotoState);
                    viewGameResult.catController.SetBirdSaved(true);
                },
                ViewTweeting.Mode.SAVE_BIRD, viewWallpaper, viewGameResult));
        }
    }

    /// <summary>
    /// Same guards as the saved-bird path in GotoTwitter, but it only arms the poop and starts no
    /// tweet.
    /// </summary>
    void PS4TryBirdPoop()
    {
        if(viewGameResult.catController.CheckDeadOrDying() || !session.savedTweetBird || viewGameResult.catController.hasPooped)
        {
            return;
        }

        viewGameResult.catController.FlagPoopReady();
    }

    /// <summary>
    /// Builds level, time and deaths into a dictionary and opens the Everyplay sharing modal.
    /// </summary>
    void GotoEveryplay(FingerSession finger)
    {
        Dictionary<string, object> customData = new Dictionary<string, object>();

        customData.Add("Level", session.gameSession.currentLevel.levelNumber);
        customData.Add("Time", session.gameSession.time);
        customData.Add("Deaths", session.gameSession.deaths);
        session.everyplay.ShowSharingModal();
    }

    /// <summary>
    /// Records the index as seen so the badge stays off on later results. It then pauses music,
    /// which Update resumes one frame after the URL is opened.
    /// </summary>
    void GotoWatchMax(FingerSession finger)
    {
        session.lastSeenMaxIndex = session.settingsFetcher.watchMaxDieIndex;
        session.SaveLastSeenIndex();

        resumeMusicInUpdates = 1;
        session.musicPlayer.Pause();
        Application.OpenURL(session.settingsFetcher.watchMaxDieURL);
    }

    public override void End()
    {
        base.End();

        session.musicPlayer.RemoveStemRequest(this, resultMusic);
        // Clears every metronome listener, not only ones added by this state.
        moduleGlobal.signalMetronomeTick.ClearAllListeners();
    }

    /// <summary>
    /// Disarms the ad button first so it cannot start a second ad. It then blocks input and pauses
    /// music while the reward sequence runs and later calls OnAdsEnd.
    /// </summary>
    void OnAdsPressed(FingerSession finger)
    {
        viewGameResult.buttonAd.onReleaseInside = (FingerSession x) =>
        {

        };
        viewGameResult.inputBlocker.gameObject.SetActive(true);

        resumeMusicInUpdates = 1;
        session.musicPlayer.Pause();

        adsChainReaction.AddEnumerable(SWMDAds.RewardSequence(OnAdsEnd));
    }

    void OnAdsEnd(ShowResult result)
    {
        // Only a fully watched ad pays: ceil(goldAwarded * adGoldFactor). For example, 39 gold at
        // a factor of 0.5 gives 20. The ad button is hidden and input unblocked whatever the
        // result.
        if(result == ShowResult.Finished)
        {
            int goldAwardAd = Mathf.CeilToInt(goldAwarded * gameDesign.adGoldFactor);
            Unibiller.CreditBalance("Gold", goldAwardAd);
            viewGameResult.textGoldAdBonus.text = string.Format("+{0}", goldAwardAd);
            viewGameResult.adBonusContainer.SetActive(true);
        }

        viewGameResult.buttonAd.gameObject.SetActive(false);
        viewGameResult.inputBlocker.gameObject.SetActive(false);
    }

    /// <summary>
    /// Skips to the end of the intro and enables the input handling in Update. If the painting is
    /// cut short, the daily-bonus sequence is started here on a new day.
    /// </summary>
    void OnNextPressed(FingerSession finger)
    {
        hasSkipped = true;

        if(viewGameResult.sequencePainting.isPlaying)
        {
            viewGameResult.sequencePainting.Stop();

            if(newDay)
            {
                viewGameResult.sequenceDailyBonus.Play();
            }
        }

        if(viewGameResult.sequencePaintingPost.isPlaying)
        {
            viewGameResult.sequencePaintingPost.Stop();
        }

        // The post-painting sequence restarts from the beginning even if it was already playing.
        viewGameResult.sequencePaintingPost.Play();
        viewGameResult.audioPaintingExplosion.Stop();
        viewGameResult.audioPaintingOnlyExplosion.Play();

        // Starts the cat with the session's timer value and saved-bird flag.
        viewGameResult.catController.Setup(session.sheTime, session.savedTweetBird);

        // Disarmed after one press so the skip runs only once.
        viewGameResult.buttonNext.onReleaseInside = (FingerSession x) =>
            {
            };
    }

    public override void Update()
    {
        base.Update();

        // Pumped before the check, so the chain can finish; music and input wait until it is
        // empty.
        adsChainReaction.Update();
        if(adsChainReaction.Count > 0)
        {
            // Prevent any input until after we know if they've viewed an advert or not.
            return;
        }

        if(resumeMusicInUpdates > 0)
        {
            resumeMusicInUpdates--;
            if(resumeMusicInUpdates == 0)
            {
                session.musicPlayer.Play();
            }
        }

        // Each press first moves the selection. It also advances cheatIndex only when it is the
        // expected step and resets it otherwise: Up, Up, Down, Down, Left, Right, Left, Right,
        // Cancel, OK, then Command.
        if(hasSkipped)
        {
            if(session.input.SelectionLeft.WasPressed)
            {
                viewGameResult.SelectionLeft();
                if(cheatIndex == 4 || cheatIndex == 6)
                {
                    cheatIndex++;
                }
                else
                {
                    cheatIndex = 0;
                }
            }
            else if(session.input.SelectionRight.WasPressed)
            {
                viewGameResult.SelectionRight();
                if(cheatIndex == 5 || cheatIndex == 7)
                {
                    cheatIndex++;
                }
                else
                {
                    cheatIndex = 0;
                }
            }
            else if(session.input.SelectionUp.WasPressed)
            {
                viewGameResult.SelectionUp();
                if(cheatIndex == 0 || cheatIndex == 1)
                {
                    cheatIndex++;
                }
                else
                {
                    cheatIndex = 0;
                }
            }
            else if(session.input.SelectionDown.WasPressed)
            {
                viewGameResult.SelectionDown();
                if(cheatIndex == 2 || cheatIndex == 3)
                {
                    cheatIndex++;
                }
                else
                {
                    cheatIndex = 0;
                }
            }
            else if(session.input.SelectionCancel.WasPressed && cheatIndex != 10)
            {
                if(cheatIndex == 8)
                {
                    cheatIndex++;
                }
                else
                {
                    cheatIndex = 0;
                }
            }
            else if(session.input.SelectionOK.WasPressed)
            {
                if(cheatIndex == 9)
                {
                    cheatIndex++;
                }
                else
                {
                    cheatIndex = 0;
                }
            }
            else if(session.input.Command.WasPressed)
            {
                // Command at index 10 saves the bird, persists it and pauses the kill timer. Any
                // Command press resets the sequence.
                if(cheatIndex == 10)
                {
                    viewGameResult.catController.PauseKillTimer();
                    viewGameResult.catController.SetBirdSaved(true);
                    session.savedTweetBird = true;
                    session.SaveTweetData();
                }
                cheatIndex = 0;
            }
        }
    }
}
