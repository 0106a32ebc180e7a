/*
 * Wraps a delegate and zero to three preset arguments in a CallBackBase, so callbacks of different
 * signatures can be stored and later run the same way. Arguments are captured in the constructor,
 * and excute calls the delegate with them. BitSpirit hands a CallBack0 to GameTimer.register.
 */
using UnityEngine;

//这个类是一个全局回调类，至于说实现派发事件不在这个类

public abstract class CallBackBase
{
    /// <summary>
    /// Takes no arguments; each subclass supplies the values it stored.
    /// </summary>
    public abstract void excute();
}

public class CallBack0 : CallBackBase
{
    public delegate void EventHandler();

    EventHandler _fun;

    public CallBack0(EventHandler fun)
    {
        // The delegate is not checked here, so a null one fails only when excute runs.
        _fun = fun;
    }

    override
    public void excute()
    {
        _fun();
    }
}

public class CallBack1<T> : CallBackBase
{
    public delegate void EventHandler(T arg0);

    EventHandler _fun;
    T _arg0;

    public CallBack1(EventHandler fun, T arg0)
    {
        _fun = fun;
        // Value types are copied at this point; for reference types, later changes to the object
        // are seen when excute runs.
        _arg0 = arg0;
    }

    override
    public void excute()
    {
        _fun(_arg0);
    }
}

public class CallBack2<T1,T2> : CallBackBase
{
    public delegate void EventHandler(T1 arg0,T2 arg1);

    EventHandler _fun;
    T1 _arg0;
    T2 _arg1;

    public CallBack2(EventHandler fun, T1 arg0 ,T2 arg1)
    {
        _fun = fun;
        _arg0 = arg0;
        _arg1 = arg1;
    }

    override
    public void excute()
    {
        _fun(_arg0,_arg1);
    }
}

public class CallBack3<T1, T2, T3> : CallBackBase
{
    public delegate void EventHandler(T1 arg0, T2 arg1,T3 arg2);

    EventHandler _fun;
    T1 _arg0;
    T2 _arg1;
    T3 _arg2;

    public CallBack3(EventHandler fun, T1 arg0, T2 arg1,T3 arg2)
    {
        _fun = fun;
        _arg0 = arg0;
        _arg1 = arg1;
        _arg2 = arg2;

    }

    override
    public void excute()
    {
        _fun(_arg0, _arg1,_arg2);
    }
}
