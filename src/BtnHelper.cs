/*
 * Caches the child buttons of a collapsible menu and prepares a reusable tween that moves the menu
 * vertically to y 500 over one second.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BtnHelper : MonoBehaviour
{
    public Sprite down;
    private Sprite up;
    private GameObject btnShow;
    private GameObject packageBtn;
    private GameObject roleBtn;
    private GameObject shopBtn;
    private GameObject mainTownBtn;
    private Tweener showAnima;
    private bool show;

    void Awake()
    {
        btnShow = transform.Find("btnShow").gameObject;
        packageBtn = transform.Find("list/packageBtn").gameObject;
        roleBtn = transform.Find("list/roleBtn").gameObject;
        shopBtn = transform.Find("list/shopBtn").gameObject;
        mainTownBtn = transform.Find("list/mainTownBtn").gameObject;
        // SetAutoKill(false) keeps the tween alive after it finishes so it can be replayed, and
        // Pause stops it from starting when created.
        showAnima = transform.DOMoveY(500, 1).SetAutoKill(false).Pause();
        Image img = btnShow.GetComponent<Image>();
        up = img.sprite;
        // Each time a tween cycle finishes, the show flag flips and the toggle button swaps
        // between the down sprite and its original sprite.
        showAnima.onStepComplete += () =>
        {
            if (!show)
            {
                show = true;
                img.sprite = down;
            }
            else
            {
                show = false;
                img.sprite = up;
            }
        };
    }
}
