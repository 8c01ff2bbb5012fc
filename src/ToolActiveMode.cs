namespace PMTAnalasysTool
{
    /// <summary>
    /// How a tool's menu item acts: Check toggles the tool; MutexCheck toggles it too and is
    /// turned off whenever another item is clicked.
    /// </summary>
    public enum ToolActiveMode
    {
        Check,
        MutexCheck
    }
}
