/// <summary>
/// Static method wrapper with fixed-arity and params overloads of Invoke.
/// </summary>
public interface IStaticMethod
{
    object Invoke();
    object Invoke(object arg0);
    object Invoke(object arg0, object arg1);
    object Invoke(object arg0, object arg1, object arg2);
    object Invoke(params object[] args);
}
