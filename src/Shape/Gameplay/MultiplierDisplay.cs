/*
 * Animates the multiplier text on each change while enabled, subscribing in OnEnable and
 * unsubscribing in OnDisable.
 */
using ScriptableObjectUtility.Variables;

using Shape.API;

using UnityEngine;

namespace Shape.Gameplay
{
	internal sealed class MultiplierDisplay : MonoBehaviour
	{
		[SerializeField] private ObservedIntInstance multiplier;

		[SerializeField] private TextAnimator text;

		private void OnDisable() => multiplier.Value.ValueChanged -= OnMultiplierChanged;

		private void OnEnable() => multiplier.Value.ValueChanged += OnMultiplierChanged;

		private void OnMultiplierChanged(int newValue)
		{
			// A multiplier of 1 clears the text, so only bonuses such as 2x are shown.
			if (newValue == 1)
			{
				text.ChangeText(string.Empty, TextAnimationType.HorizontalSplit);
				return;
			}

			text.ChangeText(newValue + "x", TextAnimationType.HorizontalSplit);
		}
	}
}
