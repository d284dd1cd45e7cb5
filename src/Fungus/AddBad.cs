/*
 * Fungus command that, when run, raises its static DadPointsEvent with the dad name, the point
 * type "Bad" and the point count (5 unless set), then lets the flowchart continue. Nothing is
 * raised when no one subscribes.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Fungus
{
	/// <summary>
	/// Add new Dad stats for the Game Manager to store.
	/// </summary>
	[CommandInfo("Narrative", 
	             "AddBad", 
	             "Add a Dad point to the specific dad.",
	             0)]
	[AddComponentMenu("")]
	public class AddBad : Command 
	{
		[Tooltip("Name of the Dad.")]
		[SerializeField] public string name = string.Empty;

		[Tooltip("How many points to add.")]
		[SerializeField] public int points = 5;

		[Tooltip("What stat category does this fall into.")]
		[SerializeField] public string stat = string.Empty;

		public delegate void DadStat (string name, string pointType, int points);
		static event DadStat dadPointsHandler;

		/// <summary>
		/// This event is separate from those of AddDad and AddBaddy, so a listener must subscribe
		/// to each.
		/// </summary>
		public static event DadStat DadPointsEvent {
			add { dadPointsHandler += value; }
			remove { dadPointsHandler -= value; }
		}

		public override void OnEnter()
		{
			Debug.Log("Adding stats to proper dads.");
			if (dadPointsHandler != null) {
				dadPointsHandler (name, "Bad", points);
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
