using UnityEngine;
using System;


namespace Fungus
{
    /// <summary>
    /// Adds a chat line of text to Dadbook
    /// </summary>
    [CommandInfo("Narrative",
                 "InvokeChat",
                 "Use to create Dad chats.")]
    [AddComponentMenu("")]
    public class InvokeChat : Command
    {
        [Tooltip("Name of Commenter")]
        [SerializeField] protected string dadName = string.Empty;

        [Tooltip("Text to display for this comment")]
        [TextArea(2,4)]
        [SerializeField] protected string chatText = string.Empty;

        public DadbookChat chatWindow;

        public delegate void InvokeChatAction(string name, string text, Action continueAction);

        /// <summary>
        /// Declared for listeners, but OnEnter calls the window directly rather than raising it.
        /// </summary>
        public static event InvokeChatAction ChatEvent;

        public void SetChat(string _name, string _message){
            dadName = _name;
            chatText = _message;
        }

        /// <summary>
        /// With no window assigned, the command does nothing and the flowchart goes on.
        /// </summary>
        public override void OnEnter()
        {
            if (chatWindow != null)
            {
                // The stored text keeps its placeholders, so each run shows the current values.
                string text = GetFlowchart().SubstituteVariables(chatText);
                // Continue is passed on so the window resumes the flowchart once the chat is
                // shown.
                chatWindow.SendChat(dadName, text,Continue);
            }
            else
            {
                Continue();
            }

            
        }

        public override string GetSummary()
        {
            if (dadName != string.Empty)
            {
                return dadName + ": " + chatText;
            }
            else
            {
                return chatText;
            }
        }

        public override Color GetButtonColor()
        {
            return new Color32(220, 120, 220, 255);
        }
    }
}
