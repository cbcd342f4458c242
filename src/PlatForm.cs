/// <summary>
/// Names three platforms with fixed values. Android, at 0, is the default.
/// </summary>
public enum PlatForm
{
    Android = 0,
    IOS = 1,
    PC = 2,
}
