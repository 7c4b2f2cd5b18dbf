/*
 * Checks HorizontalPages through the scroll view found as its first native subview: page positions
 * and content width, scrolling by PageIndex, paging by drag, removal, and the refresh switch. Each
 * test gets a fresh 500 by 400 control whose PageChange appends every index to changes, so asserts
 * on that list check both how often the event fired and with what. Touches go straight into the
 * scroll view's touch methods, in began, moved, ended or cancelled order.
 */
using CoreGraphics;
using Foundation;
using Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using UIKit;
using Xunit;

public class HorizontalPagesTests
{
    readonly HorizontalPages pages = new HorizontalPages { Width = 500, Height = 400 };
    readonly List<int> changes = new List<int>();
    UIScrollView Scroll => (UIScrollView)pages.viewGroup.Subviews[0];
    /// <summary>
    /// Left edges come in the scroll view's subview order, which is the order pages were added.
    /// </summary>
    double[] PageXs => Scroll.Subviews.Select(page => (double)page.Frame.X).ToArray();
    double Offset => Scroll.ContentOffset.X;

    public HorizontalPagesTests()
    {
        pages.PageChange = (sender, index) => changes.Add(index);
    }

    /// <summary>
    /// Adds pages 300 wide: with RowPadding 100, a page and its margins fill the control.
    /// </summary>
    void AddPages(int count)
    {
        for (int i = 0; i < count; i++) pages.AddChidren(new View { Width = 300, Height = 400 });
    }

    void Touch(Action<NSSet, UIEvent> phase, int x) => phase(new NSSet(new UITouch(new CGPoint(x, 0))), new UIEvent());

    [Fact]
    public void ShowsPagesSideBySide()
    {
        AddPages(3);
        // On the stub's 375-wide screen this gives 100*375/750 = 50 and 25, so pages sit at 50,
        // 375 and 700 and the content is 50+900+50+50 = 1050 wide.
        int row = Application.GetRealWidth(100), gap = Application.GetRealWidth(50);
        Assert.Equal((row, gap), (pages.RowPadding, pages.PagePadding));
        Assert.Equal(new double[] { row, row + 300 + gap, row + 600 + 2 * gap }, PageXs);
        Assert.Equal(row + 900 + 2 * gap + row, (double)Scroll.ContentSize.Width);
    }

    [Fact]
    public void ChangingSpacingLaysPagesOutAgain()
    {
        AddPages(2);
        pages.PagePadding = 50;
        Assert.Equal(pages.RowPadding + 350, PageXs[1]);
        pages.RowPadding = 100;
        // With row 100 and gap 50: 100 and 100+300+50 = 450, content 100+600+50+100 = 850.
        Assert.Equal(new double[] { 100, 450 }, PageXs);
        Assert.Equal(850, (double)Scroll.ContentSize.Width);
    }

    [Fact]
    public void PageIndexScrollsPageToRowPaddingAndRaisesPageChange()
    {
        AddPages(3);
        pages.RowPadding = 100;
        pages.PageIndex = 1;
        // Page 1 sits at 100+300+25 = 425, so the offset is expected to be 325.
        Assert.Equal(pages.RowPadding, PageXs[1] - Offset);
        Assert.Equal(new[] { 1 }, changes);
    }

    [Fact]
    public void DragPastSlopTurnsPagesAndHandsEveryTouchOn()
    {
        AddPages(3);
        var touches = new List<(EventActions, double)>();
        pages.TouchAction = (sender, action, point) => touches.Add((action, point.X));
        Touch(Scroll.TouchesBegan, 100);
        Touch(Scroll.TouchesMoved, 120);
        Assert.Equal(0, pages.PageIndex);
        // From 100, a 20-point move does not turn the page but 21 does; the move to 150 in the
        // same drag does not turn again.
        Touch(Scroll.TouchesMoved, 121);
        Touch(Scroll.TouchesMoved, 150);
        Assert.Equal(1, pages.PageIndex);
        Touch(Scroll.TouchesEnded, 150);
        Touch(Scroll.TouchesBegan, 100);
        // A 21-point move to lower x goes back a page.
        Touch(Scroll.TouchesMoved, 79);
        Assert.Equal(0, pages.PageIndex);
        Touch(Scroll.TouchesCancelled, 79);
        // Every touch, including those that turned pages, reaches TouchAction with its action and
        // x.
        Assert.Equal(new[] { (EventActions.Down, 100.0), (EventActions.Move, 120), (EventActions.Move, 121), (EventActions.Move, 150),
            (EventActions.Up, 150), (EventActions.Down, 100), (EventActions.Move, 79), (EventActions.Cancel, 79) }, touches);
    }

    [Fact]
    public void RemovingPagesLaysOutAgainAndGoesToLastPage()
    {
        AddPages(3);
        pages.RemoveAt(0);
        Assert.Equal(new double[] { pages.RowPadding, pages.RowPadding + 300 + pages.PagePadding }, PageXs);
        Assert.Equal(1, pages.PageIndex);
        Assert.Equal(new[] { 1 }, changes);
        pages.RemoveAll();
        Assert.Equal(0, pages.ChildrenCount);
        Assert.Empty(Scroll.Subviews);
        Assert.Equal((0, 0.0), (pages.PageIndex, Offset));
        Assert.Equal(new[] { 1, 0 }, changes);
    }

    [Fact]
    public void PageIndexIgnoresOutOfRangeAndRepeatedIndexes()
    {
        AddPages(2);
        pages.PageIndex = 1;
        // For two pages -1 and 2 are out of range and ignored; setting 1 again raises no
        // PageChange.
        pages.PageIndex = -1;
        pages.PageIndex = 2;
        pages.PageIndex = 1;
        Assert.Equal(1, pages.PageIndex);
        Assert.Equal(new[] { 1 }, changes);
    }

    [Fact]
    public void WithRefreshOffIndexIsStoredWithoutScrollOrPageChange()
    {
        AddPages(3);
        pages.IsCanRefresh = false;
        // With refresh off the index is stored, but there is no scroll and no PageChange.
        pages.PageIndex = 2;
        Assert.Equal(2, pages.PageIndex);
        Assert.Equal(0, Offset);
        Assert.Empty(changes);
    }
}
