/*
 * Kinds of red dot. Only Mail_UnRead gets a condition in RedDotManager.Init.
 */
namespace RedDot
{
    public enum RedDotType
    {
        None = 0,
        Mail_UnRead = 1,
        CanSignIn = 2,
    }
}
