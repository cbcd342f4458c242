/*
 * A floating HP/MP bar and name widget that follows a scene object. In every LateUpdate it moves
 * to the target's position mapped into its parent's UI space, or returns itself to NodePool when
 * the target is null or inactive. Callers set the target and push values, and each bar animates to
 * cur/max over 0.2 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RoleStateShow : MonoBehaviour
{
    private Scrollbar hp;
    private Scrollbar mp;
    private Text nameOfRole;
    private Transform target;
    
    /// <summary>
    /// The lowercase awake is not a Unity message, so HpMp and SetRoleName call it themselves;
    /// _init makes its lookups run only once.
    /// </summary>
    private bool _init;
    private void awake()
    {
        if (_init)
        {
            return;
        }
        _init = true;
        hp = Utils.Find<Scrollbar>(transform,"hp");
        mp = Utils.Find<Scrollbar>(transform,"mp");
        nameOfRole = Utils.Find<Text>(transform,"nameOfRole");
    }


    public void SetTarget(Transform target)
    {
        this.target = target;
    }

    public void HpMp(int hp,int maxHp,int mp,int maxMp)
    {
        awake();
        SetSize(this.hp,hp,maxHp);
        SetSize(this.mp,mp,maxMp);
    }

    private void SetSize(Scrollbar bar,int cur,int max)
    {
        bar.gameObject.SetActive(true);
        // A non-positive max hides the bar and skips the division. Example: cur 30 and max 120
        // animate the size to 0.25 and label the bar 30/120.
        if (max <= 0)
        {
            bar.gameObject.SetActive(false);
            return;
        }
        
        bar.DOKill();
        Utils.SizeTo(bar, cur * 1f / max, 0.2f);
        Utils.Find<Text>(bar.transform,"Text").text = cur + "/" + max;
    }

    public void SetRoleName(string name)
    {
        awake();
        this.nameOfRole.text = name;
    }

    //transform point
    private void resetPosition()
    {
        // This runs from LateUpdate, so the widget returns itself to the pool in the first frame
        // after its target is gone or inactive.
        if (target == null || !target.gameObject.activeSelf)
        {
                NodePool.Put(transform);
                return;
        }
        transform.localPosition = Utils.ObjPositionToUILocalPosition(target, transform.parent);
    }

    private void LateUpdate()
    {
        resetPosition();
    }
}
