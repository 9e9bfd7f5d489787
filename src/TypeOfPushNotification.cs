/// <summary>
/// Six push notification types, numbered 0 to 5; None sits at 4, not 0.
/// </summary>
public enum TypeOfPushNotification { Awesome, Good, Early, Late, None, Bad };
