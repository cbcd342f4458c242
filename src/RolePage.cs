/*
 * Holds the role window's four sub-pages and switches them with the title toggles, each toggle
 * showing or hiding its page as it turns on or off. Turning the bag page on runs RolePackage's
 * OnEnable, which resets it to page one. SetDoubleTime turns a count of remaining seconds into the
 * double-time end stamp in the role data.
 */
using UnityEngine;
using UnityEngine.UI;
//角色背包父级页面
public class RolePage : MonoBehaviour
{
    //装备穿戴页
    private WearingEquip equipPage;

    private RolePackage packagePage;

    private RoleState statePage;

    private Text time;//双倍时间
    private Text monthTime;
    private int sec;

    private static long oldMonthCardTime = Utils.CurTimeOfSeconds();

    private long lastTime;
    private void Awake()
    {
        var page = transform.Find("page");

        equipPage = Utils.Find<WearingEquip>(page, "roleWearing");

        statePage = Utils.Find<RoleState>(page, "statePage");

        packagePage = Utils.Find<RolePackage>(page, "package");


        var skillPage = page.Find("skillPage").gameObject;
        //-----

        //标题按钮
        var titleGroup = page.Find("titleBtnGroup");

        Utils.Find<Toggle>(titleGroup, "packBtn").onValueChanged.AddListener((val) =>
        {
            packagePage.gameObject.SetActive(val);
        });

        Utils.Find<Toggle>(titleGroup, "roleBtn").onValueChanged.AddListener((val) =>
        {
            equipPage.gameObject.SetActive(val);
        });


        Utils.Find<Toggle>(titleGroup, "skillBtn").onValueChanged.AddListener((val) =>
        {
            skillPage.SetActive(val);
        });

        Utils.Find<Toggle>(titleGroup, "attributeBtn").onValueChanged.AddListener((val) =>
        {
            statePage.gameObject.SetActive(val);
        });
    }

    /// <summary>
    /// Stores an absolute time: sec 600 gives now + 600, the same stamp RolePackage's scroll
    /// handlers compare with now and extend.
    /// </summary>
    public void SetDoubleTime(int sec)
    {
        //服务器推送的双倍剩余秒数，记为结束时间
        ServerData.GetRoleData().LeftDoubleTime = Utils.CurTimeOfSeconds() + sec;
    }
}
