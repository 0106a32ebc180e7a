using UnityEngine;

/// <summary>
/// One row of the chest-reward state bar: gold (type 1), diamonds (type 2) or a skill card (type 3).
/// A skill card runs its skill and its row stays until the skill's run time is over; then the skill
/// is released so that it can be fired again. Gold and diamond rows stay for a fixed time.
/// </summary>
public class DesStateItem : MonoBehaviour
{
    static readonly float showTime = 3f;
    float time;
    SkillRole skillrole;

    public void Init(BigNumber num, int type)
    {
        Show("+" + num.ToString());
    }

    public void Init(int num, int type)
    {
        Show("+" + num);
    }

    public void Init(SkillRole skillrole, int type)
    {
        this.skillrole = skillrole;
        skillrole.Excute();
        Show(skillrole.getName());
    }

    void Show(string text)
    {
        time = showTime;
        UILabel label = GetComponentInChildren<UILabel>();
        if (label != null)
        {
            label.text = text;
        }
    }

    void Update()
    {
        if (skillrole != null)
        {
            skillrole.Update(Time.deltaTime);
            if (skillrole.getRunTime() > 0)
            {
                return;
            }
            BaoxiangStateItem.Instance.RemoveSkillrole(skillrole);
            skillrole = null;
            Destroy(gameObject);
            return;
        }
        time -= Time.deltaTime;
        if (time < 0)
        {
            Destroy(gameObject);
        }
    }
}
