/*
 * Park tiles report no level change, so the random updater leaves them as they are.
 */
namespace Assets.Scripts.TownBlocks
{
    public class ParkTownBlock : TownBlock
    {
        public override BlockTypes BlockType => BlockTypes.Park;

        // parks don't change
        public override int ProcessLevelChange()
        {
            return 0;
        }
    }
}
