/*
 * Drives the simulation. Every 0.1 real-time seconds it picks one random tile and asks it for a
 * level change. A negative answer makes MapManager lower the tile, a positive one raises it, and
 * zero leaves it alone.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts
{
    public class TownBlockUpdater : MonoBehaviour
    {
        private bool _running;

        // The loop starts each time the component is enabled, so it runs again after a disable.
        void OnEnable()
        {
            _running = true;
            StartCoroutine(UpdateLoop());
        }
        void OnDisable()
        {
            _running = false;
            StopAllCoroutines();
        }

        private IEnumerator UpdateLoop()
        {
            while (_running)
            {
                // At ten picks a second over 400 tiles, each tile is checked on average about once
                // every 40 seconds.
                yield return new WaitForSecondsRealtime(0.1f);
                var pos = new Vector2Int
                {
                    x = Random.Range(0, 20),
                    y = Random.Range(0, 20)
                };
                var updateCount = MapManager.Instance.TownBlocks[pos.x, pos.y].ProcessLevelChange();
                if (updateCount < 0)
                {
                    MapManager.Instance.PerformBlockUpdate(pos, false);
                }
                if (updateCount > 0)
                {
                    MapManager.Instance.PerformBlockUpdate(pos, true);
                }
            }
        }
    }
}
