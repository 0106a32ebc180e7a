/*
 * Unity start-up check that prints a BigNumber equality, a hero's level attack at 100, and the
 * role level.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	void Start () {
		BigNumber n1 = new BigNumber(1.5212357f,6);
		BigNumber n2 = new BigNumber(1.5212357f,6);
		
		print (n1 == n2);
		
		RoleProperty prop = new RoleProperty();
		CheckpointProperty checkpoint = new CheckpointProperty();
		Hero hero = new Hero(1);
		print(hero.getAllLevelAttack(100));
		print(Role.Instance.Level);
	}
	
	
	void Update () {
	
	}
}
