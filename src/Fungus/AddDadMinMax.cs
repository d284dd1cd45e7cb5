using UnityEngine;
using UnityEngine.Serialization;

namespace Fungus
{
	/// <summary>
	/// Add new Dad stats for the Game Manager to store.
	/// </summary>
	[CommandInfo("Narrative", 
	             "AddDadMinMax", 
	             "Mark the min and max of the dad points",
	             0)]
	[AddComponentMenu("")]
	public class AddDadMinMax : Command 
	{
		[Tooltip("Name of the Dad.")]
		[SerializeField] public string name = string.Empty;

		[Tooltip("Min dad points possible.")]
		[SerializeField] public int minPoints = 0;

		[Tooltip("Max dad points possible.")]
		[SerializeField] public int maxPoints = 0;

		public delegate void DadStat (string name, string pointType, int points);
		static event DadStat dadPointsHandler;

		public static event DadStat DadPointsEvent {
			add { dadPointsHandler += value; }
			remove { dadPointsHandler -= value; }
		}

		public override void OnEnter()
		{
			// The minimum is negated before it is passed on, so a minPoints of 20 reaches the
			// controller as -20. The field keeps its value, so every run passes the same bounds.
			int min = minPoints * -1;

			// The bounds go straight to the MainGameController instance, which must exist when the
			// command runs.
			MainGameController.Instance.DadPointsMinMaxListener(name, min, maxPoints);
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
