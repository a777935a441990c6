/*
 * Skin menu that can show or hide an optional IAP panel; both methods do nothing when no panel is
 * assigned.
 */
using Shape.API;
using UnityEngine;
using UnityEngine.UI.Extensions.Examples;

namespace Shape.Gameplay
{
    public class SkinMenu : UIMenu<SkinMenu>
    {
        [SerializeField]
        private GameObject IAPPanel;

        public void OpenIAP()
        {
            if (IAPPanel != null)
            {
                IAPPanel.SetActive(true);
            }
        }

        public void CloseIAP()
        {
            if(IAPPanel != null)
            {
                IAPPanel.SetActive(false);
            }
        }
    }
}
