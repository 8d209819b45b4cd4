using System.Collections.Generic;
using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Keeps a tree of notification dots keyed by int id. Each dot has a parent id, a list of child
    /// ids and a shown flag. InitRedPoint builds the tree. SetRedPoint either lights a dot and each
    /// of its ancestors, or clears the dot and recomputes its ancestors from their children. The
    /// query methods read the stored flags as they are. Ids of 0 or below stand for "no parent" and
    /// "no child".
    /// </summary>
    public class UIRedPointManager : Singleton<UIRedPointManager>
    {
        //lastId  是上一级红点   nodeID(初始化的除最后一个id 其他都是节点id)  id  自己的红点Id
        #region
        
        private class RedPoint
        {
            /// <summary>
            /// Parent id. A value of 0 or below stops upward propagation.
            /// </summary>
            public int LastId;
            public int SelfId;
            public bool IsShow;
            /// <summary>
            /// Child ids. When a dot that has children is recomputed, its state comes from these
            /// children, not from its own flag.
            /// </summary>
            public List<int> NodeIdList;
        }

        private readonly Dictionary<int, RedPoint> RedPointsDictionary=new Dictionary<int, RedPoint>();

        public void SetRedPoint(RedPointNameDefine.RedPointNameType id,bool show)
        {
            SetRedPoint((int)id,show);
        }
        
        /// <summary>
        /// Returns early when the flag is already as requested, so repeated calls do no
        /// propagation. Example: leaf 3 sits under 2, which sits under 1. SetRedPoint(3,true) marks
        /// 3, 2 and 1 as shown. SetRedPoint(3,false) clears 3 and then recomputes 2 and 1, which
        /// stay shown only if another descendant leaf is still shown.
        /// </summary>
        public void SetRedPoint(int id,bool show)
        {
            RedPoint redPoint;
            RedPointsDictionary.TryGetValue(id, out redPoint);
            if (redPoint != null)
            {
                if (redPoint.IsShow == show)
                {
                    return;
                }

                redPoint.IsShow = show;
                if (show)
                {
                    SetRedPointShow(redPoint.SelfId);
                }
                else
                {
                    SetRedPointFalse(redPoint.LastId);
                }
            }
            else
            {
                LogManager.LogError("找不到红点Id = " + id);
            }
        }
        
        /// <summary>
        /// Turns off this node and its whole subtree; stops at a node already off, so lit nodes
        /// below an unlit one are left as they are. The ancestors are then recomputed from their
        /// children.
        /// </summary>
        public void SetAllRedPointFalseFromSelfId(int id)
        {
            RedPoint redPoint;
            RedPointsDictionary.TryGetValue(id, out redPoint);
            if (redPoint != null)
            {
                if (!redPoint.IsShow)
                {
                    return;
                }
                redPoint.IsShow = false;
                for (var i = 0; i < redPoint.NodeIdList.Count; i++)
                {
                    SetAllRedPointFalseFromSelfId( redPoint.NodeIdList[i]);
                }
                SetRedPointFalse(redPoint.LastId);
            }
        }

        /// <summary>
        /// Registers id under parent lastId and records nodeId as a child when it is positive. If
        /// id already exists, lastId is ignored and only a new positive child is added, so the
        /// first call fixes the parent and duplicate children are skipped. Children are looked up
        /// by id at query time, so a child may be registered before or after its parent.
        /// </summary>
        public void InitRedPoint(int id, int nodeId, int lastId)
        {
            RedPoint redPoint;
            RedPointsDictionary.TryGetValue(id, out redPoint);
            if (redPoint != null)
            {
                if (nodeId > 0&&!redPoint.NodeIdList.Contains(nodeId))
                {
                    redPoint.NodeIdList.Add(nodeId);
                    return;
                }
            }
            else
            {
                var newRedPoint = new RedPoint
                                  {
                                      LastId = lastId,
                                      SelfId = id,
                                      IsShow = false,
                                      NodeIdList = new List<int>()
                                  };
                if (nodeId > 0)
                {
                    newRedPoint.NodeIdList.Add(nodeId);
                }

                RedPointsDictionary.Add(id, newRedPoint);
            }
        }

        /// <summary>
        /// Resets every shown flag but keeps the tree, so every id stays registered and needs no
        /// new InitRedPoint call.
        /// </summary>
        public void Clear()
        {
            foreach (var redPoint in RedPointsDictionary)
            {
                redPoint.Value.IsShow = false;
            }
        }
        
        /// <summary>
        /// Sets the flag without checking children, then climbs to each ancestor. A positive parent
        /// id that was never registered logs an error and ends the climb.
        /// </summary>
        private void SetRedPointShow(int selfId)
        {
            RedPoint redPoint;
            RedPointsDictionary.TryGetValue(selfId, out redPoint);
            if (redPoint != null)
            {
                redPoint.IsShow = true;
                if (redPoint.LastId > 0)
                {
                    SetRedPointShow(redPoint.LastId);
                }
            }
            else
            {
                LogManager.LogError("找不到红点Id = " + selfId);
            }
        }

        /// <summary>
        /// Recomputes this dot from its children and climbs upward. Unlike SetRedPointShow, it
        /// skips an unknown id without logging.
        /// </summary>
        private void SetRedPointFalse(int selfId)
        {
            RedPoint redPoint;
            RedPointsDictionary.TryGetValue(selfId, out redPoint);
            if (redPoint != null)
            {
                redPoint.IsShow = GetRedPointStateById(redPoint.SelfId);
                if (redPoint.LastId > 0)
                {
                    SetRedPointFalse(redPoint.LastId);
                }
            }
        }

        /// <summary>
        /// A dot with no children returns its own flag. A dot with children returns true as soon as
        /// any child's recursive state is true, and ignores its own flag. Unknown ids count as
        /// false.
        /// </summary>
        private bool GetRedPointStateById(int id)
        {
            RedPoint redPoint;
            RedPointsDictionary.TryGetValue(id, out redPoint);
            if (redPoint != null)
            {
                if (redPoint.NodeIdList.Count > 0)
                {
                    for (var i = 0; i < redPoint.NodeIdList.Count; i++)
                    {
                        if (GetRedPointStateById(redPoint.NodeIdList[i]))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    return redPoint.IsShow;
                }
            }
            return false;
        }
        #endregion
        
        #region other
        public bool GetShowOrHideRedPointByRedId(RedPointNameDefine.RedPointNameType selfId)
        {
            return GetShowOrHideRedPointByRedId((int)selfId);
        }
        
        /// <summary>
        /// Returns the stored flag only and does not recompute it from the children.
        /// </summary>
        public bool GetShowOrHideRedPointByRedId(int selfId)
        {
            RedPoint redPoint;
            RedPointsDictionary.TryGetValue(selfId, out redPoint);
            if (redPoint!=null)
            {
                return redPoint.IsShow;
            }
            LogManager.LogError("找不到红点Id = " + selfId);
            return false;
        }

        /// <summary>
        /// Diagnostic walk: logs an error for this id and for each descendant whose flag is shown,
        /// and also for any child id that was never registered.
        /// </summary>
        public void CheckRedPointIsTrueId(int selfId)
        {
            RedPoint redPoint;
            RedPointsDictionary.TryGetValue(selfId, out redPoint);
            if (redPoint==null)
            {
                LogManager.LogError("找不到红点Id = " + selfId);
                return;
            }

            if (redPoint.IsShow)
            {
                LogManager.LogError("显示true的Id = " + selfId);
            }

            for (var i = 0; i < redPoint.NodeIdList.Count; i++)
            {
                CheckRedPointIsTrueId( redPoint.NodeIdList[i]);
            }
        }
        #endregion
    }
}
