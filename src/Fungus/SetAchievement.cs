/*
 * A command that reports achievement or stat progress to Steam through SteamManager, then
 * continues. Exactly one branch runs per entry, chosen in order: unlock the achievement, report
 * its progress, or update a stat on its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fungus
{
    [CommandInfo("Narrative",
                 "SetAchievement",
                 "Set a steam achievement value")]
    [AddComponentMenu("")]
    public class SetAchievement : Command
    {
        [Tooltip("The internal name of the achievement (set on steamworks).")]
        [SerializeField] public string API_ID = string.Empty;

        [SerializeField] [Tooltip("Set achievement to trigger...")]
        public bool achieved = false;

        [SerializeField] public string API_STAT_ID = "STAT_ID";

        [SerializeField] [Tooltip("Set achievement to trigger...")]
        public bool increment = false;

        [SerializeField] [Tooltip("Set progress state count")]
        public int current_progress = 0;  

        [SerializeField] [Tooltip("Set progress state max value")]
        public int max_progress = 0;   
    
        public override void OnEnter()
        {
            // When achieved is set, the unlock call runs even if API_ID is empty, and no stat is
            // touched.
            if (achieved)
            {
                SteamManager.SetAchievement(API_ID);
            }
            else if ( (API_ID != null) && (API_ID != string.Empty) && (API_ID != "ACHIEVEMENT_ID"))
            {
                // Reached only if API_ID is non-null, non-empty and not "ACHIEVEMENT_ID". Example:
                // current 3 and max 10 report progress of 3 out of 10.
                SteamManager.SetAchievementProgress(API_ID, API_STAT_ID, current_progress, max_progress, false);
            }
            else if ((API_STAT_ID != null) && (API_STAT_ID != string.Empty))
            {
                // Reached only if API_ID failed the checks above and API_STAT_ID is non-empty.
                // increment ignores current_progress, while the else branch writes
                // current_progress directly.
                if (increment)
                {
                    SteamManager.IncrementStat(API_STAT_ID);
                }
                else
                {
                    SteamManager.SetStat(API_STAT_ID, current_progress);
                }
            }

            Continue();
        }

        public override string GetSummary()
        {
            return API_ID;
        }

        public override Color GetButtonColor()
        {
            return new Color32(50, 50, 50, 255);
        }
    }
}
