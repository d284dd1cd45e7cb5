/*
 * Two editor commands, AddNad and AddDaddy, let a flowchart award points to a named dad. Each
 * broadcasts the dad's name, a fixed point type and the point count through its own static event,
 * then continues the block. The two classes differ only in the point-type string they send ("Nad"
 * or "Daddy") and in their default point count.
 */
using UnityEngine;

namespace Fungus
{

    [CommandInfo("Narrative",
                 "AddNad",
                 "Add a Dad point to the specific dad.")]
    [AddComponentMenu("")]
    public class AddNad : Command
    {
        [Tooltip("Name of the Dad.")]
        [SerializeField] public string name = string.Empty;
        [Tooltip("How many points to add.")]
        [SerializeField] public int points = 0;
        [Tooltip("What stat category does this fall into.")]
        [SerializeField] public string stat = string.Empty;


        /// <summary>
        /// The event is static, so every AddNad instance raises the same event. A listener
        /// subscribes once to hear every AddNad command, and must subscribe separately to
        /// AddDaddy's event.
        /// </summary>
        public delegate void DadStat(string name, string pointType, int points);
        public static event DadStat DadPointsEvent;


        public override void OnEnter()
        {
            Debug.Log("Adding stats to proper dads.");

            // With no subscribers the event is null and the call is skipped, but Continue still
            // runs, so the block advances with no points recorded.
            if (DadPointsEvent != null)
            {
                DadPointsEvent.Invoke(name, "Nad", points);
            }

            Continue();
        }

        public override string GetSummary()
        {    
            if (name != string.Empty)
            {
                return name;
            }

            return name;
        }

        public override Color GetButtonColor()
        {
            return new Color32(220, 120, 220, 255);
        }
    }
    
    [CommandInfo("Narrative",
                 "AddDaddy",
                 "Add a Dad point to the specific dad.")]
    [AddComponentMenu("")]
    public class AddDaddy : Command
    {
        [Tooltip("Name of the Dad.")]
        [SerializeField] public string name = string.Empty;
        [Tooltip("How many points to add.")]
        [SerializeField] public int points = 10;
        [Tooltip("What stat category does this fall into.")]
        [SerializeField] public string stat = string.Empty;


        public delegate void DadStat(string name, string pointType, int points);
        public static event DadStat DadPointsEvent;


        public override void OnEnter()
        {
            Debug.Log("Adding stats to proper dads.");

            if (DadPointsEvent != null)
            {
                DadPointsEvent.Invoke(name, "Daddy", points);
            }

            Continue();
        }

        public override string GetSummary()
        {    
            if (name != string.Empty)
            {
                return name;
            }

            return name;
        }

        public override Color GetButtonColor()
        {
            return new Color32(220, 120, 220, 255);
        }
    }
}
