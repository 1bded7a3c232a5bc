namespace Assets.Scripts.Database.SQLite.Enums
{
    /// <summary>
    /// How a table is created; AllImplicit makes a property named Id the key and indexes those
    /// whose names end in Id.
    /// </summary>
    public enum CreateFlags
    {
        AllImplicit = (int) global::SQLite.CreateFlags.AllImplicit
    }
}
