/*
 * Empty tiles report no level change, so the updater leaves them as they are.
 */
namespace Assets.Scripts.TownBlocks
{
    public class UnusedTownBlock : TownBlock
    {
        public override BlockTypes BlockType => BlockTypes.Unused;

        public override int ProcessLevelChange()
        {
            return 0;
        }
    }
}
