/*
 * Keeps a single live instance that reports each achievement type to the achievements service at
 * most once per run. Each report is an enumerable queued on a chain reaction that Update advances
 * every frame, so a report can span several frames. The service is fetched in Awake, so
 * AwardAchievement relies on Awake having run first.
 */
using UnityEngine;
using System.Collections.Generic;


using RenvaTra.Services;
using RenvaTra.ChainReactions;

public class AchievementManager : MonoBehaviour
{
    public const float TIME_ALL_LEVELS = 9 * 60f;
    public const float TIME_TIME_ATTACK = 9 * 60f;

    public enum AchievementTypes
    {
        BeatLevel_1,
        BeatLevel_10,
        GetGoldFrame_1,
        Invisible,
        TimeAllLevels,
        GetGoldFrame_10,
        OneLifeChallenge,
        TimeAttack
    }


    public static AchievementManager Instance;

    IAchievementsService service = null;

    ChainReaction achievementReactor = new ChainReaction();


    List<AchievementTypes> awardedAchivements = new List<AchievementTypes>();

    void Awake()
    {
        if(Instance != null)
        {
            // Only this component is destroyed, not its GameObject, and the first instance stays
            // as Instance.
            Destroy(this);
            return;
        }
        else
        {
            Instance = this;
            service = Achievements.GetService();
        }
    }

    public void AwardAchievement(AchievementTypes achievement)
    {
        // The list is in memory only, so an achievement can be reported again after a restart.
        if(awardedAchivements.Contains(achievement))
        {
            return;
        }

        awardedAchivements.Add(achievement);
        achievementReactor.AddEnumerable(service.Report((int)achievement, achievement.ToString()));
    }

    void Update()
    {
        achievementReactor.Update();
    }
}
