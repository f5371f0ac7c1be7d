/// <summary>
/// A callback with no arguments, used here to report a finished dice roll or a shop date check.
/// </summary>
public delegate void DeleGenericNoParam();
