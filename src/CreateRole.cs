/*
 * Hooks the child button so a click sends the name field's text through CreateRole; on the reply
 * it destroys this panel, then calls EnterGame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 创建角色界面：输入角色名，创建成功后重新登录进入游戏
/// </summary>
public class CreateRole : MonoBehaviour
{
    void Awake()
    {
        InputField nameInput = Utils.Find<InputField>(transform, "name");
        Utils.ButtonEvent(transform.Find("btn"), () =>
        {
            LogicService.GetInstance().CreateRole(req =>
            {
                // Reads the text at click time, not in Awake, so edits made before the click are
                // sent.
                req.Name = nameInput.text;
            }, res =>
            {
                Destroy(gameObject);
                UIManager.GetInstance().EnterGame();
            });
        });
    }
}
