/// <summary>
/// A recorded move; each name but Stand is a MainController handler reached by SendMessage.
/// </summary>
public enum Button
{
    Up, Down, Left, Right, Stand
}
