/*
 * Holds the report dialog's fixed English texts, for labels, buttons and messages, as constants,
 * along with a placeholder menu image.
 */
using System.Drawing;

namespace MELDADEX.APP.Resources
{
    public static class AppResource
    {
        /// <summary>
        /// These are const, so their values are copied into each calling assembly at compile time,
        /// and a changed text reaches callers only once they are rebuilt.
        /// </summary>
        public const string LBL_FILTERS = "Filters";
        public const string GRPBOX_OPTIONS = "Options";
        public const string LBL_SORTING = "Sort By";
        public const string RECEIPTFORMAT_LBL_REPORT = "Report";
        public const string ATN_Print = "Print";
        public const string COL_EMAIL = "E-Mail";
        public const string LBL_PREVIEW = "Preview";
        public const string CMD_CANCEL = "Cancel";
        public const string LBL_FILE_NAME = "File Name:";
        public const string CHK_CUSTOMIZED_TEMPLATE = "Customized Template";
        public const string MSG_REPORT_CREATE = "Create a customized template from the standard one?";
        public const string MSG_REPORT_DELETE = "Delete the customized template and use the standard one?";
        public const string ERR_REPORT_DATA = "There is no data for this report.";
    }

    public static class ImgAppMenu
    {
        /// <summary>A blank placeholder image.</summary>
        public static Image Configure
        {
            // Each read creates a new 16 by 16 bitmap, so every caller gets its own instance to
            // own and dispose.
            get { return new Bitmap(16, 16); }
        }
    }
}
