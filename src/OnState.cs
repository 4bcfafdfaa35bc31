/// <summary>
/// State of a bridge, or the mode of a switch that turns bridges.
/// </summary>
public enum OnState
{
    Open, Close, OpenOnly, CloseOnly, All
}
