/*
 * Red-dot conditions. The base GetState reports no dot, and the unread-mail subclass always
 * reports one.
 */
namespace RedDot
{
    public class RedDotState
    {
        public virtual bool GetState()
        {
            return false;
        }
    }

    public class RedDot_MailUnRead : RedDotState
    {
        public override bool GetState()
        {
            return true;
        }
    }
}
