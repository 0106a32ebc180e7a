using UnityEngine;

/// <summary>
/// Sits on every model (player, heroes, monsters, the shadow clone) and drives its Animator: one-shot
/// actions ("gongji" attack, "beiji" hit), held states ("siwang" death), speed, and effects placed
/// on the model.
/// </summary>
public class BaseController : MonoBehaviour
{
    public Animator GetAnimator()
    {
        return GetComponent<Animator>();
    }

    public void PlayerAction(string name)
    {
        GetAnimator().SetTrigger(name);
    }

    public void PlayerBoolAction(string name, bool value = true)
    {
        GetAnimator().SetBool(name, value);
    }

    public bool IsName(string name)
    {
        return GetAnimator().GetCurrentAnimatorStateInfo(0).IsName(name);
    }

    public void UpdateSpeed(float speed)
    {
        GetAnimator().speed = speed;
    }

    /// <summary>
    /// An empty name plays the model's own skill state.
    /// </summary>
    public void PlaySkill(string name)
    {
        GetAnimator().Play(name.Length == 0 ? "skill" : name);
    }

    public GameObject PlayEffect(string name)
    {
        return PlayEffect(Common.SkillEffect, name);
    }

    /// <summary>
    /// The effect is parented to the model at its origin and ends itself after its time.
    /// </summary>
    public GameObject PlayEffect(string path, string name)
    {
        GameObject effect = Object.Instantiate(Resources.Load(path + name)) as GameObject;
        effect.transform.parent = transform;
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localScale = Vector3.one;
        if (effect.GetComponent<EffectSpeedControl>() == null)
        {
            effect.AddComponent<EffectSpeedControl>();
        }
        return effect;
    }
}
