/*
 * Turns a block type and level into a live scene object by building a resource name, loading that
 * prefab from the Prefabs folder under Resources and instantiating a copy. The random variant
 * picks a type and level first, then goes through the same path.
 */
using System;
using UnityEngine;

namespace Assets.Scripts
{
    public static class BlockPrefabManager
    {
        // access prefabs based on "enum" and allow for the generation of things that way
        public static GameObject GetPrefab(BlockTypes bType, int bLevel)
        {
            string prefab = "";
            switch (bType)
            {
                case BlockTypes.Unused:
                    prefab = "Unused";
                    break;
                case BlockTypes.Residential:
                    // Leveled types append the level to the name, e.g. Residential at level 3
                    // loads Prefabs/Residential_3. Unused and Park ignore the level.
                    prefab = $"Residential_{bLevel}";
                    break;
                case BlockTypes.Commercial:
                    prefab = $"Commercial_{bLevel}";
                    break;
                case BlockTypes.Industrial:
                    prefab = $"Industrial_{bLevel}";
                    break;
                case BlockTypes.Park:
                    prefab = "Park";
                    break;
                default:
                    Debug.Log("Unidentified block type in BlocPrefabManager.GetPrefab: " + Enum.GetName(typeof(BlockTypes), bType));
                    prefab = "Unused";
                    break;
            }

            return UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/" + prefab));
        }

        public static GameObject GetRandomPrefab()
        {
            var enums = Enum.GetValues(typeof(BlockTypes));
            // The int overload of Range excludes its upper bound, so id covers every enum index.
            // The level below likewise covers 1 to 4.
            var id = UnityEngine.Random.Range(0, enums.Length);
            var bType = (BlockTypes) enums.GetValue(id);
            var level = 1;
            if (bType != BlockTypes.Park && bType != BlockTypes.Unused)
            {
                level = UnityEngine.Random.Range(1, 5);
            }
            return GetPrefab(bType, level);
        }
    }
}
