using System;
using System.Drawing;
using System.Windows.Forms;
using ControlLibrary;
using Xunit;

public class ToolBoxCtrlTests
{
    class TestToolBox : ToolBoxCtrl
    {
        public void Press(int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 5, y, 0)); }
        public void Wheel(int delta) { OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 5, 5, delta)); }
    }

    [Fact]
    public void ListsPointerThenAddedTypesAndSelection()
    {
        var box = new ToolBoxCtrl();
        Assert.Same(box.Pointer, box.Items[0]);
        Assert.Same(box.Pointer, box.SelectedItem);
        Assert.Equal("<Pointer>", box.Pointer.DisplayName);

        box.AddItem(typeof(UILine));
        Assert.Equal(2, box.Items.Count);
        Assert.Equal("UILine", box.Items[1].DisplayName);

        box.SelectedItem = box.Items[1];
        Assert.Same(box.Items[1], box.SelectedItem);
        box.SelectedItem = null;
        Assert.Same(box.Pointer, box.SelectedItem);
        box.SelectedItem = new System.Drawing.Design.ToolboxItem(typeof(UILine));
        Assert.Same(box.Pointer, box.SelectedItem);
    }

    [Fact]
    public void PressSelectsTheRowUnderIt()
    {
        var box = new TestToolBox();
        box.AddItem(typeof(UILine));
        box.Press(25);
        Assert.Same(box.Items[1], box.SelectedItem);
        box.Press(45);
        Assert.Null(box.SelectedItem);
    }

    [Fact]
    public void WheelScrollsByRowsClampedAtTop()
    {
        var box = new TestToolBox { Size = new Size(100, 40) };
        box.AddItem(typeof(UILine));
        box.AddItem(typeof(Label));
        box.AddItem(typeof(Button));
        box.Wheel(120);
        box.Press(5);
        Assert.Same(box.Items[0], box.SelectedItem);

        box.Wheel(-120);
        box.Press(5);
        Assert.Same(box.Items[1], box.SelectedItem);

        box.Wheel(-360);
        box.Press(5);
        Assert.Same(box.Items[2], box.SelectedItem);

        box.Size = new Size(100, 30);
        box.Press(5);
        Assert.Same(box.Items[0], box.SelectedItem);
    }

    [Fact]
    public void PaintsRowsWithTheSelectedOneShaded()
    {
        var box = new ToolBoxCtrl { Size = new Size(120, 60) };
        box.AddItem(typeof(UILine));
        box.SelectedItem = box.Items[1];
        var bmp = new Bitmap(120, 60);
        box.DrawToBitmap(bmp, new Rectangle(0, 0, 120, 60));
        Assert.Equal(Color.FromArgb(193, 210, 238).ToArgb(), bmp.GetPixel(110, 30).ToArgb());
        Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(110, 10).ToArgb());
    }

    [Fact]
    public void PreviewImageIsTheToolboxIcon()
    {
        Assert.Equal(new Size(16, 16), new ToolBoxCtrl().GetPreviewImage(typeof(UILine)).Size);
    }
}
