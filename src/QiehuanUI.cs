/*
 * Transition overlay. PlayForward plays three tweens forward, shows the two labels and registers a
 * timer callback with delay 2 that calls PlayReverse. PlayReverse plays the tweens backward, hides
 * the labels and registers delay 1 to return the object to poolManger. Update advances the timer
 * by Time.deltaTime.
 */
using UnityEngine;

public class QiehuanUI : UIBase {
	public static readonly string uiname = "qiehuanUI";

	TweenPosition bg1;
	TweenPosition bg2;
	TweenAlpha bg;
	GameTimer timer;

	string Txt1;
	string Txt2;
	protected override void OnStart()
	{
		// Every play resets the overlay to (0,-2,0).
		transform.localPosition = new Vector3(0,-2,0);
		timer = new GameTimer();
		bg1 = mBind.getUI<TweenPosition>(0);
		bg2 = mBind.getUI<TweenPosition>(1);
		bg = mBind.getUI<TweenAlpha>(2);
		mBind.getUI<UILabel>(3).text = Txt1;
		mBind.getUI<UILabel>(4).text = Txt2;
		PlayForward();
	}

	void Update()
	{
		timer.update(Time.deltaTime);
	}

	public void PlayReverse()
	{
		if(mBind)
		{
			transform.localPosition = new Vector3(0,-2,0);
			bg1.PlayReverse();
			bg2.PlayReverse();
			bg.PlayReverse();
			mBind.getUI<UILabel>(3).enabled = false;
			mBind.getUI<UILabel>(4).enabled = false;
			timer.register(1,new CallBack0(()=>{poolManger.instance.Reture(this.gameObject);}));
		}
	}

	public void Init(string txt1,string txt2)
	{
		Txt1 = txt1;
		Txt2 = txt2;
		if(mBind)
		{
			mBind.getUI<UILabel>(3).text = Txt1;
			mBind.getUI<UILabel>(4).text = Txt2;
		}
		// If Init runs before binding, PlayForward does nothing and OnStart starts it instead.
		PlayForward();
	}

	public void PlayForward()
	{
		if(mBind)
		{
			transform.localPosition = new Vector3(0,-2,0);
			bg1.PlayForward();
			bg2.PlayForward();
			bg.PlayForward();
			mBind.getUI<UILabel>(3).enabled = true;
			mBind.getUI<UILabel>(4).enabled = true;
			timer.register(2,new CallBack0(()=>{PlayReverse();}));
		}
	}
}
