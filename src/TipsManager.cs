/*
 * Provides one shared entry point for on-screen tips: short floating text messages, and pooled
 * popup nodes for masks, loading screens, alerts, confirmations, input boxes and item windows. The
 * instance is created and the tip prefab is loaded before the first scene loads. Each GetInstance
 * call checks whether the active scene changed and, if so, empties the node pool. Each popup
 * method takes a node from the pool, or instantiates a new one, and passes the request to it; the
 * node puts itself back through ReturnNode when it closes.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using LogicSer;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class TipsManager
{
	#region singleton
	/// <summary>
	/// Set only by Awake; GetInstance returns null if it is called before Awake runs.
	/// </summary>
	private static TipsManager instance = null;
	/// <summary>
	/// Loaded once at startup and used as the template for every new popup node.
	/// </summary>
	static Transform tipsPrefab;
	/// <summary>
	/// Name of the scene in which the pool was last cleared; it starts null, so the first
	/// GetInstance call always records the current scene.
	/// </summary>
	private string curScene;
	/// <summary>
	/// 提供单例对象，用来调用各个方法
	/// </summary>
	/// <returns></returns>
	public static TipsManager GetInstance()
	{
		// The scene check runs on every access, so a pool holding nodes from a previous scene is
		// emptied before any node is handed out.
		instance?.InitAll();
		return instance;
	}

	/// <summary>
	/// BeforeSceneLoad makes the instance and prefab exist before any scene script can ask for
	/// them.
	/// </summary>
	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	private static void Awake()
	{
		instance = new TipsManager();

		tipsPrefab = ResourcesLoader.LoadPrefab("tips/tipPage");
	}

	/// <summary>
	/// 场景切换的时候要清空对象池
	/// </summary>
	private void InitAll()
	{
		string sceneName = SceneManager.GetActiveScene().name;
		// Same scene as last time: the pool is kept as it is.
		if (sceneName == curScene)
			return;
		myNode.Clear();
		curScene = sceneName;
	}

	#endregion
	#region floatMsg
	/// <summary>
	/// One more than the number of messages currently animating; it sets how far below centre the
	/// next message starts and is decremented when a message finishes.
	/// </summary>
	private static int count = 1;
	/// <summary>
	/// Finished message Text objects waiting to be reused instead of instantiated again.
	/// </summary>
	private static Queue<Text> floatingMsgList = new Queue<Text>();
	public static void FloatMsg(string msg, Color color)
	{
		Text msgText;
		if (floatingMsgList.Count == 0)
		{
			var obj = GameObject.Instantiate(ResourcesLoader.LoadPrefab("tips/floatMsg"), Utils.GetCanvas().transform);
			msgText = obj.GetComponent<Text>();
		}
		else
		{
			msgText = floatingMsgList.Dequeue();
			// Moved to the end of its siblings so a reused message draws above older ones.
			msgText.transform.SetAsLastSibling();
		}
		msgText.color = color;
		msgText.text = msg;
		RectTransform rect = msgText.GetComponent<RectTransform>();
		// New messages are stacked 20 px apart and capped at a third of the screen height; on a
		// 1080 px screen the third message starts at -60, and from the 18th on every message
		// starts at -360.
		int offsetY = count * 20;
		if (offsetY > Screen.height / 3)
			offsetY = Screen.height / 3;
		rect.localPosition = new Vector3(0, -offsetY, 0);
		// After a 1 s delay the text fades to alpha 0.01 while rising to 2/5 of the screen height
		// (432 on a 1080 px screen) over 1.5 s.
		DOTweenModuleUI.DOFade(msgText, 0.01f, 1.5f).SetDelay(1);
		count++;
		rect.DOLocalMoveY(Screen.height * 2 / 5, 1.5f).SetDelay(1).SetEase(Ease.OutFlash)
			.OnComplete(() =>
			{
				// Parked far off screen and reset to white, so the faded alpha is not carried into
				// the next use, then queued for reuse.
				msgText.transform.position = Vector3.one * Screen.height * 5;
				msgText.color = Color.white;
				floatingMsgList.Enqueue(msgText);
				count--;
			});

	}
	#endregion
	#region node 
	/// <summary>
	/// 对象池
	/// </summary>
	static Queue<TipsNode> myNode = new Queue<TipsNode>();
	/// <summary>
	/// 归还一个对象
	/// </summary>
	/// <param name="node"></param>
	public void ReturnNode(TipsNode node)
	{
		// Called from a node's close path; the node's own activeSelf guard keeps it from being
		// queued twice.
		myNode.Enqueue(node);
	}
	/// <summary>
	/// 产生一个提示node
	/// </summary>
	/// <returns></returns>
	private TipsNode getNode()
	{
		TipsNode node;
		if (myNode.Count > 0)
			node = myNode.Dequeue();
		else
		{
			// New nodes are parented under UIManager's transform and linked back to this manager
			// so they can return themselves.
			var obj = GameObject.Instantiate(tipsPrefab, UIManager.GetInstance().transform);
			node = obj.gameObject.AddComponent<TipsNode>();
			node.SetManager(this);
		}
		return node;
	}

	/// <summary>
	/// 遮罩
	/// </summary>
	/// <param name="endTime"></param>
	public TipsNode Mask(float endTime = 2)
	{
		// The node is returned so the caller can end the mask early with EndMask; Loading does the
		// same.
		var node = getNode();
		node.Mask(endTime);
		return node;
	}

	/// <summary>
	/// 等待提示
	/// </summary>
	/// <param name="tips"></param>
	/// <param name="endTime"></param>
	public TipsNode Loading(string tips = "loading", float endTime = 5f)
	{
		var node = getNode();
		node.Loading(tips, endTime);
		return node;
	}
	/// <summary>
	/// 一个按钮的提示框
	/// </summary>
	/// <param name="notice"></param>
	/// <param name="call"></param>
	public void Alert(string notice, UnityAction call = null)
	{
		var node = getNode();
		node.Alert(notice, call);
	}

	/// <summary>
	/// 确认按钮，用户主动触发
	/// </summary>
	/// <param name="notice"></param>
	/// <param name="confirm"></param>
	/// <param name="cancel"></param>
	public void Confirm(string notice, UnityAction confirm = null, UnityAction cancel = null)
	{
		var node = getNode();
		node.Confirm(notice, confirm, cancel);
	}
	/// <summary>
	/// 弹出一个输入框，
	/// </summary>
	/// <param name="notice">提示的信息</param>
	/// <param name="inputDefault">输入框的默认内容</param>
	/// <param name="confirm">点击确定时触发，返回为true 则可以取消弹窗，false则需要修改弹窗内容或自主关闭弹窗</param>
	/// <param name="cancel"></param>
	public void InputWindows(string notice, string inputDefault = "请输入....", Func<string, bool> confirm = null, Func<string, bool> cancel = null)
	{
		var node = getNode();
		node.InputWindows(notice, inputDefault, confirm, cancel);
	}

	/// <summary>
	/// 一个道具信息板
	/// </summary>
	/// <param name="items"></param>
	/// <param name="line"></param>
	/// <param name="afterCall"></param>
	/// <param name="cancelCall"></param>
	public void ItemShowWindows(IEnumerable<LogicSer.Item> items, string line = "", UnityAction afterCall = null, UnityAction cancelCall = null)
	{
		var node = getNode();
		node.ItemShowWindows(items, line, afterCall, cancelCall);
	}

	public void ItemShowFunctionWin(IEnumerable<LogicSer.Item> items, string line, UnityAction<LogicSer.Item> itemSlotFunc, UnityAction cancelCall = null)
	{
		var node = getNode();
		node.ItemShowFunctionWin(items, line, itemSlotFunc, cancelCall);
	}
	#endregion
}
