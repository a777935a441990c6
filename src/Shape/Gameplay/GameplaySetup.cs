/*
 * Readies the player singleton whenever its menu opens; closing returns zero.
 */
using Shape.API;
using UnityEngine;

namespace Shape.Gameplay
{
	public class GameplaySetup : MonoBehaviour, IMenuElement
	{
		float IMenuElement.OnClose()
		{
			return 0;
		}

		void IMenuElement.OnOpen()
		{
			Player.Instance.ReadyPlayer();
		}
	}
}
