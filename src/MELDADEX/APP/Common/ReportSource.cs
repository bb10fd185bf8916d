using System;
using System.IO;

namespace MELDADEX.APP.Common
{
    public enum ReportSourceEnum
    {
        File,
        Stream,
        Internet,
        Standard
    }

    /// <summary>
    /// A template for the reporting engine: Source says how Template is read (a file path, the
    /// template text itself, or a URL).
    /// </summary>
    public interface IReportSource
    {
        ReportSourceEnum Source { get; }

        string Template { get; }

        void Validate(bool design);
    }

    /// <summary>
    /// A report's standard template text and the path of its customized template file.
    /// </summary>
    public class ReportDescriptor
    {
        public ReportDescriptor(string template, string fileName)
        {
            Template = template;
            FileName = fileName;
        }

        public string Template { get; private set; }

        public string FileName { get; private set; }
    }

    /// <summary>
    /// The customized template file while it exists or there is no standard template, else the
    /// standard template inline.
    /// </summary>
    public class BasicReportSource : IReportSource
    {
        private readonly ReportDescriptor report;

        public BasicReportSource(ReportDescriptor report)
        {
            if (report == null)
            {
                throw new ArgumentNullException("report");
            }
            this.report = report;
        }

        public string FileName
        {
            get { return report.FileName; }
        }

        public bool Customized
        {
            get { return File.Exists(FileName); }
        }

        public bool HasDefault
        {
            get { return !string.IsNullOrEmpty(report.Template); }
        }

        public void CreateFile()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FileName)));
            File.WriteAllText(FileName, report.Template);
        }

        public void DeleteFile()
        {
            File.Delete(FileName);
        }

        /// <summary>Null while the file is used.</summary>
        private IReportSource Standard
        {
            get { return Customized || !HasDefault ? null : new DescriptorReportSource(report); }
        }

        public ReportSourceEnum Source
        {
            get { return Standard == null ? ReportSourceEnum.File : Standard.Source; }
        }

        public string Template
        {
            get { return Standard == null ? FileName : Standard.Template; }
        }

        public void Validate(bool design)
        {
            if (Standard != null)
            {
                Standard.Validate(design);
            }
        }
    }

    /// <summary>A message for the user, shown without error details.</summary>
    public class MessageException : Exception
    {
        public MessageException(string message) : base(message)
        {
        }
    }
}
