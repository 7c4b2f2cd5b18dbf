// Does a host app's part: builds a HorizontalPages, pages through it, drags it and removes pages.
using CoreGraphics;
using Foundation;
using Shared;
using System;
using UIKit;

var pages = new HorizontalPages { Width = 500, Height = 400 };
pages.PageChange = (sender, index) => Console.WriteLine($"PageChange: {index}");
pages.TouchAction = (sender, action, point) => Console.WriteLine($"Touch: {action} at x {point.X}");
// Each page is the control's width minus a RowPadding margin on either side, so a page and its
// margins fill the 500-wide control.
for (int i = 0; i < 3; i++) pages.AddChidren(new View { Width = pages.Width - 2 * pages.RowPadding, Height = pages.Height });

// The control's first native subview is the scroll view holding the pages; the tests reach it the
// same way.
var scroll = (UIScrollView)pages.viewGroup.Subviews[0];
foreach (var page in scroll.Subviews) Console.WriteLine($"Page from x {page.Frame.X} to {page.Frame.Right}");
Console.WriteLine($"Content width: {scroll.ContentSize.Width}");

void Report(string what) => Console.WriteLine($"{what}: {pages.ChildrenCount} pages, PageIndex {pages.PageIndex}, offset {scroll.ContentOffset.X}");
pages.PageIndex = pages.ChildrenCount - 1;
Report("Last page");
// With three pages, index 3 is one past the last, and the tests expect an out-of-range index to be
// ignored.
pages.PageIndex = pages.ChildrenCount;
Report($"PageIndex {pages.ChildrenCount} does not exist");

// The stub touch reports the same point to whichever view asks.
void Touch(Action<NSSet, UIEvent> phase, int x) => phase(new NSSet(new UITouch(new CGPoint(x, 200))), new UIEvent());
Touch(scroll.TouchesBegan, 200);
// A 30-point move is past the 20-point slop the tests find; in the tests a move to lower x goes
// back one page.
Touch(scroll.TouchesMoved, 170);
Touch(scroll.TouchesEnded, 170);
Report("After a drag to the left");

// The tests expect a removal to lay pages out again and move to the last page.
pages.RemoveAt(0);
Report("After RemoveAt(0)");
// The tests expect RemoveAll to reset PageIndex and the offset to 0.
pages.RemoveAll();
Report("After RemoveAll");
