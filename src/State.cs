/// <summary>
/// Block posture: standing, lying along z, lying along x.
/// </summary>
public enum State
{
    Li, Heng, Shu
}
