namespace Quantification.GraphicsObjects
{
    /// <summary>
    /// grid cell selection mode
    /// </summary>
    public enum EGridSelectionMode
    {
        /// <summary>
        /// How cells in a grid can be selected: several cells, none, one cell, a whole row or a
        /// whole column.
        /// </summary>
        MultiSelect,
        None,
        SingleSelect,
        FullRowSelect,
        FullColumnSelect
    }
}
