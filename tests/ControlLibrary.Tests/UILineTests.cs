/*
 * Tests UILine's fixed thickness of 2, where its line is drawn, and how UILineDesigner limits
 * sizing to the line's direction, including the static FixSelectionRules.
 */
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ControlLibrary;
using Xunit;

public class UILineTests
{
    [Fact]
    public void ThicknessStaysTwoAndTurningKeepsTheLength()
    {
        var line = new UILine();
        // A horizontal line takes the width as its length and forces the height to 2: 100 by 50
        // becomes 100 by 2.
        line.SetBounds(0, 0, 100, 50);
        Assert.Equal(new Size(100, 2), line.Size);
        Assert.Equal(100, line.Long);

        // Turning the line swaps width and height, so the length of 100 stays.
        line.LineStyle = UILine.UILineLineStyle.VerticallyLine;
        Assert.Equal(new Size(2, 100), line.Size);
        // When vertical, the height is kept and the width is forced to 2: 30 by 60 becomes 2 by
        // 60.
        line.SetBounds(0, 0, 30, 60);
        Assert.Equal(new Size(2, 60), line.Size);
        line.Long = 80;
        Assert.Equal(80, line.Height);
    }

    [Fact]
    public void LineIsDrawnOnTheTopRowOrTheLeftColumn()
    {
        // The white background makes any other colour mark the line.
        var line = new UILine { BackColor = Color.White, LineBorderStyle = UILine.UILineLineBorderStyle.LineSingle };
        line.Long = 40;
        var bmp = new Bitmap(40, 2);
        line.DrawToBitmap(bmp, new Rectangle(0, 0, 40, 2));
        Assert.NotEqual(Color.White.ToArgb(), bmp.GetPixel(20, 0).ToArgb());

        line.LineStyle = UILine.UILineLineStyle.VerticallyLine;
        bmp = new Bitmap(2, 40);
        line.DrawToBitmap(bmp, new Rectangle(0, 0, 2, 40));
        Assert.NotEqual(Color.White.ToArgb(), bmp.GetPixel(0, 20).ToArgb());
    }

    [Fact]
    public void DesignerTakesAwaySizingAcrossTheLine()
    {
        var surface = new DesignSurface(typeof(UserControl));
        var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
        var line = (UILine)host.CreateComponent(typeof(UILine));
        var designer = (ControlDesigner)host.GetDesigner(line);
        Assert.IsType<UILineDesigner>(designer);

        var rules = designer.SelectionRules;
        // A horizontal line can be sized only at its ends, left and right.
        Assert.Equal(0, (int)(rules & (SelectionRules.TopSizeable | SelectionRules.BottomSizeable)));
        Assert.Equal(SelectionRules.LeftSizeable | SelectionRules.RightSizeable, rules & (SelectionRules.LeftSizeable | SelectionRules.RightSizeable));

        line.LineStyle = UILine.UILineLineStyle.VerticallyLine;
        rules = designer.SelectionRules;
        Assert.Equal(0, (int)(rules & (SelectionRules.LeftSizeable | SelectionRules.RightSizeable)));
        Assert.Equal(SelectionRules.TopSizeable | SelectionRules.BottomSizeable, rules & (SelectionRules.TopSizeable | SelectionRules.BottomSizeable));
    }

    [Fact]
    public void FixSelectionRulesRemovesOnlyRulesWhoseBitsAreAllSet()
    {
        var rules = SelectionRules.Visible | SelectionRules.LeftSizeable;
        // Each given rule whose bits are all set in rules is removed: LeftSizeable is set, so only
        // Visible remains.
        Assert.Equal(SelectionRules.Visible, UILineDesigner.FixSelectionRules(rules, new[] { SelectionRules.LeftSizeable }));
        // AllSizeable is only partly set and TopSizeable not at all, so neither removes anything.
        Assert.Equal(rules, UILineDesigner.FixSelectionRules(rules, new[] { SelectionRules.AllSizeable, SelectionRules.TopSizeable }));
        // A null or empty array leaves the rules unchanged.
        Assert.Equal(rules, UILineDesigner.FixSelectionRules(rules, null));
        Assert.Equal(rules, UILineDesigner.FixSelectionRules(rules, new SelectionRules[0]));
    }
}
