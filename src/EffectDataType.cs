/// <summary>
/// The slots of EffectProperty.mPro (40 of them). Attack is the soul bonus, MyCool and OtherCool are
/// the cooldown keys kept in mCDPro (cooldown cut and duration), NextLevelHeroPrice the cost discount.
/// CrorAttack, SFXJ and AttackIntro are a hero's own attack boosts from its skills.
/// </summary>
public enum EffectDataType
{
    Attack = 1,
    CrorAttack = 2,
    SFXJ = 3,
    AttackIntro = 4,
    PlayerAttackInt = 6,
    RelicAttack = 9,
    ChongFengHuiChen = 10,
    NextLevelHeroPrice = 15,
    MyCool = 26,
    OtherCool = 27,
    ChongFeng = 32,
}
