/*
 * Backs the scratch-card picker dialog as one shared view model. It holds a fixed list of six card
 * templates, a category list and the templates currently shown. Show makes the dialog visible,
 * fills the categories once and loads templates for the selected category. Choosing a category
 * reloads the shown list through InitData, which empties it at once and refills it after a delay.
 * Picking a template runs SelectedScratchCardCommand, which hands a copy to
 * ScratchCardShapeManager to build a shape and adds the result to the editor. ScratchCardType is
 * the category item shown in the selector.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace DalviTra
{
    public class ScratchCardDialogVM : BaseVM, ISolutionVM
    {
        static ScratchCardDialogVM _instance;
        /// <summary>
        /// Created on first access. The dialog view and ScratchCardShapeManager.GetSolutionVM both
        /// use this one instance, so the selection and loaded lists are kept between openings of
        /// the dialog.
        /// </summary>
        public static ScratchCardDialogVM Instance { get { return _instance ?? (_instance = new ScratchCardDialogVM()); } }

        /// <summary>
        /// Invoked from the IsShow setter after each assignment.
        /// </summary>
        public IsShowChangedDelegate IsShowChangedEvent { get; set; }
        Visibility isShow = Visibility.Collapsed;
        bool _showNext;
        ObservableCollection<ScratchCardType> _scratchCardTypeDataItem;
        ScratchCardType _selectScratchCardType;
        ObservableCollection<ScratchCardTemplate> _scratchCardDataItem;
        RelayCommand<ScratchCardTemplate> _selectedScratchCardCommand;

        /// <summary>
        /// Built-in templates. Each type matches a ScratchCardType id: four use 1 and two use 2.
        /// The URLs are downloaded when a card is inserted, and the remaining fields are copied
        /// onto the shape's extension style. These objects are shared with ScratchCardDataItem, so
        /// anything that changes a template must work on a copy.
        /// </summary>
        List<ScratchCardTemplate> CardDataItem = new List<ScratchCardTemplate>{
            new ScratchCardTemplate
            {
                 type = 1,
                 cover_url = "https://cdn.example/pictemp/dc15cc36-c2da-4567-8c83-1d5fb2584078",
                 back_image = "https://cdn.example/pictemp/fd9ba6f4-5e7a-42f1-bffa-bdbcfb9c4b93",
                 editback_image = "https://cdn.example/pictemp/20d56786-2ac9-4662-9c07-f0a16984c1df",
                 scratchback_image = "https://cdn.example/pictemp/99b2a548-6038-41fd-8e5f-4f52af0c7825",
                 editTextColor = "#FFAC57",
                 textColor = "#8A4601",
                 width = 338,
                 height = 279,
                 scratchWidth = 233,
                 scratchHeight = 140,
                 scratchMargin = new double[4] { 53, 94, 52, 45 }
            },
            new ScratchCardTemplate
            {
                 type = 1,
                 cover_url = "https://cdn.example/pictemp/19e5b1d6-1c82-4da5-b6a3-5c5a7108bdb5",
                 back_image = "https://cdn.example/pictemp/a865bf39-7ab6-470b-895a-0d27da6f2fbb",
                 editback_image = "https://cdn.example/pictemp/299825c8-6bb7-4ef2-90b2-cf9c097712fa",
                 scratchback_image = "https://cdn.example/pictemp/9075a232-a8ce-4c6a-84fb-e9b3483933cf",
                 editTextColor = "#FF8777",
                 textColor = "#FF8777",
                 width = 338,
                 height = 279,
                 scratchWidth = 233,
                 scratchHeight = 140,
                 scratchMargin = new double[4] { 53, 94, 52, 45 }
            },
            new ScratchCardTemplate
            {
                 type = 1 ,
                 cover_url = "https://cdn.example/pictemp/d9359681-a3f6-4795-9757-d9def4668758",
                 back_image = "https://cdn.example/pictemp/49c59157-f8ba-4980-8c2c-8f9be43894f2",
                 editback_image = "https://cdn.example/pictemp/7b9e7b95-17a4-4779-8025-fe93468e6817",
                 scratchback_image = "https://cdn.example/pictemp/4d09e3c1-af20-49d2-8ac3-94d40dc2a6dc",
                 editTextColor = "#6FBEE6",
                 textColor = "#6FBEE6",
                 width = 405,
                 height = 260,
                 scratchWidth = 360,
                 scratchHeight = 179,
                 scratchMargin = new double[4] { 28, 64, 17, 17 }
            },
            new ScratchCardTemplate
            {
                 type = 1 ,
                 cover_url = "https://cdn.example/pictemp/f8933fdf-61fe-49ef-afe8-ae0b306e10be",
                 back_image = "https://cdn.example/pictemp/66648c4d-51a0-44b4-9861-25d3124d144d",
                 editback_image = "https://cdn.example/pictemp/7b9e7b95-17a4-4779-8025-fe93468e6817",
                 scratchback_image = "https://cdn.example/pictemp/23b10a78-ae8f-431e-90ec-b45b444b2c53",
                 editTextColor = "#FF8777",
                 textColor = "#FF8777",
                 width = 405,
                 height = 260,
                 scratchWidth = 360,
                 scratchHeight = 179,
                 scratchMargin = new double[4] { 28, 64, 17, 17 }
            },
            new ScratchCardTemplate
            {
                 type = 2 ,
                 cover_url = "https://cdn.example/pictemp/ddacfece-8246-42a6-80c5-ed70631d1784",
                 back_image = "https://cdn.example/pictemp/e59543d2-b860-4905-ad48-0ecfc97b5c5c",
                 editback_image = "https://cdn.example/pictemp/5df53544-4b7e-41d0-8211-3ba52b7621b3",
                 scratchback_image = "https://cdn.example/pictemp/e6653c62-d4bd-41f8-a9ef-95631099266e",
                 editTextColor = "#D76C5A",
                 textColor = "#D76C5A",
                 width = 363,
                 height = 224,
                 scratchWidth = 311,
                 scratchHeight = 129,
                 scratchMargin = new double[4] { 26, 80, 26, 15 }
            },
            new ScratchCardTemplate
            {
                 type = 2 ,
                 cover_url = "https://cdn.example/pictemp/106d207b-447a-47a4-863e-98d9f148bf6a",
                 back_image = "https://cdn.example/pictemp/a0d34c0b-6eff-4afb-823f-a7e25518c731",
                 editback_image = "https://cdn.example/pictemp/3f279c98-0370-4746-aca2-8a6085fe70f7",
                 scratchback_image = "https://cdn.example/pictemp/46ba7de3-1452-4eaf-ab2a-9d764f0a96ee",
                 editTextColor = "#A19E9B",
                 textColor = "#A19E9B",
                 width = 363,
                 height = 224,
                 scratchWidth = 293,
                 scratchHeight = 107,
                 scratchMargin = new double[4] { 35, 88, 35, 29 }
            },
        };

        public ScratchCardDialogVM() { }
       
        public Visibility IsShow
        {
            get { return isShow; }
            set
            {

                // The change callback runs on every assignment, even when Set finds the value
                // unchanged and raises no PropertyChanged.
                Set(ref isShow, value, "IsShow");
                IsShowChangedEvent?.Invoke();
            }
        }
        public bool ShowNext
        {
            get { return _showNext; }
            set { Set(ref _showNext, value, "ShowNext"); }
        }
        public ObservableCollection<ScratchCardType> ScratchCardTypeDataItem
        {
            get { return _scratchCardTypeDataItem; }
            set
            {
                _scratchCardTypeDataItem = value;
                RaisePropertyChanged("ScratchCardTypeDataItem");
            }
        }
        public ScratchCardType SelectScratchCardType
        {
            // With nothing chosen yet, reads return a fresh id 0 item that InitData treats as all
            // templates. It is not stored, so each read builds a new object and
            // _selectScratchCardType stays null.
            get { return _selectScratchCardType ?? new ScratchCardType { id = 0, name = "全部" }; }
            set
            {
                _selectScratchCardType = value;
                // The list is reloaded before the notification, so listeners see the new selection
                // while the template list is already emptied and waiting for its delayed refill.
                InitData(value.id);
                RaisePropertyChanged("SelectScratchCardType");
            }
        }
        public ObservableCollection<ScratchCardTemplate> ScratchCardDataItem
        {
            get { return _scratchCardDataItem; }
            set
            {
                _scratchCardDataItem = value;
                RaisePropertyChanged("ScratchCardDataItem");
            }
        }
        /// <summary>
        /// IsShow is set first, so IsShowChangedEvent fires before the lists are filled. Example:
        /// on first opening nothing is selected, so InitData(0) shows all six templates.
        /// </summary>
        public void Show()
        {
            IsShow = Visibility.Visible;
            InitTypeData();
            InitData(SelectScratchCardType.id);
        }
        public RelayCommand<ScratchCardTemplate> SelectedScratchCardCommand
        {
            get
            {
                return _selectedScratchCardCommand
                                     ?? (_selectedScratchCardCommand = new RelayCommand<ScratchCardTemplate>(data =>
                                     {
                                         // DeepCopy is needed because GetScratchCardShape
                                         // overwrites the template's image fields with downloaded
                                         // names. Passing the list item itself would replace its
                                         // URLs for later picks. The shape is added only if all
                                         // three downloads succeed.
                                         ScratchCardShapeManager.GetScratchCardShape( fastJSON.JSON.DeepCopy(data) ,(shape) =>
                                         {
                                             ShapesEditParams.PrepareEditorVM.AddNewShape(shape);
                                         });
                                     }));
            }
        }
        private void InitTypeData()
        {
            // Categories are built once. Later calls keep the existing collection and whatever
            // item is selected in it.
            if (ScratchCardTypeDataItem != null && ScratchCardTypeDataItem.Count != 0)
            {
                return;
            }
            List<ScratchCardType> list = new List<ScratchCardType>();
            list.Add(new ScratchCardType { id = 1, name = "卡通" });
            list.Add(new ScratchCardType { id = 2, name = "经典" });
            ScratchCardTypeDataItem = new ObservableCollection<ScratchCardType>(list);
        }
        /// <summary>
        /// Type 0 means all templates; any other value keeps only templates whose type matches, and
        /// an id with no templates gives an empty list. Example: type 2 leaves the last two
        /// templates.
        /// </summary>
        private void InitData(int type)
        {
            // The current list is emptied at once, then after 500 ms replaced by a new collection.
            // The property setter, not Clear, notifies the view of that replacement.
            ScratchCardDataItem?.Clear();
            TimerHelper.Deley(500,()=> {
                
                if (type == 0)
                {
                    ScratchCardDataItem = new ObservableCollection<ScratchCardTemplate>(CardDataItem);
                }
                else
                {
                    ScratchCardDataItem = new ObservableCollection<ScratchCardTemplate>(CardDataItem.FindAll(e => e.type == type ));
                }
            });
        }
       
    }

    /// <summary>
    /// Category item for the dialog's selector. ToString returns name, so controls that show the
    /// item as plain text display its name.
    /// </summary>
    public class ScratchCardType : BaseModel
    {
        int _id;
        string _name;

        public int id
        {
            get { return _id; }
            set
            {
                _id = value;
                RaisePropertyChanged("id");
            }
        }
        public string name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged("name");
            }
        }
        public override string ToString()
        {
            return name;
        }
    }
}
