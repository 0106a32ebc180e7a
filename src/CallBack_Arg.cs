/*
 * Callback wrappers whose delegate gets preset arguments followed by one or two values supplied at
 * call time. The abstract bases are typed only by the call-time values, so wrappers with different
 * preset arguments can sit behind the same base type. excute passes the stored arguments first,
 * then the call-time ones. The arg0/arg1/arg2 properties let a holder read the preset values
 * without firing the callback.
 */
using System;
using UnityEngine;

public abstract class CallBackBase_Arg1<T>
{
    /// <summary>
    /// v is supplied by whoever fires the callback, not by the one who built it.
    /// </summary>
    public abstract void excute(T v);
}

public abstract class CallBackBase_Arg2<T1,T2>
{
    public abstract void excute(T1 v1,T2 v2);
}

/// <summary>
/// 无参回调 传入1个参数
/// </summary>
public class CallBack0_Arg1<T3> : CallBackBase_Arg1<T3>
{
    /// <summary>
    /// Receives only the call-time value, since nothing is preset.
    /// </summary>
    public delegate void EventHandler(T3 v);

    EventHandler _fun;

    public CallBack0_Arg1(EventHandler fun)
    {
        _fun = fun;
    }

    override
    public void excute(T3 v)
    {
        _fun(v);
    }
}

/// <summary>
/// 无参回调 传入2个参数
/// </summary>
public class CallBack0_Arg2<T3, T4> : CallBackBase_Arg2<T3,T4>
{
    public delegate void EventHandler(T3 v1,T4 v2);

    EventHandler _fun;

    public CallBack0_Arg2(EventHandler fun)
    {
        _fun = fun;
    }

    override
    public void excute(T3 v1,T4 v2)
    {
        _fun(v1,v2);
    }
}

/// <summary>
/// 一个参数的回调 传入1个参数
/// </summary>
public class CallBack1_Arg1<T1, T3> : CallBackBase_Arg1<T3>
{
    /// <summary>
    /// Preset argument first, then the call-time value.
    /// </summary>
    public delegate void EventHandler(T1 arg0, T3 v);

    EventHandler _fun;
    T1 _arg0;

    /// <summary>
    /// Read-only, so the preset value cannot be changed after construction.
    /// </summary>
    public T1 arg0
    {
        get
        {
            return _arg0;
        }
    }

    public CallBack1_Arg1(EventHandler fun, T1 arg0)
    {
        _fun = fun;
        _arg0 = arg0;
    }

    override
    public void excute(T3 v)
    {
        // For example, new CallBack1_Arg1<string,int>(f, "a").excute(5) calls f("a", 5).
        _fun(_arg0, v);
    }
}

/// <summary>
/// 1个参数 回调 2个参数
/// </summary>
public class CallBack1_Arg2<T1, T3, T4> : CallBackBase_Arg2<T3,T4>
{
    public delegate void EventHandler(T1 arg0, T3 v1,T4 v2);

    EventHandler _fun;
    T1 _arg0;

    public T1 arg0
    {
        get
        {
            return _arg0;
        }
    }

    public CallBack1_Arg2(EventHandler fun, T1 arg0)
    {
        _fun = fun;
        _arg0 = arg0;
    }

    override
    public void excute(T3 v1,T4 v2)
    {
        _fun(_arg0, v1,v2);
    }
}

/// <summary>
/// 2个参数的回调 传入1个参数
/// </summary>
public class CallBack2_Arg1<T1,  T2, T3> : CallBackBase_Arg1<T3>
{
    /// <summary>
    /// Two preset arguments come before the call-time value, in that order.
    /// </summary>
    public delegate void EventHandler(T1 arg0, T2 arg1, T3 v);

    EventHandler _fun;
    T1 _arg0;
    T2 _arg1;

    public T1 arg0
    {
        get
        {
            return _arg0;
        }
    }

    public T2 arg1
    {
        get 
        {
            return _arg1;
        }
    }

    public CallBack2_Arg1(EventHandler fun, T1 arg0 ,T2 arg1)
    {
        _fun = fun;
        _arg0 = arg0;
        _arg1 = arg1;
    }

    override
    public void excute(T3 v)
    {
        _fun(_arg0, _arg1, v);
    }
}
/// <summary>
/// 2个参数的回调 传入2个参数
/// </summary>
public class CallBack2_Arg2<T1, T2, T3,T4> : CallBackBase_Arg2<T3,T4>
{
    /// <summary>
    /// Order is both preset values, then both call-time values.
    /// </summary>
    public delegate void EventHandler(T1 arg0, T2 arg1, T3 v1,T4 v2);

    EventHandler _fun;
    T1 _arg0;
    T2 _arg1;

    public T1 arg0
    {
        get
        {
            return _arg0;
        }
    }

    public T2 arg1
    {
        get
        {
            return _arg1;
        }
    }

    public CallBack2_Arg2(EventHandler fun, T1 arg0, T2 arg1)
    {
        _fun = fun;
        _arg0 = arg0;
        _arg1 = arg1;
    }

    override
    public void excute(T3 v1,T4 v2)
    {
        _fun(_arg0, _arg1,v1,v2);
    }
}

 /// <summary>
 /// Unlike the other classes, T1 to T3 are preset here, and only T4 and T5 arrive at call time.
 /// </summary>
 public  class CallBack3_Arg2<T1, T2,T3, T4,T5> : CallBackBase_Arg2<T4, T5>
{
    public delegate void EventHandler(T1 arg0, T2 arg1,T3 arg2, T4 v1, T5 v2);

    EventHandler _fun;
    T1 _arg0;
    T2 _arg1;
    T3 _arg2;
     public T1 arg0
    {
        get
        {
            return _arg0;
        }
    }

    public T2 arg1
    {
        get
        {
            return _arg1;
        }
    }
    public T3 arg2
    {
        get
        {
            return _arg2;
        }
    }

    public CallBack3_Arg2(EventHandler fun, T1 arg0, T2 arg1,T3 arg2)
    {
        _fun = fun;
        _arg0 = arg0;
        _arg1 = arg1;
        _arg2 = arg2;
    }

    override
    public void excute(T4 v1,T5 v2)
    {
        // For example, with presets a, b, c, excute(x, y) calls _fun(a, b, c, x, y).
        _fun(_arg0, _arg1,_arg2, v1,v2);
    }
}
