/*
 * Clicking this object sends the assigned horizontal scroll snap to screen Page; with no snap
 * assigned, the click does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions.Examples
{
    public class PaginationScript : MonoBehaviour, IPointerClickHandler
    {
        public HorizontalScrollSnap hss;
        public int Page;
        public void OnPointerClick(PointerEventData eventData)
        {
            if(hss != null)
            {
                hss.GoToScreen(Page);
            }
        }
    }
}
