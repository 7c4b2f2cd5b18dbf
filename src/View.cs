using CoreGraphics;
using System;
using UIKit;

namespace Shared
{
    public class View
    {
        /// <summary>
        /// The view's native root, which its parent adds to its own native view.
        /// </summary>
        public UIView viewGroup = new UIView();
        /// <summary>
        /// Raised by TouchEvent for every touch that reaches the view.
        /// </summary>
        public Action<View, EventActions, CGPoint> TouchAction;
        /// <summary>
        /// When off, a view stores what it is given without refreshing what it shows.
        /// </summary>
        public bool IsCanRefresh { get; set; } = true;
        public virtual int Width
        {
            get { return (int)viewGroup.Frame.Width; }
            set { SetSize(value, Height); }
        }
        public virtual int Height
        {
            get { return (int)viewGroup.Frame.Height; }
            set { SetSize(Width, value); }
        }
        protected virtual void SetSize(int width, int height)
        {
            var frame = viewGroup.Frame;
            viewGroup.Frame = new CGRect(frame.X, frame.Y, width, height);
        }
        public void TouchEvent(EventActions action, CGPoint point)
        {
            TouchAction?.Invoke(this, action, point);
        }
    }
}
