/*
 * A command that broadcasts its stat name through a static event so listeners can create that dad
 * stat, then continues the block.
 */
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Narrative",
                 "DadStat",
                 "Use to create Dad stats.")]
    [AddComponentMenu("")]
    public class EmitDadStat : Command
    {
        [Tooltip("The Dad Stat to add points to.")]
        [SerializeField] public string stat = string.Empty;


        public delegate void DadStat(string stat);
        /// <summary>
        /// The event is shared by every EmitDadStat instance. With no subscribers, the stat string
        /// is simply dropped.
        /// </summary>
        public static event DadStat DadStatEvent;


        public override void OnEnter()
        {
            Debug.Log("Adding stats to proper dads.");

            if (DadStatEvent != null)
            {
                DadStatEvent.Invoke(stat);
            }

            Continue();
        }

        public override string GetSummary()
        {    
            if (stat != string.Empty)
            {
                return stat;
            }

            return stat;
        }

        public override Color GetButtonColor()
        {
            return new Color32(220, 120, 220, 255);
        }
    }
}
