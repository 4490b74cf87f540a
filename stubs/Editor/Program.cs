// Stand-in for the editor program: its start, which loads the shape plug-ins through MEF.
using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;

namespace DalviTra
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var app = new Application();
            var container = new CompositionContainer(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory));
            var managers = container.GetExportedValues<IShapeManager>("IShapeManager").ToList();
            ShapesEditParams.PrepareEditorVM = new PrepareEditorVM();
            app.Run(new EditorWindow(managers));
        }
    }
}
