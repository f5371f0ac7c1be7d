/// <summary>
/// Called when a sub-notification's show has finished.
/// </summary>
public delegate void CompleteSubNotification();
