namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// Height of a WPFListBox item, in lines of text.
    /// </summary>
    public enum ESizeOfListItem
    {
        TwoLine
    }
}
