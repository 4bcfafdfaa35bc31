/// <summary>
/// Saved flag: whether the player was asked for a review.
/// </summary>
public enum ReviewState
{
    Off, On
}
