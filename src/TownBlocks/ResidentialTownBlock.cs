/*
 * Decides whether a residential block grows, shrinks or holds. It scores neighbours as commercial
 * blocks do but reverses the town-wide check, then returns only the sign of the score.
 */
using UnityEngine;

namespace Assets.Scripts.TownBlocks
{
    public class ResidentialTownBlock : TownBlock
    {
        public override BlockTypes BlockType => BlockTypes.Residential;

        // apply simulation logic to calculate if this block should increment, decrement or stay the same
        public override int ProcessLevelChange()
        {
            var manager = MapManager.Instance;
            var change = 0;
            // The tile's own entry adds 0. Each industrial neighbour subtracts its level and each
            // park adds one.
            var tilesInRange = manager.GetTilesInRange(Coord, 2);
            foreach (var item in tilesInRange)
            {
                switch (item.BlockType)
                {
                    case BlockTypes.Residential:
                    case BlockTypes.Commercial:
                        change += (item.BlockLevel - BlockLevel);
                        break;
                    case BlockTypes.Industrial:
                        change -= item.BlockLevel;
                        break;
                    case BlockTypes.Park:
                        change += 1;
                        break;
                    case BlockTypes.Unused:
                        break;
                    default:
                        Debug.Log("Unknown block type in ResidentialTownBlock.ProcessLevelChange: " + System.Enum.GetName(typeof(BlockTypes), item.BlockType));
                        break;
                }
            }
            // Residents gain when half their total, rounded down, trails the commercial or
            // industrial total, and lose when it leads. Example: residential 9, commercial 3,
            // industrial 5. Here 4 > 3 takes 2 away and 4 < 5 adds 2, so the neighbourhood score
            // alone decides.
            if (manager.ResidentialCount / 2 > manager.CommercialCount)
                change -= 2;
            if (manager.ResidentialCount / 2  < manager.CommercialCount)
                change += 2;
            if (manager.ResidentialCount /2 > manager.IndustrialCount)
                change -= 2;
            if (manager.ResidentialCount / 2 < manager.IndustrialCount)
                change += 2;

            int returnValue = 0;
            if (change > 0)
                returnValue = 1;
            if (change < 0)
                returnValue = -1;
            return returnValue;
        }
    }
}
