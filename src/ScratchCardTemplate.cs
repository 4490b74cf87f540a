namespace DalviTra
{
    /// <summary>
    /// One card design of the gallery. The image fields hold URLs until GetScratchCardShape
    /// replaces them with the downloaded files.
    /// </summary>
    public class ScratchCardTemplate
    {
        public int type { get; set; }
        public string cover_url { get; set; }
        public string back_image { get; set; }
        public string editback_image { get; set; }
        public string scratchback_image { get; set; }
        public string editTextColor { get; set; }
        public string textColor { get; set; }
        public int width { get; set; }
        public int height { get; set; }
        public double scratchWidth { get; set; }
        public double scratchHeight { get; set; }
        public double[] scratchMargin { get; set; }
    }
}
