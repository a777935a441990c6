/*
 * Runs the tutorial when it is opened as a menu element. It stops the spawner's timer, eases the
 * time scale down to minTimeScale, holds there for stopTime real seconds and eases back to 1. It
 * then spawns helpShapeCount shapes, two seconds apart, all flagged to show the tutorial; the
 * first matches the player's shape. Finally it resumes timed spawning.
 */
using System.Collections;
using Shape.API;
using UnityEngine;

namespace Shape.Gameplay
{
    internal sealed class Tutorial : MonoBehaviour, IMenuElement
    {
        [SerializeField] private int helpShapeCount = 5;
        [SerializeField] private float transitionTime = 1;
        [SerializeField] private float stopTime = 1;
        [SerializeField] private float minTimeScale = 0.1f;

        float IMenuElement.OnClose()
        {
            return 0;
        }
        
        void IMenuElement.OnOpen() {
            Debug.Log("Tutorial OnOpen");
            StartCoroutine(DoTimeAnim());
        }


        private bool DoSlowStep() {
            // The step uses unscaled time so slowing time does not also slow the ramp; with
            // transitionTime 1 at 60 fps it is about 0.017 per frame.
            float step = 1.0f/transitionTime*Time.unscaledDeltaTime;
            // The scale is clamped so it never goes below minTimeScale, and returning false ends
            // the WaitWhile.
            if (Time.timeScale <= minTimeScale + step) {
                Time.timeScale = minTimeScale;
                return false;
            } else {
                Time.timeScale -= step;
                return true;
            }
        }

        private bool DoSpeedStep() {
            Time.timeScale += 1.0f/transitionTime*Time.unscaledDeltaTime;
            if (Time.timeScale >= 1) {
                Time.timeScale = 1;
                return false;
            } else {
                return true;
            }
        }

        private IEnumerator DoTimeAnim() {
            ShapeSpawner.Instance.StopTimer();
            yield return new WaitWhile(DoSlowStep);
            yield return new WaitForSecondsRealtime(stopTime);
            yield return new WaitWhile(DoSpeedStep);
            
            Debug.Log("Same shape as player: "+Time.time);
            ShapeSpawner.Instance.SpawnShape(Player.Instance.currentShape).ShowTutorial = true;
            // This wait uses scaled time, which is back at 1 by now.
            yield return new WaitForSeconds(2f);
            
            // The matching shape above already counts as one, so the default of 5 adds 4 random
            // shapes.
            for (int i = 0; i < helpShapeCount-1; i++) {
                Debug.Log("Start shape: "+Time.time);
                ShapeSpawner.Instance.SpawnRandomShape().ShowTutorial = true;
                yield return new WaitForSeconds(2f);
            }

            ShapeSpawner.Instance.ResetTimers();
        }
    }
}
