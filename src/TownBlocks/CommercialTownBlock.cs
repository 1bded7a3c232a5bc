/*
 * Decides whether a commercial block grows, shrinks or holds by scoring its 5 by 5 neighbourhood
 * and the town-wide totals, then returns only the sign of the score.
 */
using UnityEngine;

namespace Assets.Scripts.TownBlocks
{
    public class CommercialTownBlock : TownBlock
    {
        public override BlockTypes BlockType => BlockTypes.Commercial;

        // apply simulation logic to calculate if this block should increment, decrement or stay the same
        public override int ProcessLevelChange()
        {
            var manager = MapManager.Instance;
            var change = 0;
            // The tile's own entry adds nothing, since its level minus its own level is 0. Higher
            // residential or commercial neighbours raise the score, and lower ones cut it.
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
                        Debug.Log("Unknown block type in CommericalTownBlock.ProcessLevelChange: " + System.Enum.GetName(typeof(BlockTypes), item.BlockType));
                        break;
                }
            }
            // The halving uses integer division, so a total of 5 counts as 2. Example: level 1
            // beside a level 3 residential scores 2. With totals residential 4, commercial 1 and
            // industrial 0, 2 > 1 adds 2 and 1 > 0 takes 2 away. That leaves 2, so the method
            // returns 1.
            if (manager.ResidentialCount / 2 > manager.CommercialCount)
                change += 2;
            if (manager.ResidentialCount / 2 < manager.CommercialCount)
                change -= 2;
            if (manager.CommercialCount > manager.IndustrialCount)
                change -= 2;
            if (manager.CommercialCount < manager.IndustrialCount)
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
