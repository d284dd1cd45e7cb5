// Replacement for the MoreMountains runner asset: maths helper, singletons, pooled objects, a spawner, a jumping character, level and game managers.
using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.Tools
{
	public static class MMMaths
	{
		public static float Approach(float from, float to, float amount) { return from < to ? Mathf.Min(from + amount, to) : Mathf.Max(from - amount, to); }
	}

	public class Singleton<T> : MonoBehaviour where T : Component
	{
		static T instance;
		public static T Instance
		{
			get
			{
				if (instance == null) instance = FindObjectOfType<T>();
				if (instance == null) instance = new GameObject(typeof(T).Name).AddComponent<T>();
				return instance;
			}
		}
		protected virtual void Awake() { instance = this as T; }
	}

	public class PoolableObject : MonoBehaviour
	{
		public delegate void Events();
		public event Events OnSpawnComplete;
		public void TriggerOnSpawnComplete() { OnSpawnComplete?.Invoke(); }
		public virtual void Destroy() { gameObject.SetActive(false); }
		public virtual Bounds GetBounds()
		{
			var c = GetComponent<Collider2D>();
			if (c != null) return c.bounds;
			var r = GetComponent<Renderer>();
			return r != null ? r.bounds : new Bounds(transform.position, Vector3.zero);
		}
		protected virtual void Update()
		{
			var gm = InfiniteRunnerEngine.GameManager.Instance;
			if (gm.Status == InfiniteRunnerEngine.GameManager.GameStatus.GameInProgress)
				transform.position += Vector3.left * InfiniteRunnerEngine.LevelManager.Instance.Speed * Time.deltaTime;
		}
	}

	// Spawns pooled copies of Prefab (kept under it) every MinInterval..MaxInterval seconds, offset randomly from this object.
	public class ObjectSpawner : MonoBehaviour
	{
		public GameObject Prefab;
		public float MinInterval = 1, MaxInterval = 2;
		public Vector3 MinOffset, MaxOffset;
		readonly List<GameObject> pool = new List<GameObject>();
		float wait;
		protected virtual void Update()
		{
			if (InfiniteRunnerEngine.GameManager.Instance.Status != InfiniteRunnerEngine.GameManager.GameStatus.GameInProgress || (wait -= Time.deltaTime) > 0) return;
			wait = Random.Range(MinInterval, MaxInterval);
			pool.RemoveAll(g => g == null);
			var o = pool.Find(g => !g.activeSelf);
			if (o == null) pool.Add(o = Instantiate(Prefab, transform));
			o.transform.position = transform.position + new Vector3(Random.Range(MinOffset.x, MaxOffset.x), Random.Range(MinOffset.y, MaxOffset.y), Random.Range(MinOffset.z, MaxOffset.z));
			o.SetActive(true);
			var p = o.GetComponent<PoolableObject>();
			if (p != null) p.TriggerOnSpawnComplete();
		}
	}
}

namespace MoreMountains.InfiniteRunnerEngine
{
	using MoreMountains.Tools;

	public class GameManager : Singleton<GameManager>
	{
		public enum GameStatus { BeforeGameStart, GameInProgress, Paused, GameOver }
		public GameStatus Status { get; protected set; } = GameStatus.GameInProgress;
		public virtual void SetStatus(GameStatus s) { Status = s; }
	}

	public class LevelManager : Singleton<LevelManager>
	{
		public Bounds RecycleBounds = new Bounds(Vector3.zero, new Vector3(20, 12, 10));
		public float Speed = 5;
		public virtual bool CheckRecycleCondition(Bounds b, float distance) { return b.max.x + distance < RecycleBounds.min.x; }
		public virtual void KillCharacter()
		{
			Debug.Log("Runner: game over");
			GameManager.Instance.SetStatus(GameManager.GameStatus.GameOver);
		}
	}

	// The player: jumps on Jump, MainAction or a click; dies on touching a pooled obstacle or leaving the level's bounds.
	public class Jumper : MonoBehaviour
	{
		public float JumpSpeed = 6;
		protected virtual void Update()
		{
			var body = GetComponent<Rigidbody2D>();
			if (GameManager.Instance.Status != GameManager.GameStatus.GameInProgress) return;
			if (body != null && (Input.GetButtonDown("Jump") || Input.GetButtonDown("MainAction") || Input.GetMouseButtonDown(0)))
				body.velocity = new Vector2(body.velocity.x, JumpSpeed);
			var r = LevelManager.Instance.RecycleBounds;
			if (transform.position.y < r.min.y || transform.position.y > r.max.y) LevelManager.Instance.KillCharacter();
		}
		protected virtual void OnTriggerEnter2D(Collider2D other)
		{
			if (other.GetComponent<PoolableObject>() != null && GameManager.Instance.Status == GameManager.GameStatus.GameInProgress) LevelManager.Instance.KillCharacter();
		}
	}
}
