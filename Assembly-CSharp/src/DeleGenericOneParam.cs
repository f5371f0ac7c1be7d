/// <summary>
/// A callback with one argument of type T, used here for a popup's result or a purchase sequence.
/// </summary>
public delegate void DeleGenericOneParam<T>(T _param);
