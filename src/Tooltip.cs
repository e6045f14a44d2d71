/// <summary>
/// NewUIText subclass that adds no members of its own.
/// </summary>
public class Tooltip : NewUIText
{
}
