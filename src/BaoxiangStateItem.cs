/*
 * Shows state entries in a UI grid. Each Create method clones one of three bound templates, places
 * it under the grid, attaches a DesStateItem with a kind code (1 for the BigNumber amount, 2 for
 * the int amount, 3 for a skill) and lays the grid out again. Skill entries are also recorded in
 * mskillrole, and the lookup methods compare against that list by ID.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class BaoxiangStateItem :UIBase {

	private UIGrid grid;
	private GameObject jinbistate;
	private GameObject zhuanshistate;
	private GameObject skillstate;
	private static BaoxiangStateItem instance;
	private List<SkillRole> mskillrole;

    public static BaoxiangStateItem Instance
    {
        // Null until OnStart has run.
        get { return BaoxiangStateItem.instance; }
    }
    
	public List<SkillRole> Mskillrole {
		get {
			return mskillrole;
		}
	}

	/// <summary>
	/// Matches by ID, so a different SkillRole object with the same ID counts as already in use.
	/// </summary>
	public bool IsUserCurrentSkill(SkillRole skillrole){
		foreach (SkillRole role in Common.Unique (mskillrole)) {
			if(role.ID == skillrole.ID){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns a new list of the given skills whose IDs are not in mskillrole; the input list is
	/// left unchanged.
	/// </summary>
	public List<SkillRole> FindCanUserCurrentSkillList(List<SkillRole> skillList){

		List<SkillRole> canUserSkillList = new List<SkillRole> ();
		foreach (SkillRole skillRole in Common.Unique(skillList)) {
			if(IsUserCurrentSkill(skillRole)){
				continue ;
			}
			canUserSkillList.Add(skillRole);
		}

		return canUserSkillList;

	}
	public void RemoveSkillrole(SkillRole skillrole){
		// List.Remove compares with Equals and removes only the first match, unlike the ID match
		// above.
		mskillrole.Remove (skillrole);
	}

	protected override void OnStart(){
		instance = this;
		mskillrole = new List<SkillRole> ();
		this.grid = this.mBind.getUI<UIGrid>(0);
		this.jinbistate = this.mBind.getObject<GameObject>(0);
		this.zhuanshistate = this.mBind.getObject<GameObject>(1);
		this.skillstate = this.mBind.getObject<GameObject>(2);

	}

	public void CreateJinbiState(BigNumber num){
		GameObject stateObj = UnityEngine.Object.Instantiate (jinbistate) as GameObject;
		SetObj (stateObj);
		stateObj.AddComponent<DesStateItem> ().Init (num,1);
		grid.Reposition ();
		

	}
	public void CreateZhuanshiState(int num){
		
		GameObject stateObj = UnityEngine.Object.Instantiate (zhuanshistate) as GameObject;
		SetObj (stateObj);
		stateObj.AddComponent<DesStateItem> ().Init (num,2);
		grid.Reposition ();
	}

	public void CreateSkill(SkillRole skillrole){
		
		GameObject stateObj = UnityEngine.Object.Instantiate (skillstate) as GameObject;
		SetObj (stateObj);
		stateObj.AddComponent<DesStateItem> ().Init (skillrole, 3);
		mskillrole.Add (skillrole);
		grid.Reposition ();
	}
	/// <summary>
	/// Zeroes the local position and sets the local scale to one, so the clone sits at the grid
	/// origin at unit size before Reposition arranges it; then activates it.
	/// </summary>
	void SetObj(GameObject obj){
		obj.transform.parent = grid.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.SetActive (true);
	}



}
