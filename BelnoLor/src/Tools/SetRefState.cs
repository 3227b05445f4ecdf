namespace BelnoLor.Tools
{
    /// <summary>
    /// Stand-in written from its callers (ABaseSetReferencePageFactory, MainForm): the page the
    /// set-reference screen shows.
    /// </summary>
    public enum SetRefState
    {
        COPPER,
        FIBER,
        COPPER_CALIBRATION,
    }
}
