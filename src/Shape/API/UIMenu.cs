using System.Collections;
using System.Linq;
using UnityEngine;

namespace Shape.API
{
    /// <summary>
    /// One menu is open at a time; the first menu to wake in a scene opens, the others close.
    /// </summary>
    public abstract class UIMenu : MonoBehaviour
    {
        private static UIMenu openMenu;

        public void Open()
        {
            UIMenu previous = openMenu;
            openMenu = this;
            if (previous && previous != this)
            {
                float closeTime = previous.GetComponentsInChildren<IMenuElement>().Select(element => element.OnClose()).DefaultIfEmpty(0f).Max();
                previous.StartCoroutine(previous.HideAfter(closeTime));
            }

            gameObject.SetActive(true);
            foreach (IMenuElement element in GetComponentsInChildren<IMenuElement>())
            {
                element.OnOpen();
            }
        }

        protected void Wake()
        {
            if (openMenu)
            {
                gameObject.SetActive(false);
            }
            else
            {
                Open();
            }
        }

        private IEnumerator HideAfter(float seconds)
        {
            yield return new WaitForSeconds(seconds);

            // Opened again while closing, so it stays.
            if (openMenu != this)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public abstract class UIMenu<T> : UIMenu where T : UIMenu<T>
    {
        /// <summary>
        /// Set on waking, so a closed menu can be opened.
        /// </summary>
        public static T Instance { get; private set; }

        private void Awake()
        {
            Instance = (T)this;
            Wake();
        }
    }
}
