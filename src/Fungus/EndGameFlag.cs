/*
 * A command that raises a static, parameterless end-game event and then continues the block.
 */
using UnityEngine;

namespace Fungus
{
	[CommandInfo("Narrative",
                 "End GAME",
                 "END THE FRIGGIN GAME.")]
	[AddComponentMenu("")]
    public class EndGameFlag : Command
    {
        public delegate void EndGameAction();
		public static event EndGameAction EndGameEvent;

        public override void OnEnter()
        {
            Debug.Log("You did it.");

            if (EndGameEvent != null)
            {
                EndGameEvent.Invoke();
            }

            // Continue runs even after the event, so any commands placed after this one in the
            // block still execute.
            Continue();
        }

        public override string GetSummary()
        {    
            return string.Empty;
        }

        public override Color GetButtonColor()
        {
            return new Color32(220, 120, 220, 255);
        }
    }
}
