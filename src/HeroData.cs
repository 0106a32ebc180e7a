/*
 * Plain holder for one hero's level, skill index and id, in the form Gamedata stores them.
 */
using UnityEngine;

public class HeroData {

	public int level;
	public int skillIndex;
	public int id;

}
