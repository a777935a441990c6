/*
 * Runs the player as a state machine in Update: left and right move horizontally and reverse on a
 * tap or past levelBoundaries, waitState starts a game on a tap, and dead idles. Two child trigger
 * colliders decide outcomes: the good one despawns a shape with the player's shape id and swaps to
 * a new random shape, and the bad one kills the player on a shape with any other id. State changes
 * are broadcast through static events that the score, parallax and shape scripts subscribe to, and
 * the last player to wake is exposed as Instance.
 */
using System;
using System.Collections;

using ScriptableObjectUtility.Variables;

using Shape.API;

using UnityEngine;

namespace Shape.Gameplay
{
	public class Player : MonoBehaviour
	{
		public static event Player.ShapeEvent changeShape;

		public static event Player.PlayerMoveEvent changeSide;

		public static event Player.PlayerEvent DeadPlayer;

		public static event Player.PlayerEvent StartGame;

		public static event Player.PlayerEvent WaitingForInput;

		private AudioSource AudSource;

		[SerializeField]
		private AudioClip death;

		[SerializeField]
		private AudioClip tap;

		/// <summary>
		/// Set in Awake; ShapeMover and GameplaySetup reach the player through it.
		/// </summary>
		public static Player Instance { get; private set; }

		[Sirenix.OdinInspector.ReadOnly]
		public Shape.API.Shape currentShape;

		[Sirenix.OdinInspector.ReadOnly]
		public PlayerState state = PlayerState.dead;

		[SerializeField]
		private DifficultyReference difficulty;

		[SerializeField]
		private PlayerCollider goodCollider;

		[SerializeField]
		private PlayerCollider badCollider;

		[SerializeField]
		private float levelBoundaries = 5f;

		private bool isInvincible;

		[SerializeField]
		private float speed = 0.025f;

		private Vector3 nextPos;

		private Vector3 startPos;

		private SpriteRenderer rend;

		private Animator spriteAnim;

		/// <summary>
		/// Starts a round with no tap; unlike WaitForInput it also raises WaitingForInput, which
		/// ScoreController uses to reset score and multiplier.
		/// </summary>
		public void ReadyPlayer()
		{
			this.ChangeShape(false);
			this.state = PlayerState.right;
			base.transform.position = this.startPos;
			Debug.Log("Spawn");
			this.spriteAnim.SetTrigger("Spawn");
			if (StartGame != null)
			{
				StartGame();
			}
			if (WaitingForInput != null)
			{
				WaitingForInput();
			}
		}

		private void Awake()
		{
			// Expects an AudioSource on this object; tap and death sounds play through it.
			this.AudSource = GetComponent<AudioSource>();
			this.startPos = base.transform.position;
			Player.Instance = this;
			this.goodCollider.collisionEnter += new PlayerCollider.collisionEvent(this.goodTrigger);
			this.badCollider.collisionEnter += new PlayerCollider.collisionEvent(this.badTrigger);
			this.currentShape = SkinController.CurrentSkin.GetRandomShape(0);
			this.rend = base.GetComponentInChildren<SpriteRenderer>();
			this.rend.sprite = this.currentShape.sprite;
			this.spriteAnim = base.GetComponentInChildren<Animator>();
		}

		private void badTrigger(Collider2D col)
		{
			if (this.isInvincible)
			{
				return;
			}
			if (col.tag.Equals("Shape"))
			{
				ShapeMover shape = col.GetComponent<ShapeMover>();
				// Compares ids, not instances; a matching shape touching the bad collider is
				// ignored and left to the good collider.
				if (shape.thisShape.id != this.currentShape.id)
				{
					this.AudSource.PlayOneShot(this.death);
					this.ResetPlayer();
				}
			}
		}

		private void ChangeShape(bool withEvent)
		{
			this.currentShape = SkinController.CurrentSkin.GetRandomShape(this.currentShape.id);
			this.rend.sprite = this.currentShape.sprite;
			// Starts invincibility so the bad collider ignores hits right after the shape swaps.
			base.StartCoroutine("RunInvincibility");
			if (withEvent && changeShape != null)
			{
				changeShape(this.currentShape);
			}
		}

		private void DeadInput()
		{
			if (TouchManager.GetSingleTouch())
			{
				this.state = PlayerState.waitState;
				this.transform.position = this.startPos;
			}
		}

		private void goodTrigger(Collider2D col)
		{
			if (col.tag.Equals("Shape"))
			{
				if (col.GetComponent<ShapeMover>().thisShape.id == this.currentShape.id)
				{
					SimplePool.Despawn(col.gameObject);
					this.ChangeShape(true);
				}
			}
		}

		private void Move(int direction)
		{
			this.nextPos = this.transform.position;
			// Step is direction × speed × difficulty PlayerSpeed × frame time; with PlayerSpeed
			// 200 at 60 fps, 0.025 × 200 / 60 ≈ 0.083 units per frame.
			this.nextPos.x += direction * this.speed * ((DifficultySettings)difficulty).PlayerSpeed * Time.deltaTime;
			this.transform.position = this.nextPos;
			// Turns on a tap, or after passing the boundary in the direction of travel; checking
			// direction keeps a player that just turned from re-triggering at the same edge.
			if (TouchManager.GetSingleTouch() || ((direction == 1 && this.nextPos.x > this.levelBoundaries) || (direction == -1 && this.nextPos.x < -this.levelBoundaries)))
			{
				this.switchSide();
			}
		}

		private void OnDrawGizmos()
		{
			if (Application.isEditor)
			{
				Gizmos.color = Color.green;
				Gizmos.DrawWireSphere(this.startPos, 0.1f);
				Gizmos.color = Color.blue;
				Gizmos.DrawLine(new Vector3(this.levelBoundaries, -5f), new Vector3(this.levelBoundaries, 5f));
				Gizmos.DrawLine(new Vector3(-this.levelBoundaries, -5f), new Vector3(-this.levelBoundaries, 5f));
			}
		}

		/// <summary>
		/// Opens the main menu and enters dead, so Update stops moving; live shapes despawn through
		/// DeadPlayer.
		/// </summary>
		private void ResetPlayer()
		{
			UIMenu<MainMenu>.Instance.Open();
			this.state = PlayerState.dead;
			this.spriteAnim.SetTrigger("Death");
			if (DeadPlayer != null)
			{
				DeadPlayer();
			}
		}

		private IEnumerator RunInvincibility()
		{
			this.isInvincible = true;
			// The loop yields once, so invincibility lasts a single frame.
			for (int i = 0; i < 1; i++)
			{
				yield return null;
			}
			this.isInvincible = false;
			yield break;
		}

		private void switchSide()
		{
			AudSource.PlayOneShot(tap);
			switch (this.state)
			{
				case PlayerState.left:
					this.state = PlayerState.right;
					break;
				case PlayerState.right:
					this.state = PlayerState.left;
					break;
				default:
					break;
			}
			if (changeSide != null)
			{
				// Casting state to Direction relies on the left and right members of both enums
				// sharing values.
				changeSide((Direction)this.state);
			}
		}

		private void Update()
		{
			switch (this.state)
			{
				case PlayerState.waitState:
					this.WaitForInput();
					break;
				case PlayerState.left:
					this.Move(-1);
					break;
				case PlayerState.right:
					this.Move(1);
					break;
				case PlayerState.dead:
					break;
				default:
					break;
			}
		}

		private void WaitForInput()
		{
			if (TouchManager.GetSingleTouch())
			{
				this.ChangeShape(false);
				this.state = PlayerState.right;
				base.transform.position = this.startPos;
				Debug.Log("Spawn");
				this.spriteAnim.SetTrigger("Spawn");
				if (StartGame != null)
				{
					StartGame();
				}
			}
		}

		public delegate void PlayerEvent();

		public delegate void PlayerMoveEvent(Direction dir);

		public delegate void ShapeEvent(Shape.API.Shape shape);
	}
}
