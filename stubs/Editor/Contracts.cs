// Stand-in for the editor program: the contracts and enums that the plug-in uses.
using System.Collections.Generic;
using System.Windows.Controls;

namespace DalviTra
{
    public delegate void IsShowChangedDelegate();

    /// <summary>
    /// A shape's dialog, shown when the author opens it from the editor.
    /// </summary>
    public interface ISolutionVM
    {
        void Show();
    }

    public interface IShapeSolution
    {
        ISolutionVM GetSolutionVM(string name);
        UserControl GetSolutionView(string name);
    }

    /// <summary>
    /// Exported by each plug-in under the contract "IShapeManager"; the editor routes the shapes
    /// of its ShapeType to it.
    /// </summary>
    public interface IShapeManager
    {
        ShapeType ShapeType { get; }
        List<string> GetUsedResources(Shape shape);
        IShapeBaseVM CreateShapeVM();
        UserControl CreateShapeView();
    }

    public interface IShapeBaseVM
    {
        bool IfPlayingState { get; }
    }

    public enum ShapeType
    {
        ScratchCard
    }

    public enum PrepareEvents
    {
        ON_SHAPE_PLAY_SCRATCHCARD_SHOWCLIP,
        ON_SHAPE_PLAY_SCRATCHCARD_HIDECLIP
    }

    public enum BaseThumbType
    {
        RENDER_LEFT_BOTTOM,
        CHANGE_HEIGHT_LEFT,
        CHANGE_WIDTH,
        CHANGE_HEIGHT_RIGHT
    }

    public enum ActionType
    {
        SlideModify
    }

    public enum PageType
    {
        PREPARE_EDIT,
        PREPARE_PLAY
    }
}
