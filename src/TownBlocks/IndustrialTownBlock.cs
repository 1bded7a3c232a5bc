/*
 * Decides whether an industrial block grows, shrinks or holds by scoring nearby parks and industry
 * plus the town-wide totals, then returns only the sign of the score.
 */
using UnityEngine;

namespace Assets.Scripts.TownBlocks
{
    public class IndustrialTownBlock : TownBlock
    {
        public override BlockTypes BlockType => BlockTypes.Industrial;

        // apply simulation logic to calculate if this block should increment, decrement or stay the same
        public override int ProcessLevelChange()
        {
            var manager = MapManager.Instance;
            var change = 0;
            // The tile itself is an industrial entry, so its own presence costs 2. Residential and
            // commercial neighbours add nothing.
            var tilesInRange = manager.GetTilesInRange(Coord, 2);
            foreach (var item in tilesInRange)
            {
                switch (item.BlockType)
                {
                    case BlockTypes.Park:
                        change += 1;
                        break;
                    case BlockTypes.Industrial:
                        change -= 2;
                        break;
                    case BlockTypes.Residential:
                    case BlockTypes.Commercial:
                    case BlockTypes.Unused:
                        break;
                    default:
                        Debug.Log("Unknown block type in IndustrialTownBlock.ProcessLevelChange: " + System.Enum.GetName(typeof(BlockTypes), item.BlockType));
                        break;
                }
            }

            // Industry gains when it trails half the residential total or the commercial total,
            // and loses when it leads either. Example: residential 8, commercial 2, industrial 3.
            // Here 4 > 3 adds 2 and 3 > 2 takes 2 away, a net 0.
            if (manager.ResidentialCount / 2 > manager.IndustrialCount)
                change += 2;
            if (manager.ResidentialCount / 2 < manager.IndustrialCount)
                change -= 2;
            if (manager.IndustrialCount > manager.CommercialCount)
                change -= 2;
            if (manager.IndustrialCount < manager.CommercialCount)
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
