using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// This class handles clouds and penguins.
	/// When spawned it determines if it should go above or below the screen, and with what flip.
	/// </summary>
	public class FlappyCloudPenguin : MonoBehaviour 
	{
		public float SkyBottomY;
		public float SkyTopY;

		protected float _middleY;
		protected Renderer _renderer;
		protected Vector3 _oddVector = new Vector3(1f,-1f,1f);

		protected void Start()
		{
			// Computed once in Start, so later changes to SkyBottomY or SkyTopY don't move the
			// split.
			_middleY = (SkyBottomY+SkyTopY)/2f;
		}

		/// <summary>
		/// When the object is spawned, we place it at the top or the bottom of the sky, depending on which half it was spawned in,
		/// flipping it vertically when it goes at the top, and offsetting it by a random amount.
		/// </summary>
		protected virtual void OnSpawnComplete()
		{
			if (this.gameObject.GetComponent<Renderer>()!=null)
			{
				_renderer=this.gameObject.GetComponent<Renderer>();
			}	

			// Offset runs from 1 to height minus 2; for example, a height of 6 gives 1 to 4.
			float random = Random.Range(1f, _renderer.bounds.size.y - 2);

			if (_renderer.bounds.center.y > _middleY)
			{
				_renderer.transform.localScale = _oddVector;
				// The bottom edge lands at SkyTopY minus the offset, so the object reaches that
				// far into the sky.
				transform.position=new Vector2(transform.position.x,
				                               SkyTopY+_renderer.bounds.size.y/2f-random);
			}
			else
			{
				_renderer.transform.localScale = Vector3.one;
                transform.position = new Vector2(transform.position.x,
                                                 SkyBottomY - _renderer.bounds.size.y / 2f + random);
            }            
		}
		
		private void OnEnable()
		{
			// Unsubscribed in OnDisable, so reusing the object from the pool doesn't add duplicate
			// handlers.
			this.GetComponent<PoolableObject>().OnSpawnComplete+=OnSpawnComplete;
		}
		
		private void OnDisable()
		{
			this.GetComponent<PoolableObject>().OnSpawnComplete-=OnSpawnComplete;
		}
	}
}
