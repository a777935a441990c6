using UnityEngine;


namespace Shape.Gameplay
{
	/// <summary>
	/// Forwards 2D trigger enter and exit to delegates; with no subscriber the trigger is dropped.
	/// </summary>
	public class PlayerCollider : MonoBehaviour
	{
		public delegate void collisionEvent(Collider2D col);

		public collisionEvent collisionEnter;

		public collisionEvent collisionExit;

		public void OnTriggerEnter2D(Collider2D collision)
		{
			if (this.collisionEnter != null)
			{
				this.collisionEnter(collision);
			}
		}


		public void OnTriggerExit2D(Collider2D collision)
		{
			if (this.collisionExit != null)
			{
				this.collisionExit(collision);
			}
		}
	}
}
