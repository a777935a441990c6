/*
 * Spawns pooled shapes at the top edge on a repeating timer while a game is running, and caps how
 * many shapes in a row can differ from the player's current shape. Awake publishes the static
 * Instance, copies OutOfBounds into ShapeMover's shared field and hooks Player's start and death
 * events, which switch spawning on and off. Update counts curTimer down only while canSpawn is set
 * and spawns a random shape once it drops below zero. Every spawn, automatic or called directly,
 * restarts the countdown.
 */
using Shape.API;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Shape.Gameplay
{

    public class ShapeSpawner : MonoBehaviour
    {
        public static ShapeSpawner Instance { get; set; }

        [SerializeField]
        private DifficultyReference difficulty;

        [SerializeField]
        private GameObject ShapePrefab = null;

        [SerializeField]
        private int MaxFalses = 3;

        [SerializeField]
        private float OutOfBounds = -10;

        [SerializeField]
        private float timer = 2;
    
        [SerializeField]
        private float spawnRange = 3;

        private float curTimer = 0;

        private bool canSpawn = false;

        private GameObject cache = null;

        private int currentFalse = 0;

        private void Awake()
        {
            Instance = this;

            // ShapeMover.OutOfBounds is static, so every mover shares it; spawns use its negation
            // as height, so the default -10 puts new shapes at y 10.
            ShapeMover.OutOfBounds = OutOfBounds;

            Player.StartGame += ResetTimers;
            Player.DeadPlayer += StopTimer;
        }

        private void OnDestroy()
        {
            Player.StartGame -= ResetTimers;
            Player.DeadPlayer -= StopTimer;
        }


        public void ResetTimers()
        {
            canSpawn = true;
        }

        public ShapeMover SpawnRandomShape()
        {
            return SpawnShape(SkinController.CurrentSkin.GetRandomShape(0));
        }

        public ShapeMover SpawnShape(API.Shape shape)
        {
            // Resetting here means a direct call also postpones the next timed spawn; with timer 2
            // and a SpawnTime of 0.5 the next one comes after 1 second.
            curTimer = timer * ((DifficultySettings)difficulty).SpawnTime;

            float range = Random.Range(-spawnRange, spawnRange);
            Vector3 pos = new Vector3(range, -OutOfBounds);
            cache = SimplePool.Spawn(ShapePrefab, pos, Quaternion.identity);
            ShapeMover spawned = cache.GetComponent<ShapeMover>();

            spawned.thisShape = shape;
            // Once currentFalse has reached MaxFalses, the shape is rerolled until it matches the
            // player; with MaxFalses 3, three mismatches in a row force the fourth shape to match.
            while (spawned.thisShape.id != Player.Instance.currentShape.id && currentFalse >= MaxFalses)
            {
                spawned.thisShape = SkinController.CurrentSkin.GetRandomShape(spawned.thisShape.id);
            }
            
            // A match clears the count of consecutive mismatches and any other shape adds one to
            // it.
            if (spawned.thisShape.id == Player.Instance.currentShape.id)
            {
                currentFalse = 0;
            }
            else if (spawned.thisShape.id != Player.Instance.currentShape.id)
            {
                currentFalse++;
            }
            spawned.Spawned();
            return spawned;
        }

        public void StopTimer()
        {
            canSpawn = false;
            // Zeroing the countdown makes the first Update after ResetTimers spawn at once.
            curTimer = 0;
        }

        public void Update()
        {
            if (canSpawn)
            {
                curTimer -= Time.deltaTime;
                if (curTimer < 0)
                {
                    SpawnRandomShape();
                }
            }
        }
    
    
        void OnDrawGizmos()
        {
            if(Application.isEditor) {
                Gizmos.color = Color.magenta;
                // Marks both ends of the spawn line with short vertical ticks half a unit above
                // and below the spawn height.
                Gizmos.DrawLine(new Vector3(spawnRange,-OutOfBounds+0.5f), new Vector3(spawnRange,-OutOfBounds-0.5f));
                Gizmos.DrawLine(new Vector3(-spawnRange,-OutOfBounds+0.5f), new Vector3(-spawnRange,-OutOfBounds-0.5f));
            }
        }
    }
}
