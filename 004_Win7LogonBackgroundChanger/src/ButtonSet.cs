namespace Win7LogonBackgroundChanger
{
    /// <summary>
    /// The text shadow of the logon screen, as the registry value ButtonSet holds it; an absent
    /// value reads as 0, light.
    /// </summary>
    enum ButtonSet
    {
        LIGHT = 0,
        DARK = 1,
        NONE = 2
    }
}
