/*
 * A process-wide event hub. EM creates one Event for each EType value on first access, and callers
 * subscribe, unsubscribe, clear and broadcast by EType. Each Event keeps a multicast delegate for
 * invoking and a list of the same delegates for duplicate checks and clearing, so the two must
 * change together.
 */
using System;
using System.Collections.Generic;

namespace EventCenter
{
    public enum EType
    {
        ZeroTime_Out,
        AttributeChange,
        BulletinChange,
        DrugChange,
        NewChat,
        NewMail_Received,
        Mail_StateChanged,
        LevelUp,
    }

    public class EM
    {
        //单例
        private static EM singleton = null;
        /// <summary>
        /// Created on first access, and InitManager runs before the instance is returned, so every
        /// EType already has an Event when a caller gets it.
        /// </summary>
        public static EM Singleton
        {
            get
            {
                if (singleton == null)
                {
                    singleton = new EM();
                    singleton.InitManager();
                }
                return singleton;
            }
        }

        //自定义事件组
        private Dictionary<EType, Event> _eventDict = new Dictionary<EType, Event>();

        private EM() { }

        //初始化事件群组
        private void InitManager()
        {
            // Enum.GetValues covers every EType member, so the indexer lookups below only miss if
            // a value outside the enum is cast in.
            foreach (EType type in Enum.GetValues(typeof(EType)))
            {
                _eventDict.Add(type, new Event());
            }
        }
        //添加监听
        public void Add(EType eventType, Action<EventArgs> listener)
        {
            _eventDict[eventType].AddListener(listener);
        }

        public void Add(EType eventType, Action listener)
        {
            // The lambda is a new delegate on each call. Event's duplicate check cannot see
            // repeats and Remove cannot match it, so only Clear drops it.
            _eventDict[eventType].AddListener((EventArgs args) => { listener?.Invoke(); });
        }

        //移除监听
        public void Remove(EType eventType, Action<EventArgs> listener)
        {
            _eventDict[eventType].RemoveListener(listener);
        }

        //清空某个事件的监听组
        public void Clear(EType eventType)
        {
            _eventDict[eventType].ClearListener();
        }
        //广播通知
        public void Invoke(EType eventType, EventArgs eventArgs = null)
        {
            _eventDict[eventType].Invoke(eventArgs);
        }
    }

    //事件类
    public class Event
    {
        private event Action<EventArgs> _eventInstance = null;
        /// <summary>
        /// Mirrors the delegates in _eventInstance. Contains uses delegate equality, so the same
        /// method on the same target counts as a duplicate.
        /// </summary>
        private List<Action<EventArgs>> _allListener = new List<Action<EventArgs>>();

        public void AddListener(Action<EventArgs> listener)
        {
            if (_allListener.Contains(listener))
            {
                return;
            }
            _eventInstance += listener;
            _allListener.Add(listener);
        }

        public void RemoveListener(Action<EventArgs> listener)
        {
            if (!_allListener.Contains(listener))
            {
                return;
            }
            _eventInstance -= listener;
            _allListener.Remove(listener);
        }

        public void ClearListener()
        {
            // Subtracting every stored delegate brings _eventInstance back to null, which Invoke
            // treats as having no listeners.
            foreach (var listener in _allListener)
            {
                _eventInstance -= listener;
            }
            _allListener.Clear();
        }


        public void Invoke(EventArgs args)
        {
            _eventInstance?.Invoke(args);
        }
    }

    public class EventArgs
    {
    }
}
