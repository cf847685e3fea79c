// Base of the blind box message results declared at the top of ActBlindBoxMgr.cs.
public class BaseMessageResult
{
}
