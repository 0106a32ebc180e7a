/*
 * Plain holder for one ShengWu entry's ID and Level, which Gamedata stores in eight-byte slots.
 */
using UnityEngine;

public class ShengWuData {

	public int ID;
	public int Level;

}
