/// <summary>
/// Saved state of the background music or the sound effects.
/// </summary>
public enum AudioState
{
    turnOn, turnOff
}
