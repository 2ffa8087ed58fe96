/*
 * Achievement service that only logs each report to the Unity console in yellow. As an iterator,
 * it logs when the result is first enumerated, not when Report is called, and then yields nothing.
 */
using UnityEngine;
using System.Collections;

using RenvaTra.InCommon;

using RenvaTra.Globalization;

namespace RenvaTra.Services
{
    public class DefaultAchievementService : IAchievementsService
    {
        public IEnumerable Report(int id, string name)
        {
            Debug.Log(string.Format("<color=yellow>Achievement reported - id:{0} name:{1}</color>", id, name));
            yield break;
        }
    }
}
