/*
 * Tests ToolBoxCtrl's list, selection, mouse, paint, preview and drag behaviour. TestToolBox
 * reaches the protected mouse handlers with x fixed at 5. Rows are 20 pixels high, as the presses
 * imply: y 25 hits the second row.
 */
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
        public void MoveMouse(int y) { OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, 5, y, 0)); }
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
        // Assigning null, or below an item not in the list, reads back as Pointer.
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
        // There is no third row at y 45, and such a press leaves SelectedItem null rather than
        // Pointer.
        Assert.Null(box.SelectedItem);
    }

    [Fact]
    public void WheelScrollsByRowsClampedAndResizeGoesBackToTop()
    {
        // Four rows of 20 pixels in a 40-pixel box show two at a time, so the top row can go from
        // 0 to 2.
        var box = new TestToolBox { Size = new Size(100, 40) };
        box.AddItem(typeof(UILine));
        box.AddItem(typeof(Label));
        box.AddItem(typeof(Button));
        // Scrolling up at the top is clamped: y 5 still hits row 0.
        box.Wheel(120);
        box.Press(5);
        Assert.Same(box.Items[0], box.SelectedItem);

        // One notch of -120 scrolls one row, so y 5 hits row 1.
        box.Wheel(-120);
        box.Press(5);
        Assert.Same(box.Items[1], box.SelectedItem);

        // Three more rows would reach row 4, but the clamp stops at row 2.
        box.Wheel(-360);
        box.Press(5);
        Assert.Same(box.Items[2], box.SelectedItem);

        // A resize scrolls back to the top.
        box.Size = new Size(100, 30);
        box.Press(5);
        Assert.Same(box.Items[0], box.SelectedItem);
    }

    [Fact]
    public void PaintsRowsWithTheSelectedOneShadedAndTheHoveredOneHighlighted()
    {
        var box = new TestToolBox { Size = new Size(120, 80) };
        box.AddItem(typeof(UILine));
        box.AddItem(typeof(UILine));
        box.SelectedItem = box.Items[1];
        // y 45 hovers row 2; the selected row 1 is checked at y 30 and the plain row 0 at y 10.
        box.MoveMouse(45);
        var bmp = new Bitmap(120, 80);
        box.DrawToBitmap(bmp, new Rectangle(0, 0, 120, 80));
        Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(110, 10).ToArgb());
        Assert.Equal(Color.FromArgb(193, 210, 238).ToArgb(), bmp.GetPixel(110, 30).ToArgb());
        Assert.Equal(Color.FromArgb(225, 230, 232).ToArgb(), bmp.GetPixel(110, 50).ToArgb());
    }

    [Fact]
    public void PreviewImageIsTheToolboxIcon()
    {
        Assert.Equal(new Size(16, 16), new ToolBoxCtrl().GetPreviewImage(typeof(UILine)).Size);
        Assert.Null(new ToolBoxCtrl().GetPreviewImage(null));
    }

    [Fact]
    public void DraggingARowHandsItsToolboxItemToTheDropTarget()
    {
        var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), Size = new Size(300, 200) };
        var box = new TestToolBox { Dock = DockStyle.Left, Width = 100 };
        box.AddItem(typeof(UILine));
        var target = new Panel { Dock = DockStyle.Fill, AllowDrop = true };
        form.Controls.Add(target);
        form.Controls.Add(box);
        object dropped = null;
        bool isOver = false;
        // Setting an effect in DragOver is what lets the drop happen; isOver records that the drag
        // reached the target.
        target.DragOver += (sender, e) => { e.Effect = DragDropEffects.Copy; isOver = true; };
        target.DragDrop += (sender, e) => dropped = e.Data.GetData(typeof(System.Drawing.Design.ToolboxItem));
        bool isFirstQuery = true, isMoving = false, isSecondDrag = false;
        box.QueryContinueDrag += (sender, e) =>
        {
            // A QueryContinueDrag raised during the nested move belongs to a second drag, which is
            // cancelled and recorded.
            if (isMoving)
            {
                isSecondDrag = true;
                e.Action = DragAction.Cancel;
            }
            else if (isFirstQuery)
            {
                // Under Mono the drag loop hands mouse moves on to the toolbox: they start no second drag.
                isFirstQuery = false;
                isMoving = true;
                // The first query moves the cursor over the target and moves the mouse over the
                // toolbox again while isMoving is set.
                Cursor.Position = target.PointToScreen(new Point(60, 60));
                box.MoveMouse(30);
                isMoving = false;
            }
            else if (isOver)
            {
                // Once the target has seen the drag, the drop is performed.
                e.Action = DragAction.Drop;
            }
        };
        form.Show();
        Application.DoEvents();
        Cursor.Position = target.PointToScreen(new Point(50, 50));

        // Pressing row 1 and then moving the mouse starts the drag.
        box.Press(25);
        box.MoveMouse(30);
        Application.DoEvents();
        form.Close();
        Assert.False(isSecondDrag);
        Assert.Same(box.Items[1], dropped);
    }
}
