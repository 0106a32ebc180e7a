/*
 * Skill built from a config row. The Level setter folds levelpro into pro, and cooldown and
 * duration are scaled by role-wide effect entries keyed by this skill's ID. Excute starts the
 * skill and pushes its effect values into Role, then per-frame Update counts runTime down and
 * clears those values once it expires. Reset rebuilds everything from the row and sets level 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillRole {
	public EffectProperty mPro;
	public EffectProperty mLevelPro;
	
	private Dictionary<string,string> mDict;
	private int mLevel;
	private float runTime;

	/// <summary>
	/// Holds GameTime.Instance.GetTime() from the last Excute; getRunCD measures elapsed time from
	/// it.
	/// </summary>
	public int mFireSkillTime;
	/// <summary>
	/// Set by Excute and cleared once Update has reverted the effects, so the revert runs only once
	/// per cast.
	/// </summary>
	private bool isChiXu; 
	
	private GameObject mfengSheng;
	/// <summary>
	/// Interval between FengshenAttack calls, set to 1/value for key 29; runFengshenCD accumulates
	/// frame time toward it.
	/// </summary>
	private float fengshenCD;
	private float runFengshenCD;
	
	public bool bAtctive;
	
	public SkillRole (Dictionary<string,string> dict,int level){
		mDict = dict;
		mPro = new EffectProperty();
		mPro.Parse(dict["pro"]);
		
		mLevelPro = new EffectProperty();
		mLevelPro.Parse(dict["levelpro"]);
		
		Level = level;
	}
	
	public SkillRole(){
	}
	
	public void Reset(){
		mPro = new EffectProperty();
		mPro.Parse(mDict["pro"]);
		// Level 0 makes the next Level set take the (value - 1) path against the fresh base mPro.
		mLevel = 0;

		isChiXu = false;
		if(mfengSheng){
			GameObject.Destroy(mfengSheng);
			mfengSheng = null;
		}
		fengshenCD = 0;
		runFengshenCD = 0;
		bAtctive = false;
		mFireSkillTime = 0;
		runTime = 0;
	}
	
	public int Level {
		set{
			if( mLevel != value ){
				// From level 0, level 1 equals the base pro. For example, setting 3 adds 2 ×
				// levelpro. Any other change adds exactly one levelpro, whatever the jump.
				if( mLevel == 0 ){
					mPro = mPro + mLevelPro * (value - 1);
				}else{
					mPro = mPro + mLevelPro;
				}
				mLevel = value;
			}
		}
		
		get {
			return mLevel;
		}
	}
	
	public int ID {
		get{
			return int.Parse(mDict["ID"]);
		}
	}
	
	/// <summary>
	/// mPro already holds the level bonuses that the Level setter folded in.
	/// </summary>
	public EffectProperty Pro {
		get{
			return mPro;
		}
	}
	
	public string getName(){
		return mDict["name"];
	}
	
	public string getIcon(){
		return mDict["icon"];
	}
	
	public string getUseIcon(){
		return mDict["useicon"];
	}
	
	public string getBottle(){
		return mDict["bottle"];
	}
	
	public string getDec(){
		if(mPro.getPro().Count == 0){
			return mDict["dec"];
		}
		
		// These two IDs show the first value raw. Others divide it by 10; for example, 150 shows
		// as 15.
		if(ID == 11001 || ID == 11002){
			return string.Format(mDict["dec"],mPro.getPro()[0]);
		}

		return string.Format(mDict["dec"],mPro.getPro()[0]/10);
	}
	
	public float getCD(){
		float scale = 1f;
		
		EffectProperty allProp = Role.Instance.getAllEffectProperty();
				
		foreach(KeyValuePair<int,Dictionary<int,int>> it in allProp.mCDPro){
			if(it.Key == (int)EffectDataType.MyCool && it.Value.ContainsKey(ID)){
				// Each MyCool entry of 1000 cuts the full cooldown. For example, 200 gives scale
				// 0.8, so a cd of 10 becomes 8.
				scale = scale - it.Value[ID] * 1f/1000;
			}
		}
		
		return float.Parse(mDict["cd"]) * scale;
	}
	
	public float getRunCD(){
		int runCD = GameTime.Instance.GetTime() - mFireSkillTime;
		// With cd 8 and 3 elapsed, this returns 5. It returns 0 once elapsed reaches or passes the
		// cooldown.
		if( runCD > getCD() ){
			return 0;
		}else{
			return getCD() - runCD; 
		}	
	}
	
	public float getTime(){
		float scale = 1f;
		EffectProperty allProp = Role.Instance.getAllEffectProperty();
				
		foreach(KeyValuePair<int,Dictionary<int,int>> it in allProp.mCDPro){
			if(it.Key == (int)EffectDataType.OtherCool && it.Value.ContainsKey(ID)){
				// OtherCool entries lengthen the duration. For example, 500 gives scale 1.5.
				scale = scale + it.Value[ID] * 1f/1000;
			}
		}
		
		return float.Parse(mDict["time"]) * scale;
	}
	
	public float getRunTime(){
		return runTime;
	}
	
	public int getNeedLevel(){
		return int.Parse(mDict["needlevel"]);
	}
	
	public BigNumber getMoney(){
		BigNumber money = new BigNumber(mDict["levelMoney"]);
		// The result is levelMoney × levelMoneyScale^Level, then reduced by NextLevelHeroPrice per
		// 1000. For example, 100 at scale 2 and level 3 gives 800, and a discount of 100 makes it
		// 720.
		for( int i = 0; i < Level; i++){
			money *= new BigNumber(mDict["levelMoneyScale"]);
		}
		return money * (1f - Role.Instance.getAllEffectProperty().mPro[(int)EffectDataType.NextLevelHeroPrice] * 1f / 1000);
	}
	
	public string getProString(){

		if(mLevelPro.getPro().Count == 0){
			return string.Empty;
		}
		if(ID == 11001 || ID == 11002){
			return "+" + mLevelPro.getPro()[0];
		}
		
		return "+" + mLevelPro.getPro()[0]/10 + "%";
	}
	
	public void Excute(){
		mFireSkillTime = GameTime.Instance.GetTime();
		bAtctive = true;
		runTime = getTime();

		Dictionary<int,int> dict = mPro.getProDict();
		
		isChiXu = true;
		
		foreach(KeyValuePair<int,int> it in dict){
			if( it.Key == 30){
				ZhujiemianUI.Instance.RoleSkill(it.Value);
			}else if(it.Key == 29){
				mfengSheng = GameObject.Instantiate(Resources.Load<GameObject>("Model/yingfenshen")) as GameObject;
				mfengSheng.transform.parent = ZhujiemianUI.Instance.transform;
				mfengSheng.transform.localScale = new Vector3(80,80,98);
				mfengSheng.transform.localPosition = new Vector3(0,150,0);
				mfengSheng.GetComponent<BaseController>().UpdateSpeed(3);
				// For example, a value of 2 gives 0.5 time units between attacks.
				fengshenCD = 1f/it.Value;
			}else if( it.Key == 7){
				Role.Instance.setExtraBaoJiGaiLv(it.Value);
			}else if( it.Key == 6){
				Role.Instance.setExtraAtttackScale(it.Value);	
			}else if( it.Key == 31){
				Role.Instance.setExtraMoney(it.Value);	
			}else if(it.Key == 28){
				Role.Instance.setHeroSpeed(1 + it.Value * 1f/1000);
			}
		}		
		// Called once after all effects are applied, not per entry.
		Role.Instance.DataChange();
	}
	
	public void Update(float delay){
		runTime -= delay;
		if(mfengSheng){
			runFengshenCD += delay;
			// Resetting to 0 drops any overshoot past the interval.
			if(runFengshenCD >= fengshenCD){
				runFengshenCD = 0;
				ZhujiemianUI.Instance.FengshenAttack();	
			}
		}
		if( runTime < 0){
			bAtctive = false;
			runTime = 0;

			// Key 30 has nothing to undo. The others return to 0, or to speed 1.
			if(isChiXu){
				isChiXu = false;
				Dictionary<int,int> dict = mPro.getProDict();
				
				foreach(KeyValuePair<int,int> it in dict){
					if( it.Key == 30){

					}else if(it.Key == 29){
						GameObject.Destroy(mfengSheng);
						mfengSheng = null;
					}else if( it.Key == 7){
						Role.Instance.setExtraBaoJiGaiLv(0);
					}else if( it.Key == 6){
						Role.Instance.setExtraAtttackScale(0);	
					}else if( it.Key == 31){
						Role.Instance.setExtraMoney(0);	
					}else if(it.Key == 28){
						Role.Instance.setHeroSpeed(1f);
					}
				}				
			}
		}
	}
	
	/// <summary>
	/// Puts the fire time at zero, so elapsed time becomes the current game time.
	/// </summary>
	public void ReSetRunCd(){
		mFireSkillTime = 0;
	}
	
}
