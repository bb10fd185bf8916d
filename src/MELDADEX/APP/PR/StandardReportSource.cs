/*
 * Adapts a ReportDescriptor to IReportSource, reporting the Standard source kind and reading
 * Template from the descriptor each time it is asked.
 */
using System;
using MELDADEX.APP.Common;

namespace MELDADEX.APP.PR
{
    internal class StandardReportSource : IReportSource
    {
        /// <summary>
        /// Assigned only in the constructor, which rejects null, so Template reads it without a
        /// null check.
        /// </summary>
        private ReportDescriptor _rd;

        public StandardReportSource(ReportDescriptor rd)
        {
            if (rd == null) throw new ArgumentNullException("report");
            _rd = rd;
        }

        #region IReportSource Members

        public ReportSourceEnum Source
        {
            get { return ReportSourceEnum.Standard; }
        }

        public String Template
        {
            get { return _rd.Template; }
        }

        public void Validate(bool design) { }

        #endregion
    }
}
