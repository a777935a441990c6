using System.Collections.Generic;
using ScriptableObjectUtility.Variables;
using UnityEngine;

namespace Shape.API
{
    /// <summary>
    /// Holds the skins, the equipped one and the currency they are bought with, all kept in
    /// PlayerPrefs.
    /// </summary>
    public class SkinController : MonoBehaviour
    {
        public static SkinController mIns;

        public List<Skin> Skins;

        [SerializeField] private ObservedIntInstance currency;

        public static int CurrentSelectedSkin { get; private set; }

        public static Skin CurrentSkin => mIns.Skins[CurrentSelectedSkin];

        public static void ChangeSkin(int skin)
        {
            CurrentSelectedSkin = skin;
            PlayerPrefs.SetInt("SelectedSkin", skin);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Pays the skin's diamondCost and marks it owned; false, changing nothing, when the
        /// currency does not cover it.
        /// </summary>
        public static bool BuySkin(int skin)
        {
            Skin bought = mIns.Skins[skin];
            if (mIns.currency.Value < bought.diamondCost)
            {
                return false;
            }

            mIns.currency.Value.Value -= bought.diamondCost;
            bought.OwnedSkin = 1;
            PlayerPrefs.SetInt("OwnedSkin" + skin, 1);
            PlayerPrefs.Save();
            return true;
        }

        private void Awake()
        {
            mIns = this;
            CurrentSelectedSkin = PlayerPrefs.GetInt("SelectedSkin");
            for (int i = 0; i < Skins.Count; i++)
            {
                Skins[i].OwnedSkin = PlayerPrefs.GetInt("OwnedSkin" + i);
            }
            currency.Value.Value = PlayerPrefs.GetInt("Currency");
        }

        private void OnEnable() => currency.Value.ValueChanged += SaveCurrency;

        private void OnDisable() => currency.Value.ValueChanged -= SaveCurrency;

        private void SaveCurrency(int value)
        {
            PlayerPrefs.SetInt("Currency", value);
            PlayerPrefs.Save();
        }
    }
}
