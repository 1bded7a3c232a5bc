/*
 * Base for every grid tile: it exposes the tile's type, level and grid coordinate, leaves the
 * growth rule to subclasses and reports left clicks to MapManager.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public abstract class TownBlock : MonoBehaviour
    {
        public abstract BlockTypes BlockType { get; }
        public int BlockLevel;
        public Vector2Int Coord
        {
            get
            {
                // Truncation recovers the index from the 1.01 spacing, e.g. world x 19.19 gives
                // 19.
                return new Vector2Int((int) transform.position.x, (int) transform.position.z);
            }
        }

        public abstract int ProcessLevelChange();

        protected void OnMouseOver()
        {
            if (Input.GetMouseButtonDown(0))
            {
                MapManager.Instance.RegisterTileClicked(Coord);
            }
        }
    }
}
