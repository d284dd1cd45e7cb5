/*
 * A command that asks listeners to set a character's facial expression, passing both names as
 * strings, and then continues. Matching the strings to a character and an expression is left to
 * the subscribers.
 */
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Narrative",
                 "ExpressionChange",
                 "Use to change Expression on a Dad's face.")]
    [AddComponentMenu("")]
    public class ExpressionChange : Command
    {
        [Tooltip("The character to use.")]
        [SerializeField] public string character = string.Empty;
        [Tooltip("The Facial Expression to use.")]
        [SerializeField] public string expression = string.Empty;


        public delegate void ExpressionAction(string _character, string _expression);
        public static event ExpressionAction OnChangedEvent;


        public override void OnEnter()
        {
            // Copying the event into a local first means a handler that unsubscribes between the
            // null check and the call cannot turn the invocation into a null call.
            ExpressionAction onChanged = OnChangedEvent;

            if (onChanged != null)
            {
                onChanged(character, expression);
            }

            Continue();
        }

        public override string GetSummary()
        {    
            if (expression != string.Empty)
            {
                return expression;
            }

            return expression;
        }

        public override Color GetButtonColor()
        {
            return new Color32(220, 120, 220, 255);
        }
    }
}
