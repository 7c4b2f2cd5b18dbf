// Stand-in for iOS's UIKit, Foundation and CoreGraphics, which this machine lacks: only the members
// that src/ calls, doing their work in plain C#. The screen is a plain phone-sized bound.
using CoreGraphics;
using Foundation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace System
{
    /// <summary>
    /// The iOS runtime's marker for weak fields; here a plain attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class WeakAttribute : Attribute { }
}

namespace CoreGraphics
{
    public struct CGPoint
    {
        public CGPoint(nfloat x, nfloat y) { X = x; Y = y; }
        public nfloat X { get; set; }
        public nfloat Y { get; set; }
    }

    public struct CGSize
    {
        public CGSize(nfloat width, nfloat height) { Width = width; Height = height; }
        public nfloat Width { get; set; }
        public nfloat Height { get; set; }
    }

    public struct CGRect
    {
        public CGRect(nfloat x, nfloat y, nfloat width, nfloat height) { X = x; Y = y; Width = width; Height = height; }
        public nfloat X { get; set; }
        public nfloat Y { get; set; }
        public nfloat Width { get; set; }
        public nfloat Height { get; set; }
        public nfloat Right => X + Width;
        public CGSize Size => new CGSize(Width, Height);
    }
}

namespace Foundation
{
    public class NSSet
    {
        readonly object[] objects;
        public NSSet(params object[] objects) { this.objects = objects; }
        public object AnyObject => objects.FirstOrDefault();
    }
}

namespace UIKit
{
    public class UIEvent { }

    /// <summary>
    /// A finger on the screen, at a point in the coordinates of the view it touches.
    /// </summary>
    public class UITouch
    {
        readonly CGPoint location;
        public UITouch(CGPoint location) { this.location = location; }
        public CGPoint LocationInView(UIView view) => location;
    }

    public class UIScreen
    {
        public static UIScreen MainScreen { get; } = new UIScreen();
        public CGRect Bounds { get; } = new CGRect(0, 0, 375, 667);
    }

    public class UIView
    {
        readonly List<UIView> subviews = new List<UIView>();
        public CGRect Frame { get; set; }
        public nint Tag { get; set; }
        UIView superview;
        public UIView[] Subviews => subviews.ToArray();

        public virtual void AddSubview(UIView view)
        {
            view.RemoveFromSuperview();
            subviews.Add(view);
            view.superview = this;
        }

        public void RemoveFromSuperview()
        {
            superview?.subviews.Remove(this);
            superview = null;
        }

        public virtual void TouchesBegan(NSSet touches, UIEvent evt) { }
        public virtual void TouchesMoved(NSSet touches, UIEvent evt) { }
        public virtual void TouchesEnded(NSSet touches, UIEvent evt) { }
        public virtual void TouchesCancelled(NSSet touches, UIEvent evt) { }
    }

    public class UIImageView : UIView { }

    public class UIScrollView : UIView
    {
        public bool ScrollEnabled { get; set; } = true;
        public bool ShowsHorizontalScrollIndicator { get; set; } = true;
        public CGSize ContentSize { get; set; }
        public CGPoint ContentOffset { get; set; }

        public void ScrollRectToVisible(CGRect rect, bool animated)
        {
            ContentOffset = new CGPoint(
                Reach(ContentOffset.X, rect.X, rect.Width, Frame.Width, ContentSize.Width),
                Reach(ContentOffset.Y, rect.Y, rect.Height, Frame.Height, ContentSize.Height));
        }

        /// <summary>
        /// Moves offset the least distance that brings start..start+length inside the visible
        /// length, kept within the content.
        /// </summary>
        static nfloat Reach(nfloat offset, nfloat start, nfloat length, nfloat visible, nfloat content)
        {
            if (start < offset) offset = start;
            else if (start + length > offset + visible) offset = start + length - visible;
            return nfloat.Max(0, nfloat.Min(offset, content - visible));
        }
    }
}
