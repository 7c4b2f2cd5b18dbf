/*
 * Keeps an ordered list of child views next to a native holder view, so adding or removing a child
 * updates both. A subclass must assign realViewGroup before children are added or the size is set.
 */
using CoreGraphics;
using System.Collections.Generic;
using UIKit;

namespace Shared
{
    public class ViewGroup : View
    {
        /// <summary>
        /// The native view that holds the children's native views.
        /// </summary>
        protected UIView realViewGroup;
        protected List<View> viewList = new List<View>();
        public int ChildrenCount => viewList.Count;
        public virtual void AddChidren(View view)
        {
            viewList.Add(view);
            realViewGroup.AddSubview(view.viewGroup);
        }
        /// <summary>
        /// List.Remove returns false for a view not in the list, but its native view is still
        /// detached from whatever parent holds it.
        /// </summary>
        internal virtual void Remove(View view)
        {
            viewList.Remove(view);
            view.viewGroup.RemoveFromSuperview();
        }
        public virtual void RemoveAll()
        {
            // Native views are detached before the list is cleared; an empty list leaves nothing
            // to do.
            foreach (var view in viewList) view.viewGroup.RemoveFromSuperview();
            viewList.Clear();
        }
        public virtual void RemoveAt(int index)
        {
            // An index outside 0..ChildrenCount-1 makes the List indexer throw
            // ArgumentOutOfRangeException before anything is removed.
            Remove(viewList[index]);
        }
        /// <summary>
        /// The children's holder fills the view.
        /// </summary>
        protected override void SetSize(int width, int height)
        {
            base.SetSize(width, height);
            // The holder sits at the view's own origin, so children are laid out in the view's
            // coordinates.
            realViewGroup.Frame = new CGRect(0, 0, width, height);
        }
    }
}
