/*
 * Takes up to five greedy steps on a unit grid toward end. Each step looks at the eight neighbours
 * of the current point from EightPointList, picks the one not in closePoint that lies nearest to
 * end, and moves there. The chosen points come back in order, without the start point.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    public static class BattleAssist
    {
        public static List<Vector2> FindPath(List<Vector2> closePoint, Vector2 start, Vector2 end)
        {
            List<Vector2> resList = new List<Vector2>();
            for (int i = 0; i < 5; ++i)
            {
                //寻找新的点
                float minDistance = 999;
                Vector2 minDistanceVector = Vector2.zero;
                List<Vector2> list = EightPointList(start);
                foreach (Vector2 v in list)
                {
                    if (!closePoint.Contains(v))
                    {
                        float dis = Vector2.Distance(end, v);
                        if (dis < minDistance)
                        {
                            minDistanceVector = v;
                            minDistance = dis;
                        }
                    }
                }

                // 999 means no neighbour was picked: all eight were in closePoint or none was
                // nearer than 999. That step adds nothing, and start stays put for the next try.
                if (minDistance == 999)
                    continue;
                resList.Add(minDistanceVector);
                start = minDistanceVector;

            }

            return resList;
        }

        /// <summary>
        /// Each neighbour is one unit away on a single axis, or one unit on both axes for
        /// diagonals.
        /// </summary>
        public static List<Vector2> EightPointList(Vector2 point)
        {
            return new List<Vector2>()
            {
                new Vector2(point.x-1,point.y),//左
                new Vector2(point.x+1,point.y),//右
                new Vector2(point.x,point.y-1),//上
                new Vector2(point.x,point.y+1),//下
                new Vector2(point.x-1,point.y+1),//左上
                new Vector2(point.x+1,point.y+1),//右上
                new Vector2(point.x-1,point.y-1),//左下
                new Vector2(point.x+1,point.y-1),//右下
            };
        }

    }
}
