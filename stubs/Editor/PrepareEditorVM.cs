// Stand-in for the editor program: the slide being edited and the page being shown.
using System;
using System.Collections.Generic;
using System.Windows;

namespace DalviTra
{
    public static class ShapesEditParams
    {
        public static PrepareEditorVM PrepareEditorVM { get; set; }
    }

    public class PrepareEditorVM
    {
        public Slide Slide { get; } = new Slide();
        public List<ActionType> UndoActions { get; } = new List<ActionType>();
        /// <summary>
        /// The slide's canvas, which pointer positions are measured against.
        /// </summary>
        public IInputElement PrepareEditorCaptureContent { get; set; }
        /// <summary>
        /// Raised for each shape added, so the window loads it into a view.
        /// </summary>
        public event Action<Shape> ShapeAdded;

        public void AddNewShape(Shape shape)
        {
            Slide.shapes.Add(shape);
            ShapeAdded?.Invoke(shape);
        }

        public void AddAction(ActionType action)
        {
            UndoActions.Add(action);
        }
    }

    public class Slide
    {
        public List<Shape> shapes { get; } = new List<Shape>();
    }

    public class PageManager
    {
        public static PageManager Instance { get; } = new PageManager();
        public PageType CurrentPage { get; set; } = PageType.PREPARE_EDIT;
    }
}
