namespace Assets.Scripts.Database.DynamicData
{
    /// <summary>
    /// A named number kept for the player.
    /// </summary>
    public class NumericValues
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public float Value { get; set; }
    }
}
