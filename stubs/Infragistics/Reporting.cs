// Stand-in for the report control library's reporting (Infragistics.Windows.Reporting), which no
// registry serves: lays the visual of each section out over A4 pages, each page with the header
// and footer templates in a ReportPagePresenter that knows its page number, and writes the pages
// to an XPS file through WPF's XPS writer. PrintEnded then reports the number of pages.
namespace Infragistics.Windows.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Windows.Xps;
    using System.Windows.Xps.Packaging;
    using Infragistics.Windows.Reporting.Events;

    public enum OutputFormat
    {
        XPS
    }

    /// <summary>
    /// A section of a report that prints a visual.
    /// </summary>
    public class EmbeddedVisualReportSection
    {
        public EmbeddedVisualReportSection(Visual visual)
        {
            Visual = visual;
        }

        public Visual Visual { get; }
    }

    /// <summary>
    /// The element that hosts one printed page.
    /// </summary>
    public class ReportPagePresenter : ContentControl
    {
        public static readonly DependencyProperty PhysicalPageNumberProperty = DependencyProperty.Register(
            "PhysicalPageNumber", typeof(int), typeof(ReportPagePresenter));

        public int PhysicalPageNumber
        {
            get { return (int)GetValue(PhysicalPageNumberProperty); }
            set { SetValue(PhysicalPageNumberProperty, value); }
        }
    }

    /// <summary>
    /// A report of sections with a header and a footer on each page.
    /// </summary>
    public class Report
    {
        /// <summary>
        /// The page size and margins are fixed here at A4 and 48 units, whereas the library's
        /// Report takes them from its report settings.
        /// </summary>
        private static readonly Size PageSize = new Size(793.7, 1122.5);
        private const double PageMargin = 48;
        private const double HeaderFooterHeight = 40;

        public DataTemplate PageHeaderTemplate { get; set; }
        public DataTemplate PageFooterTemplate { get; set; }
        public object PageHeader { get; set; }
        public object PageFooter { get; set; }
        public List<EmbeddedVisualReportSection> Sections { get; } = new List<EmbeddedVisualReportSection>();

        public event EventHandler<PrintEndedEventArgs> PrintEnded;

        public void Export(OutputFormat format, string fileName)
        {
            FixedDocument document = new FixedDocument();
            double bodyWidth = PageSize.Width - 2 * PageMargin;
            double bodyHeight = PageSize.Height - 2 * PageMargin - 2 * HeaderFooterHeight;
            foreach (EmbeddedVisualReportSection section in Sections)
            {
                UIElement element = (UIElement)section.Visual;
                element.Measure(new Size(bodyWidth, double.PositiveInfinity));
                element.Arrange(new Rect(new Size(bodyWidth, element.DesiredSize.Height)));
                element.UpdateLayout();
                int sectionPages = Math.Max(1, (int)Math.Ceiling(element.DesiredSize.Height / bodyHeight));
                for (int page = 0; page < sectionPages; page++)
                {
                    Rectangle body = new Rectangle
                    {
                        Width = bodyWidth,
                        Height = bodyHeight,
                        Fill = new VisualBrush(section.Visual)
                        {
                            Stretch = Stretch.None,
                            AlignmentX = AlignmentX.Left,
                            AlignmentY = AlignmentY.Top,
                            ViewboxUnits = BrushMappingMode.Absolute,
                            Viewbox = new Rect(0, page * bodyHeight, bodyWidth, bodyHeight)
                        }
                    };
                    document.Pages.Add(CreatePage(body, document.Pages.Count + 1));
                }
            }

            File.Delete(fileName);
            using (XpsDocument xpsDocument = new XpsDocument(fileName, FileAccess.ReadWrite))
            {
                XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
                writer.Write(document);
            }
            PrintEnded?.Invoke(this, new PrintEndedEventArgs(document.Pages.Count));
        }

        private PageContent CreatePage(UIElement body, int pageNumber)
        {
            DockPanel layout = new DockPanel { Margin = new Thickness(PageMargin) };
            ContentPresenter header = new ContentPresenter { Content = PageHeader, ContentTemplate = PageHeaderTemplate, Height = HeaderFooterHeight };
            ContentPresenter footer = new ContentPresenter { Content = PageFooter, ContentTemplate = PageFooterTemplate, Height = HeaderFooterHeight };
            DockPanel.SetDock(header, Dock.Top);
            DockPanel.SetDock(footer, Dock.Bottom);
            layout.Children.Add(header);
            layout.Children.Add(footer);
            layout.Children.Add(body);

            ReportPagePresenter presenter = new ReportPagePresenter { PhysicalPageNumber = pageNumber, Content = layout, Width = PageSize.Width, Height = PageSize.Height };
            FixedPage fixedPage = new FixedPage { Width = PageSize.Width, Height = PageSize.Height };
            fixedPage.Children.Add(presenter);
            fixedPage.Measure(PageSize);
            fixedPage.Arrange(new Rect(PageSize));
            fixedPage.UpdateLayout();

            PageContent pageContent = new PageContent();
            ((IAddChild)pageContent).AddChild(fixedPage);
            return pageContent;
        }
    }
}

namespace Infragistics.Windows.Reporting.Events
{
    using System;

    public class PrintEndedEventArgs : EventArgs
    {
        public PrintEndedEventArgs(int totalPrintedPages)
        {
            TotalPrintedPages = totalPrintedPages;
        }

        public int TotalPrintedPages { get; }
    }
}
