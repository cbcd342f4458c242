/*
 * Fills a scroll list with the role's attributes whenever the object is enabled and, once Start
 * has run, on each AttributeChange event while active. The Hero type clears the list and adds
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleState : MonoBehaviour
{
    public enum StateType
    {
        Role,
        Hero,
    }

    public StateType roleType = StateType.Role;

    private void Start()
    {
        //属性刷新
        EventCenter.EM.Singleton.Add(EventCenter.EType.AttributeChange, () =>
        {
            // Skipped while hidden, since OnEnable refreshes the list when the page is shown
            // again.
            if (gameObject.activeInHierarchy)
                Show();
        });
    }

    private void OnEnable()
    {
        Show();
    }

    public void Show()
    {
        var content = transform.Find("attribute/Viewport/Content");
        Utils.CloseAllChild(content);

        switch (roleType)
        {
            case StateType.Role://角色属性
                {
                    extendItemShowCell.PutAttributeInContentView(ServerData.GetRoleData().RoleAttribute, content, content.GetChild(0));
                    break;
                }
            case StateType.Hero://英雄属性
                {
                    break;
                }
        }
    }
}
