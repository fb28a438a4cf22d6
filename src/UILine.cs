/*
 * Provides a separator line label, a designer that limits its resize handles, a resource accessor
 * for a pointer bitmap, and a hand-drawn scrollable list of toolbox items. UILine pins one side to
 * a fixed thickness through SetBoundsCore and Long, and paints a 3D or flat edge along its top or
 * left side. UILineDesigner reads that orientation to drop the handles for the pinned side.
 * ToolBoxCtrl puts the pointer item first in its list, paints every row into an off-screen bitmap
 * shifted by a scroll offset, maps mouse Y to items in fixed 20-pixel rows, and starts a drag when
 * the mouse moves with the button down.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;//必须加引用

namespace ControlLibrary
{
    /// <summary>
    /// 分隔线
    /// </summary>
    [Designer(typeof(UILineDesigner))]   //指定在自定义控件的工具箱中显示的图标
    [ToolboxBitmap(typeof(UILine))]
    public class UILine : Label
    {
        public enum UILineLineStyle
        {
            HorizontallyLine = 0,
            VerticallyLine = 1,
        }
        public enum UILineLineBorderStyle
        {
            Line3D = 0,
            LineSingle = 1,
        }
        #region 变量定义
        string m_strDisplayName;
        string m_strDisplayText = "分隔线";
        int m_nLineThickness = 2;
        UILineLineBorderStyle m_theLineBorderStyle;
        UILineLineStyle m_theLineStyle;
        #endregion

        #region 构造函数
        /// <summary>
        /// The line's thickness is always m_nLineThickness; SetBoundsCore forces it on every resize,
        /// so Height here only picks the 2-pixel thickness for the default horizontal line.
        /// </summary>
        public UILine()
        {
            // ResizeRedraw makes any size change repaint the whole line instead of only the newly
            // exposed area.
            SetStyle(ControlStyles.ResizeRedraw, true);

            // Assigning LineStyle already runs the Long setter, which sizes the control to its
            // current width by m_nLineThickness.
            LineStyle = UILineLineStyle.HorizontallyLine;
            LineBorderStyle = UILineLineBorderStyle.Line3D;
            BackColor = Color.Transparent;
            Height = m_nLineThickness;
            // Only the AutoSize getter is overridden, so this assignment reaches the Label setter
            // and stops the label from sizing itself to its text.
            AutoSize = false;
        }
        #endregion

        #region 方法覆盖
        /// <summary>
        /// Both branches build the same full client rectangle and differ only in the side, so
        /// DrawBorder3D draws one edge: top for horizontal, left for vertical. It is Etched unless
        /// LineSingle switches it to Flat. Base painting is not called, so the label text is not
        /// drawn.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Border3DSide theBorderSide = Border3DSide.Top;
            Border3DStyle theBorderStyle = Border3DStyle.Etched;
            Rectangle theRect = Rectangle.Empty;


            if (m_theLineStyle == UILineLineStyle.VerticallyLine)
            {
                theBorderSide = Border3DSide.Left;
                theRect = new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
            }
            else
            {
                theBorderSide = Border3DSide.Top;
                theRect = new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
            }
            if (m_theLineBorderStyle == UILineLineBorderStyle.LineSingle)
            {
                theBorderStyle = Border3DStyle.Flat;
            }

            ControlPaint.DrawBorder3D(e.Graphics, theRect, theBorderStyle, theBorderSide);
        }
        /// <summary>
        /// this is adjusting the size of the line, automaticaly
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Every bounds change, including Width or Height assignments and designer drags,
            // passes through here, and the thickness side is replaced whatever was asked for; a
            // horizontal line set to 200x50 becomes 200x2.
            if (LineStyle == UILineLineStyle.HorizontallyLine)
            {
                base.SetBoundsCore(x, y, width, m_nLineThickness, specified);
            }
            else
            {
                base.SetBoundsCore(x, y, m_nLineThickness, height, specified);
            }
        }
        /// <summary>
        /// Hidden from the property grid; the getter only returns the base value.
        /// </summary>
        [Browsable(false)]
        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 控件在工具箱中显示的名称，规则是：分隔线<横向线/竖向线>(....) 
        /// 括号里面是显示的文本。
        /// </summary>
        public string DisplayName
        {
            get
            {
                return m_strDisplayName;
            }
            set
            {
                m_strDisplayName = value;
            }
        }
        /// <summary>
        /// Neither DisplayText nor DisplayName is read by the painting code; both only store a
        /// value.
        /// </summary>
        [Browsable(false)]
        public string DisplayText
        {
            set
            {
                m_strDisplayText = value;
            }
            get
            {
                return m_strDisplayText;
            }
        }
        /// <summary>
        /// 外观子属性--设置线条的样式
        /// </summary>
        [Category("外观"),
        Browsable(true),
        Description("设置分隔线是3D线还是单线条.")
        ]
        public UILineLineBorderStyle LineBorderStyle
        {
            get
            {
                return m_theLineBorderStyle;
            }
            set
            {
                m_theLineBorderStyle = value;
                Invalidate();
            }
        }
        /// <summary>
        /// 外观子属性--设置线条的样式
        /// </summary>
        [Category("外观"),
        Browsable(true),
        Description("设置分隔线是横向线还是竖向线.")
        ]
        public UILineLineStyle LineStyle
        {
            get
            {
                return m_theLineStyle;
            }
            set
            {
                // Long is read before the style changes because its meaning depends on the style.
                // A 150x2 horizontal line has Long 150, and after switching to vertical, writing
                // it back makes the control 2x150, so the length is kept.
                int nLongTemp = Long;
                m_theLineStyle = value;
                Long = nLongTemp;
                Invalidate();
            }
        }
        /// <summary>
        /// 布局子属性--设置分隔线长度
        /// </summary>
        [Category("布局"),
        Browsable(true),
        Description("设置分隔线长度.")
        ]
        public int Long
        {
            get
            {
                if (m_theLineStyle == UILineLineStyle.VerticallyLine)
                {
                    return Height;
                }
                else return Width;
            }
            set
            {
                // Each assignment passes through SetBoundsCore, which pins the thickness side
                // again, so the second assignment in each branch repeats what that pinning already
                // did.
                if (m_theLineStyle == UILineLineStyle.VerticallyLine)
                {
                    Height = value;
                    Width = m_nLineThickness;
                }
                else
                {
                    Width = value;
                    Height = m_nLineThickness;
                }
                Invalidate();
            }
        }
        /// <summary>
        /// Hidden from the property grid; only the getter is overridden, so assignments still reach
        /// the Label setter.
        /// </summary>
        [Browsable(false)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
        }
        #endregion
    }
    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resource
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        internal Resource()
        {
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is created on the first read and reused afterwards.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new System.Resources.ResourceManager("ControlLibrary.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                // While this is null, ResourceManager lookups use the current UI culture.
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        internal static System.Drawing.Bitmap Pointer
        {
            get
            {
                // GetObject returns null for a missing name, and the cast then gives null; a
                // stored object that is not a Bitmap makes the cast throw.
                object obj = ResourceManager.GetObject("Pointer", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }
    }

    public class ToolBoxCtrl : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Display order is list order, and the item at index i covers content pixels i*20 to
        /// i*20+19. The constructor puts the pointer item at index 0, but Items exposes this list
        /// to callers.
        /// </summary>
        private List<ToolboxItem> m_itemList = new List<ToolboxItem>();
        private const int m_nItemHeight = 20;
        /// <summary>
        /// The selected item. OnMouseDown sets it to null when a press falls below the last row.
        /// </summary>
        private ToolboxItem m_theActiveItem = null;
        private ToolboxItem m_theHoverItem = null;
        private ToolboxItem m_theToolPointer = new ToolboxItem();
        private bool m_isMouseDown = false;
        private float m_nMaxWidth = 0;
        /// <summary>
        /// Scroll offset in pixels. OnPaint draws the content shifted up by it, and the mouse
        /// handlers add it to e.Y before dividing into rows.
        /// </summary>
        private int m_nVisibleTop = 0;

        public ToolBoxCtrl()
        {
            // Selectable lets Focus() take focus, and the double buffering works with the bitmap
            // drawn in OnPaint.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint
                | ControlStyles.ResizeRedraw
                | ControlStyles.Selectable
                | ControlStyles.StandardClick
                | ControlStyles.StandardDoubleClick
                | ControlStyles.ContainerControl, true);

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            m_theToolPointer.DisplayName = PointerName;
            m_theToolPointer.Bitmap = Resource.Pointer;
            m_itemList.Add(m_theToolPointer);
            // Selection starts on the pointer item.
            this.m_theActiveItem = m_theToolPointer;
        }
        public ToolboxItem Pointer
        {
            get
            {
                return m_theToolPointer;
            }
        }
        public string PointerName
        {
            get
            {
                return @"<Pointer>";
            }
        }
        /// <summary>
        /// 该方法可以添加用户自定义栏目；
        /// 元素是按照添加的顺序依序显示的；
        /// 每个元素所要求的大小是固定的（16*16）；
        /// </summary>
        /// <param name="type"></param>
        public void AddItem(Type type)
        {
            // The ToolboxItem(Type) constructor reads the display name and bitmap from the type,
            // so both come from the control type's own attributes.
            ToolboxItem theItem = new ToolboxItem(type);
            m_itemList.Add(theItem);
            if (this.Visible)
            {
                // Reading Handle creates the window handle if needed before Refresh, and this
                // Refresh override also scrolls back to the top.
                IntPtr hWndTemp = this.Handle;
                this.Refresh();
            }
        }
        /// <summary>
        /// 获取特定类型的Toolbox元素的预览效果图；
        /// 主要用于给自定义界面的工具箱做Item的预览效果；
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Image GetPreviewImage(Type type)
        {
            // Returns null if building the ToolboxItem throws for any reason; the temporary item
            // is never added to the list.
            Bitmap theRet = null;
            try
            {
                ToolboxItem theTempItem = new ToolboxItem(type);
                theRet = theTempItem.Bitmap;
            }
            catch
            {
            }
            return theRet;
        }
        public List<ToolboxItem> Items
        {
            get
            {
                // Returns the live list, so changes made through it appear only at the next
                // repaint.
                return m_itemList;
            }
        }
        public ToolboxItem SelectedItem
        {
            get
            {
                return this.m_theActiveItem;
            }
            set
            {
                // Matches by reference against the list. A null value, or an item not in the list,
                // falls back to the pointer item, so this setter never leaves the selection empty.
                m_theActiveItem = null;
                if (value == null)
                {
                    m_theActiveItem = this.m_theToolPointer;
                }
                else
                {
                    foreach (ToolboxItem iter in m_itemList)
                    {
                        if (iter == value)
                        {
                            m_theActiveItem = iter;
                            break;
                        }
                    }
                }
                if (m_theActiveItem == null)
                {
                    m_theActiveItem = this.m_theToolPointer;
                }
                Invalidate();
            }
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The bitmap is at least as tall as the client area and holds every row, and scrolling
            // only changes the offset used to copy it. With 10 items (200 px) and m_nVisibleTop at
            // 60, the row at index 3 appears at the top.
            int nTotalHeight = Math.Max(m_itemList.Count * m_nItemHeight, ClientSize.Height);
            Bitmap cacheImg = new Bitmap(this.ClientSize.Width, nTotalHeight);
            Graphics cacheGrap = Graphics.FromImage(cacheImg);
            cacheGrap.Clear(Color.White);

            int nItemTop = 0;
            SolidBrush theSelectBackBg = new SolidBrush(Color.FromArgb(193, 210, 238));
            SolidBrush theHoverBackBg = new SolidBrush(Color.FromArgb(225, 230, 232));
            StringFormat textFormat = new StringFormat();
            textFormat.FormatFlags = StringFormatFlags.LineLimit;
            foreach (ToolboxItem iter in m_itemList)
            {
                // Selection takes priority over hover when one item is both.
                if (iter == m_theActiveItem)
                {
                    cacheGrap.FillRectangle(theSelectBackBg, 0, nItemTop, this.ClientSize.Width, m_nItemHeight);
                    cacheGrap.DrawRectangle(Pens.Silver, 0, nItemTop, this.ClientSize.Width, m_nItemHeight);
                }
                else if (iter == m_theHoverItem)
                {
                    cacheGrap.FillRectangle(theHoverBackBg, 0, nItemTop, this.ClientSize.Width, m_nItemHeight);
                    cacheGrap.DrawRectangle(Pens.Silver, 0, nItemTop, this.ClientSize.Width, m_nItemHeight);
                }
                // The icon sits 3 px in and 2 px down; the text starts 6 px past the bitmap's
                // width.
                cacheGrap.DrawImage(iter.Bitmap, 3, nItemTop + 2);
                SizeF theSizeTemp = cacheGrap.MeasureString(iter.DisplayName, this.Font);
                m_nMaxWidth = Math.Max(m_nMaxWidth, theSizeTemp.Width);
                cacheGrap.DrawString(iter.DisplayName, Font, Brushes.Black, iter.Bitmap.Width + 6, nItemTop + 3, textFormat);
                nItemTop += m_nItemHeight;
            }
            textFormat.Dispose();
            theSelectBackBg.Dispose();
            theHoverBackBg.Dispose();
            cacheGrap.Dispose();
            e.Graphics.DrawImage(cacheImg, 0, -m_nVisibleTop);
            cacheImg.Dispose();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            m_theHoverItem = null;
            base.OnMouseLeave(e);
            Invalidate();
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            m_theHoverItem = null;
            // The first move after a press starts the drag and clears the flag, so each press
            // starts at most one drag. DoDragDrop returns only when the drag operation ends.
            if (m_isMouseDown)
            {
                m_isMouseDown = false;
                if (m_theActiveItem != null)
                {
                    DoDragDrop(m_theActiveItem, DragDropEffects.Copy | DragDropEffects.Move);
                }
            }
            else
            {
                // With m_nVisibleTop at 40 and the mouse at Y 25, (25+40)/20 = 3 selects index 3;
                // rows past the end give no hover.
                int nIndex = (e.Y + m_nVisibleTop) / m_nItemHeight;
                if (nIndex >= 0 && nIndex < m_itemList.Count)
                {
                    m_theHoverItem = m_itemList[nIndex];
                }
                Invalidate();
            }
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Taking focus on enter lets the control receive mouse wheel input.
            Focus();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.m_isMouseDown = true;
            // A press below the last row leaves no selection, so the next move starts no drag.
            this.m_theActiveItem = null;
            int nIndex = (e.Y + m_nVisibleTop) / m_nItemHeight;
            if (!(nIndex < 0 || nIndex >= m_itemList.Count))
            {
                this.m_theActiveItem = m_itemList[nIndex];
            }
            Invalidate();
            Focus();
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.m_isMouseDown = false;
        }
        public override void Refresh()
        {
            m_nVisibleTop = 0;
            base.Refresh();
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Each wheel notch reports 120, so one notch moves one 20-pixel row, and integer
            // division drops any part smaller than 120. The offset is kept between 0 and total
            // minus client height: 10 items (200 px) in a 150 px client stop at 50, and content
            // shorter than the client ends at 0 through the final check.
            int nTotalHeight = m_itemList.Count * m_nItemHeight;
            int nDelta = e.Delta / 120 * m_nItemHeight;

            if (m_nVisibleTop - nDelta <= 0)
            {
                m_nVisibleTop = 0;
            }
            else if (m_nVisibleTop - nDelta + ClientSize.Height > nTotalHeight)
            {
                m_nVisibleTop = nTotalHeight - this.ClientSize.Height;
            }
            else
            {
                m_nVisibleTop -= nDelta;
            }
            if (m_nVisibleTop < 0)
            {
                m_nVisibleTop = 0;
            }
            Invalidate();
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The clamp depends on client height, so a resize sends the view back to the top.
            m_nVisibleTop = 0;
            Invalidate();
        }
    }

    /// <summary>
    /// 支持在设计层面上可以设定线条的样式：垂直线与水平线
    /// </summary>
    public class UILineDesigner : ControlDesigner
    {
        public override SelectionRules SelectionRules//重写
        {
            get
            {
                UILine oUILine = (UILine)Control;//取到设计模式下的当前UILine

                //定义在调整大小时应被UNEED的“规则”为以下方向的调整：
                SelectionRules[] ruleUnNeed;
                // Removes the handles on the pinned thickness side, top and bottom for a
                // horizontal line and left and right for a vertical one, so the designer offers
                // resizing only along the line's length.
                switch (oUILine.LineStyle)
                {
                    case UILine.UILineLineStyle.HorizontallyLine:
                        ruleUnNeed = new SelectionRules[]{
                            SelectionRules.TopSizeable,
                            SelectionRules.BottomSizeable,
                        };
                        return FixSelectionRules(base.SelectionRules, ruleUnNeed);
                    case UILine.UILineLineStyle.VerticallyLine:
                        ruleUnNeed = new SelectionRules[]{
                            SelectionRules.LeftSizeable,
                            SelectionRules.RightSizeable,
                        };
                        return FixSelectionRules(base.SelectionRules, ruleUnNeed);
                    default:
                        return base.SelectionRules;
                }
            }
        }
        static public SelectionRules FixSelectionRules(SelectionRules Rules, SelectionRules[] UnNeed)
        {
            // A listed flag is removed only when all its bits are present in Rules, so the
            // subtraction works like masking them out. Visible plus AllSizeable minus TopSizeable
            // and BottomSizeable leaves the left and right handles. A null or empty UnNeed returns
            // Rules unchanged.
            SelectionRules Ret = Rules;//此方法作用就是从Ret中皆出UnNeed数组指示的规则
            if (UnNeed != null && UnNeed.Length > 0)
            {
                foreach (SelectionRules eTemp in UnNeed)
                {
                    if ((Ret & eTemp) == eTemp)
                    {
                        Ret -= eTemp;
                    }
                }
            }
            return Ret;
        }
    }
}
