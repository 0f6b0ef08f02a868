/*
 * Shows a printable invoice for one user and holds helpers that build invoice content and print it
 * with scaling. The constructor filters the passed records by ID, binds the window to that result
 * and hosts an InvoiceBody built from the first match's dates. The print button sends the FlowDoc
 * element to the chosen printer. Other helpers build a table document, grid rows for single dates
 * or three bound array slots, and per-date records. The nested paginator scales every page of
 * another paginator by one factor.
 */
using InvoiceApp.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

namespace InvoiceApp
{
    /// <summary>
    /// Interaktionslogik für invoicesecond.xaml
    /// </summary>
    public partial class InvoiceSecond : Window
    {
        public string TextDate;

        /// <summary>
        /// ModelClass must be an IEnumerable&lt;UserModel&gt;, otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        public InvoiceSecond(int ID, object ModelClass)
        {
            {
                InitializeComponent();

                var DS = (IEnumerable<UserModel>)ModelClass;
                var Data = DS.Where(item => item.ID == ID);
                // The DataContext is the filtered query itself, not a single record, so bindings
                // in the window resolve against that sequence.
                DataContext = Data;

                // ElementAt(0) throws if no record has this ID; with duplicate IDs only the first
                // record's dates are shown.
                InvoiceBody IB = new InvoiceBody(Data.ElementAt(0).arrDate);
                UIControl.Child = IB;
            }
        }

        private void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // Printing happens only when the dialog returns true; Cancel or closing it prints
                // nothing.
                var pd = new PrintDialog();
                if (pd.ShowDialog() == true)
                {
                    IDocumentPaginatorSource dps = FlowDoc;
                    // The second argument is the job description that appears in the print queue.
                    pd.PrintDocument(dps.DocumentPaginator, "Welp");
                }

            }
            catch (Exception)
            {

                // The bare throw passes the exception on with its stack trace unchanged, so this
                // handler does not change behaviour.
                throw;
            }
        }

        /// <summary>
        /// Makes one record per date, all with the same ID; for ID 7 and two dates the list holds
        /// two entries with ID 7. An empty array gives an empty list.
        /// </summary>
        private List<UserDataModel> CreateReadableUserData(int ID, string[] arrDate)
        {
            List<UserDataModel> Data = new List<UserDataModel>();

            for (int i = 0; i < arrDate.Count(); i++)
            {
                Data.Add(new UserDataModel { ID = ID, Date = arrDate.ElementAt(i) });
            }

            return Data;
        }

        /// <summary>
        /// The TextDate parameter shadows the field of the same name. The table holds four rows in
        /// one group: an empty row, a bold header row, one item row with position 1, the ID and the
        /// date, and a final empty row.
        /// </summary>
        private FlowDocument CreateTable(int ID, string TextDate)
        {
            var Doc = new FlowDocument();
            var table = new Table();
            Doc.Blocks.Add(table);
            table.CellSpacing = 0;

            table.Background = Brushes.White;
            table.RowGroups.Add(new TableRowGroup());

            table.RowGroups[0].Rows.Add(new TableRow());
            // Rows are read back by index, so the order of the Add calls decides which row is
            // which.
            var HeaderRow1 = table.RowGroups[0].Rows[0];

            table.RowGroups[0].Rows.Add(new TableRow());
            var HeaderRow2 = table.RowGroups[0].Rows[1];
            HeaderRow2.FontSize = 16;
            HeaderRow2.FontWeight = FontWeights.Bold;
            HeaderRow2.FontFamily = new FontFamily("Roboto");

            HeaderRow2.Cells.Add(new TableCell(new Paragraph(new Run("Postion"))));
            HeaderRow2.Cells.Add(new TableCell(new Paragraph(new Run("Kunden Nr."))));
            HeaderRow2.Cells.Add(new TableCell(new Paragraph(new Run("Datum"))));

            table.RowGroups[0].Rows.Add(new TableRow());
            var ItemRow1 = table.RowGroups[0].Rows[2];
            ItemRow1.FontSize = 12;
            ItemRow1.FontWeight = FontWeights.Normal;

            ItemRow1.Cells.Add(new TableCell(new Paragraph(new Run("1"))));
            ItemRow1.Cells.Add(new TableCell(new Paragraph(new Run(Convert.ToString(ID)))));
            ItemRow1.Cells.Add(new TableCell(new Paragraph(new Run(TextDate))));

            ItemRow1.Cells[0].FontWeight = FontWeights.Normal;

            table.RowGroups[0].Rows.Add(new TableRow());

            return Doc;
        }

        /// <summary>
        /// Lays out one list line as a fixed 390-pixel grid: a 50-pixel column for the position and
        /// the remaining width for the centred date. For position 3, the left column shows "3".
        /// </summary>
        private BlockUIContainer CreateListItem(int Position, string DateItem2)
        {
            var bc = new BlockUIContainer();
            var textBlockFont = new FontFamily("Roboto");

            var grid = new Grid();
            grid.HorizontalAlignment = HorizontalAlignment.Stretch;
            // Left 30, top 10, right 40, bottom 0.
            grid.Margin = new Thickness(30, 10, 40, 00);
            grid.Width = 390;

            var columnDefinition1 = new ColumnDefinition();
            columnDefinition1.Width = new GridLength(50, GridUnitType.Pixel);
            var columnDefinition2 = new ColumnDefinition();
            columnDefinition2.Width = new GridLength(1, GridUnitType.Star);


            grid.ColumnDefinitions.Add(columnDefinition1);
            grid.ColumnDefinitions.Add(columnDefinition2);

            var textBlock = new TextBlock();
            textBlock.FontFamily = textBlockFont;
            textBlock.Text = Convert.ToString(Position);
            textBlock.Foreground = Brushes.Black;
            textBlock.FontSize = 12;
            Grid.SetColumn(textBlock, 0);
            grid.Children.Add(textBlock);

            var textBlock2 = new TextBlock();
            textBlock2.FontFamily = textBlockFont;
            textBlock2.Text = DateItem2;
            textBlock2.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock2.Foreground = Brushes.Black;
            textBlock2.FontSize = 12;
            Grid.SetColumn(textBlock2, 1);
            grid.Children.Add(textBlock2);

            bc.Child = grid;
            return bc;
        }

        /// <summary>
        /// Like CreateListItem, but with three equal star columns whose text is bound instead of
        /// set. Each binding path indexes arrDate with the given position, for example Position2 =
        /// 4 gives "arrDate[4]", resolved against the DataContext the grid inherits.
        /// </summary>
        private BlockUIContainer CreateListItemTest(int Position1, int Position2, int Position3)
        {
            var bc = new BlockUIContainer();

            var textBlockFont = new FontFamily("Roboto");

            var grid = new Grid();
            grid.HorizontalAlignment = HorizontalAlignment.Stretch;
            grid.Margin = new Thickness(30, 10, 40, 00);
            grid.Width = 390;

            var columnDefinition1 = new ColumnDefinition();
            columnDefinition1.Width = new GridLength(1, GridUnitType.Star);
            var columnDefinition2 = new ColumnDefinition();
            columnDefinition2.Width = new GridLength(1, GridUnitType.Star);
            var columnDefinition3 = new ColumnDefinition();
            columnDefinition3.Width = new GridLength(1, GridUnitType.Star);

            grid.ColumnDefinitions.Add(columnDefinition1);
            grid.ColumnDefinitions.Add(columnDefinition2);
            grid.ColumnDefinitions.Add(columnDefinition3);

            var textBlock = new TextBlock();
            textBlock.FontFamily = textBlockFont;
            textBlock.SetBinding(TextBlock.TextProperty, "arrDate[" + Position1.ToString() + "]");
            textBlock.Foreground = Brushes.Black;
            textBlock.FontSize = 12;
            Grid.SetColumn(textBlock, 0);
            grid.Children.Add(textBlock);

            var textBlock2 = new TextBlock();
            textBlock2.FontFamily = textBlockFont;
            textBlock2.SetBinding(TextBlock.TextProperty, "arrDate[" + Position2.ToString() + "]");
            textBlock2.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock2.Foreground = Brushes.Black;
            textBlock2.FontSize = 12;
            Grid.SetColumn(textBlock2, 1);
            grid.Children.Add(textBlock2);

            var textBlock3 = new TextBlock();
            textBlock3.FontFamily = textBlockFont;
            textBlock3.SetBinding(TextBlock.TextProperty, "arrDate[" + Position3.ToString() + "]");
            textBlock3.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock3.Foreground = Brushes.Black;
            textBlock3.FontSize = 12;
            Grid.SetColumn(textBlock3, 2);
            grid.Children.Add(textBlock3);

            bc.Child = grid;
            return bc;

        }

        private void Next_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Wraps the document's paginator so each printed page is scaled by scale before it goes to
        /// the dialog's printer.
        /// </summary>
        private void PrintDocument(PrintDialog pd, FlowDocument document, double scale, string title)
        {
            var startPageProvider = new FittedDocumentPaginator(((IDocumentPaginatorSource)document).DocumentPaginator, scale);
            pd.PrintDocument(startPageProvider, title);
        }

        private void Zoom_in_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Passes through page count, page size and source from the wrapped paginator and only
        /// changes the visual of each page it returns.
        /// </summary>
        public class FittedDocumentPaginator : DocumentPaginator
        {
            private readonly ScaleTransform _sTransform;

            public DocumentPaginator Base { get; private set; }
            public double Scale { get; private set; }

            public FittedDocumentPaginator(DocumentPaginator baseDp, double scale)
            {
                // The wrapped paginator cannot be null because every member forwards to it.
                if (baseDp == null) throw new ArgumentNullException("baseDp");
                Base = baseDp;
                Scale = scale;
                // One ScaleTransform is created here and shared by all pages; a scale of 0.5 draws
                // a 800-unit-wide page 400 units wide.
                _sTransform = new ScaleTransform(scale, scale);
            }

            public override DocumentPage GetPage(int pageNumber)
            {
                var page = Base.GetPage(pageNumber);
                ((ContainerVisual)page.Visual).Transform = _sTransform;
                return page;
            }

            public override bool IsPageCountValid
            {
                get { return Base.IsPageCountValid; }
            }

            public override int PageCount
            {
                get { return Base.PageCount; }
            }

            public override Size PageSize
            {
                // The reported size is the wrapped paginator's and is not multiplied by Scale.
                get { return Base.PageSize; }
                // Setting the size goes straight to the wrapped paginator, which decides the page
                // layout.
                set { Base.PageSize = value; }
            }

            public override IDocumentPaginatorSource Source
            {
                get { return Base.Source; }
            }
        }
    }


}
