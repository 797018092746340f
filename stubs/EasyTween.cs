// Stand-in for the EasyTween UI animation asset (not here): an animation opens a closed object or closes an
// open one at once, by activating or deactivating it.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    bool? opened;
    bool unscaledTime;
    float duration;

    public void OpenCloseObjectAnimation()
    {
        bool open = !(opened ?? gameObject.activeSelf);
        opened = null;
        gameObject.SetActive(open);
    }

    /// <summary>
    /// Sets the state that the next animation starts from, in place of the object's activeSelf.
    /// </summary>
    public void ChangeSetState(bool opened)
    {
        this.opened = opened;
    }

    public void SetUnscaledTimeAnimation(bool unscaledTime)
    {
        this.unscaledTime = unscaledTime;
    }

    public void SetAnimatioDuration(float duration)
    {
        this.duration = duration;
    }
}
