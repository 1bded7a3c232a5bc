/*
 * Owns the town as a 20 by 20 grid of block components. Each block is an instantiated prefab,
 * parented under the manager and spaced 1.01 units from its neighbours. Number keys pick the type
 * that a left click places at level 1, while the simulation raises or lowers tiles through
 * PerformBlockUpdate. Both paths destroy the old object and spawn a replacement in the same slot.
 * A coroutine recomputes the per-type totals once a second, and the blocks and the HUD read them
 * back through Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts
{
    public class MapManager : MonoBehaviour
    {
        private static MapManager _instance;
        /// <summary>
        /// If no instance is registered, a new GameObject with this component is built.
        /// AddComponent runs Awake before it returns, while _instance is still null, so Awake
        /// registers the new component and the getter then stores the same one.
        /// </summary>
        public static MapManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject("MapManager");
                    _instance = go.AddComponent<MapManager>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Starts as Unused, so a click before any number key turns the tile into an Unused block.
        /// </summary>
        public BlockTypes SelectedBlockType { get; private set; } = BlockTypes.Unused;
        public TownBlock[,] TownBlocks { get; private set; }

        public int ResidentialCount { get; private set; }
        public int CommercialCount { get; private set; }
        public int IndustrialCount { get; private set; }
        public int ParkCount { get; private set; }

        private bool _initialized;
        private bool _running;

        #region Unity Overrides

        /// <summary>
        /// A second MapManager removes only its own component, leaving its GameObject in place, and
        /// the first stays as Instance.
        /// </summary>
        private void Awake()
        {
            if (_instance != null)
            {
                Destroy(this);
                return;
            }

            _instance = this;
        }

        // Start is called before the first frame update
        void Start()
        {
            // The loop, started in OnEnable, first reads TownBlocks a second later, after this.
            SetupMap();
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Alpha1))
                SetSelection(BlockTypes.Residential);
            if (Input.GetKeyDown(KeyCode.Alpha2))
                SetSelection(BlockTypes.Commercial);
            if (Input.GetKeyDown(KeyCode.Alpha3))
                SetSelection(BlockTypes.Industrial);
            if (Input.GetKeyDown(KeyCode.Alpha4))
                SetSelection(BlockTypes.Park);
        }

        void OnEnable()
        {
            // The loop starts each time the component is enabled, so it runs again after a disable.
            _running = true;
            StartCoroutine(UpdateLoop());
        }
        void OnDisable()
        {
            _running = false;
            StopAllCoroutines();
        }
        #endregion

        /// <summary>
        /// Every real-time second, regardless of timeScale, the grid is tallied: leveled types add
        /// their levels and parks add one per tile. For example, residential blocks at levels 3 and
        /// 1 give ResidentialCount 4. Totals are built in locals and published together after the
        /// full pass.
        /// </summary>
        private IEnumerator UpdateLoop()
        {
            while (_running)
            {
                yield return new WaitForSecondsRealtime(1f);
                int resCount = 0, comCount = 0, indCount = 0, parkCount = 0;
                for (int x = 0; x < 20; x++)
                {
                    for (int y = 0; y < 20; y++)
                    {
                        if (TownBlocks[x, y].BlockType == BlockTypes.Residential)
                            resCount += TownBlocks[x, y].BlockLevel;
                        if (TownBlocks[x, y].BlockType == BlockTypes.Commercial)
                            comCount += TownBlocks[x, y].BlockLevel;
                        if (TownBlocks[x, y].BlockType == BlockTypes.Industrial)
                            indCount += TownBlocks[x, y].BlockLevel;
                        if (TownBlocks[x, y].BlockType == BlockTypes.Park)
                            parkCount++;
                    }
                }
                ResidentialCount = resCount;
                CommercialCount = comCount;
                IndustrialCount = indCount;
                ParkCount = parkCount;
            }
        }

        /// <summary>
        /// Pressing the key of the type already selected clears the selection to Unused; any other
        /// key switches to its type.
        /// </summary>
        private void SetSelection(BlockTypes t)
        {
            if (SelectedBlockType == t)
            {
                SelectedBlockType = BlockTypes.Unused;
                return;
            }

            SelectedBlockType = t;
        }

        /// <summary>
        /// Builds the grid once, because the _initialized guard makes later calls return at once.
        /// With randomized left false, every tile starts as an Unused block.
        /// </summary>
        private void SetupMap(bool randomized = false)
        {
            if (_initialized)
                return;
            TownBlocks = new TownBlock[20, 20];
            for (int x = 0; x < 20; x++)
            {
                for (int y = 0; y < 20; y++)
                {
                    GameObject go;
                    if (randomized)
                        go = BlockPrefabManager.GetRandomPrefab();
                    else
                        go = BlockPrefabManager.GetPrefab(BlockTypes.Unused, 1);
                    go.transform.SetParent(transform);
                    // Tile (x, y) sits at world x * 1.01 and z * 1.01, e.g. (3, 5) at 3.03 and
                    // 5.05, and the height comes from the prefab. TownBlock.Coord recovers the
                    // indices from this layout.
                    go.transform.position = new Vector3(x * 1.01f, go.transform.position.y, y * 1.01f);
                    var block = go.GetComponent<TownBlock>();
                    TownBlocks[x, y] = block;
                }
            }

            _initialized = true;
        }


        // handle user left clicking on a block from the player
        public void RegisterTileClicked(Vector2Int pos)
        {
            // pos must lie in 0 to 19 on both axes, or the array access throws. SetBlockSelected
            // overwrites the old type and level, so any block is replaced by the selected type at
            // level 1 and placed as in SetupMap.
            TownBlock tile = TownBlocks[pos.x, pos.y];
            if (tile == null)
            {
                Debug.Log($"Could not find TownBlock at ({pos.x},{pos.y})");
                return;
            }

            var type = tile.BlockType;
            var level = tile.BlockLevel;
            Destroy(tile.gameObject);
            TownBlocks[pos.x, pos.y] = null;

            SetBlockSelected(ref type, ref level);


            var go = BlockPrefabManager.GetPrefab(type, level);
            go.transform.SetParent(transform);
            go.transform.position = new Vector3(pos.x * 1.01f, go.transform.position.y, pos.y * 1.01f);
            var block = go.GetComponent<TownBlock>();
            TownBlocks[pos.x, pos.y] = block;
        }


        // updated level of block from simulation (either raise or lower)
        public void PerformBlockUpdate(Vector2Int pos, bool increasing)
        {
            // The current type and level go through SetHigherBlock or SetLowerBlock, and the
            // result is spawned in the same slot. The object is recreated even when nothing
            // changes, e.g. when a level 4 block is told to rise.
            TownBlock tile = TownBlocks[pos.x, pos.y];
            if(tile == null)
            {
                Debug.Log($"Could not find TownBlock at ({pos.x},{pos.y})");
                return;
            }

            var type = tile.BlockType;
            var level = tile.BlockLevel;
            Destroy(tile.gameObject);
            TownBlocks[pos.x, pos.y] = null;

            if (increasing)
                SetHigherBlock(ref type, ref level);
            else
                SetLowerBlock(ref type, ref level);


            var go = BlockPrefabManager.GetPrefab(type, level);
            go.transform.SetParent(transform);
            go.transform.position = new Vector3(pos.x * 1.01f, go.transform.position.y, pos.y * 1.01f);
            var block = go.GetComponent<TownBlock>();
            TownBlocks[pos.x, pos.y] = block;
        }

        /// <summary>
        /// Leveled types drop one level down to level 1. At level 1 they become Unused with level
        /// 0, and parks do the same, e.g. Industrial 2 goes to 1 and then to Unused. GetPrefab
        /// ignores the level when naming the Unused prefab.
        /// </summary>
        private void SetLowerBlock(ref BlockTypes t, ref int l)
        {
            switch (t)
            {
                case BlockTypes.Residential:
                case BlockTypes.Commercial:
                case BlockTypes.Industrial:
                    if (l > 1)
                    {
                        --l;
                        return;
                    }

                    t = BlockTypes.Unused;
                    l = 0;
                    break;
                case BlockTypes.Park:
                    t = BlockTypes.Unused;
                    l = 0;
                    break;
                case BlockTypes.Unused:
                    break;
                default:
                    Debug.Log("Unhandled block type in MapManager.SetLowerBlock: " + System.Enum.GetName(typeof(BlockTypes), t));
                    break;
            }
        }

        /// <summary>
        /// Leveled types rise by one, capped at 4, while parks and Unused blocks stay as they are.
        /// </summary>
        private void SetHigherBlock(ref BlockTypes t, ref int l)
        {
            switch (t)
            {
                case BlockTypes.Residential:
                case BlockTypes.Commercial:
                case BlockTypes.Industrial:
                    if (l < 4)
                    {
                        ++l;
                    }
                    break;
                case BlockTypes.Park:
                case BlockTypes.Unused:
                    break;
                default:
                    Debug.Log("Unhandled block type in MapManager.SetHigherBlock: " + System.Enum.GetName(typeof(BlockTypes), t));
                    break;
            }
        }



        private void SetBlockSelected(ref BlockTypes t, ref int l)
        {
            t = SelectedBlockType;
            l = 1;
        }

        /// <summary>
        /// Collects every tile within range of pos on both axes, clipped to the grid and including
        /// pos itself. For example, range 2 at (0, 0) yields x and y from 0 to 2, nine tiles,
        /// against 25 away from the edges.
        /// </summary>
        public List<TownBlock> GetTilesInRange(Vector2Int pos, int range)
        {
            var ListBlocks = new List<TownBlock>();
            var top = pos.y + range;
            var bot = pos.y - range;
            var left = pos.x - range;
            var right = pos.x + range;

            if (top > 19)
                top = 19;
            if (bot < 0)
                bot = 0;
            if (left < 0)
                left = 0;
            if (right > 19)
                right = 19;

            // The bounds are inclusive, so the square covers pos - range up to pos + range, e.g.
            // range 2 at x = 5 gives x 3 to 7.
            for (int x = left; x <= right; x++)
                for (int y = bot; y <= top; y++)
                    ListBlocks.Add(TownBlocks[x, y]);

            return ListBlocks;
        }

        /// <summary>
        /// Returns the share of the 400 tiles that are not Unused, e.g. 100 used tiles give 0.25.
        /// Before the grid exists it reports 1.
        /// </summary>
        public float GetUsedPercentage()
        {
            if (TownBlocks == null) return 1;
            float total = 0, value = 0;
            for (int x = 0; x < 20; x++)
                for (int y = 0; y < 20; y++)
                {
                    total++;
                    if (TownBlocks[x, y].BlockType != BlockTypes.Unused)
                        value++;
                }
            return value / total;
        }
    }
}
