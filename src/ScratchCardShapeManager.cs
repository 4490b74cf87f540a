/*
 * Plugs the scratch-card shape into the editor. It is exported under the IShapeManager contract,
 * reports the shape type and lists the image files a shape uses. It also creates the shape's view
 * model and view, plus the picker dialog's view model and view. The static GetScratchCardShape
 * turns a picked template into a centred shape with fixed text styling. It downloads the three
 * images in a chain, records the resulting names on an extension style, may offset the card from
 * the previous one, and passes the shape to a callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.ComponentModel.Composition;

namespace DalviTra
{
    /// <summary>
    /// MEF exports this class under the contract name IShapeManager with the IShapeManager type, so
    /// importers must ask for that name.
    /// </summary>
    [Export("IShapeManager", typeof(IShapeManager))]
    public class ScratchCardShapeManager : IShapeManager,IShapeSolution
    {
        public ShapeType ShapeType
        {
            get{
                return ShapeType.ScratchCard;
            }
        }

        /// <summary>
        /// Returns the names stored in the extension style, skipping empty ones, so a shape yields
        /// zero to three entries in the order back, edit back, scratch back. After
        /// GetScratchCardShape these are the downloaded names, not the template URLs.
        /// </summary>
        public List<string> GetUsedResources(Shape shape)
        {
            List<string> file_name_list = new List<string>();
            var ScratchCardExt = shape.extensionStyle as ScratchCardExtStyle;
            if (!string.IsNullOrEmpty(ScratchCardExt.back_image))
            {
                file_name_list.Add(ScratchCardExt.back_image);
            }
            if (!string.IsNullOrEmpty(ScratchCardExt.editback_image))
            {
                file_name_list.Add(ScratchCardExt.editback_image);
            }
            if (!string.IsNullOrEmpty(ScratchCardExt.scratchback_image))
            {
                file_name_list.Add(ScratchCardExt.scratchback_image);
            }
            return file_name_list;
        }

        public IShapeBaseVM CreateShapeVM()
        {
            return new ScratchCardShapeVM();
        }

        public UserControl CreateShapeView()
        {
            return new ScratchCardShapeView();
        }

        /// <summary>
        /// The name is ignored, and every call returns the shared dialog view model.
        /// </summary>
        public ISolutionVM GetSolutionVM(string name)
        {
            return  ScratchCardDialogVM.Instance;

        }

        /// <summary>
        /// A new view is built on each call, but its constructor binds it to the same shared view
        /// model.
        /// </summary>
        public UserControl GetSolutionView(string name)
        {
            return  new ScratchCardDialogView();

        }
        /// <summary>
        /// Builds a scratch-card shape from a template. The three images are downloaded one after
        /// another, each only after the previous one succeeds. If any download fails, the author
        /// gets a tip and the chain stops: finish is not called and no shape is inserted.
        /// </summary>
        public static void GetScratchCardShape(ScratchCardTemplate data, Action<Shape> finish = null)
        {
             Shape shape = Shape.BlankShape(ShapeType.ScratchCard);
            // Centres the rect on the origin. For a 338x279 template this gives (-169, -139).
            shape.shapeStyle.SetRect((-data.width / 2), (-data.height / 2), data.width, data.height);
            // Text styling is fixed here, and only the colour comes from the template.
            // editTextColor goes to the extension style instead.
            shape.TextRange.FontName = "微软雅黑";
            shape.TextRange.Bold = true;
            shape.TextRange.FontSize = 30;
            shape.TextRange.FontColor = data.textColor; 
            // Each download callback writes the returned name back into data, which is why callers
            // pass a copy of the template.
            HttpDownloadHelper.DownloadFileToPresentation(data.back_image, (backImageName, ifBackDownSuccess) =>
            {
                if (ifBackDownSuccess)
                {
                    data.back_image = backImageName;
                }
                else
                {
                    TipManager.Tips("卡片图片下载失败");
                    return;
                }
                HttpDownloadHelper.DownloadFileToPresentation(data.editback_image, (editbackImageName, ifEditbackDownSuccess) =>
                {
                    if (ifEditbackDownSuccess)
                    {
                        data.editback_image = editbackImageName;
                    }
                    else
                    {
                        TipManager.Tips("卡片图片下载失败");
                        return;
                    }
                    HttpDownloadHelper.DownloadFileToPresentation(data.scratchback_image, (scratchbackImageName, ifScratchbackDownSuccess) =>
                    {
                        if (ifScratchbackDownSuccess)
                        {
                            data.scratchback_image = scratchbackImageName;
                        }
                        else
                        {
                            TipManager.Tips("卡片图片下载失败");
                            return;
                        }
                         // Reached only when all three downloads succeeded. The extension style
                         // carries the downloaded names plus the template's sizes and edit colour.
                         // scratchMargin is assigned as the same array, not copied.
                         ScratchCardExtStyle ext = new ScratchCardExtStyle();
                        ext.back_image = data.back_image;
                        ext.editback_image = data.editback_image;
                        ext.scratchback_image = data.scratchback_image;
                        ext.editTextColor = data.editTextColor;
                        ext.width = data.width;
                        ext.height = data.height;
                        ext.scratchWidth = data.scratchWidth;
                        ext.scratchHeight = data.scratchHeight;
                        ext.scratchMargin = data.scratchMargin;
                        shape.extensionStyle = ext;
                        // The offset applies only when some shape already sits at the exact
                        // centred position for this template's size and the slide's last shape is
                        // a scratch card. The new card then goes 20 right and 20 down from that
                        // last shape. Example: a 338x279 card at (-169, -139) placed last puts the
                        // new one at (-149, -119). The Count check keeps Last from running on an
                        // empty list.
                        if (ShapesEditParams.PrepareEditorVM.Slide.shapes.Count != 0)
                        {
                            var oldCard = ShapesEditParams.PrepareEditorVM.Slide.shapes.FirstOrDefault(e => e.shapeStyle.X == (-data.width / 2) && e.shapeStyle.Y == (-data.height / 2));
                            if(oldCard!=null)
                            {
                                var lastOne = ShapesEditParams.PrepareEditorVM.Slide.shapes?.Last();
                                if (lastOne != null && lastOne.shapeType == ShapeType.ScratchCard)
                                {
                                    shape.shapeStyle.X = lastOne.shapeStyle.X + 20;
                                    shape.shapeStyle.Y = lastOne.shapeStyle.Y + 20;
                                }
                            }
                        
                        }


                        finish?.Invoke(shape);
                    }, null);
                }, null);
            }, null);
        }
    }
}
