/*
 * Counts down one-shot callbacks by frame time. An owner registers a delay and a callback with
 * GameTimer, then calls its update each frame with the elapsed seconds. Each GameTimerData fires
 * once when its time reaches zero and is then dropped from the list. setEnable(false) makes an
 * entry report finished, so the next update removes it without firing.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameTimer
{
    List<GameTimerData> m_data = new List<GameTimerData>();
    public GameTimer()
    {

    }

    public void update(float delay)
    {
        int Size = m_data.Count;
        // Walks backwards so RemoveAt does not shift entries not yet visited. Callbacks registered
        // during this pass land past Size and wait for the next update.
        for (int i = Size - 1; i >= 0; --i)
        {
            if (m_data[i].update(delay))
            {
                m_data.RemoveAt(i);
            }
        }
    }

    public GameTimerData register(float t, CallBackBase fun)
    {
        GameTimerData data;
        data = new GameTimerData(t, fun);
        m_data.Add(data);
        return data;
    }

    public int Count
    {
        get { return m_data.Count; }
    }
}

public class GameTimerData
{
    float times;//这个callback执行剩余的时间
    CallBackBase fun;//每次触发时执行函数
    bool bAtive = true;

    public GameTimerData(float t, CallBackBase f)
    {
        this.times = t;
        this.fun = f;
    }

    public bool update(float delay)
    {
        if (bAtive)
        {
            times -= delay;

            if (times <= 0)
            {
                bAtive = false;
                fun.excute();
                return true;
            }
            return false;
        }
        return true;
    }


    public void setEnable(bool v)
    {
        bAtive = v;
    }
}

public class TimerCallBack
{
    private float _timer;
    private CallBackBase _fun;

    public TimerCallBack(float t, CallBackBase fun)
    {
        _timer = t;
        _fun = fun;
    }

    public bool update(float delay)
    {
        _timer -= delay;
        if (_timer <= 0)
        {
            _fun.excute();
            return true;
        }
        return false;
    }

}//TimerCallBack
