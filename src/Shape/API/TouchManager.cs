using UnityEngine;

namespace Shape.API
{
    public static class TouchManager
    {
        /// <summary>
        /// True on the frame a single touch begins.
        /// </summary>
        public static bool GetSingleTouch() => Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began;
    }
}
