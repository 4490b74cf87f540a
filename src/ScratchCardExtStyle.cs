namespace DalviTra
{
    /// <summary>
    /// The card's own part of a shape (Shape.extensionStyle): its local images and its layout.
    /// </summary>
    public class ScratchCardExtStyle
    {
        public string back_image { get; set; }
        public string editback_image { get; set; }
        public string scratchback_image { get; set; }
        public string editTextColor { get; set; }
        public int width { get; set; }
        public int height { get; set; }
        public double scratchWidth { get; set; }
        public double scratchHeight { get; set; }
        public double[] scratchMargin { get; set; }
    }
}
