/*
 * Decides whether red-dot markers show and pushes the result to handlers, through a lazily created
 * singleton. Conditions and handler groups are both kept in maps keyed by RedDotType. Init must
 * run before checks, because until then every type reads as off.
 */
using System;
using System.Collections.Generic;

namespace RedDot
{
    public  class RedDotManager
    {
        private static RedDotManager singleton = null;
        public static RedDotManager Singleton
        {
            get
            {
                if (singleton == null)
                {
                    singleton = new RedDotManager();
                }
                return singleton;
            }
        }

        private Dictionary<RedDotType, RedDotState> _redDotConditionDict = new Dictionary<RedDotType, RedDotState>();
        private Dictionary<RedDotType, HandlerGroup> _handlerGroupDict = new Dictionary<RedDotType, HandlerGroup>();

        private RedDotManager()
        {

        }

        public void Init()
        {
            // Only Mail_UnRead gets a condition, so CanSignIn always checks false. Calling Init
            // twice throws, because Dictionary.Add rejects the existing key.
            _redDotConditionDict.Add(RedDotType.Mail_UnRead, new RedDot_MailUnRead());
        }

        // 添加进监听组
        public void AddHandler(RedDotHandler handler, List<RedDotType> redDotTypes)
        {
            // There is no duplicate check, so registering the same handler twice for a type makes
            // NotifyHandler update it twice.
            foreach (var redDotType in redDotTypes)
            {
                AddHandler(redDotType, handler);
            }
        }

        // 移除监听组
        public void RemoveHandler(RedDotHandler handler)
        {
            foreach (var kv in _handlerGroupDict)
            {
                // List.Remove drops only the first match, and groups left empty are kept.
                if (kv.Value.HandlerList.Contains(handler))
                {
                    kv.Value.HandlerList.Remove(handler);
                }
            }

        }

        public void NotifyHandler(RedDotType redDotType)
        {
            if (_handlerGroupDict.ContainsKey(redDotType))
            {
                foreach (var handler in _handlerGroupDict[redDotType].HandlerList)
                {
                    // Uses every type the handler watches, not just redDotType, so the handler
                    // gets the combined state of its dots.
                    List<RedDotType> list = handler.GetRedDotTypes();
                    bool ret = GetDotState(list);
                    handler.SetData(ret, false);
                }
            }
        }

        public bool GetDotState(List<RedDotType> redDotTypes)
        {
            // Returns true at the first type that is on, and an empty list gives false. For
            // example, [CanSignIn, Mail_UnRead] finds no condition for CanSignIn, then gets true
            // from Mail_UnRead.
            foreach (var redDotType in redDotTypes)
            {
                if (CheckState(redDotType))
                {
                    return true;
                }
            }
            return false;
        }

        private void AddHandler(RedDotType redDotType, RedDotHandler handler)
        {
            // 是否有同类红点监听组
            if (_handlerGroupDict.ContainsKey(redDotType))
            {
                _handlerGroupDict[redDotType].HandlerList.Add(handler);
            }
            else
            {
                HandlerGroup newHandlerGroup = new HandlerGroup();
                newHandlerGroup.HandlerList.Add(handler);
                _handlerGroupDict.Add(redDotType, newHandlerGroup);
            }
        }


        // 是否有红点
        private bool CheckState(RedDotType redDotType)
        {
            // A type with no registered condition counts as off instead of throwing.
            return _redDotConditionDict.ContainsKey(redDotType) && _redDotConditionDict[redDotType].GetState();
        }
    }

    public class HandlerGroup
    {
        public List<RedDotHandler> HandlerList { get; set; } = new List<RedDotHandler>();
    }
}
