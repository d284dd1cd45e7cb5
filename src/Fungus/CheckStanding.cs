/*
 * A command that writes four fixed percentages for one character into flowchart float variables,
 * then continues. The stat field only feeds the editor summary.
 */
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Narrative",
                 "CheckStanding",
                 "Use to check if a dad loves you or not.")]
    [AddComponentMenu("")]
    public class CheckStanding : Command
    {
        [Tooltip("The Dad Stat to add points to.")]
        [SerializeField] public string stat = string.Empty;


        public override void OnEnter()
        {
            Flowchart fungusFlowchart = Utils.GetFlowchart();

            // The values are constants, not computed. Every run sets Dad to 0.5, Daddy to 0.25,
            // Mom to 0 and Mommy to 0.01, overwriting whatever those variables held.
            fungusFlowchart.SetFloatVariable("RobertDadPercent", 0.5f);
            fungusFlowchart.SetFloatVariable("RobertDaddyPercent", 0.25f);
            fungusFlowchart.SetFloatVariable("RobertMomPercent", 0f);
            fungusFlowchart.SetFloatVariable("RobertMommyPercent", 0.01f);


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
