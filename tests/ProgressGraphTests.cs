/*
 * Checks ProgressGraph and its data, brush and pen types by drawing the control off-screen and
 * reading back pixels. Graph builds a control with exact-pixel settings and feeds it values the
 * way the example host does. Render draws the control into a bitmap, and At or Label read single
 * pixels or the top-right label area as ARGB integers. Other tests work on GraphData alone, or go
 * through TypeDescriptor as a property grid does. The assembly attribute turns off parallel test
 * runs, so the tests create and draw their controls one at a time.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProgressGraph.Tests
{
    public class ProgressGraphTests
    {
        /// <summary>
        /// Colours are compared as ARGB integers because Color equality also compares names, so the
        /// named Color.Red would not equal the unnamed colour GetPixel returns.
        /// </summary>
        static readonly int Black = Color.Black.ToArgb();
        static readonly int Red = Color.Red.ToArgb();
        static readonly int Blue = Color.Blue.ToArgb();

        /// <summary>
        /// A graph as a form would set it up, with exact pixels: no smoothing, no grid lines, a red
        /// data pen and a label that draws nothing.
        /// </summary>
        static ProgressGraph Graph(int width, int height, params decimal[] values)
        {
            // CurrentValue is a single space, not null, because null makes the label show the
            // newest value, as the label test shows.
            var graph = new ProgressGraph
            {
                Size = new Size(width, height),
                SmoothingMode = SmoothingMode.None,
                ShowVerticalGridLines = false,
                ShowHorizontalGridLines = false,
                GridValueSpacing = 10,
                CurrentValue = " ",
            };
            // This pen draws the data line and bar outlines: the line, bar and property-grid tests
            // find its colour at the plotted values.
            graph.GridLinePen.Color = Color.Red;
            foreach (decimal value in values)
            {
                // Data added without UpdateGraph still shows at the next paint, as the label test
                // relies on.
                graph.Data.AddValue(value);
                graph.UpdateGraph(true);
            }
            return graph;
        }

        static Bitmap Render(Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        static int At(Bitmap bitmap, int x, int y)
        {
            return bitmap.GetPixel(x, y).ToArgb();
        }

        /// <summary>
        /// The pixels of the top right corner, where the current-value label stands.
        /// </summary>
        static int[] Label(ProgressGraph graph)
        {
            // Reads rows 2 to 21 and 48 columns ending two pixels short of the right edge, row by
            // row; for width 100 that is x 50 to 97. ToArray reads the pixels before the bitmap is
            // disposed, which a lazy query would not.
            using (Bitmap bitmap = Render(graph))
                return (from y in Enumerable.Range(2, 20)
                        from x in Enumerable.Range(graph.Width - 50, 48)
                        select At(bitmap, x, y)).ToArray();
        }

        /// <summary>
        /// What a property grid shows when it expands the graph's property of that name.
        /// </summary>
        static PropertyDescriptorCollection Expand(ProgressGraph graph, string name, out object value)
        {
            // Reads the value as a property grid does, then asks that value's converter for the
            // sub-properties it lists when expanded; the value is handed back so a test can set
            // them on it.
            value = TypeDescriptor.GetProperties(graph)[name].GetValue(graph);
            return TypeDescriptor.GetConverter(value).GetProperties(value);
        }

        static string[] Names(PropertyDescriptorCollection properties)
        {
            return properties.Cast<PropertyDescriptor>().Select(p => p.Name).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void LineGraphPlotsNewestValueRightAndScalesToVisibleMaximum()
        {
            // 1000 is the eleventh value, one more than the ten that fit, so it sets no scale: the
            // peak 20 plots at y 105 - 105 / 1.05 = 5, and each value steps 10 pixels left from 90.
            using (ProgressGraph graph = Graph(100, 105, 1000, 0, 0, 0, 0, 0, 0, 0, 5, 20, 10))
            using (Bitmap bitmap = Render(graph))
            {
                // The scale is 5 pixels per unit: the newest value 10 at x 90 lands at 105 - 10 *
                // 5 = 55, 20 at x 80 lands at 5, and 5 at x 70 at 105 - 25 = 80.
                Assert.Equal(Red, At(bitmap, 90, 55));
                Assert.Equal(Red, At(bitmap, 80, 5));
                Assert.Equal(Red, At(bitmap, 70, 80));
            }
        }

        [Fact]
        public void BarGraphDrawsOutlinedFilledBarsOnTheBottomEdge()
        {
            using (ProgressGraph graph = Graph(100, 105, 20, 10))
            {
                graph.Type = GraphType.Bar;
                graph.BarBrush.StartColor = Color.Blue;
                graph.BarBrush.EndColor = Color.Blue;
                using (Bitmap bitmap = Render(graph))
                {
                    // The newest value 10 tops out at y 55, as in the line test; below that its
                    // bar is filled blue at x 85 down to y 102, with background at y 53 and the
                    // red outline at x 90.
                    Assert.Equal(Blue, At(bitmap, 85, 56));
                    Assert.Equal(Blue, At(bitmap, 85, 102));
                    Assert.Equal(Black, At(bitmap, 85, 53));
                    Assert.Equal(Red, At(bitmap, 90, 80));
                    // The older value 20 reaches y 5, so its bar is filled at y 6 and empty at y
                    // 3; nothing is drawn at x 69, left of it.
                    Assert.Equal(Blue, At(bitmap, 75, 6));
                    Assert.Equal(Black, At(bitmap, 75, 3));
                    Assert.Equal(Black, At(bitmap, 69, 80));
                }
            }
        }

        [Fact]
        public void AddValueKeepsNewestFirstClampsNegativesAndDropsTheOldest()
        {
            // Values arrive oldest first and are stored newest first: -4 becomes 0, and 1 falls
            // out once a fourth value exceeds the cap of 3.
            var data = new GraphData { MaximumValues = 3 };
            foreach (decimal value in new decimal[] { 1, 2, 3, -4 })
                data.AddValue(value);
            Assert.Equal(new decimal[] { 0, 3, 2 }, data);

            // Lowering the cap trims at the next add: three stored values plus 5 leave only 5.
            data.MaximumValues = 1;
            data.AddValue(5);
            Assert.Equal(new decimal[] { 5 }, data);

            using (var graph = new ProgressGraph())
                Assert.Equal(500, graph.Data.MaximumValues);
        }

        [Fact]
        public void AddValueHasNoCapAtMaximumValuesZero()
        {
            // A cap of 0 keeps every value: five adds leave five.
            var data = new GraphData { MaximumValues = 0 };
            for (int i = 0; i < 5; i++)
                data.AddValue(i);
            Assert.Equal(5, data.Count);
        }

        [Fact]
        public void MergeGraphDataAddsByIndexAndAppendsWhatThisSeriesLacks()
        {
            // The collection initializer keeps the written order, so the result is 1 + 10, 2 + 20,
            // and 30, which has no partner, appended.
            var data = new GraphData { 1, 2 };
            data.MergeGraphData(new GraphData { 10, 20, 30 });
            Assert.Equal(new decimal[] { 11, 22, 30 }, data);
        }

        [Fact]
        public void ScrollingUpdateMovesVerticalGridLeftAndWraps()
        {
            using (ProgressGraph graph = Graph(100, 50))
            {
                graph.ShowVerticalGridLines = true;
                graph.VerticalGridPen.Color = Color.Red;
                graph.GridValueSpacing = 6;
                // A control raises Invalidated only once its handle exists, so the handle is
                // created before counting.
                graph.CreateControl();
                int invalidated = 0;
                graph.Invalidated += (sender, e) => invalidated++;

                // One scrolling update and one without scrolling: afterwards a line stands at x 74
                // and none at 80, and each call invalidated once.
                graph.UpdateGraph(true);
                graph.UpdateGraph(false);
                using (Bitmap bitmap = Render(graph))
                {
                    Assert.Equal(Red, At(bitmap, 74, 25));
                    Assert.Equal(Black, At(bitmap, 80, 25));
                }
                Assert.Equal(2, invalidated);

                // After three more scrolling steps a line stands at x 76, right of 74, so the
                // pattern has wrapped rather than only moving left.
                for (int i = 0; i < 3; i++)
                    graph.UpdateGraph(true);
                using (Bitmap bitmap = Render(graph))
                    Assert.Equal(Red, At(bitmap, 76, 25));
            }
        }

        [Fact]
        public void BackgroundGridAndBorderFillTheControlAndFollowAResize()
        {
            using (ProgressGraph graph = Graph(100, 50))
            {
                graph.BackgroundBrush.StartColor = Color.Blue;
                graph.BackgroundBrush.EndColor = Color.Blue;
                graph.ShowVerticalGridLines = true;
                graph.ShowHorizontalGridLines = true;
                graph.VerticalGridPen.Color = Color.Red;
                graph.HorizontalGridPen.Color = Color.Lime;
                using (Bitmap bitmap = Render(graph))
                {
                    // Blue background, a red vertical line at x 80, a lime horizontal line at y
                    // 20, and a border at x 0 and x 99 that is not background.
                    Assert.Equal(Blue, At(bitmap, 50, 30));
                    Assert.Equal(Red, At(bitmap, 80, 30));
                    Assert.Equal(Color.Lime.ToArgb(), At(bitmap, 50, 20));
                    Assert.NotEqual(Blue, At(bitmap, 0, 30));
                    Assert.NotEqual(Blue, At(bitmap, 99, 30));
                }

                // Widening by 10 moves the vertical line from x 80 to 90, so the grid is laid out
                // from the right edge.
                graph.Width = 110;
                using (Bitmap bitmap = Render(graph))
                {
                    Assert.Equal(Red, At(bitmap, 90, 30));
                    Assert.Equal(Blue, At(bitmap, 80, 30));
                }
            }
        }

        [Fact]
        public void HiddenVerticalGridLinesAreNotDrawn()
        {
            using (ProgressGraph graph = Graph(100, 50))
            {
                graph.VerticalGridPen.Color = Color.Red;
                graph.ShowVerticalGridLines = false;
                // x 80 is where the resize test finds a red line when it is shown.
                using (Bitmap bitmap = Render(graph))
                    Assert.Equal(Black, At(bitmap, 80, 30));
            }
        }

        [Fact]
        public void CurrentValueLabelShowsNewestValueOrCurrentValue()
        {
            using (ProgressGraph graph = Graph(100, 60, 1, 7))
            {
                // A black data pen on the black background means any red in the label area comes
                // from the label pen alone.
                graph.GridLinePen.Color = Color.Black;
                graph.CurrentValuePen.Color = Color.Red;
                graph.CurrentValue = null;
                int[] seven = Label(graph);
                Assert.Contains(Red, seven);

                // Added without UpdateGraph, yet the label changes, so it takes the newest value
                // when painted.
                graph.Data.AddValue(8);
                int[] eight = Label(graph);
                Assert.NotEqual(seven, eight);

                // The text 7 gives the same pixels as the newest value 7 did.
                graph.CurrentValue = "7";
                Assert.Equal(seven, Label(graph));
            }
        }

        [Fact]
        public void EmptyDataDrawsNoGraphAndNoLabel()
        {
            using (ProgressGraph graph = Graph(100, 60))
            {
                graph.CurrentValue = null;
                graph.CurrentValuePen.Color = Color.Red;
                // Everything inside a 2-pixel margin stays background: with no values there is
                // neither line nor label, though CurrentValue is null and its pen red.
                using (Bitmap bitmap = Render(graph))
                    for (int y = 2; y < 58; y++)
                        for (int x = 2; x < 98; x++)
                            Assert.Equal(Black, At(bitmap, x, y));
            }
        }

        [Fact]
        public void PaintHooksDrawBeforeAndAfterThePaint()
        {
            using (ProgressGraph graph = Graph(100, 50))
            {
                // The pre-paint red is covered by the background, so the centre stays black; the
                // post-paint blue shows at 0, 0 on the border, so it is drawn after the border.
                graph.OnPrePaint += e => e.Graphics.Clear(Color.Red);
                graph.OnPostPaint += e => e.Graphics.FillRectangle(Brushes.Blue, 0, 0, 10, 10);
                using (Bitmap bitmap = Render(graph))
                {
                    Assert.Equal(Black, At(bitmap, 50, 25));
                    Assert.Equal(Blue, At(bitmap, 0, 0));
                }
            }
        }

        [Fact]
        public void PropertyGridEditsReachTheBrushAndPenThatTheControlDrawsWith()
        {
            using (ProgressGraph graph = Graph(100, 105, 20))
            {
                object pen, brush;
                // Setting Color through the expanded descriptor changes the pen the control draws
                // with: the single value 20 plots at x 90, y 5 in blue.
                PropertyDescriptorCollection penProperties = Expand(graph, "GridLinePen", out pen);
                Assert.Equal(new[] { "Color", "DashStyle", "Width" }, Names(penProperties));
                penProperties["Color"].SetValue(pen, Color.Blue);

                PropertyDescriptorCollection brushProperties = Expand(graph, "BackgroundBrush", out brush);
                Assert.Equal(new[] { "Agnle", "EndColor", "StartColor" }, Names(brushProperties));
                // Both ends red, so the background at 50, 50 is plain red.
                brushProperties["StartColor"].SetValue(brush, Color.Red);
                brushProperties["EndColor"].SetValue(brush, Color.Red);

                using (Bitmap bitmap = Render(graph))
                {
                    Assert.Equal(Blue, At(bitmap, 90, 5));
                    Assert.Equal(Red, At(bitmap, 50, 50));
                }
            }
        }

        [Fact]
        public void GetBrushBuildsTheGradientAtTheAngle()
        {
            // At 90 degrees the gradient runs down the rectangle, red at the top row and blue at
            // the bottom; the bounds allow for blending at the ends.
            var gradient = new GradientBrush { StartColor = Color.Red, EndColor = Color.Blue, Agnle = 90 };
            using (var bitmap = new Bitmap(10, 100))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                using (Brush brush = gradient.GetBrush(new Rectangle(0, 0, 10, 100)))
                    g.FillRectangle(brush, 0, 0, 10, 100);
                Color top = bitmap.GetPixel(5, 0), bottom = bitmap.GetPixel(5, 99);
                Assert.True(top.R > 200 && top.B < 50, top.ToString());
                Assert.True(bottom.B > 200 && bottom.R < 50, bottom.ToString());
            }
        }
    }
}
