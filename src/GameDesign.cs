/*
 * Holds tuning data for rewards, lives, flags and the ordered level list. The lives and flags
 * limits combine these numbers with the tiers owned through UnibillUtility. SetupLevels writes
 * number, dialogue key and previous and next links into each level, and validation checks levels,
 * dialogue keys for every used language, and reward entries.
 */
using System.Collections.Generic;
using RenvaTra.Globalization;
using RenvaTra.InCommon;
using RenvaTra.ProgrammableResource;
using UnityEngine;

public class GameDesign : PRScriptableObject
{
    public float adGoldFactor;
    public int costRefillLivesPS4;
    public int costRefillLivesOthers;
    /// <summary>
    /// Only the non-PS4 field is used; costRefillLivesPS4 is not read here.
    /// </summary>
    public int costRefillLives { get { return costRefillLivesOthers; } }

    public float dailyFirstMultiplier;
    public float goldDiminishingReturns;

    public int baseRewardForLevelCompletion;
    public int ps4LevelProgressBonus;
    public float ps4LevelMultiplier;

    public int rewardTimesLevelNumber;
    public int rewardPerUnusedLife;
    public float ps4LivesMultiplier;

    public float rewardGoldFrameMultiplier;

    public int baseLives;
    public int livesPerBoughtTier;

    public StringDatabase stringDatabase;


    public int[] flagsForTier;

    [System.Serializable]
    public struct DeathRewardPair
    {
        public int deathNumber;
        public int ps4;
        public int other;

        /// <summary>
        /// The ps4 value is not read here; only other is returned.
        /// </summary>
        public int goldReward { get { return other; } }
    }

    public DeathRewardPair[] deathAwards;

    /// <summary>
    /// Linear scan that returns the first entry whose deathNumber matches; unlisted deaths pay 0,
    /// so with entries for deaths 1 and 5, death 3 returns 0.
    /// </summary>
    public int AwardForDeath(int deathNumber)
    {
        for(int i = 0 ; i < deathAwards.Length ; i++)
        {
            if(deathAwards[i].deathNumber == deathNumber)
            {
                return deathAwards[i].goldReward;
            }
        }
        return 0;
    }


    /// <summary>
    /// Example: baseLives 3, two owned tiers, 2 lives per tier gives 3 + 2·2 = 7.
    /// </summary>
    public int GetMaxLives()
    {
        return baseLives + UnibillUtility.OwnedLifeTiers() * livesPerBoughtTier;
    }

    public int GetMaxLivesNextTier()
    {
        int max = GetMaxLives();
        // Adds one tier's lives only when a further tier exists to buy; otherwise the current
        // maximum is returned.
        if(UnibillUtility.GetNextLivesTier() != null)
        {
            max += livesPerBoughtTier;
        }
        return max;

    }


    public int GetMaxFlags()
    {
        // flagsForTier is indexed by the owned tier count, so index 0 is the limit with no tiers
        // and the array needs one entry per possible count.
        return flagsForTier[UnibillUtility.OwnedFlagTiers()];
    }

    public int GetMaxFlagsNextTier()
    {
        if(UnibillUtility.GetNextFlagsTier() != null)
        {
            // Reads the entry one past the owned count, so the array must hold an entry for the
            // next tier too.
            return flagsForTier[UnibillUtility.OwnedFlagTiers() + 1];
        }
        return GetMaxFlags();

    }


    public override void OnValidation ( OperationResultHandler pHandler )
    {
        base.OnValidation(pHandler);

        if(levels.Count == 0)
        {
            pHandler(new OperationResultMessage(){ success=false, message="No levels? that can't be right", source=this});
        }

        if(AssertNotNull(stringDatabase, "stringDatabase"))
        {
            foreach(LevelOrderObject level in levels)
            {
                Globalizer.usedLanguages.ForEach(p => 
                    {
                        string value = stringDatabase.GetFirstMatch(level.dialogueKey, p);
                        AssertTrue(!string.IsNullOrEmpty(value), string.Format("key {0} does not exist in language {1}", level.dialogueKey, p));
                    }
                );
            }
        }

        for(int i = 0 ; i < rewards.Count ; i++)
        {
            for(int x = 0 ; x < rewards[i].rewards.Count ; x++)
            {
                if(rewards[i].rewards[x].reward == null)
                {
                    pHandler(new OperationResultMessage(){ success=false, source=this, message=string.Format("Rewards[{0}, {1}] has null as reward!", i, x) });
                }
            }
        }
    }

    [System.Serializable]
    public struct LevelOrderObject
    {
        public LevelObject level;
        public string dialogueKey;
    }

    public List<LevelOrderObject> levels = new List<LevelOrderObject>();

    /// <summary>
    /// Links the levels in list order: with three levels, the numbers are 1, 2 and 3, the first has
    /// no required level, and the last has no next level.
    /// </summary>
    public void SetupLevels()
    {
        for(int i = 0 ; i < levels.Count ; i++)
        {
            // Resetting first clears links left by an earlier order, since the end levels skip the
            // assignments below.
            levels[i].level.levelNumber = 0;
            levels[i].level.requiredLevel = null;
            levels[i].level.nextLevel = null;
            levels[i].level.dialogueKey = levels[i].dialogueKey;

            levels[i].level.levelNumber = (i + 1);
            if(i > 0)
            {
                levels[i].level.requiredLevel = levels[i - 1].level;
            }

            if(i + 1 < levels.Count)
            {
                levels[i].level.nextLevel = levels[i + 1].level;
            }
        }

    }



    [System.Serializable]
    public struct Reward
    {
        public SwagItem reward;
        public string levelName;
        public int cost;
    }

    [System.Serializable]
    public struct RewardGroup
    {
        public List<Reward> rewards;
    }


    public List<RewardGroup> rewards = new List<RewardGroup>();
}
