/*
 * Plain holder for one role skill's ID and Level, which Gamedata stores in eight-byte slots.
 */
using UnityEngine;

public class RoleSkillData {

	public int Level;
	public int ID;
    
}
