using System;
using UnityEngine;

namespace Shape.Gameplay
{
	public class DifficultySettings : ScriptableObject
	{
		/// <summary>
		/// Scales the player's sideways speed and the shapes' fall.
		/// </summary>
		public float PlayerSpeed = 100;

		/// <summary>
		/// Scales the spawner's timer.
		/// </summary>
		public float SpawnTime = 0.5f;
	}

	[Serializable]
	public class DifficultyReference
	{
		public DifficultySettings Value;

		public static explicit operator DifficultySettings(DifficultyReference reference) => reference.Value;
	}
}
