// Stand-in for the editor program's window: the shapes' dialogs, the slide, the page switch and
// the status line. Moving, resizing, saving and undo are the real editor's and are left out.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DalviTra
{
    public class EditorWindow : Window
    {
        readonly List<IShapeManager> managers;
        /// <summary>
        /// The slide's canvas: it has no size and sits at the slide's centre, so its origin is there.
        /// </summary>
        readonly Canvas canvas = new Canvas { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
        readonly TextBlock status = new TextBlock { Margin = new Thickness(4) };
        readonly Dictionary<UserControl, ShapeBaseVM> shownShapes = new Dictionary<UserControl, ShapeBaseVM>();
        ShapeBaseVM selected;

        public EditorWindow(List<IShapeManager> managers)
        {
            this.managers = managers;
            var editor = ShapesEditParams.PrepareEditorVM;
            editor.PrepareEditorCaptureContent = canvas;
            editor.ShapeAdded += shape =>
            {
                LoadShape(shape);
                status.Text = "Files used: " + string.Join(", ", Manager(shape).GetUsedResources(shape));
            };
            TipManager.TipShown += tip => status.Text = tip;

            var solutions = new StackPanel { Width = 320 };
            foreach (var manager in managers)
            {
                var solution = manager as IShapeSolution;
                if (solution == null)
                {
                    continue;
                }
                var name = manager.ShapeType.ToString();
                var open = new Button { Content = name };
                open.Click += (sender, e) => solution.GetSolutionVM(name).Show();
                solutions.Children.Add(open);
                solutions.Children.Add(solution.GetSolutionView(name));
            }
            var page = new Button { Content = PageManager.Instance.CurrentPage };
            page.Click += (sender, e) =>
            {
                PageManager.Instance.CurrentPage = PageManager.Instance.CurrentPage == PageType.PREPARE_PLAY ? PageType.PREPARE_EDIT : PageType.PREPARE_PLAY;
                page.Content = PageManager.Instance.CurrentPage;
                ReloadShapes();
            };
            var slide = new Grid { Background = Brushes.White, ClipToBounds = true };
            slide.Children.Add(canvas);
            slide.PreviewMouseLeftButtonDown += Slide_PreviewMouseLeftButtonDown;

            var root = new DockPanel { Background = Brushes.LightGray };
            DockPanel.SetDock(page, Dock.Top);
            DockPanel.SetDock(status, Dock.Bottom);
            var side = new ScrollViewer { Content = solutions };
            DockPanel.SetDock(side, Dock.Left);
            root.Children.Add(page);
            root.Children.Add(status);
            root.Children.Add(side);
            root.Children.Add(slide);
            Content = root;
            Title = "DalviTra editor stand-in";
            Width = 1280;
            Height = 800;
        }

        IShapeManager Manager(Shape shape)
        {
            return managers.First(manager => manager.ShapeType == shape.shapeType);
        }

        /// <summary>
        /// Shows a shape as the editor does: its view model gets the shape, its view gets the view
        /// model before it is placed on the canvas, then the view model hears the data is loaded.
        /// </summary>
        void LoadShape(Shape shape)
        {
            var manager = Manager(shape);
            var vm = (ShapeBaseVM)manager.CreateShapeVM();
            vm.Shape = shape;
            var view = manager.CreateShapeView();
            view.DataContext = vm;
            view.Width = shape.shapeStyle.Width;
            view.Height = shape.shapeStyle.Height;
            Canvas.SetLeft(view, shape.shapeStyle.X);
            Canvas.SetTop(view, shape.shapeStyle.Y);
            canvas.Children.Add(view);
            shownShapes[view] = vm;
            vm.OnDataLoaded();
        }

        /// <summary>
        /// A new page discards the shown view models and loads every shape of the slide again.
        /// </summary>
        void ReloadShapes()
        {
            foreach (var vm in shownShapes.Values)
            {
                vm.IfCanUse = false;
            }
            shownShapes.Clear();
            canvas.Children.Clear();
            selected = null;
            foreach (var shape in ShapesEditParams.PrepareEditorVM.Slide.shapes)
            {
                LoadShape(shape);
            }
        }

        /// <summary>
        /// A press selects the shape under it, or unselects on the empty slide. On the edit page a
        /// double-click on a shape is "double-click to edit", which opens a scratch card's text.
        /// </summary>
        void Slide_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var source = e.OriginalSource as Visual;
            var view = source == null ? null : shownShapes.Keys.FirstOrDefault(shown => shown.IsAncestorOf(source));
            var vm = view == null ? null : shownShapes[view];
            if (vm != selected)
            {
                selected?.OnUnSelected();
                selected = vm;
                vm?.OnSelected();
            }
            if (vm != null && e.ClickCount == 2 && !vm.IfPlayingState)
            {
                MessengerHelper.Send(PrepareEvents.ON_SHAPE_PLAY_SCRATCHCARD_SHOWCLIP);
            }
        }
    }
}
