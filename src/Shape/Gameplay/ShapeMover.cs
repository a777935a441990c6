/*
 * Moves a pooled falling shape downward each frame at a difficulty-scaled speed, and despawns it
 * once it is below OutOfBounds or the player dies. While enabled it listens for the player's
 * death. Disabling it drops that listener, removes any tutorial symbol and clears the missed flag,
 * so a reused shape starts fresh.
 */
using ScriptableObjectUtility.Variables;

using Sirenix.OdinInspector;

using UnityEngine;

namespace Shape.Gameplay
{
	public class ShapeMover : MonoBehaviour
	{
		#region OutOfBounds
		[ShowInInspector]
		public static float OutOfBounds = -10;
		#endregion

		public Shape.API.Shape thisShape;

		[SerializeField]
		private DifficultyReference difficulty;

		private Vector3 nextPos;

		private SpriteRenderer rend;

		private bool showTutorial;
		[SerializeField]
		private TutorialSymbol symbolPrefab;

		[SerializeField]
		private float speed = 0.025f;

		public bool MatchesPlayer
		{
			get
			{
				// Reference comparison, unlike Player's id checks; true only when the player holds
				// this very Shape object.
				return (object)Player.Instance.currentShape == (object)this.thisShape;
			}
		}

		public bool ShowTutorial
		{
			get
			{
				return this.showTutorial;
			}
			set
			{
				if (value)
				{
					this.AddTutorialSymbol();
				}
				else
				{
					this.RemoveTutorialSymbol();
				}
				this.showTutorial = value;
			}
		}

		public bool WasMissed { get; set; }

		public void OnEnable()
		{
			// Every live shape despawns when the player dies; OnDisable unsubscribes a pooled one.
			Player.DeadPlayer += OOBounds;
		}

		public void Move()
		{
			this.nextPos = base.transform.position;
			// Falls at speed × PlayerSpeed units per second, the same scale the player uses
			// horizontally.
			this.nextPos.y += -1f * this.speed * ((DifficultySettings)difficulty).PlayerSpeed * Time.deltaTime;
			base.transform.position = this.nextPos;
		}

		/// <summary>
		/// Must run after thisShape is assigned, or the sprite won't match the shape.
		/// </summary>
		public void Spawned()
		{
			this.rend = GetComponent<SpriteRenderer>();
			this.rend.sprite = this.thisShape.sprite;
		}

		public void Update()
		{
			if (base.transform.position.y > ShapeMover.OutOfBounds)
			{
				this.Move();
			}
			else
			{
				this.OOBounds();
			}
		}

		private void AddTutorialSymbol()
		{
			Instantiate(this.symbolPrefab.gameObject, base.transform, false);
		}

		private void OnDisable()
		{
			this.ShowTutorial = false;
			this.WasMissed = false;
			Player.DeadPlayer -= OOBounds;
		}

		private void OOBounds()
		{
			SimplePool.Despawn(base.gameObject);
		}

		private void RemoveTutorialSymbol()
		{
			// Includes inactive children, so a hidden symbol is still found and destroyed.
			TutorialSymbol symbol = GetComponentInChildren<TutorialSymbol>(true);
			if (symbol)
			{
				Destroy(symbol.gameObject);
			}
		}
	}
}
