namespace Assets.Scripts
{
    /// <summary>
    /// The zoning of a block; Unused is empty land.
    /// </summary>
    public enum BlockTypes
    {
        Unused,
        Residential,
        Commercial,
        Industrial,
        Park
    }
}
