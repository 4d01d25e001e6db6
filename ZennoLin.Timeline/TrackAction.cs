namespace ZennoLin.Timeline
{
    /// <summary>
    /// The gesture that hovering over a track arms for the next press.
    /// </summary>
    public enum TrackAction
    {
        None,
        Left,
        Right,
        Delete,
        Split
    }
}
