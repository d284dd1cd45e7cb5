using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// Sends this pooled object back to its pool once it has gone far enough past the level's bounds
	/// </summary>
	[RequireComponent(typeof(PoolableObject))]
	public class OutOfBoundsRecycle : MonoBehaviour 
	{
		/// <summary>
		/// Margin passed with this object's bounds to the level manager's recycle check.
		/// </summary>
		public float DestroyDistanceBehindBounds=5f;
		
		/// <summary>
		/// Every frame we check if the object is still in bounds
		/// </summary>
		protected virtual void Update()
		{
			if (Singleton<LevelManager>.Instance.CheckRecycleCondition(this.gameObject.GetComponent<PoolableObject>().GetBounds(),DestroyDistanceBehindBounds))
			{
				// The object goes back through PoolableObject, which RequireComponent guarantees
				// is present.
				this.gameObject.GetComponent<PoolableObject>().Destroy();
			}
		}
	}
}
