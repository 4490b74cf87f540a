// Stand-in for the editor program: the view model bases and the message bus that shapes use.
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Windows;

namespace DalviTra
{
    public class BaseVM : ViewModelBase
    {
    }

    public class BaseModel : ObservableObject
    {
    }

    public class MsgBase
    {
        public object msgId { get; set; }
    }

    public static class MessengerHelper
    {
        /// <summary>
        /// Delivers a MsgBase to every view model that registered msgId.
        /// </summary>
        public static void Send(object msgId)
        {
            Messenger.Default.Send(new MsgBase { msgId = msgId }, msgId);
        }
    }

    /// <summary>
    /// The view model of one shape shown on the slide.
    /// </summary>
    public class ShapeBaseVM : BaseVM, IShapeBaseVM
    {
        public Shape Shape { get; set; }
        public Visibility[] ThumbVisibilities { get; } = new Visibility[Enum.GetValues(typeof(BaseThumbType)).Length];
        /// <summary>
        /// Set to false when the editor discards the view model with its view.
        /// </summary>
        public bool IfCanUse { get; set; } = true;

        public bool IfPlayingState
        {
            get { return PageManager.Instance.CurrentPage == PageType.PREPARE_PLAY; }
        }

        public void Register(List<object> msgIds)
        {
            foreach (var msgId in msgIds)
            {
                Messenger.Default.Register<MsgBase>(this, msgId, ProcessEvent);
            }
        }

        public void Send(object msgId)
        {
            MessengerHelper.Send(msgId);
        }

        public virtual void ProcessEvent(MsgBase msg)
        {
        }

        public virtual void OnSelected()
        {
        }

        public virtual void OnUnSelected()
        {
        }

        public virtual void OnDataLoaded()
        {
        }
    }
}
