// Stand-in for NGUI's EventDelegate and UIEventTrigger: a delegate calls the named method (any
// access, no arguments) on its target; the trigger runs its lists on press and click.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    MonoBehaviour mTarget;
    string mMethodName;

    public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

    public void Execute()
    {
        if (!mTarget) return;
        System.Reflection.MethodInfo m = Engine.Find(mTarget.GetType(), mMethodName, 0);
        if (m == null) { Debug.Log("Could not find method '" + mMethodName + "' on " + mTarget.GetType()); return; }
        m.Invoke(mTarget, null);
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnPress(bool pressed) { if (pressed) EventDelegate.Execute(onPress); }
    void OnClick() { EventDelegate.Execute(onClick); }
}
