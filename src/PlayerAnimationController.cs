/*
 * Loads a character's sprite frames for six actions from resources, tags each sprite with a frame
 * number taken from its name, and plays frame ranges of them through a SrcAnimator on the same
 * GameObject. Awake fills the per-action lists through InitRole and starts the idle clip. After
 * that, Control picks the list for an action, mirrors the transform for left-facing directions and
 * passes the direction's frame range to the animator. Each sprite is wrapped in a RoleBean taken
 * from a static queue that every controller shares, and OnDestroy puts this controller's beans
 * back into that queue.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class PlayerAnimationController : MonoBehaviour
{
    #region variable
    /// <summary>
    /// Each list holds the beans for one action, filled once by InitRole. Their order follows what
    /// LoadAll returns, which does not matter for playback because GetFrames selects frames by
    /// number, not by position.
    /// </summary>
    private List<RoleBean> idleList = new List<RoleBean>();
    private List<RoleBean> walkList = new List<RoleBean>();
    private List<RoleBean> runList = new List<RoleBean>();
    private List<RoleBean> attackList = new List<RoleBean>();
    private List<RoleBean> magicList = new List<RoleBean>();
    private List<RoleBean> deadList = new List<RoleBean>();

    private GameObject weapon;
    /// <summary>
    /// Set by init, which both Awake and InitRole reach before any SetClips call. Control relies on
    /// Awake having run first, or this is still null.
    /// </summary>
    private SrcAnimator animationCtrl;
    /// <summary>
    /// Guards init so the component lookup and AddComponent happen at most once per controller.
    /// </summary>
    private bool initDone = false;

    /// <summary>
    /// Role prefix passed to InitRole in Awake. With the default, idle frames load from
    /// "animation/cloth/d_000_0", or from "animation/weapon/d_000_0" when isweapon is true.
    /// </summary>
    public string imagePath = "d_000";
    /// <summary>
    /// Chooses the "weapon" folder instead of "cloth" for every path that InsertToActionList
    /// builds, so it must be set before Awake.
    /// </summary>
    public bool isweapon = false;
    /// <summary>
    /// Each value selects one frame list in Control, and Control has a branch for all six values.
    /// </summary>
    public enum ActionType
    {
        Idle,
        Walk,
        Run,
        Attack,
        Magic,
        Dead
    }
    #endregion

    #region unity method

    /// <summary>
    /// Reuses a SrcAnimator already on the GameObject, or adds one, so the controller works whether
    /// or not the animator was attached in the editor.
    /// </summary>
    private void init()
    {
        // The flag is set before the lookup, so repeated calls return straight away.
        if (initDone) return;
        initDone = true;
        animationCtrl = this.GetComponent<SrcAnimator>();
        if (animationCtrl == null)
        {
            animationCtrl = this.gameObject.AddComponent<SrcAnimator>();
        }
    }

    /// <summary>
    /// Loads the frames first, because SetClips needs animationCtrl from init and the idle frames.
    /// It then plays idle frames 0 to 4 looping, which is the same clip as Control(Idle, "up")
    /// except that the scale is left as it is.
    /// </summary>
    private void Awake()
    {
        InitRole(imagePath);
        animationCtrl.SetClips(GetFrames(idleList, 0, 4), 0, true);
    }

    /// <summary>
    /// Maps resource suffixes to actions: _0 idle, _1 walk, _2 run, _4 attack, _5 magic and _7
    /// dead. Only init is guarded against repeats, so a second call would append another set of
    /// beans to every list.
    /// </summary>
    private void InitRole(string roleId)
    {
        init();
        InsertToActionList(roleId + "_0", idleList);
        InsertToActionList(roleId + "_1", walkList);
        InsertToActionList(roleId + "_2", runList);
        InsertToActionList(roleId + "_4", attackList);
        InsertToActionList(roleId + "_5", magicList);
        InsertToActionList(roleId + "_7", deadList);
    }

    private void InsertToActionList(string path, List<RoleBean> list)
    {
        // For example, with isweapon false and a path of "d_000_1", this loads
        // "animation/cloth/d_000_1". If nothing is found, the list stays empty, and GetFrames then
        // returns empty arrays for that action.
        var ls = ResourcesLoader.LoadAll<Sprite>("animation/" + (isweapon ? "weapon" : "cloth") +"/" + path, false, true);
        foreach (var item in ls)
        {
            // Get parses the number after the last underscore in the sprite name. A name without a
            // numeric tail throws here and stops Awake partway through loading.
            list.Add(RoleBean.Get(item));
        }
    }

    /// <summary>
    /// Returns this controller's beans to the shared pool, so later controllers can reuse the
    /// objects.
    /// </summary>
    private void OnDestroy()
    {
        release();
    }
    #endregion

    #region public method
    private void release()
    {
        // One local delegate releases every list, so each bean's sprite and number are cleared and
        // the bean is queued for reuse by any controller's Get.
        UnityAction<List<RoleBean>> func = delegate (List<RoleBean> list)
        {
            foreach (var item in list)
            {
                item.Release();
            }
        };
        func(idleList);
        func(walkList);
        func(runList);
        func(attackList);
        func(magicList);
        func(deadList);
    }

    /// <summary>
    /// The direction string must match one of eight exact lowercase values, and any other string
    /// leaves both the scale and the clip unchanged. Left-facing directions reuse the right-facing
    /// frame ranges and set the x scale to -1, which mirrors the sprite along with any child
    /// objects. Every action except Dead passes 0 and true to SetClips.
    /// </summary>
    public void Control(ActionType action, string direction)
    {
        // Each case assigns this, and the default case leaves it null without using it.
        List<RoleBean> list = null;
        switch (action)
        {
            // Idle frames are numbered 0 to 20: up 0–4, diagonal-up 5–8, side 9–12, diagonal-down
            // 13–16 and down 17–20. The bounds are inclusive, so "up" gets five frames and each
            // other direction gets four.
            case ActionType.Idle:
                list = idleList;
                switch (direction)
                {
                    case "up":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 0, 4), 0, true);
                        break;
                    case "right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 9, 12), 0, true);
                        break;
                    case "left":
                        // A scale of (-1, 1, 1) flips the right-facing frames 9–12 so they face
                        // left. Every non-left direction sets the scale back to one, so the flip
                        // does not carry over.
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 9, 12), 0, true);
                        break;
                    case "down":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 17, 20), 0, true);
                        break;
                    case "down_right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 13, 16), 0, true);
                        break;
                    case "down_left":
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 13, 16), 0, true);
                        break;
                    case "up_right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 5, 8), 0, true);
                        break;
                    case "up_left":
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 5, 8), 0, true);
                        break;
                }
                break;
            // Walk, run, attack and magic share this layout of 0 to 30: up 0–6, diagonal-up 7–12,
            // side 13–18, diagonal-down 19–24 and down 25–30. That gives seven frames for "up" and
            // six for each other direction.
            case ActionType.Walk:
                list = walkList;
                switch (direction)
                {
                    case "up":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 0, 6), 0, true);
                        break;
                    case "right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 13, 18), 0, true);
                        break;
                    case "left":
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 13, 18), 0, true);
                        break;
                    case "down":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 25, 30), 0, true);
                        break;
                    case "down_right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 19, 24), 0, true);
                        break;
                    case "down_left":
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 19, 24), 0, true);
                        break;
                    case "up_right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 7, 12), 0, true);
                        break;
                    case "up_left":
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 7, 12), 0, true);
                        break;
                }
                break;
            case ActionType.Run:
                list = runList;
                switch (direction)
                {
                    case "up":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 0, 6), 0, true);
                        break;
                    case "right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 13, 18), 0, true);
                        break;
                    case "left":
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 13, 18), 0, true);
                        break;
                    case "down":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 25, 30), 0, true);
                        break;
                    case "down_right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 19, 24), 0, true);
                        break;
                    case "down_left":
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 19, 24), 0, true);
                        break;
                    case "up_right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 7, 12), 0, true);
                        break;
                    case "up_left":
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 7, 12), 0, true);
                        break;
                }
                break;
            case ActionType.Attack:
                list = attackList;
                switch (direction)
                {
                    case "up":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 0, 6), 0, true);
                        break;
                    case "right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 13, 18), 0, true);
                        break;
                    case "left":
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 13, 18), 0, true);
                        break;
                    case "down":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 25, 30), 0, true);
                        break;
                    case "down_right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 19, 24), 0, true);
                        break;
                    case "down_left":
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 19, 24), 0, true);
                        break;
                    case "up_right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 7, 12), 0, true);
                        break;
                    case "up_left":
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 7, 12), 0, true);
                        break;
                }
                break;
            case ActionType.Magic:
                list = magicList;
                switch (direction)
                {
                    case "up":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 0, 6), 0, true);
                        break;
                    case "right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 13, 18), 0, true);
                        break;
                    case "left":
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 13, 18), 0, true);
                        break;
                    case "down":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 25, 30), 0, true);
                        break;
                    case "down_right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 19, 24), 0, true);
                        break;
                    case "down_left":
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 19, 24), 0, true);
                        break;
                    case "up_right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 7, 12), 0, true);
                        break;
                    case "up_left":
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 7, 12), 0, true);
                        break;
                }
                break;
            // Uses the same frame ranges as idle, but passes 10 and false instead of 0 and true,
            // so this is the only branch that calls SetClips with looping off.
            case ActionType.Dead:
                list = deadList;
                switch (direction)
                {
                    case "up":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 0, 4), 10, false);
                        break;
                    case "right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 9, 12), 10, false);
                        break;
                    case "left":
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 9, 12), 10, false);
                        break;
                    case "down":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 17, 20), 10, false);
                        break;
                    case "down_right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 13, 16), 10, false);
                        break;
                    case "down_left":
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 13, 16), 10, false);
                        break;
                    case "up_right":
                        transform.localScale = Vector3.one;
                        animationCtrl.SetClips(GetFrames(list, 5, 8), 10, false);
                        break;
                    case "up_left":
                        transform.localScale = new Vector3(-1, 1, 1);
                        animationCtrl.SetClips(GetFrames(list, 5, 8), 10, false);
                        break;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns the sprites whose frame number lies in [start, end], for any action, and an empty
    /// array when none match.
    /// </summary>
    private Sprite[] GetFrames(List<RoleBean> list, int start, int end)
    {
        // Scans the whole list, so the cost grows with the total number of frames for the action.
        // For example, if a list holds beans numbered 0 to 20, the range 9 to 12 yields the
        // sprites numbered 9, 10, 11 and 12. They come out in list order, not sorted by number.
        List<Sprite> slist = new List<Sprite>();
        list.ForEach(delegate (RoleBean e)
        {
            // Both bounds are inclusive. A bean whose number appears twice contributes both of its
            // sprites.
            if (e.num >= start && e.num <= end)
            {
                slist.Add(e.sp);
            }
        });
        return slist.ToArray();
    }
    #endregion
}
/// <summary>
/// Pairs a sprite with the frame number parsed from its name. Instances come from a static pool
/// shared by every controller.
/// </summary>
internal class RoleBean
{
    /// <summary>
    /// First-in, first-out queue of released beans. Release is the only thing that adds to it, and
    /// Get is the only thing that takes from it.
    /// </summary>
    private static Queue<RoleBean> pool = new Queue<RoleBean>();
    public Sprite sp;
    public int num;
    /// <summary>
    /// Hands out a pooled bean when one is available and otherwise creates a new one; both paths
    /// set the same two fields. For a sprite named "d_000_1_12", LastIndexOf finds the final
    /// underscore and Substring yields "12", so num becomes 12. A name with no underscore gives -1
    /// + 1 = 0, so the whole name is parsed.
    /// </summary>
    public static RoleBean Get(Sprite sp)
    {
        if (pool.Count > 0)
        {
            var bean= pool.Dequeue();
            bean.sp = sp;
            bean.num = int.Parse(sp.name.Substring(sp.name.LastIndexOf("_") + 1));
            return bean;
        }
        else
        {
            return new RoleBean
            {
                sp=sp,
                num= int.Parse(sp.name.Substring(sp.name.LastIndexOf("_") + 1))
            };
        }
    }

    /// <summary>
    /// After this call the caller must stop using the bean, because a later Get can hand the same
    /// object out with a different sprite and number.
    /// </summary>
    public void Release()
    {
        this.sp = null;
        num = 0;
        pool.Enqueue(this);
    }
}
