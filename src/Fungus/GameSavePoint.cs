/*
 * An autosave command that records the current flowchart position in the game controller's state,
 * saves, and then continues the block.
 */
using UnityEngine;
using Fungus;

namespace Fungus
{
    [CommandInfo("Scripting",
                 "Game Save Point",
                 "An auto save point.")]
    [AddComponentMenu("")]
    public class GameSavePoint : Command
    {
        public override void OnEnter()
        {
            // Save the Game
            SingletonDad<MainGameController>.Instance.currentGameState.currentDadDate.fungusState.currentBlockName = ParentBlock.BlockName;
            // Stores the index of the next command rather than this one. Example: at index 4 it
            // stores 5, so the saved position points past this save point.
            SingletonDad<MainGameController>.Instance.currentGameState.currentDadDate.fungusState.currentCommandIndex = CommandIndex + 1;
            
            SingletonDad<MainGameController>.Instance.Save(true);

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
