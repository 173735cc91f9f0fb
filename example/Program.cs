/*
 * A host form for ProgressGraph: the graph fills the window and a property grid on the right edits
 * it as a designer would. The numbers on the command line are the data, added oldest first.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ProgressGraphExample
{
    static class Program
    {
        /// <summary>
        /// Adds each number given on the command line to the graph and shows the form.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            var graph = new ProgressGraph.ProgressGraph();
            graph.Dock = DockStyle.Fill;
            graph.GridLinePen.Color = Color.Lime;

            foreach (string arg in args)
            {
                graph.Data.AddValue(decimal.Parse(arg, CultureInfo.InvariantCulture));
                graph.UpdateGraph(true);
            }

            var properties = new PropertyGrid();
            properties.Dock = DockStyle.Right;
            properties.Width = 260;
            properties.SelectedObject = graph;

            var form = new Form();
            form.Text = "ProgressGraph example";
            form.Size = new Size(800, 400);
            form.Controls.Add(graph);
            form.Controls.Add(properties);
            Application.Run(form);
        }
    }
}
