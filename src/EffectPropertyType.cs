/// <summary>
/// Named slots of EffectProperty.mPro read outside EffectDataType: the rebirth reward per mille.
/// </summary>
public enum EffectPropertyType
{
    MaxHP_Pro_AddPower = 14,
}
