/// <summary>
/// One playable video a service found (base of the service's own video type).
/// </summary>
public abstract class Option
{
}
