/*
 * Creates one shared achievements service on first request and returns that same service on every
 * later call. Editor and player builds both get a DefaultAchievementService.
 */
using UnityEngine;

namespace RenvaTra.Services
{
    public class Achievements
    {
        private static IAchievementsService service = null;
        public static IAchievementsService GetService()
        {
            if(service != null)
            {
                return service;
            }

            if(Application.isEditor)
            {
                service = new DefaultAchievementService();
            }
            else
            {
                service = new DefaultAchievementService();
            }

            return service;
        }
    }
}
