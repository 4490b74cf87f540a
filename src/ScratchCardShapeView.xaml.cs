/*
 * Code-behind for the scratch card's visual: a cover area whose clip is cut away where it is
 * scratched, and an editable text box. In play state, read from the view model, pressing and
 * dragging on ScratchArea removes circles of radius 50 from ScratchGeometry. Loading or resizing
 * unions the full area back in. Editing the text box in place records an undoable slide change
 * when the text differs. A double click or double tap on the play page hides the transparent layer
 * and broadcasts the show-clip event to every card.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DalviTra
{
    /// <summary>
    /// ScratchCardShapeView.xaml 的交互逻辑
    /// </summary>
    public partial class ScratchCardShapeView : UserControl
    {
        Cursor CardEraserCursor = BitmapCursor.CreateBmpCursor("pack://application:,,,/DalviTra.Resource;component/Resource/Image/Prepare/Shapes/ScratchCard/carderaser.png");
        /// <summary>
        /// Starts empty. ReSetClipBoard unions the area's rectangle into it and scratching excludes
        /// circles from it, so it holds what stays visible of ScratchArea.
        /// </summary>
        PathGeometry ScratchGeometry = new PathGeometry();
        string lastFocusText = "";
        Point mouseDownPoint;
        bool isDragingStart;
        bool isDraged;
        /// <summary>
        /// False when DataContext is not a shape view model, which turns scratching off.
        /// </summary>
        private bool ifPlayingState
        {
            get
            {
                if (DataContext is IShapeBaseVM vm)
                {
                    return vm.IfPlayingState;
                }
                else
                {
                    return false;
                }
            }
        }
        public ScratchCardShapeView()
        {
            InitializeComponent();
            this.Loaded += (sender, e) =>
            {
                ReSetPageBoard();
            };
        }
        private void ScratchArea_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ReSetClipBoard();

        }
        /// <summary>
        /// A union with the full rectangle fills every scratched hole inside the area, so a resize
        /// or reload restores the cover. Example: a 360 by 179 area gets the clip (0, 0, 360, 179).
        /// </summary>
        private void ReSetClipBoard()
        {
            var areaRect = new RectangleGeometry();
            areaRect.Rect = new Rect(0, 0, ScratchArea.ActualWidth, ScratchArea.ActualHeight);
            ScratchGeometry = Geometry.Combine(ScratchGeometry, areaRect, GeometryCombineMode.Union, null);
            ScratchArea.Clip = ScratchGeometry;
        }
        /// <summary>
        /// Play state shows the transparent layer, and each state sets its own hint text.
        /// </summary>
        private void ReSetPageBoard()
        {
            if (ifPlayingState)
            {
                TransparentBackGround.Visibility = Visibility.Visible;
                TextMark.Text = "刮开查看";
            }
            else
            {
                TransparentBackGround.Visibility = Visibility.Collapsed;
                TextMark.Text = "双击编辑";
            }
            ReSetClipBoard();
        }

        /// <summary>
        /// While the text box has focus, a left-button drag is marked handled so it stops bubbling
        /// to parent handlers.
        /// </summary>
        private void TextBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                e.Handled = textBox.IsFocused;
            }
        }

        /// <summary>
        /// The box becomes focusable only on click and loses that again on LostFocus, so it takes
        /// keyboard focus only when clicked. All its text is then selected for overwriting.
        /// </summary>
        private void TextBox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            textBox.Focusable = true;
            textBox.Focus();
            textBox.SelectionStart = 0;
            textBox.SelectionLength = textBox.Text.Length;
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            lastFocusText = textBox.Text;
        }

        /// <summary>
        /// The text is compared with the value saved in GotFocus, and an unchanged text records
        /// nothing.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            textBox.Focusable = false;
            if (textBox.Text!= lastFocusText)
            {
                ShapesEditParams.PrepareEditorVM.AddAction(ActionType.SlideModify);
            }
        }

        private void ScratchArea_MouseMove(object sender, MouseEventArgs e)
        {
            if (!ifPlayingState)
            {
                return;
            }
            // The move test uses positions in the editor's capture content, the same space as
            // mouseDownPoint, while the circle centre uses ScratchArea's own space. Capture keeps
            // move events coming when the pointer leaves the area. Once any move differs from the
            // press point, isDraged stays true until button up, so every later move cuts a circle.
            if (e.LeftButton == MouseButtonState.Pressed && isDragingStart)
            {
                var movePoint = e.GetPosition(ShapesEditParams.PrepareEditorVM.PrepareEditorCaptureContent);

                if (!ScratchArea.IsMouseCaptured)
                {
                    ScratchArea.CaptureMouse();
                }
                if (!(movePoint.X == mouseDownPoint.X && movePoint.Y == mouseDownPoint.Y))
                {
                    isDraged = true;
                }
                if (isDraged)
                {
                    EllipseGeometry ellipse = new EllipseGeometry();
                    ellipse.Center = e.GetPosition(ScratchArea);
                    ellipse.RadiusX = 50;
                    ellipse.RadiusY = 50;
                    ScratchGeometry = Geometry.Combine(ScratchGeometry, ellipse, GeometryCombineMode.Exclude, null);
                    ScratchArea.Clip = ScratchGeometry;
                }
            }
            // In play state every move is marked handled, even without a press, so parent handlers
            // don't receive it.
            e.Handled = true;
        }

        private void ScratchArea_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!ifPlayingState)
            {
                return;
            }
            // Cursors are reassigned only when either one differs. Leaving the area restores
            // SizeAll even outside play state.
            if (!(ScratchArea.Cursor == CardEraserCursor && TransparentBackGround.Cursor == CardEraserCursor))
            {
                TransparentBackGround.Cursor = CardEraserCursor;
                ScratchArea.Cursor = CardEraserCursor;
            }
        }

        private void ScratchArea_MouseLeave(object sender, MouseEventArgs e)
        {
            if (ScratchArea.Cursor != Cursors.SizeAll || TransparentBackGround.Cursor != Cursors.SizeAll)
            {
                TransparentBackGround.Cursor = Cursors.SizeAll;
                ScratchArea.Cursor = Cursors.SizeAll;
            }
        }

        /// <summary>
        /// A single click in play state starts a scratch. A double click on the play page reveals
        /// the card whatever the play state.
        /// </summary>
        private void ScratchArea_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount==1&&ifPlayingState)
            {
                mouseDownPoint = e.GetPosition(ShapesEditParams.PrepareEditorVM.PrepareEditorCaptureContent);
                isDragingStart = true;
            }
            if (e.ClickCount == 2&& PageManager.Instance.CurrentPage == PageType.PREPARE_PLAY)
            {
                TransparentBackGround.Visibility = Visibility.Collapsed;
                MessengerHelper.Send(PrepareEvents.ON_SHAPE_PLAY_SCRATCHCARD_SHOWCLIP);
            }
        }
        /// <summary>
        /// Ends the scratch and releases capture. Outside play state nothing is touched.
        /// </summary>
        private void ScratchArea_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (ifPlayingState)
            {
                isDragingStart = false;
                isDraged = false;
                ScratchArea.ReleaseMouseCapture();
            }
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // At 14 characters the tip shows and the typed character is refused.
            if ((sender as TextBox).Text.Length >= 14)
            {
                TipManager.Tips("最多输入14字");
                e.Handled = true;
                return;
            }
        }
        Point preTouchPoint;
        DateTime preTouchTime = DateTime.MinValue;
        DateTime nowTouchTime = DateTime.MinValue;
        /// <summary>
        /// A tap within 300 ms of the previous tap counts as a double tap. The reset clears both
        /// times, but the last line sets preTouchTime again, so the next tap is measured from this
        /// one. Example: taps at 0, 200 and 450 ms trigger at 200 and again at 450.
        /// </summary>
        private void ScratchArea_TouchDown(object sender, TouchEventArgs e)
        {
            if (preTouchTime == DateTime.MinValue)
            {
                preTouchTime = DateTime.Now;
                preTouchPoint = e.GetTouchPoint(sender as IInputElement).Position;
            }
            else
            {
                nowTouchTime = DateTime.Now;
                Console.WriteLine(Math.Abs((preTouchTime - nowTouchTime).TotalMilliseconds));
                if (Math.Abs((preTouchTime - nowTouchTime).TotalMilliseconds)<300)
                {
                    if(PageManager.Instance.CurrentPage == PageType.PREPARE_PLAY)
                    {
                        TransparentBackGround.Visibility = Visibility.Collapsed;
                        MessengerHelper.Send(PrepareEvents.ON_SHAPE_PLAY_SCRATCHCARD_SHOWCLIP);
                    }
                    preTouchTime = DateTime.MinValue;
                    nowTouchTime = DateTime.MinValue;
                }
                preTouchTime = DateTime.Now;
            }
            e.Handled = true;
        }

    }
}
