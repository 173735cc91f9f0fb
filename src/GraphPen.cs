/*
 * Wraps a single GDI+ Pen so that a control property of this type expands in the Windows Forms
 * property grid, where colour, dash style and width show as separate editable entries. Every
 * setter writes straight to the wrapped Pen, so painting code that reads Pen picks up a change on
 * its next paint; nothing here repaints the control.
 */
using System.Drawing;  
using System.Windows.Forms;  
using System.ComponentModel;  
using System.Drawing.Drawing2D;  
using System.Drawing.Design;  
  
namespace ProgressGraph  
{  
    /// <summary>  
    /// Class to give design-time support for Pen.  
    /// </summary>  
    [TypeConverter(typeof(ExpandableObjectConverter))]  
    public class GraphPen  
    {  
        /// <summary>
        /// Each constructor creates it once and nothing replaces it, so a reference taken from Pen
        /// stays current for the object's whole lifetime.
        /// </summary>
        private Pen pen;  
  
        /// <summary>  
        /// Main Constractor  
        /// </summary>  
        public GraphPen()  
        {  
            pen = new Pen(Color.Black);  
        }  
  
        /// <summary>  
        /// Overloaded Constractor takes Pen color  
        /// </summary>  
        public GraphPen(Color color)  
        {  
            pen = new Pen(color);  
        }  
  
        /// <summary>  
        /// Overloaded Constractor takes Pen color, and width  
        /// </summary>  
        public GraphPen(Color color, float width)  
        {  
            pen = new Pen(color, width);  
        }  
  
        /// <summary>
        /// Hidden from the property grid and editor lists so that only Color, DashStyle and Width
        /// appear there; the drawing code uses it directly.
        /// </summary>
        [Browsable(false)]  
        [EditorBrowsable(EditorBrowsableState.Never)]  
        public Pen Pen  
        {  
            get { return pen; }  
        }  
  
        /// <summary>  
        /// Brush Color  
        /// </summary>  
        public Color Color  
        {  
            get { return pen.Color; }  
            set { pen.Color = value; }  
        }  
  
        /// <summary>  
        ///   Gets or sets the style used for dashed lines drawn with this GraphPen.   
        /// </summary>   
        /// One in DashStyle enumeration  
        /// <returns>  
        ///  A DashStyle enumeration that represents the style used for  
        ///  dashed lines drawn with this Pen.  
        /// </returns>  
        public DashStyle DashStyle  
        {  
            get { return pen.DashStyle; }  
            set { pen.DashStyle = value; }  
        }  
  
        /// <summary>  
        /// Gets or sets the value, in pixels, of the width property.  
        /// </summary>  
        public float Width  
        {  
            get { return pen.Width; }  
            set { pen.Width = value; }  
        }  
    }  
}  
