/*
 * Renders one item's detail card and supplies helpers that turn an Attribute into display rows or
 * text. ItemShow.OpenDialog hands the card its wearing flag and its item through setWearing and
 * ShowEquip, and the drawing happens in OnEnable once the card becomes active. Sections that don't
 * apply are hidden by closePage, which also shrinks the card, and AddBtnEvent adds action buttons
 * after the card is opened. OnDisable undoes all of this by dropping buttons and actions and
 * restoring the full height and both attribute sections, so each opening starts from the same
 * layout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LogicSer;
using PlanTable;
public class ItemShowCell : MonoBehaviour
{
    /// <summary>
    /// Shared by every cell. Each Awake reloads all ItemDesc rows keyed by name, so a later row
    /// with the same name overwrites an earlier one.
    /// </summary>
    static Dictionary<string, string> descMap = new Dictionary<string, string>();
    Transform itemSlot;
    Text itemName;
    Text itemNeed;
    Text itemDesc;
    /// <summary>
    /// Maps each button's action to its label. Adding the same delegate instance twice makes
    /// Dictionary.Add throw.
    /// </summary>
    Dictionary<UnityEngine.Events.UnityAction, string> actionList = new Dictionary<UnityEngine.Events.UnityAction, string>();
    static readonly float normalSize = 800f;
    /// <summary>
    /// This is the card height before any section is hidden. closePage subtracts from it, and
    /// OnDisable sets it back to 800.
    /// </summary>
    float curHeight = normalSize;
    Transform contentPage;
    Transform baseAttributeContent;
    Transform superAttributeContent;
    GameObject baseAttribute;
    GameObject superAttribute;
    Transform btnGroup;
    LogicSer.Item equip;
    void Awake()
    {
        itemSlot = transform.Find("itemBg");
        itemName = Utils.Find<Text>(transform, "name");
        itemNeed = Utils.Find<Text>(transform, "level");
        btnGroup = transform.Find("btnGroup");
        itemDesc = Utils.Find<Text>(transform, "desc/Viewport/Content/Text");
        baseAttribute = transform.Find("attribute1").gameObject;
        superAttribute = transform.Find("attribute2").gameObject;
        baseAttributeContent = transform.Find("attribute1/Viewport/Content");
        superAttributeContent = transform.Find("attribute2/Viewport/Content");
        foreach (var v in ConfigManager.GetInstance().GetConfigList<ItemDesc>())
        {
            descMap[v.Name] = v.Desc;
        }
    }
    /// <summary>
    /// Subtracts the page's rect height from curHeight, applies the result as the card's height and
    /// then hides the page. For example, a page 250 high takes an 800 card down to 550.
    /// </summary>
    void closePage(Transform page)
    {
        var rect = page.GetComponent<RectTransform>().rect.size;
        curHeight -= rect.y;
        var size = GetComponent<RectTransform>();
        var sizeVal = size.sizeDelta;
        sizeVal.y = curHeight;
        size.sizeDelta = sizeVal;
        page.gameObject.SetActive(false);
    }
    /// <summary>
    /// Every call rebuilds the whole button row from actionList, using the first child of btnGroup
    /// as the template, so the earlier buttons are recreated along with the new one.
    /// </summary>
    public void AddBtnEvent(UnityEngine.Events.UnityAction action, string btnName)
    {
        actionList.Add(action, btnName);
        int i = 0;
        var prefab = btnGroup.GetChild(0);
        Utils.CloseAllChild(btnGroup);
        foreach (var val in actionList)
        {
            Utils.ReloadViewListWithOldChild(btnGroup, ref i, prefab, (child) =>
            {
                Utils.Find<UnityEngine.UI.Text>(child, "val").text = val.Value;
                // The button hides the whole ItemShow popup before running its action. Hiding it
                // fires this card's OnDisable, which clears the buttons and actions, so they must
                // be added again on the next opening.
                Utils.ButtonEvent(child, () =>
                {
                    ItemShow.GetInstance().gameObject.SetActive(false);
                    val.Key?.Invoke();
                });
            });
        }
    }
    public void setWearing(bool wearing)
    {
        transform.Find("wearing").gameObject.SetActive(wearing);
    }
    /// <summary>
    /// Only stores the item, because drawing happens in OnEnable. This must be called before the
    /// card becomes active, which ItemShow.OpenDialog does before it activates the popup.
    /// </summary>
    public void ShowEquip(LogicSer.Item item)
    {
        equip = item;
    }
    void OnEnable()
    {
        var cnfItem = extendOfConfig.GetConfigById<PlanTable.Item>(equip.ItemId);
        // Reuses the existing ItemSlot child when there is one and instantiates the prefab only
        // the first time, so repeated openings don't pile up slots.
        if (itemSlot.childCount > 0)
        {
            itemSlot.GetChild(0).GetComponent<ItemSlot>().Show(equip);
        }
        else
        {
            var slot = GameObject.Instantiate(ResourcesLoader.getItemSlotPrefab(), itemSlot).GetComponent<ItemSlot>();
            slot.Show(equip);
            slot.SetSize();
        }
        // A star outside 0 to 5 falls through to the plain, uncoloured name.
        switch (equip.Star)
        {
            case 0:
                {
                    itemName.text = Utils.ColorText(cnfItem.Name, "white");
                    break;
                }
            case 1:
                {
                    itemName.text = Utils.ColorText(cnfItem.Name, "green");
                    break;
                }
            case 2:
                {
                    itemName.text = Utils.ColorText(cnfItem.Name, "blue");
                    break;
                }
            case 3:
                {
                    itemName.text = Utils.ColorText(cnfItem.Name, "red");
                    break;
                }
            case 4:
                {
                    itemName.text = Utils.ColorText(cnfItem.Name, "magenta");
                    break;
                }
            case 5:
                {
                    itemName.text = Utils.ColorText(cnfItem.Name, "yellow");
                    break;
                }
            default:
                {
                    itemName.text = cnfItem.Name;
                    break;
                }
        }
        // The description always starts with the sale price line followed by the config
        // description for the item's name, and type-specific lines are appended after it.
        itemDesc.text = "出售价格:{0}\n".Format(cnfItem.Price) + ConfigManager.GetInstance().GetItemDescByItemName(cnfItem.Name);
        // Types at or above ItemTypeShield in EquipType order get no attribute panels, so both
        // sections are closed and the card shrinks by both of their heights.
        if (equip.ItemType >= EquipType.ItemTypeShield)
        {
            closePage(baseAttribute.transform);
            closePage(superAttribute.transform);
            switch (equip.ItemType)
            {
                case EquipType.ItemTypeBook:
                    {
                        itemNeed.text = "需求等级:{0}".Format(cnfItem.NeedLevel);
                        break;
                    }
                case EquipType.ItemTypeRecoverRock:
                    {
                        itemNeed.text = "需求等级:{0}".Format(cnfItem.NeedLevel);
                        itemDesc.text += "\n血量恢复{0}/s\n魔法恢复{1}/s".Format(cnfItem.Ac,cnfItem.Ac2);
                        break;
                    }
                case EquipType.ItemTypeDrug:
                    {
                        itemNeed.text = "";
                        // Shape 0 is shown as recovery over five seconds, with each total divided
                        // by 5 per second, so Ac 100 shows 20/s. Any other shape shows the full
                        // amounts restored at once. In both forms a zero amount leaves its line
                        // out.
                        if(cnfItem.Shape == 0)
                        {
                            itemDesc.text += "\n" +(cnfItem.Ac > 0 ? "血量恢复{0}/s\n".Format(cnfItem.Ac /5) : "") + (cnfItem.Ac2 > 0 ? "魔法恢复{0}/s".Format(cnfItem.Ac2/5) : "") + "\n共5秒";
                        }
                        else
                        {
                            itemDesc.text += "\n立即恢复\n" + (cnfItem.Ac > 0 ? "{0}血量\n".Format(cnfItem.Ac) : "") + (cnfItem.Ac2 > 0 ? "{0}蓝量".Format(cnfItem.Ac2) : "");
                        }
                        break;
                    }
                default:
                    {
                        itemNeed.text = "";
                        break;
                    }
            }
        }
        else
        {
            // Equipment has its base stats read from the config entry into a fresh Attribute. The
            // extra section stays visible only when the item carries AttributeSuper.
            itemNeed.text = "需求等级:{0}".Format(cnfItem.NeedLevel);
            Attribute baseAttri = new Attribute();
            Extend.ReadItemCnf(baseAttri, cnfItem);
            baseAttri.PutAttributeInContentView(baseAttributeContent, baseAttributeContent.GetChild(0));
            if (equip.AttributeSuper != null)
            {
                equip.AttributeSuper.PutAttributeInContentView(superAttributeContent, superAttributeContent.GetChild(0));
            }
            else
            {
                closePage(superAttribute.transform);
            }
        }
    }
    /// <summary>
    /// Resets everything that OnEnable and AddBtnEvent changed, so a reused card starts at full
    /// height with both sections active and no buttons.
    /// </summary>
    void OnDisable()
    {
        Utils.CloseAllChild(btnGroup);
        actionList.Clear();
        curHeight = normalSize;
        var size = GetComponent<RectTransform>();
        var sizeVal = size.sizeDelta;
        sizeVal.y = curHeight;
        size.sizeDelta = sizeVal;
        baseAttribute.SetActive(true);
        superAttribute.SetActive(true);
    }
}
/// <summary>
/// Extension methods for opening a single item in the popup and for displaying Attribute stats.
/// </summary>
public static class extendItemShowCell
{
    public static ItemShowCell OpenDialog(this LogicSer.Item item)
    {
        return ItemShow.GetInstance().OpenDialog(item);
    }
    public static void PutAttributeInContentView(this Attribute a, Transform content, Transform prefab)
    {
        PutAttributeInContentView(content, prefab, a);
    }
    /// <summary>
    /// Fills one row per non-zero stat, in a fixed order from max HP to experience bonus, using
    /// prefab as the row template. index starts at 0, and a callback advances it only when it shows
    /// its stat. A zero stat hides the row it was given and leaves index unchanged, so the next
    /// stat is passed the same index. Attack and defence count as present when either their minimum
    /// or their maximum is non-zero.
    /// </summary>
    public static void PutAttributeInContentView(Transform content, Transform prefab, Attribute a)
    {
        int index = 0;
        Utils.ReloadViewListWithOldChild(content, index, prefab, (child) =>
            {
                var val = a.HpMax;
                if (val == 0)
                {
                    child.gameObject.SetActive(false);
                    return;
                }
                child.GetComponent<Text>().text = "血量上限:{0}".Format(val);
                index++;
            }
        );

        Utils.ReloadViewListWithOldChild(content, index, prefab, (child) =>
        {
            var val = a.MpMax;
            if (val == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }
            child.GetComponent<Text>().text = "蓝量上限:{0}".Format(val);
            index++;
        });

        Utils.ReloadViewListWithOldChild(content, index, prefab, (child) =>
        {
            var minVal = a.AtkMin;
            var maxVal = a.AtkMax;
            if (minVal == 0 && maxVal == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }
            child.GetComponent<Text>().text = "攻击力:{0}-{1}".Format(minVal, maxVal);
            index++;
        });

        Utils.ReloadViewListWithOldChild(content, index, prefab, (child) =>
        {
            var minVal = a.DefMin;
            var maxVal = a.DefMax;
            if (minVal == 0 && maxVal == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }
            child.GetComponent<Text>().text = "防御:{0}-{1}".Format(minVal, maxVal);
            index++;
        });

        Utils.ReloadViewListWithOldChild(content, index, prefab, (child) =>
        {
            var val = a.DmgIncr;
            if (val == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }
            child.GetComponent<Text>().text = "伤害加深:{0}%".Format(val);
            index++;
        });

        Utils.ReloadViewListWithOldChild(content, index, prefab, (child) =>
        {
            var val = a.DmgDesc;
            if (val == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }
            child.GetComponent<Text>().text = "伤害减免:{0}%".Format(val);
            index++;
        });

        Utils.ReloadViewListWithOldChild(content, index, prefab, (child) =>
        {
            var val = a.Critical;
            if (val == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }
            child.GetComponent<Text>().text = "暴击率:{0}%".Format(val);
            index++;
        });

        Utils.ReloadViewListWithOldChild(content, index, prefab, (child) =>
        {
            var val = a.CriticalDmg;
            if (val == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }
            child.GetComponent<Text>().text = "暴击伤害:{0}%".Format(val);
            index++;
        });
        Utils.ReloadViewListWithOldChild(content, index, prefab, (child) =>
        {
            var val = a.Hit;
            if (val == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }
            child.GetComponent<Text>().text = "命中率:{0}%".Format(val);
            index++;
        });


        Utils.ReloadViewListWithOldChild(content, index, prefab, (child) =>
        {
            var val = a.Luck;
            if (val == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }
            child.GetComponent<Text>().text = "幸运值:{0}".Format(val);
            index++;
        });


        Utils.ReloadViewListWithOldChild(content, index, prefab, (child) =>
        {
            var val = a.AtkSpeed;
            if (val == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }
            // Attack speed is shown in milliseconds and luck as a plain number, while the other
            // single stats carry a percent sign.
            child.GetComponent<Text>().text = "攻击速度:{0}ms".Format(val);
            index++;
        });


        Utils.ReloadViewListWithOldChild(content, index, prefab, (child) =>
        {
            var val = a.ExpUp;
            if (val == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }
            child.GetComponent<Text>().text = "经验增强:{0}%".Format(val);
            index++;
        });
    }
    /// <summary>
    /// Produces the same stats, order and zero rules as PutAttributeInContentView, but as text with
    /// each line prefixed by a newline. Trimming removes the leading newline, and an Attribute
    /// whose stats are all zero gives an empty string.
    /// </summary>
    public static string GetAttributeText(this Attribute a)
    {
        string output = "";
        var val = a.HpMax;
        if (val != 0)
        {
            output += "\n血量上限:{0}".Format(val);
        }
        val = a.MpMax;
        if (val != 0)
        {
            output += "\n蓝量上限:{0}".Format(val);
        }
        var minVal = a.AtkMin;
        var maxVal = a.AtkMax;
        if (minVal != 0 || maxVal != 0)
        {
            output += "\n攻击力:{0}-{1}".Format(minVal, maxVal);
        }
        minVal = a.DefMin;
        maxVal = a.DefMax;
        if (minVal != 0 || maxVal != 0)
        {
            output += "\n防御:{0}-{1}".Format(minVal, maxVal);
        }
        val = a.DmgIncr;
        if (val != 0)
        {
            output += "\n伤害加深:{0}%".Format(val);
        }
        val = a.DmgDesc;
        if (val != 0)
        {
            output += "\n伤害减免:{0}%".Format(val);
        }
        val = a.Critical;
        if (val != 0)
        {
            output += "\n暴击率:{0}%".Format(val);
        }
        val = a.CriticalDmg;
        if (val != 0)
        {
            output += "\n暴击伤害:{0}%".Format(val);
        }
        val = a.Hit;
        if (val != 0)
        {
            output += "\n命中率:{0}%".Format(val);
        }
        val = a.Luck;
        if (val != 0)
        {
            output += "\n幸运值:{0}".Format(val);
        }
        val = a.AtkSpeed;
        if (val != 0)
        {
            output += "\n攻击速度:{0}ms".Format(val);
        }
        val = a.ExpUp;
        if (val != 0)
        {
            output += "\n经验增强:{0}%".Format(val);
        }
        return output.Trim('\n');
    }
}
