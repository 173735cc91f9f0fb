/*
 * Draws a scrolling line or bar chart of the values in a GraphData list, with index 0, the newest
 * value, at the right edge. Callers add values to Data and then call UpdateGraph, which moves the
 * vertical grid one value step and invalidates. OnPaint later draws in a fixed order: background
 * gradient, grid, data, current-value label, then the 3D border. Each frame is rescaled to the
 * largest visible value, so the chart always uses the full height.
 */
using System;  
using System.ComponentModel;  
using System.Drawing;  
using System.Windows.Forms;  
  
namespace ProgressGraph  
{  
    /// <summary>  
    /// Some time people need to use small controls that  
    /// shows a progress graph for some things, such as   
    /// network connections, or other things that have values  
    /// the changes over the time.  
    /// </summary>  
    public class ProgressGraph : UserControl  
    {  
        #region Components  
          
        private System.ComponentModel.IContainer components;  
        #endregion  
	/// <summary>
	/// Disposes the container only when called from Dispose rather than the finalizer, then lets
	/// the base class release the window handle.
	/// </summary>
	protected override void Dispose(bool disposing)  
        {  
            if (disposing && (components != null))  
            {  
                components.Dispose();  
            }  
            base.Dispose(disposing);  
        }  
  
        #region Component Designer generated code  
  
        /// <summary>  
        /// Required method for Designer support - do not modify  
        /// the contents of this method with the code editor.  
        /// </summary>  
        private void InitializeComponent()  
        {  
          
            this.SuspendLayout();  
            //  
            // ProgressGraph  
            //  
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);  
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;  
            this.Name = "ProgressGraph";  
            this.Size = new System.Drawing.Size(537, 242);  
            this.ResumeLayout(false);  
  
        }  
  
        #endregion  
  
        #region OnPaint Events   
        /// <summary>  
        /// Do something before the control draw itself  
        /// </summary>  
        public event PaintEvent OnPrePaint;  
  
        /// <summary>  
        /// Just and other custom paint event to enable   
        /// another places to scribble on the control's   
        /// client area  
        /// </summary>  
        public event PaintEvent OnPostPaint;  
        #endregion  
  
        #region Constractor  
        /// <summary>
        /// Layout is applied first, then paint styles, then defaults. The defaults must be set here
        /// because OnPaint uses every brush and pen property without null checks. UserPaint with
        /// AllPaintingInWmPaint sends all drawing through OnPaint and skips the separate background
        /// erase, which the full background fill covers anyway.
        /// </summary>
        public ProgressGraph()  
        {  
            this.InitializeComponent();  
  
            //This is important for double buffring  
            this.SetStyle(ControlStyles.UserPaint |   
                          ControlStyles.AllPaintingInWmPaint |   
                          ControlStyles.OptimizedDoubleBuffer |   
                          ControlStyles.ResizeRedraw, true);  
            
            //Call to set the default values to start of  
            this.SetDefaultProprites();  
        }  
        #endregion  
  
        #region Design-Time Properties  
        /// <summary>  
        /// Background gradient brush  
        /// </summary>  
        [Category("Background")]  
        [Description("Gradient Background Brush")]  
        public GradientBrush BackgroundBrush { get; set; }  
  
        /// <summary>  
        /// Spacing between the grid lines  
        /// </summary>  
        [Category("Background")]  
        [Description("Grid lines spacing")]  
        [DefaultValue(typeof(int), "20")]  
        public int GridLinesSpacing { get; set; }  
  
        /// <summary>  
        /// Show/Hide Vertical Grid Lines  
        /// </summary>  
        [Category("Background")]  
        [Description("Show Vertical Grid Lines")]  
        [DefaultValue(typeof(bool), "true")]  
        public bool ShowVerticalGridLines { get; set; }  
  
        /// <summary>  
        /// Show/Hide Horizontal Grid Lines  
        /// </summary>  
        [Category("Background")]  
        [Description("Show Horizontal Grid Lines")]  
        [DefaultValue(typeof(bool), "true")]  
        public bool ShowHorizontalGridLines { get; set; }  
  
        /// <summary>  
        /// Veritical grid lines Pen  
        /// </summary>  
        [Category("Background")]  
        [Description("Veritical grid lines Pen")]  
        public GraphPen VerticalGridPen { get; set; }  
  
        /// <summary>  
        /// Horizontal grid lines Pen  
        /// </summary>  
        [Category("Background")]  
        [Description("Horizontal grid lines Pen")]  
        public GraphPen HorizontalGridPen { get; set; }  
  
        /// <summary>  
        /// Gets or sets a 3D border style.  
        /// </summary>  
        [Category("Appearance")]  
        [Description("BorderStyle")]  
        [DefaultValue(typeof(Border3DStyle), "Sunken")]  
        public Border3DStyle BorderStyle { get; set; }  
  
        /// <summary>  
        /// Gets or sets the rendering mode.  
        /// </summary>  
        [Category("Graph")]  
        [Description("Graph Smooth Mode")]  
        public System.Drawing.Drawing2D.SmoothingMode SmoothingMode { get; set; }
        
        /// <summary>  
        /// Used to read the GraphData from... it's an  
        /// ICollection<decimal> is easy to push and pop   
        /// but don't forget to set the data dynamic window from the   
        /// MaximumValues member variable if you dont want to reach the  
        /// memory limit  
        /// </summary>  
        [Category("Graph")]  
        [Description("Source Data")]  
        public GraphData Data { get; set; }  
  
        /// <summary>  
        /// Graph Type  
        /// </summary>  
        [Category("Graph")]  
        [Description("Graph Type i.e. Line, Bar, etc.")]  
        public GraphType Type { get; set; }  
  
        /// <summary>  
        /// Grid main line Pen  
        /// </summary>  
        [Category("Graph")]  
        [Description("Grid main line Pen")]  
        public GraphPen GridLinePen { get; set; }  
  
        /// <summary>  
        /// Brush to be used if graph type is Bar Graph  
        /// </summary>  
        [Category("Graph")]  
        [Description("Brush used to draw the Graph Bar")]  
        public GradientBrush BarBrush { get; set; }  
  
        /// <summary>  
        /// Spacing between the values on the graph  
        /// </summary>  
        [Category("Graph")]  
        [Description("Spacing between the values on the graph")]  
        public int GridValueSpacing { get; set; }  
  
        /// <summary>  
        /// Current value font to be displayed inside   
        /// the graph  
        /// </summary>  
        [Category("Graph")]  
        [Description("Current Value Font")]  
        public Font CurrentValueFont { get; set; }  
  
        /// <summary>  
        /// The pen to be used to draw the current  
        /// value  
        /// </summary>  
        [Category("Graph")]  
        [Description("Current Value Pen")]  
        public GraphPen CurrentValuePen { get; set; }  
  
        /// <summary>  
        /// Text to be displayed insdie the graph  
        /// </summary>  
        [Category("Graph")]  
        [Description("Current Value")]  
        public string CurrentValue { get; set; }  
        #endregion  
  
        /// <summary>  
        /// Default values for the properties  
        /// </summary>  
        protected void SetDefaultProprites()  
        {  
            // Equal start and end colours give a solid black fill; Agnle keeps its default of
            // zero.
            this.BackgroundBrush = new GradientBrush();  
            this.BackgroundBrush.StartColor = Color.Black;  
            this.BackgroundBrush.EndColor = Color.Black;  
  
            this.BorderStyle = Border3DStyle.Sunken;  
            this.Type = GraphType.Line;  
            this.ShowVerticalGridLines = true;  
            this.ShowHorizontalGridLines = true;  
            this.GridLinesSpacing = 20;  
            this.VerticalGridPen = new GraphPen(Color.DarkOliveGreen);  
            this.HorizontalGridPen = new GraphPen(Color.DarkOliveGreen);  
            this.GridLinePen = new GraphPen(Color.Black);  
            this.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;  
            this.GridValueSpacing = 2;  
            // Built from the font in effect before the MenuFont assignment below; as a separate
            // Font object it does not follow later Font changes.
            this.CurrentValueFont = new Font(this.Font, FontStyle.Bold);  
            this.CurrentValuePen = new GraphPen(Color.Gold);  
            this.BarBrush = new GradientBrush();  
            this.BarBrush.StartColor = Color.Green;  
            this.BarBrush.EndColor = Color.White;  
            // At 90 degrees the gradient runs top to bottom, green at the top and white at the
            // bottom. Because bars are filled with a brush that spans the whole control, a bar's
            // colour depends on its vertical position.
            this.BarBrush.Agnle = 90;  
            this.Data = new GraphData();  
            // At the default two-pixel value spacing, 500 values fill a control up to 1000 pixels
            // wide; AddValue drops anything older.
            this.Data.MaximumValues = 500;  
  
            this.Font = SystemInformation.MenuFont;  
        }  
  
        /// <summary>  
        /// Main Paint Event  
        /// </summary>  
        protected override void OnPaint(PaintEventArgs e)  
        {  
            // The base call raises Paint, and OnPrePaint fires right after it. Both come before
            // the background fill, so anything their handlers draw is covered by it.
            base.OnPaint(e);  
  
            //Fire the event before anything drawn  
            if (OnPrePaint != null)  
                OnPrePaint(e);  
  
            e.Graphics.SmoothingMode = this.SmoothingMode;  
  
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);  
            using (Brush bkBrush = this.BackgroundBrush.GetBrush(rect))  
                e.Graphics.FillRectangle(bkBrush, rect);  
  
            if (ShowVerticalGridLines)  
            {  
                // Lines start the scroll offset in from the right edge and step left, so the grid
                // slides left as UpdateGraph grows the offset. With width 100, spacing 20 and
                // offset 6, lines fall at 94, 74, 54, 34 and 14. GridLinesSpacing must be positive
                // for this loop to end.
                for (int iVertLineScroll = this.Width - _horizontalScrollOffset;   
                     iVertLineScroll >= 0;   
                     iVertLineScroll -= GridLinesSpacing)  
                {  
                    e.Graphics.DrawLine(this.VerticalGridPen.Pen, iVertLineScroll, 0, iVertLineScroll, this.Height);  
                }  
            }  
  
            if (ShowHorizontalGridLines)  
            {  
                for (int iHorizontalLine = 0; iHorizontalLine < this.Height; iHorizontalLine += GridLinesSpacing)  
                {  
                    e.Graphics.DrawLine(this.HorizontalGridPen.Pen, 0, iHorizontalLine, this.Width, iHorizontalLine);  
                }  
            }  
  
            // Data is drawn over the grid and the label over the data; the border comes last so
            // nothing overlaps it.
            DisplayGraphData(e.Graphics);  
            DisplayCurrentValue(e.Graphics);  
  
            ControlPaint.DrawBorder3D(e.Graphics, 0, 0, this.Width, this.Height, this.BorderStyle);  
  
            //Fire the event after the control get painted  
            if (OnPostPaint != null)  
                OnPostPaint(e);          
        }  
  
        #region Graph Drawing Code  
        /// <summary>  
        /// Renders the loaded source data in Graph and   
        /// Bar Graph  
        /// </summary>  
        protected void DisplayGraphData(Graphics g)
        {  
        	// A null or empty series draws nothing. Only Width / GridValueSpacing values fit, so
        	// GridValueSpacing must be non-zero or the integer division throws.
        	if (Data != null && Data.Count > 0)  
            {  
                //Number of fitting values   
                long fittingValues = Math.Min(this.Width /   
                                    GridValueSpacing, this.Data.Count);  
                  
                //Maximum readed value  
                decimal maxValue = 0;  
                // The maximum is taken over the visible values only, so the scale changes as large
                // values scroll off. An all-zero window leaves it at zero, the division below then
                // uses 1 and every point sits on the bottom edge. The 5% headroom keeps the peak
                // off the top: at height 100 a peak of 20 gives a max of 21 and plots at y≈4.8.
                for (int i = 0; i < fittingValues; i++)  
                {  
                    if (Data[i] > maxValue)  
                      maxValue = Data[i];  
                }  
                  
                //Draw the scaling line 105%  
                maxValue = maxValue + (maxValue * 0.05m);  
                  
                switch (this.Type)  
                {  
                    case GraphType.Line:  
                        {  
                            // The extra first point is an anchor at the bottom, past the right
                            // edge, so the line rises in from off-screen.
                            PointF[] points = new PointF[fittingValues + 1];  
                              
                            //Start from the bottom right corner  
                            points[0] = new PointF(this.Width + GridValueSpacing, this.Height);  
                              
                            float plotXPos = this.Width, plotYPos = this.Height;  
                            for (int i = 0; i < fittingValues; i++)  
                            {  
                                plotYPos = this.Height - (float)(Data[i] /   
                                          (maxValue == 0 ? 1 : maxValue)) * this.Height;  
                                  
                                // Each value is one spacing further left: at width 100 and spacing
                                // 2, Data[0] sits at x 98 and Data[1] at 96.
                                plotXPos -= GridValueSpacing;  
  
                                points[i + 1] = new PointF(plotXPos, plotYPos);  
                            }  
                              
                            //Draw the Line  
                            g.DrawLines(this.GridLinePen.Pen, points);  
  
                        }  
                        break;  
                    case GraphType.Bar:  
                        Rectangle[] rects = new Rectangle[fittingValues];  
                          
                        int iRectXPos = this.Width, iRectHeight = this.Height;  
                        for (int i = 0; i < fittingValues; i++)  
                        {  
                            // The value becomes a bar height in pixels, truncated toward zero; the
                            // top is set at Height minus that height, which keeps every bar on the
                            // bottom edge.
                            iRectHeight = (int)((Data[i] /   
                                    (maxValue == 0 ? 1 : maxValue)) *   
                                    this.Height);  
  
                            iRectXPos -= GridValueSpacing;  
  
                            // X takes one more spacing off the decremented position, so at width
                            // 100 and spacing 2 the newest bar spans 96 to 98 and the next 94 to
                            // 96.
                            rects[i] = new Rectangle(iRectXPos - GridValueSpacing,   
                                       this.Height - iRectHeight,   
                                       GridValueSpacing, iRectHeight);  
                        }  
                        //Draw the bar borders  
                        g.DrawRectangles(this.GridLinePen.Pen, rects);  
                        //Fill the bar with nice looking brush  
                        using (Brush barBrush = this.BarBrush.GetBrush(  
                            new Rectangle(0, 0, this.Width, this.Height)))  
                            g.FillRectangles(barBrush, rects);  
                        break;  
                }  
            }  
        }  
        
        /// <summary>  
        /// Displays a simple label with last value inside  
        /// the window  
        /// </summary>  
        protected void DisplayCurrentValue(Graphics g)  
        {  
            // Far alignment makes the x coordinate the text's right edge, so the label grows
            // leftwards from 5 pixels inside the border, in the colour of CurrentValuePen.
            StringFormat strformat = new StringFormat();  
            strformat.Alignment = StringAlignment.Far;  
            // A non-empty CurrentValue is shown as is. Otherwise the label shows the newest value
            // with default decimal formatting, or an empty string when there is no data.
            string sDisplayData = string.IsNullOrEmpty(  
                this.CurrentValue) ? (Data != null &&   
                Data.Count > 0 ? this.Data[0].ToString() : "") :   
                this.CurrentValue;  
              
            //Draw the Current Value 5 pixel from the right and right-aligned  
            using (Brush labelBrush = this.CurrentValuePen.Pen.Brush)  
                g.DrawString(sDisplayData, this.CurrentValueFont,   
                    labelBrush, this.Width - 5, 2, strformat);  
            strformat.Dispose();  
        }
        #endregion  
  
        protected override void OnResize(EventArgs e)  
        {  
            //Always repaint on resize so that the control  
            //can be perfectly shown  
            base.OnResize(e);  
            // Queues a repaint so the grid, scale and number of fitting values are worked out
            // again for the new size.
            this.Invalidate();  
        }  
  
        /// <summary>
        /// Number of pixels the vertical grid has moved left since it last wrapped; after each
        /// scrolling update it is below GridLinesSpacing.
        /// </summary>
        private int _horizontalScrollOffset = 0;  
        /// <summary>  
        /// Whenever you want to update the graph, first   
        /// you should check if the control's visible to optomize  
        /// application performance  
        /// </summary>  
        public void UpdateGraph(bool bScroll)  
        {  
            // Pass true once per value added so the grid moves with the data. With value spacing 2
            // and grid spacing 20, the offset runs 2, 4 … 18, then wraps from 20 to 0, repeating
            // every ten updates.
            if (bScroll)  
            {  
                _horizontalScrollOffset += GridValueSpacing;  
                if (_horizontalScrollOffset >= GridLinesSpacing)  
                {  
                    //remove the dividend of spacing  
                    _horizontalScrollOffset %= GridLinesSpacing;  
                }  
            }  
              
            // Only queues a repaint; drawing happens in OnPaint when the message loop gets to it.
            this.Invalidate();  
        }  
    }  
  
    #region Global Enumerations and Delegtes  
    /// <summary>  
    /// Delegtes for main paint events  
    /// </summary>  
    public delegate void PaintEvent(PaintEventArgs e);  
  
    /// <summary>  
    /// Supported graph Types  
    /// </summary>  
    public enum GraphType {   
        /// <summary>
        /// Line draws one polyline through the visible values; Bar draws outlined rectangles filled
        /// with the bar gradient.
        /// </summary>
        Line,   
        Bar   
    }  
    #endregion  
}  
