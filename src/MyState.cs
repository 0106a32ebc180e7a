/// <summary>
/// Abstract state with a single operation, Excute, applied to a reference-type target.
/// </summary>
public abstract class MyState<T> where T:class {

    public abstract void Excute (T t);
}
