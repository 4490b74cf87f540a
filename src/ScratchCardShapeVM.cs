/*
 * View model of a placed scratch card. It hides four resize thumbs and tracks whether the card's
 * clip grid is shown through OpenGridClip. It listens for the two scratch-card clip events, which
 * any card can broadcast, and sets OpenGridClip from them. The last value is also kept in a static
 * flag shared by every instance, so a card loaded on the play page takes the state the previous
 * one left. Deselecting sends the hide event after 100 ms, and selecting again within that time
 * cancels it.
 */
using System.Collections.Generic;
using System.Windows;

namespace DalviTra
{
   public class ScratchCardShapeVM: ShapeBaseVM
    {
        public ScratchCardShapeVM()
        { 
            ThumbVisibilities[(int)BaseThumbType.RENDER_LEFT_BOTTOM] = Visibility.Hidden;
            ThumbVisibilities[(int)BaseThumbType.CHANGE_HEIGHT_LEFT] = Visibility.Hidden;
            ThumbVisibilities[(int)BaseThumbType.CHANGE_WIDTH] = Visibility.Hidden;
            ThumbVisibilities[(int)BaseThumbType.CHANGE_HEIGHT_RIGHT] = Visibility.Hidden;
            Register(new List<object> { PrepareEvents.ON_SHAPE_PLAY_SCRATCHCARD_SHOWCLIP , PrepareEvents.ON_SHAPE_PLAY_SCRATCHCARD_HIDECLIP });
        }

        /// <summary>
        /// Messages are ignored while IfCanUse is false, and the base handler runs before the clip
        /// switch. The show event collapses the grid and the hide event makes it visible again.
        /// </summary>
        public override void ProcessEvent(MsgBase msg)
        {
            if (!IfCanUse)
            {
                return;
            }
            base.ProcessEvent(msg);
            switch (msg.msgId)
            {
                case PrepareEvents e:
                    {
                        switch (e)
                        {
                            case PrepareEvents.ON_SHAPE_PLAY_SCRATCHCARD_SHOWCLIP:
                                OpenGridClip = Visibility.Collapsed;
                                break;
                            case PrepareEvents.ON_SHAPE_PLAY_SCRATCHCARD_HIDECLIP:
                                OpenGridClip = Visibility.Visible;
                                break;
                        }
                        break;
                    }
             
            }
        }
        /// <summary>
        /// Shared by all instances and updated by every OpenGridClip assignment.
        /// </summary>
        static bool ifShowingClip = true;
        Visibility _openGridClip;
        public Visibility OpenGridClip
        {
            get { return _openGridClip; }
            set
            {
                _openGridClip = value;
                ifShowingClip = value == Visibility.Visible;
                RaisePropertyChanged("OpenGridClip"); 
            }
        }
        public override void OnUnSelected()
        {
            base.OnUnSelected();
            // Sent under a key so that OnSelected can cancel it if the card is selected again
            // within 100 ms.
            TimerHelper.Deley(100, () =>
            {
                Send(PrepareEvents.ON_SHAPE_PLAY_SCRATCHCARD_HIDECLIP);
            }, "ScratchCardShowClip-OnUnSelected");
        }
        public override void OnSelected()
        {
            base.OnSelected();
            TimerHelper.CancelDelay("ScratchCardShowClip-OnUnSelected");
        }

        public override void OnDataLoaded()
        {
            base.OnDataLoaded();
            if (PageManager.Instance.CurrentPage == PageType.PREPARE_PLAY)
            {
                // Outside the play page the grid is always made visible.
                OpenGridClip = ifShowingClip ? Visibility.Visible :Visibility.Collapsed;
            }
            else
            {
                OpenGridClip = Visibility.Visible;
            }
        }

    }
}
