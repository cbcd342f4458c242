/*
 * A top HUD showing HP and MP bars, experience, gold, diamonds, the role name and the income
 * rates. Awake looks up every widget and registers the panel with UIManager. Other code then calls
 * the setters with fresh values, while FlashTopStateBar reads current totals from ServerData and
 * the level table.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Rendering;
using PlanTable;

public class TopUI : MonoBehaviour
{
    private Image hpBar;
    private Image mpBar;
    private Image expBar;
    private Text hpVal;
    private Text mpVal;
    private Text expRateText;
    private Text goldRateText;

    private Text expVal;
    private Text goldVal;
    private Text diamondVal;
    private Text roleNameVal;


    void Awake()
    {
        hpBar = Utils.Find<Image>(transform, "stateBg/hp");
        mpBar = Utils.Find<Image>(transform, "stateBg/mp");
        hpVal = Utils.Find<Text>(hpBar.transform, "val");
        mpVal = Utils.Find<Text>(mpBar.transform, "val");

        var expBarTrans = transform.Find("topUI/expBar");
        expVal = Utils.Find<Text>(expBarTrans, "exp");
        expBar = Utils.Find<Image>(expBarTrans, "bar");
        expRateText = Utils.Find<Text>(transform, "expRateVal");
        goldRateText = Utils.Find<Text>(transform, "goldRateVal");


        // The experience text stays blank until FlashTopStateBar first fills it.
        expVal.text = "";
        goldVal = Utils.Find<Text>(transform, "topUI/gold/val");
        roleNameVal = Utils.Find<Text>(transform, "topUI/name");
        diamondVal = Utils.Find<Text>(transform, "topUI/diamond/val");


        UIManager.SetUI(gameObject, UIManager.UIType.TopUI, false);
    }

    public void SetGoldRateVal(float rate)
    {
        // The cast truncates toward zero, so a rate of 12.9 per minute shows as 12.
        long val = (long) rate;
        goldRateText.text = "金币效率:" + Utils.NumShow(val) + "/m";
    }

    public void SetExpRateVal(float rate)
    {
        long val = (long) rate;
        expRateText.text = "经验效率:" + Utils.NumShow(val) + "/m";
    }

    public void FlashTopStateBar()
    {
        goldVal.text = Utils.NumShowChinese(ServerData.goldCnt);
        diamondVal.text = Utils.NumShowChinese(ServerData.diamondCnt);

        var roleInfo = ServerData.GetRoleData();
        roleNameVal.text = $"{roleInfo.Name}  Lv.{roleInfo.Level}";

        // Any unfinished fill tween is stopped first so that two animations do not compete.
        expBar.DOKill();
        var curConfig = extendOfConfig.GetConfigById<LvCnf>(roleInfo.Level);
        // The fill is current experience over the level's upNeed, computed in double. Example: 450
        // of 1000 fills to 0.45 over one second.
        expBar.DOFillAmount((float) ((double) roleInfo.CurExp / curConfig.upNeed), 1f);
        expVal.text = $"{roleInfo.CurExp} / {curConfig.upNeed}";
    }

    public void SetHpMp(int hp, int maxHp, int mp, int maxMp)
    {
        // Example: 75 of 300 HP fills the bar to 0.25 over 0.2 seconds; the labels show only the
        // current values, not the maximum.
        float hpRate = (float) hp / maxHp;
        float mpRate = (float) mp / maxMp;
        hpBar.DOFillAmount(hpRate, 0.2f);
        mpBar.DOFillAmount(mpRate, 0.2f);
        this.hpVal.text = hp.ToString();
        this.mpVal.text = mp.ToString();
    }
}
