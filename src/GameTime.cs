/*
 * Keeps one lazily created game clock in whole seconds. Update advances it by frame deltas, and
 * CheckServerTime resyncs it: the reply callback sets the time and raises TimerEvent. Now converts
 * the seconds to a DateTime.
 */
using System;
using UnityEngine;

public class GameTime
{
    private int mTime;
    private float mTick;

    private static GameTime instance;

    public delegate void GlobalProEventHandler();
    public GlobalProEventHandler TimerEvent;

    public GameTime()
    {
        
    }

    public static GameTime Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameTime();
            }
            return instance;
        }
    }

    public void Update(float delay)
    {
        mTick += delay;
        // Each call adds at most one second, so a delta of 2.5 leaves mTick at 1.5 and the next
        // call adds another.
        if (mTick >= 1f)
        {
            mTime += 1;
            mTick -= 1f;
        }
    }

    public void SetTime(int time)
    {
        Debug.Log("SysTime:" + time);
        mTime = time;
    }

    public int GetTime()
    {
        return mTime;
    }

    /// <summary>
    /// 查服务器时间
    /// </summary>
    public void CheckServerTime()
    {
        GNetWork.Instance.sendMsg((Int16)8017, 1, new CallBack0_Arg2<object, Int32>(OnMsgBack));
    }

    /// <summary>
    /// 检查服务器时间回调
    /// </summary>
    /// <param name="msg"></param>
    private void OnMsgBack(object msg, Int32 backID)
    {
        int _time = Convert.ToInt32(msg);
        // A zero reply changes nothing and raises no event.
        if (_time != 0)
        {
            SetTime(_time);
            if (null != TimerEvent)
            {
                TimerEvent();
            }
        }
    }
    
    public DateTime Now
    {
        get
        {
            long _ticks = this.mTime;
            _ticks *= TimeSpan.TicksPerSecond;
            DateTime time = new DateTime(_ticks).ToLocalTime();
            // DateTime ticks count from year 1, so adding 1969 years measures mTime from the start
            // of 1970.
            return time.AddYears(1969);
        }
    }
}
