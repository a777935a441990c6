/*
 * Shows this object only on the first launch, using a saved flag that Awake reads and then clears;
 * when hidden in Awake, Start never runs, so the event fires only then.
 */
using UnityEngine;
using UnityEngine.Events;
using Sirenix.OdinInspector;

internal sealed class FirstGameActivator : MonoBehaviour
{
	[SerializeField] private bool alwaysReset;

	[SerializeField] private UnityEvent onAwake;

	private void Awake()
	{
		if (alwaysReset)
		{
			ResetFirstGame();
		}

		gameObject.SetActive(PlayerPrefs.GetInt("FirstGame", 1) == 1);
		PlayerPrefs.SetInt("FirstGame", 0);
		PlayerPrefs.Save();
	}

	[Button(ButtonSizes.Small)]
	private void ResetFirstGame()
	{
		PlayerPrefs.SetInt("FirstGame", 1);
		PlayerPrefs.Save();
	}

	private void Start() => onAwake.Invoke();
}
