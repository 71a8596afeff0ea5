namespace LanroTra.Baskets
{
    /// <summary>
    /// What a basket's object does: groceries to place, a row or column bonus, a resource, or the viewer.
    /// </summary>
    public enum EBasketObjectType
    {
        Ingredient,
        OneRowColumn,
        Resource,
        Viewer
    }
}
