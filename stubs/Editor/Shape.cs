// Stand-in for the editor program: a shape of the slide, with the members the plug-in uses.
namespace DalviTra
{
    public class Shape
    {
        public ShapeType shapeType { get; set; }
        public ShapeStyle shapeStyle { get; set; } = new ShapeStyle();
        public TextRange TextRange { get; set; } = new TextRange();
        /// <summary>
        /// The plug-in's own part of the shape, such as a ScratchCardExtStyle.
        /// </summary>
        public object extensionStyle { get; set; }

        public static Shape BlankShape(ShapeType type)
        {
            return new Shape { shapeType = type };
        }
    }

    /// <summary>
    /// The shape's rect on the slide, whose origin (0, 0) is the slide's centre.
    /// </summary>
    public class ShapeStyle
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        public void SetRect(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }

    public class TextRange
    {
        public string Text { get; set; }
        public string FontName { get; set; }
        public bool Bold { get; set; }
        public double FontSize { get; set; }
        public string FontColor { get; set; }
    }
}
