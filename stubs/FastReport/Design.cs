// Stands in for the FastReport report engine (namespace FastReport.Design): the designer settings
// and the file dialog event the helper class FREnv sets.
using System.Drawing;

namespace FastReport.Design
{
    public class DesignerSettings
    {
        public Icon Icon { get; set; }
        public Font DefaultFont { get; set; }
    }

    public class OpenSaveDialogEventArgs
    {
        public string FileName { get; set; }
        public bool Cancel { get; set; }
    }

    public delegate void OpenSaveDialogEventHandler(object sender, OpenSaveDialogEventArgs e);
}
