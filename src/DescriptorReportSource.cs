/*
 * Wraps a ReportDescriptor as an IReportSource whose template is always treated as an in-memory
 * Stream, using the descriptor's Template text.
 */
using MELDADEX.APP.Common;
using System;

internal class DescriptorReportSource : IReportSource
{
    private ReportDescriptor report;

    public DescriptorReportSource(ReportDescriptor report)
    {
        if (report == null)
        {
            throw new ArgumentNullException("report");
        }
        this.report = report;
    }

    /// <summary>
    /// Empty, so this source passes any validation.
    /// </summary>
    public void Validate(bool design)
    {
    }

    public ReportSourceEnum Source
    {
        get
        {
            return ReportSourceEnum.Stream;
        }
    }

    public string Template
    {
        get
        {
            return this.report.Template;
        }
    }
}
