/*
 * Lays child views side by side inside a horizontal scroll view and shows one page at a time.
 * ReLocation places the first child RowPadding from the left edge and each later child PagePadding
 * past the previous child's right edge, then sets the content width. Setting PageIndex scrolls the
 * chosen child into view and raises PageChange when the index changes. The inner scroll view
 * starts with scrolling off, turns horizontal drags into PageIndex steps and forwards every touch
 * to TouchEvent. Adding or removing children reruns the layout.
 */
using CoreGraphics;
using System;
using System.Collections.Generic;
using System.Linq;
using UIKit;

namespace Shared
{
    public class HorizontalPages : ViewGroup
    {
        /// <summary>
        /// Also assigned to realViewGroup; ReLocation and PageIndex read page frames from its
        /// Subviews by index.
        /// </summary>
        private readonly MyHorizontalPages iosUIScrolView;
        /// <summary>
        /// Raised only by the PageIndex setter, after scrolling, when IsCanRefresh is true and the
        /// index actually changed.
        /// </summary>
        public Action<HorizontalPages, int> PageChange;
        /// <summary>
        /// Gap between neighbouring pages; setting it reruns ReLocation at once.
        /// </summary>
        private int _PagePadding;
        public int PagePadding
        {
            get { return _PagePadding; }
            set
            {
                _PagePadding = value;
                ReLocation();
            }
        }

        /// <summary>
        /// Margin before the first page and after the last page; setting it reruns ReLocation at
        /// once.
        /// </summary>
        private int _RowPadding;
        public int RowPadding
        {
            get { return _RowPadding; }
            set
            {
                _RowPadding = value;
                ReLocation();
            }
        }
        public bool ScrollEnabled
        {
            get { return iosUIScrolView.ScrollEnabled; }
            set { iosUIScrolView.ScrollEnabled = value; }
        }
        private int pageIndex;
        public int PageIndex
        {
            get
            {
                return pageIndex;
            }
            set
            {
                // Out-of-range values are ignored, so with no children every assignment is
                // dropped.
                if (value < 0 || ChildrenCount <= value) return;
                var oldIndex = pageIndex;
                pageIndex = value;
                // When refresh is off the index is stored but nothing scrolls and PageChange is
                // not raised.
                if (!IsCanRefresh) return;

                CGSize size = iosUIScrolView.Frame.Size;
                CGRect contentRect = new CGRect(pageIndex * size.Width, 0, size.Width, size.Height);
                // Pages after the first are aligned so they sit RowPadding from the left edge.
                // With RowPadding 100, PagePadding 50 and 300-wide pages, page 1 is at x 450, so
                // the rectangle starts at 350.
                if (pageIndex != 0)
                {
                    var x = iosUIScrolView.Subviews[pageIndex].Frame.X-_RowPadding;
                    contentRect = new CGRect(x, 0, size.Width, size.Height);
                    System.Console.WriteLine($"CGRect xx-------{x}");
                }
                System.Console.WriteLine($"pageIndex xx-------{pageIndex}");
                
                // Scrolls without animation.
                iosUIScrolView.ScrollRectToVisible(contentRect, false);
            
                if (oldIndex != pageIndex)
                {
                    PageChange?.Invoke(this, pageIndex);
                }
            }
        }
        public HorizontalPages()
        {
            viewGroup = new UIView();
            iosUIScrolView = new MyHorizontalPages(this);
            realViewGroup = iosUIScrolView;
            iosUIScrolView.ShowsHorizontalScrollIndicator = false;         
            viewGroup.AddSubview(iosUIScrolView);
            // Defaults are scaled through Application.GetRealWidth. They are written to the fields
            // directly, so no layout runs yet.
            _PagePadding = Application.GetRealWidth(50);
            _RowPadding= Application.GetRealWidth(100);
        }

        class MyHorizontalPages : UIScrollView
        {
            /// <summary>
            /// Weak reference, so the scroll view does not keep its owner alive; the touch handlers
            /// use ?. on it.
            /// </summary>
            [Weak]
            HorizontalPages HorizontalPages;
            public MyHorizontalPages(HorizontalPages HorizontalPages)
            {
                this.HorizontalPages = HorizontalPages;
                ScrollEnabled = false;

            }
            /// <summary>
            /// Drag distance, in points, that a move must exceed before it changes the page.
            /// </summary>
            int mTouchSlop = 20;
            nfloat mLastX;
            nfloat mLastY;
            nfloat deltaX;
            /// <summary>
            /// Set once a move has stepped the page and cleared in TouchesBegan, so one drag turns
            /// at most one page.
            /// </summary>
            bool mPaged;
            public override void TouchesBegan(Foundation.NSSet touches, UIEvent evt)
            {
                mLastX = ((UITouch)touches.AnyObject).LocationInView(this).X;
                mPaged = false;
                HorizontalPages?.TouchEvent(EventActions.Down, ((UITouch)touches.AnyObject).LocationInView(this));
                System.Console.WriteLine($"TouchesBegan-------{mLastX}");
            }

            public override void TouchesMoved(Foundation.NSSet touches, UIEvent evt)
            {
                HorizontalPages?.TouchEvent(EventActions.Move, ((UITouch)touches.AnyObject).LocationInView(this));
                deltaX = ((UITouch)touches.AnyObject).LocationInView(this).X - mLastX;              
                System.Console.WriteLine($"deltaX-------{deltaX}");
                // The rest of a drag that has already turned a page is only handed on.
                if (mPaged) return;
                // A drag to the left lowers PageIndex and a drag to the right raises it.
                if (deltaX < -mTouchSlop)
                {
                    mPaged = true;
                    HorizontalPages.PageIndex--;
                }
                else if (deltaX > mTouchSlop)
                {
                    mPaged = true;
                    HorizontalPages.PageIndex++;
                }
            }
            public override void TouchesEnded(Foundation.NSSet touches, UIEvent evt)
            {
                HorizontalPages?.TouchEvent(EventActions.Up, ((UITouch)touches.AnyObject).LocationInView(this));
            }
            public override void TouchesCancelled(Foundation.NSSet touches, UIEvent evt)
            {
                HorizontalPages?.TouchEvent(EventActions.Cancel, ((UITouch)touches.AnyObject).LocationInView(this));
            }
            public override void AddSubview(UIView view)
            {
                // Keeps UIImageView children without the int.MinValue tag, and scroll indicator
                // views, out of Subviews. This lets Subviews indices match page indices for
                // ReLocation and PageIndex.
                if (view.GetType() == typeof(UIImageView) && view.Tag != int.MinValue) return;
                if (view.ToString().Contains("UIScrollViewScrollIndicator")) return;
                base.AddSubview(view);
            }
        }
        public override void AddChidren(View view)
        {
            base.AddChidren(view);
            ReLocation();
        }
        public virtual void ReLocation()
        {
        
            // With no pages there is nothing to place and the content size is left unchanged.
            if (iosUIScrolView.Subviews.Length == 0) return;
            var rect= iosUIScrolView.Subviews[0].Frame;
            rect.X = _RowPadding;
            iosUIScrolView.Subviews[0].Frame = rect;
            for (int i = 1; i < iosUIScrolView.Subviews.Length; i++)
            {
                var subviewRect = iosUIScrolView.Subviews[i].Frame;
                subviewRect.X = iosUIScrolView.Subviews[i- 1].Frame.Right+ _PagePadding;
                iosUIScrolView.Subviews[i].Frame = subviewRect;
                              
            }
            // The content width is the last page's right edge plus RowPadding, so the trailing
            // margin matches the leading one.
            iosUIScrolView.ContentSize = new CGSize(iosUIScrolView.Subviews[iosUIScrolView.Subviews.Length - 1].Frame.Right + _RowPadding, iosUIScrolView.Frame.Height);
        }
        public override int Width
        {
            get { return base.Width; }
            set
            {
                base.Width = value;
                if (!IsCanRefresh) return;
            }
        }
        public override int Height
        {
            get { return base.Height; }
            set
            {
                base.Height = value;
                if (!IsCanRefresh) return;
            }
        }
        internal override void Remove(View view)
        {
            base.Remove(view);
            ReLocation();
            // After a removal the view jumps to the last page. When no children remain, -1 is
            // rejected by the range check.
            PageIndex = ChildrenCount - 1;
        }
        public override void RemoveAll()
        {
            // Goes to the first page while the pages are still there; with none left, 0 would be
            // rejected and the old index kept.
            PageIndex = 0;
            base.RemoveAll();
            ReLocation();
        }
        public override void RemoveAt(int index)
        {
            // Routes through Remove so the layout and page reset run as well.
            Remove(viewList[index]);
        }
    }
}
