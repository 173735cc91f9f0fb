/*
 * Holds two colours and an angle that the property grid can edit, and builds a linear gradient
 * brush from them on demand; ProgressGraph uses it for its background and its bars.
 */
using System.Drawing;  
using System.Windows.Forms;  
using System.ComponentModel;  
using System.Drawing.Drawing2D;  
  
namespace ProgressGraph  
{  
    /// <summary>  
    /// Design time support class for Gradient Brush  
    /// </summary>  
    [TypeConverter(typeof(ExpandableObjectConverter))]  
    public class GradientBrush  
    {  
        /// <summary>  
        /// Staring brush color  
        /// </summary>  
        public Color StartColor { set; get; }  
  
        /// <summary>  
        /// Ending brush color  
        /// </summary>  
        public Color EndColor { set; get; }  
  
        /// <summary>  
        /// The angle of direction for gradient  
        /// </summary>  
        public float Agnle { set; get; }  
  
        /// <summary>  
        /// Returns ready to use Brush.  
        /// </summary>  
        /// <param name="rect">Rectangle to cover with the gradient</param>  
        /// <returns></returns>  
        public LinearGradientBrush GetBrush(Rectangle rect)  
        {  
            // A new brush is made on each call and ownership passes to the caller. The rectangle
            // needs a non-zero width and height or the constructor throws, and Agnle is passed as
            // the gradient direction in degrees.
            return new LinearGradientBrush(rect, this.StartColor,  
                                 this.EndColor,  
                                 this.Agnle);  
        }  
    }  
}  
