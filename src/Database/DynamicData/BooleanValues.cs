namespace Assets.Scripts.Database.DynamicData
{
    /// <summary>
    /// A named true or false kept for the player.
    /// </summary>
    public class BooleanValues
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool Value { get; set; }
    }
}
