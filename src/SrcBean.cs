/*
 * Pairs a Unity object with the number Utils.FindDigit takes from its name, so beans sort by that
 * number. Instances are recycled through a static queue: ReadOne reuses one or creates one, and
 * Return clears it and queues it.
 */
using System.Collections;
using System.Collections.Generic;
using System;
class SrcBean:IComparable<SrcBean> {
    public object obj;
    private int nameNum;
    private static Queue<SrcBean> pool = new Queue<SrcBean>();
    // 读取 并缓存
    public static SrcBean ReadOne(UnityEngine.Object obj) {
        if (pool.Count > 0) {
            SrcBean src = pool.Dequeue();
            src.obj = obj;
            src.nameNum = Utils.FindDigit(obj.name);
            return src;
        }
        else {
            var src = new SrcBean();
            src.obj = obj;
            src.nameNum = Utils.FindDigit(obj.name);
            return src;
        }
    }
    /// <summary>
    /// Call only when done with the bean; a later ReadOne hands the same instance out again.
    /// </summary>
    public void Return() {
        this.obj = null;
        this.nameNum = 0;
        pool.Enqueue(this);
    }

    public int CompareTo(SrcBean other) {
        if(this.nameNum > other.nameNum) {
            return 1;
        }
        else if(this.nameNum < other.nameNum) {
            return -1;
        }
        return 0;
    }
}
