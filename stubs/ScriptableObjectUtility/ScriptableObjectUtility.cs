// Stand-in for the ScriptableObjectUtility library: shared events and observed ints kept in
// assets that scripts hand around.
using System;
using UnityEngine;

namespace ScriptableObjectUtility.Events
{
	public class GameEvent : ScriptableObject
	{
		private event Action listeners;

		public void Register(Action listener) => listeners += listener;
		public void Unregister(Action listener) => listeners -= listener;
		public void Raise() => listeners?.Invoke();
	}
}

namespace ScriptableObjectUtility.Variables
{
	/// <summary>An int that raises ValueChanged on each set.</summary>
	public class ObservedInt
	{
		private int value;

		public event Action<int> ValueChanged;

		public int Value
		{
			get => value;
			set
			{
				this.value = value;
				ValueChanged?.Invoke(value);
			}
		}

		public static implicit operator int(ObservedInt observed) => observed.value;
	}

	public class ObservedIntInstance : ScriptableObject
	{
		public ObservedInt Value = new ObservedInt();
	}

	[Serializable]
	public class IntReference
	{
		public int Value;

		public static implicit operator int(IntReference reference) => reference.Value;
	}
}
