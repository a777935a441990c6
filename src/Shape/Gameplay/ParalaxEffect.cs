/*
 * Drifts this object sideways while a game runs, driven by the player's static events. Game start
 * resets its position, scales it in over half a second and sets the drift rightward; each side
 * change flips the drift; death scales it out and then stops the drift. It starts at zero scale,
 * so it stays invisible until the first game.
 */
using System.Collections;

using UnityEngine;

namespace Shape.Gameplay
{
	public class ParalaxEffect : MonoBehaviour
	{
		[SerializeField]
		private float ParalaxMultiplier;
		private Vector3 defaultPos;
		private bool paralaxing;
		private int side = 1;

		private void Awake()
		{
			defaultPos = this.transform.position;
			Player.StartGame += new Player.PlayerEvent(StartParalax);
			Player.DeadPlayer += new Player.PlayerEvent(StopParalax);
			Player.changeSide += new Player.PlayerMoveEvent(SideChange);
			this.transform.localScale = Vector3.zero;
		}

		private void OnDestroy()
		{
			// The events are static, so handlers must be removed here or they would keep calling
			// into a destroyed object.
			Player.StartGame -= new Player.PlayerEvent(StartParalax);
			Player.DeadPlayer -= new Player.PlayerEvent(StopParalax);
			Player.changeSide -= new Player.PlayerMoveEvent(SideChange);
		}

		private IEnumerator ScaleIn()
		{
			this.transform.position = this.defaultPos;
			Vector3 from = Vector3.zero;
			Vector3 to = Vector3.one;
			// t / 0.5 maps elapsed time onto 0..1; at 0.25 s the scale is half.
			for (float t = 0f; t <= 0.5f; t += Time.deltaTime)
			{
				this.transform.localScale = Vector3.Lerp(from, to, t / 0.5f);
				yield return null;
			}
			yield break;
		}

		private IEnumerator ScaleOut()
		{
			Vector3 from = Vector3.one;
			Vector3 to = Vector3.zero;
			for (float t = 0f; t <= 0.5f; t += Time.deltaTime)
			{
				this.transform.localScale = Vector3.Lerp(from, to, t / 0.5f);
				yield return null;
			}
			// The drift continues during the scale-out and stops only once it finishes.
			this.paralaxing = false;
			yield break;
		}

		private void SideChange(Direction dir)
		{
			switch (dir)
			{
				case Direction.left:
					this.side = -1;
					break;
				case Direction.right:
					this.side = 1;
					break;
				default:
					break;
			}
		}

		private void StartParalax()
		{
			this.paralaxing = true;
			// Each game starts drifting right, matching the player's initial right state.
			this.SideChange(Direction.right);
			base.StartCoroutine(this.ScaleIn());
		}

		private void StopParalax()
		{
			base.StartCoroutine(this.ScaleOut());
		}

		private void Update()
		{
			if (this.paralaxing)
			{
				// Drift speed is ParalaxMultiplier units per second, its sign taken from side.
				this.transform.position += new Vector3(this.side * this.ParalaxMultiplier * Time.deltaTime, 0, 0);
			}

		}
	}
}
