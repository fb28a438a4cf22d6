/*
 * Shows a window with a toolbox docked left and a design surface filling the rest. The surface's
 * root is a UserControl holding one horizontal and one vertical line, both selected. Each line is
 * created by the designer host so it gets its designer, and adding it to the root's Controls puts
 * it on screen. Dragging a toolbox row onto the surface creates that tool's components through the
 * same host at the drop point.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using ControlLibrary;

/// <summary>
/// The form designer's part: the toolbox beside a design surface that takes the tools dragged out of it.
/// </summary>
static class Program
{
    [STAThread]
    static void Main()
    {
        Form theForm = new Form { Text = "ControlLibrary", Size = new Size(640, 420) };
        ToolBoxCtrl theToolBox = new ToolBoxCtrl { Dock = DockStyle.Left, Width = 150 };
        theToolBox.AddItem(typeof(UILine));

        DesignSurface theSurface = new DesignSurface(typeof(UserControl));
        IDesignerHost theHost = (IDesignerHost)theSurface.GetService(typeof(IDesignerHost));
        Control theRoot = (Control)theHost.RootComponent;
        theRoot.Size = new Size(460, 360);

        UILine theHorizontalLine = (UILine)theHost.CreateComponent(typeof(UILine));
        theHorizontalLine.Location = new Point(20, 30);
        // Long is the length along the line; a new line is horizontal, so this sets the width.
        theHorizontalLine.Long = 300;
        theRoot.Controls.Add(theHorizontalLine);
        UILine theVerticalLine = (UILine)theHost.CreateComponent(typeof(UILine));
        // The style is set before Long, so that Long goes to the height.
        theVerticalLine.LineStyle = UILine.UILineLineStyle.VerticallyLine;
        theVerticalLine.LineBorderStyle = UILine.UILineLineBorderStyle.LineSingle;
        theVerticalLine.Location = new Point(60, 60);
        theVerticalLine.Long = 200;
        theRoot.Controls.Add(theVerticalLine);
        ISelectionService theSelection = (ISelectionService)theSurface.GetService(typeof(ISelectionService));
        theSelection.SetSelectedComponents(new object[] { theHorizontalLine, theVerticalLine });

        // The root fills the view and takes the drags under Mono's designer, so both hold the handlers.
        Control theView = (Control)theSurface.View;
        theView.Dock = DockStyle.Fill;
        theView.AllowDrop = true;
        DragEventHandler theDragEnter = (sender, e) =>
        {
            // Only data carrying a ToolboxItem is accepted; anything else shows the no-drop
            // effect.
            e.Effect = e.Data.GetDataPresent(typeof(ToolboxItem)) ? DragDropEffects.Copy : DragDropEffects.None;
        };
        DragEventHandler theDragDrop = (sender, e) =>
        {
            ToolboxItem theItem = (ToolboxItem)e.Data.GetData(typeof(ToolboxItem));
            // The Pointer row stands for no tool, so dropping it creates nothing.
            if (theItem == theToolBox.Pointer)
            {
                return;
            }
            foreach (IComponent theComponent in theItem.CreateComponents(theHost))
            {
                Control theControl = (Control)theComponent;
                // Drag coordinates are in screen pixels, so they are turned into the root's client
                // space; every component of one item lands on the same point.
                theControl.Location = theRoot.PointToClient(new Point(e.X, e.Y));
                theRoot.Controls.Add(theControl);
            }
        };

        theView.DragEnter += theDragEnter;
        theView.DragDrop += theDragDrop;
        theRoot.DragEnter += theDragEnter;
        theRoot.DragDrop += theDragDrop;

        // The fill view goes in before the toolbox because docking lays out the last-added control
        // first, so the toolbox takes its strip and the view fills the rest.
        theForm.Controls.Add(theView);
        theForm.Controls.Add(theToolBox);
        Application.Run(theForm);
    }
}
