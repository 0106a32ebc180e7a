/// <summary>
/// MyState for HeroItem whose Excute does nothing.
/// </summary>
public class SummonHero : MyState<HeroItem> {
    public override void Excute(HeroItem t) {
    }
}
