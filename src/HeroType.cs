/// <summary>
/// Kind of unit: main character, hero or enemy.
/// </summary>
public enum HeroType {
	Zhujue,		//主角
	Hero,	//英雄
	Enemy,	//敌人
}
