using ScriptableObjectUtility.Variables;
using UnityEngine;

namespace Shape.API
{
    public class ScoringSettings : ScriptableObject
    {
        [SerializeField] private ObservedIntInstance highscore;

        /// <summary>
        /// The best score so far.
        /// </summary>
        public int Highscore => highscore.Value;
    }
}
