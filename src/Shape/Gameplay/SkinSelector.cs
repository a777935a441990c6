/*
 * Builds the skin shop at Awake, one card per skin in SkinController.mIns.Skins, wiring each
 * card's equip and buy buttons to its skin index. SkinObjects is filled in the same order, so card
 * i always belongs to skin i, and BuySkin and SelectSkin rely on that to find the card to update.
 * The card layout is fixed: child 0/0 holds the shape images, 0/1 the equip button and 0/2 the buy
 * button.
 */
using System.Collections.Generic;
using Shape.API;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace Shape.Gameplay
{
    public class SkinSelector : MonoBehaviour
    {
        private AudioSource AudSource;
        [SerializeField]
        private GameObject skinTemplate;

        [SerializeField]
        private AudioClip success;

        [SerializeField]
        private AudioClip fail;

        private RectTransform ScrollablePanel;

        private List<GameObject> SkinObjects = new List<GameObject>();
        
        private void Awake()
        {
            AudSource = GetComponent<AudioSource>();

            // The first child is the scrolling content; it gets 5.61 units of width per skin after
            // the first, so 4 skins give 16.83.
            ScrollablePanel = (RectTransform)transform.GetChild(0).transform;
            ScrollablePanel.sizeDelta = new Vector2(5.61f * (SkinController.mIns.Skins.Count-1), 0);
            List<Skin> Skins = SkinController.mIns.Skins;
            for (int i = 0; i < Skins.Count; i++)
            {
                GameObject card = Instantiate(skinTemplate, ScrollablePanel);
                SkinObjects.Add(card);
                // The template needs at least as many image slots under 0/0 as the skin has
                // shapes.
                for (int j = 0; j < Skins[i].shapes.Length; j++)
                {
                    card.transform.GetChild(0).GetChild(0).GetChild(j).GetComponent<Image>().sprite = Skins[i].shapes[j].sprite;
                }
                
                Transform selectButton = card.transform.GetChild(0).GetChild(1);
                // A per-iteration copy is needed because a C# for loop shares one variable, so
                // lambdas capturing i would all see Skins.Count.
                int skinIndex = i;
                selectButton.GetComponent<Button>().onClick.AddListener(delegate { SelectSkin(skinIndex); });        
                if (i == SkinController.CurrentSelectedSkin)
                {
                    selectButton.GetComponent<Button>().interactable = false;
                    selectButton.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Equipped";
                }
                else
                {
                    selectButton.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Equip";
                }
                
                Transform buyButton = card.transform.GetChild(0).GetChild(2);
                buyButton.GetComponent<Button>().onClick.AddListener(delegate { BuySkin(skinIndex); });        
                // Owned or free skins hide the buy button; other skins show their diamond price
                // and hide the equip button until bought.
                if (SkinController.mIns.Skins[i].OwnedSkin == 1 || SkinController.mIns.Skins[i].diamondCost == 0)
                {
                    buyButton.gameObject.SetActive(false);
                }
                else
                {
                    buyButton.GetChild(0).GetComponent<TextMeshProUGUI>().text = SkinController.mIns.Skins[i].diamondCost.ToString();
                    selectButton.gameObject.SetActive(false);
                }
            }
        }

        public void BackToMain()
        {
            MainMenu.Instance.Open();
        }

        public void BuySkin(int SkinToBuy)
        {
            // On a successful purchase the buy button is swapped for the equip button and the skin
            // is equipped at once; either outcome plays a sound through the AudioSource on this
            // object.
            if (SkinController.BuySkin(SkinToBuy))
            {
                SkinObjects[SkinToBuy].transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
                SkinObjects[SkinToBuy].transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
                SelectSkin(SkinToBuy);
                AudSource.PlayOneShot(success);
            }
            else
            {
                AudSource.PlayOneShot(fail);
            }
            
        }
        
        public void ScrollData(Vector2 data)
        {
        }

        public void SelectSkin(int SkinToSelect)
        {
            // The old selection must be read before ChangeSkin so its card can be reset to Equip;
            // picking the same skin just marks it Equipped again.
            int currSelectSkin = SkinController.CurrentSelectedSkin;
            Transform currSelectSkinTransform = SkinObjects[currSelectSkin].transform.GetChild(0).GetChild(1);
            currSelectSkinTransform.GetComponent<Button>().interactable = true;
            currSelectSkinTransform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Equip";
            
            
            SkinController.ChangeSkin(SkinToSelect);
            Transform SelectSkinTransform = SkinObjects[SkinToSelect].transform.GetChild(0).GetChild(1);
            SelectSkinTransform.GetComponent<Button>().interactable = false;
            SelectSkinTransform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Equipped";
        }
    }
}
