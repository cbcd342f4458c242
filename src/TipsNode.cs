/*
 * Drives one pooled popup built from the tip prefab. Each public show method first resets the
 * node: it finds its children again, cancels pending timed calls, brings the node to the front and
 * reactivates it. It then turns on the parts its kind of popup needs and wires the buttons. A
 * popup ends through CloseTips, which deactivates the node and hands it back to its TipsManager;
 * buttons call it before running the caller's callback, while masks and loading screens schedule
 * it with Invoke. Every show method first checks Unity's destroyed-object equality, so a node
 * whose object has been destroyed does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using System.Linq;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using LogicSer;

/// <summary>
/// 提示节点， 从管理器那里申请，
/// 为了避免生成太多的Node，
/// 如果gameobject 被销毁了，就会丢失所有相关的引用
/// </summary>
public class TipsNode : MonoBehaviour
{

	#region init ,get node
	/// <summary>
	/// Set once by TipsManager when the node is created; CloseTips needs it to return the node to
	/// the pool.
	/// </summary>
	TipsManager manager;
	/// <summary>
	/// 设置对应的管理器
	/// </summary>
	/// <param name="manager"></param>
	public void SetManager(TipsManager manager)
	{
		this.manager = manager;
	}

	/// <summary>
	/// These child references are looked up again by InitAll at the start of every show.
	/// </summary>
	GameObject windows;
	GameObject yesBtn;
	GameObject noBtn;
	GameObject confirmBtn;
	GameObject pageNode;
	Text msgLine;
	Text titleText;
	InputField inputField;
	GameObject itemWin;
	GameObject loadingNode;
	GameObject msgWin;
	GameObject blackMask;
	Transform itemLayOut;

	/// <summary>
	/// 初始化这对象里的所有节点，切换场景会丢失之前的节点引用
	/// </summary>
	private void InitAll()
	{
		// transform.Find returns null for a missing child, so a prefab without a "window" child
		// fails here.
		windows = transform.Find("window").gameObject;
		msgWin = Utils.Find(windows, "msgWin").gameObject;
		msgLine = Utils.Find(windows, "msgWin/port/Content/msg").GetComponent<Text>();
		yesBtn = Utils.Find(windows, "yesBtn").gameObject;
		noBtn = Utils.Find(windows, "noBtn").gameObject;
		confirmBtn = Utils.Find(windows, "confirmBtn").gameObject;
		// The node is hidden here; initAllNodeState reactivates it right after, so InitAll called
		// alone leaves the node inactive.
		transform.gameObject.SetActive(false);
		itemWin = Utils.Find(windows, "itemList").gameObject;
		itemLayOut = itemWin.transform.Find("view/con");
		inputField = Utils.Find<InputField>(windows, "input");
		loadingNode = Utils.Find(windows, "loading").gameObject;
		titleText = Utils.Find<Text>(windows, "page/title");
		pageNode = Utils.Find(windows, "page").gameObject;
		blackMask = Utils.Find(windows, "bg").gameObject;
	}

	#endregion
	#region  base fields
	void initAllNodeState()
	{
		InitAll();
		this.transform.SetAsLastSibling();
		// Cancels timers left by a previous use of this pooled node, so an old Loading or Mask
		// cannot close or reveal the new popup.
		CancelInvoke("openLoading");
		CancelInvoke("CloseTips");

		blackMask.SetActive(true);
		msgWin.SetActive(true);
		gameObject.SetActive(true);
		titleText.gameObject.SetActive(true);
		pageNode.SetActive(true);
		// The window starts hidden, so Mask shows only the background; every other show turns the
		// window back on.
		windows.SetActive(false);
		itemWin.SetActive(false);
		inputField.gameObject.SetActive(false);
		loadingNode.SetActive(false);
	}

	void CloseTips()
	{
		// A node already closed is already back in the pool.
		if (!gameObject.activeSelf)
			return;
		gameObject.SetActive(false);
		// Deactivating before returning is what the activeSelf guard relies on: a timer or button
		// that fires after the close returns early instead of queuing the node twice.
		manager.ReturnNode(this);
	}
	/// <summary>
	/// Runs 0.5 s after Loading starts, so a load ended sooner by EndMask never shows the loading
	/// node or the background.
	/// </summary>
	void openLoading()
	{
		loadingNode.SetActive(true);
		blackMask.SetActive(true);
		msgLine.gameObject.SetActive(true);
	}
	#endregion

	/// <param name="endTime"></param>
	public void Mask(float endTime = 2)
	{
		// Unity's overloaded == treats a destroyed component as null, so a caller holding a stale
		// node reference gets a silent no-op.
		if (null == this)
			return;
		CancelInvoke("CloseTips");

		initAllNodeState();
		// Closes itself after endTime seconds (2 by default) unless EndMask or a new show cancels
		// the timer first.
		Invoke("CloseTips", endTime);
	}
	/// <summary>
	/// 关闭在懒加载中的loading，或者关闭一个正在显示的mask
	/// </summary>
	public void EndMask()
	{
		if (null == this)
			return;
		CancelInvoke("CloseTips");
		CancelInvoke("openLoading");
		// Both timers are cancelled first, so nothing fires on the node after it is back in the
		// pool and possibly reused.
		CloseTips();
	}

	/// <summary>
	/// 一个正在加载的提示框
	/// </summary>
	/// <param name="tips"></param>
	/// <param name="endTime"></param>
	public void Loading(string tips = "loading", float endTime = 5f)
	{
		if (null == this)
			return;
		initAllNodeState();
		// The message window and background start hidden; openLoading brings the loading parts and
		// background in after half a second.
		msgWin.SetActive(false);
		windows.SetActive(true);
		yesBtn.SetActive(false);
		noBtn.SetActive(false);
		confirmBtn.SetActive(false);
		blackMask.SetActive(false);
		Utils.Find<Text>(loadingNode, "msg").text = tips;
		Invoke("openLoading", 0.5f);
		titleText.gameObject.SetActive(false);
		pageNode.SetActive(false);
		// Timed close: with the default 5 s the loading popup disappears even if EndMask is never
		// called.
		Invoke("CloseTips", endTime);
	}

	/// <summary>
	/// 一个按钮的提示框
	/// </summary>
	/// <param name="notice"></param>
	/// <param name="call"></param>
	public void Alert(string notice, UnityAction call = null)
	{
		if (null == this)
			return;
		initAllNodeState();
		windows.SetActive(true);
		yesBtn.SetActive(false);
		noBtn.SetActive(false);
		// Only the single confirm button is used and no timed close is set, so the alert stays
		// open until it is clicked.
		confirmBtn.SetActive(true);
		msgLine.text = notice;
		Utils.ButtonEvent(confirmBtn, () =>
		 {
			 // Closing before the callback puts the node back in the pool first, so a callback
			 // that opens another tip may be given this same node.
			 CloseTips();
			 call?.Invoke();
		 });
	}

	/// <summary>
	/// 确认提示框
	/// </summary>
	/// <param name="notice"></param>
	/// <param name="confirm"></param>
	/// <param name="cancel"></param>
	public void Confirm(string notice, UnityAction confirm = null, UnityAction cancel = null)
	{
		if (null == this)
			return;
		initAllNodeState();
		windows.SetActive(true);
		yesBtn.SetActive(true);
		noBtn.SetActive(true);
		confirmBtn.SetActive(false);
		msgLine.text = notice;
		Utils.ButtonEvent(yesBtn, () =>
		 {
			 CloseTips();
			 confirm?.Invoke();
		 });
		Utils.ButtonEvent(noBtn, () =>
		 {
			 CloseTips();
			 cancel?.Invoke();
		 });
	}

	/// <summary>
	/// 弹出一个个输入框，
	/// </summary>
	/// <param name="notice">提示的信息</param>
	/// <param name="inputDefault">输入框的默认内容</param>
	/// <param name="confirm">点击确定时触发，返回为true 则可以取消弹窗，false则需要修改弹窗内容或自主关闭弹窗</param>
	/// <param name="cancel"></param>
	public void InputWindows(string notice, string inputDefault = "请输入....", Func<string, bool> confirm = null, Func<string, bool> cancel = null)
	{
		if (null == this)
			return;
		initAllNodeState();
		windows.SetActive(true);
		yesBtn.SetActive(true);
		noBtn.SetActive(true);
		confirmBtn.SetActive(false);
		inputField.gameObject.SetActive(true);
		// inputDefault goes to the placeholder, not the field text, so it is shown only while the
		// field is empty and is never passed to the handlers as input.
		inputField.placeholder.GetComponent<Text>().text = inputDefault;
		msgLine.text = notice;
		// When confirm returns false the window stays open with the text unchanged, so the handler
		// can reject the input; with no confirm handler the window just closes and the text is not
		// cleared.
		Utils.ButtonEvent(yesBtn, () =>
		 {
			 if (confirm == null)
				 CloseTips();
			 else if (confirm(inputField.text))
			 {
				 CloseTips();
				 // The text is cleared after a successful confirm and after cancel, so the next
				 // input prompt on this node starts empty.
				 inputField.text = "";
			 }

		 });
		Utils.ButtonEvent(noBtn, () =>
		 {
			 CloseTips();
			 // The cancel handler receives the text before it is cleared, and its bool result is
			 // ignored.
			 cancel?.Invoke(inputField.text);
			 inputField.text = "";
		 });
	}
	/// <summary>
	/// 选择一个按钮，同时向物品的格子进行按钮的注册
	/// </summary>
	/// <param name="items"></param>
	/// <param name="line"></param>
	/// <param name="itemSlotFunc"></param>
	/// <param name="cancelCall"></param>
	public void ItemShowFunctionWin(IEnumerable<LogicSer.Item> items, string line, UnityAction<LogicSer.Item> itemSlotFunc, UnityAction cancelCall = null)
	{
		if (null == this)
			return;
		initAllNodeState();
		windows.SetActive(true);
		itemWin.SetActive(true);
		Utils.CloseAllChild(itemLayOut, false);

		msgLine.text = line;

		yesBtn.SetActive(true);
		noBtn.SetActive(true);
		confirmBtn.SetActive(false);

		// Captured by the button and slot closures; it holds the last clicked item and stays null
		// until a slot is clicked.
		LogicSer.Item selectItem = null;
		Utils.ButtonEvent(yesBtn, () =>
		{
			if (selectItem == null)
			{
				// Pressing yes without a selection only shows a short message and keeps the window
				// open.
				ExtentOfTips.Fly("请先选择物品");
			}
			else
			{
				CloseTips();
				itemSlotFunc?.Invoke(selectItem);
			}
		});
		Utils.ButtonEvent(noBtn, () =>
		 {
			 CloseTips();
			 cancelCall?.Invoke();
		 });
		if (Utils.Count(items) != 0)
		{
			int index = 0;
			// Remembers the checked slot so that clicking another slot unchecks it, which keeps at
			// most one slot checked.
			ItemSlot lastSlot = null;
			foreach (var item in items)
			{
				// Only items whose ChangeType is Add get a slot; other items are skipped.
				if (item.ChangeType != LogicSer.ChangeType.Add)
					continue;
				// index is passed by ref so the helper can carry the slot position across items;
				// unlike loadList, this loop never yields between items.
				Utils.ReloadViewListWithOldChild(itemLayOut, ref index, ResourcesLoader.getItemSlotPrefab(), child =>
				 {
					 var slot = child.GetComponent<ItemSlot>();
					 slot.Show(item);
					 Utils.ButtonEvent(child, () =>
					  {
						  selectItem = item;
						  lastSlot?.SetCheck(false);
						  lastSlot = slot;
						  slot.SetCheck(true);
					  });

					 slot.SetSize(100, 100);
				 });
			}
		}
	}

	/// <summary>
	/// 显示道具
	/// </summary>
	/// <param name="items"></param>
	/// <param name="line"></param>
	/// <param name="afterCall"></param>
	/// <param name="cancelCall"></param>
	public void ItemShowWindows(IEnumerable<LogicSer.Item> items, string line, UnityAction afterCall = null, UnityAction cancelCall = null)
	{
		if (null == this)
			return;
		initAllNodeState();
		windows.SetActive(true);
		itemWin.SetActive(true);
		Utils.CloseAllChild(itemLayOut, false);

		msgLine.text = line;
		//显示协程
		if (Utils.Count(items) != 0)
		{
			// Slots are filled by a coroutine on this node; Unity stops a coroutine when its
			// object is deactivated, so closing the window early stops the fill.
			StartCoroutine(loadList(itemLayOut, items));
		}


		//按钮事件
		if (cancelCall == null)
		{
			yesBtn.SetActive(false);
			noBtn.SetActive(false);
			confirmBtn.SetActive(true);
			Utils.ButtonEvent(confirmBtn, () =>
			 {
				 CloseTips();
				 afterCall?.Invoke();
			 });
		}
		else
		{
			yesBtn.SetActive(true);
			noBtn.SetActive(true);
			confirmBtn.SetActive(false);
			Utils.ButtonEvent(yesBtn, () =>
			{
				CloseTips();
				afterCall?.Invoke();
			});
			Utils.ButtonEvent(noBtn, () =>
			{
				CloseTips();
				cancelCall?.Invoke();
			});
		}
	}

	/// <summary>
	/// 下拉式加载物品显示
	/// </summary>
	/// <param name="itemLayOut"></param>
	/// <param name="items"></param>
	/// <returns></returns>
	IEnumerator loadList(Transform itemLayOut, IEnumerable<LogicSer.Item> items)
	{
		// Counts slots built by the callback, which increments it, not items iterated, so skipped
		// items do not advance it.
		int index = 0;
		foreach (var item in items)
		{
			if (item.ChangeType != LogicSer.ChangeType.Add)
				continue;
			//每次只生成3行之后就停止等待下一帧，改善下拉加载中的微卡顿体验
			Utils.ReloadViewListWithOldChild(itemLayOut, index, ResourcesLoader.getItemSlotPrefab(), child =>
			 {
				 var slot = child.GetComponent<ItemSlot>();
				 slot.Show(item);

				 Utils.ButtonEvent(child, () =>
				 {
					 // Clicking a slot here passes its item to extendItemShowCell.OpenDialog
					 // instead of selecting it.
					 extendItemShowCell.OpenDialog(item);
				 });

				 slot.SetSize(100, 100);



				 index++;
			 });
			// Waits one frame after every third slot: with seven Add items it pauses after the 3rd
			// and 6th, and the 7th is built in the third frame.
			if (index % 3 == 0)
				yield return null;
		}
	}
}
