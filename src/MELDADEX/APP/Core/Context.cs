using System.Windows.Forms;
using MELDADEX.APP.BO;

namespace MELDADEX.APP.Core
{
    /// <summary>Handed in by the module that opens a form.</summary>
    public interface IModuleContext
    {
        IBusinessContext Context { get; }
    }

    public static class ApplicationData
    {
        public static string Name
        {
            get { return Application.ProductName; }
        }
    }
}
