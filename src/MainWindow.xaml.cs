/*
 * Loads a user export from XML through Reader into the UserTable grid, switches the ModernWpf
 * theme together with a matching icon set, and turns checked or focused UserModel rows into
 * invoice windows. _OpenedFilename is set only by MenuOpenFile_Click, and both save handlers do
 * nothing until it is set; they then copy that file's bytes to a path the user picks. Selection
 * lives in each row's IsSelected flag, which the select-all handlers write and CreateResult and
 * DebugButton_Click read.
 */
using InvoiceApp.XmlReader;
using InvoiceApp.DataModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ModernWpf;


namespace InvoiceApp
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        #region Command opr. Dateien

        public static RoutedCommand Command = new RoutedCommand();
        public static readonly RoutedCommand CommandOpenDoc = new RoutedCommand();
        public static readonly RoutedCommand CommandCloseApp = new RoutedCommand();
        public static readonly RoutedCommand CommandSave = new RoutedCommand();
        public static readonly RoutedCommand CommandUndo = new RoutedCommand();
        public static readonly RoutedCommand CommandNote = new RoutedCommand();
        public static readonly RoutedCommand CommandSelectAll = new RoutedCommand();
        public static readonly RoutedCommand CommandCreateResult = new RoutedCommand();

        #endregion Command opr. Dateien

        private void BtnOpenData_Click(object sender, RoutedEventArgs e)
        {
            Reader reader = new Reader();
            // The GetUserData result is discarded, so the grid shows the UserModel rows returned
            // here.
            IEnumerable<UserModel> userTable = reader.GetUserCount("C:/Users/user/Desktop/TestDatei/TestSpeicher.xml");

            reader.GetUserData();

            UserTable.ItemsSource = userTable;
        }

        private void BtnGetData_Click(object sender, RoutedEventArgs e)
        {
            Reader reader = new Reader();
            reader.GetUserCount("C:/Users/user/Desktop/TestDatei/TestSpeicher.xml");
            // The GetUserCount result is discarded and only these UserDataModel rows are bound.
            // Every handler that filters with OfType<UserModel> then finds no rows, so select-all,
            // CreateResult and DebugButton_Click do nothing until a UserModel list is loaded
            // again.
            IEnumerable<UserDataModel> getUserTable = reader.GetUserData();

            UserTable.ItemsSource = getUserTable;
        }

        private void BtnCloseApp_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {

            // DragMove throws InvalidOperationException unless the left button is down, so other
            // buttons are filtered out first.
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();

        }

        private void UserTable_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

        }

        #region Menu Click

        // The export that Datei → Öffnen last loaded; both save handlers copy it.
        private string _OpenedFilename;

        /// <summary>
        /// Only a confirmed dialog changes anything. Cancelling keeps the previous file, title and
        /// grid contents.
        /// </summary>
        public void MenuOpenFile_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();

            openFileDialog.FileName = "Document";
            openFileDialog.DefaultExt = ".xml";
            openFileDialog.Filter = "XML (.xml)|*.xml";

            if (openFileDialog.ShowDialog() == true)
            {
                Title = "Schorni-Abrechnung";
                string filename = openFileDialog.FileName;
                // The save handlers read this path later, so it must point to the file whose rows
                // are in the grid.
                _OpenedFilename = filename;

                Reader reader = new Reader();
                IEnumerable<UserModel> getUserTableCount = reader.GetUserCount(filename);
                UserTable.ItemsSource = getUserTableCount;

                // For example, a chosen file named Export.xml shows as Export in the title bar
                // text.
                string getFileName = Path.GetFileNameWithoutExtension(filename);
                TitleFileName.Text = getFileName;
            }

        }//OpenFileMethode

        protected void MenuSaveFile_Click(object sender, RoutedEventArgs e)
        {
            // Nothing has been opened yet, so there is no source file to copy from.
            if (_OpenedFilename == null)
                return;

            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();

            saveFileDialog.FileName = "";
            saveFileDialog.DefaultExt = ".xml";
            saveFileDialog.Filter = "XML (.xml)|*.xml";

            if (saveFileDialog.ShowDialog() == true)
            {
                string filename = saveFileDialog.FileName;
                // The bytes come from the opened file as it is on disk now, not from the grid. The
                // whole file is read before WriteAllBytes truncates the target, so choosing the
                // opened file itself leaves it unchanged. If the source was moved or deleted,
                // ReadAllBytes throws FileNotFoundException.
                File.WriteAllBytes(filename, File.ReadAllBytes(_OpenedFilename));
            }

        }


        private void MenuSaveAsFile_Click(object sender, RoutedEventArgs e)
        {
            if (_OpenedFilename == null)
                return;

            Microsoft.Win32.SaveFileDialog fileDialog = new Microsoft.Win32.SaveFileDialog();

            fileDialog.FileName = "Document";
            fileDialog.DefaultExt = ".xml";
            fileDialog.Filter = "XML (.xml)|*.xml";

            if (fileDialog.ShowDialog() == true)
            {
                string filename = fileDialog.FileName;
                // Same whole-file copy as MenuSaveFile_Click; only the suggested file name
                // differs.
                File.WriteAllBytes(filename, File.ReadAllBytes(_OpenedFilename));
            }
        }//SaveAsFile


        #endregion Menu Click


        #region Hotkeys

        private void Window_OpenFile(object sender, KeyEventArgs e)
        {
            //Control Key Combination Definition
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.O)
            {
                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();

                openFileDialog.FileName = "Document";
                openFileDialog.DefaultExt = ".xml";
                openFileDialog.Filter = "XML (.xml)|*.xml";

                if (openFileDialog.ShowDialog() == true)
                {
                    string filename = openFileDialog.FileName;
                }
            }
            
                //Control Key Combination Definition
                if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.S))
            {
                
            }
        }

        #endregion Hotkeys


        private void BtnGetDark_Click(object sender, RoutedEventArgs e)
        {
            //BitMap Image
            BitmapImage imgOpenDark = new BitmapImage(new Uri("/Icons/OpenWhite.png", UriKind.Relative));
            BitmapImage imgCloseDark = new BitmapImage(new Uri("/Icons/CloseWhite.png", UriKind.Relative));
            BitmapImage imgSaveDark = new BitmapImage(new Uri("/Icons/SaveWhite.png", UriKind.Relative));
            BitmapImage imgSaveASDark = new BitmapImage(new Uri("/Icons/SaveAsWhite.png", UriKind.Relative));
            BitmapImage imgSelectAll = new BitmapImage(new Uri("/Icons/UserGroupWhite.png", UriKind.Relative));
            BitmapImage imginfo = new BitmapImage(new Uri("/Icons/HelpWhite.png", UriKind.Relative));
            BitmapImage imgCreateInvoice = new BitmapImage(new Uri("/Icons/CreateWhite.png", UriKind.Relative));
            BitmapImage imgCreateInvoiceAsPDF = new BitmapImage(new Uri("/Icons/CreateAsWhite.png", UriKind.Relative));
            BitmapImage imgUndo = new BitmapImage(new Uri("/Icons/UndoWhite.png", UriKind.Relative));

            // The theme change is application-wide, while the icons below must be swapped by hand
            // to stay readable.
            ThemeManager.Current.ApplicationTheme = ApplicationTheme.Dark;

            // Both toggles are set so exactly one theme button appears checked, whichever was
            // clicked before.
            BtnGetDark.IsChecked = true;
            BtnGetLight.IsChecked = false;

            //BtnIconOpen
            BtnIconOpen.Source = imgOpenDark;
            BtnIconSave.Source = imgSaveDark;
            BtnIconClose.Source = imgCloseDark;
            BtnIconSaveAs.Source = imgSaveASDark;
            BtnIconUndo.Source = imgUndo;
            BtnIconCreateInvoice.Source = imgCreateInvoice;
            BtnIconCreateInvoiceAsPDF.Source = imgCreateInvoiceAsPDF;
            BtnIconSelectAll.Source = imgSelectAll;
            BtnIconNote.Source = imginfo;
        }

        private void BtnGetLight_Click(object sender, RoutedEventArgs e)
        {
            //BitMap Image
            BitmapImage imgOpenBlack = new BitmapImage(new Uri("/Icons/OpenBlack.png", UriKind.Relative));
            BitmapImage imgCloseBlack = new BitmapImage(new Uri("/Icons/CloseBlack.png", UriKind.Relative));
            BitmapImage imgSaveBlack = new BitmapImage(new Uri("/Icons/SaveBlack.png", UriKind.Relative));
            BitmapImage imgSaveASBlack = new BitmapImage(new Uri("/Icons/SaveAsBlack.png", UriKind.Relative));
            BitmapImage imgselectBlack = new BitmapImage(new Uri("/Icons/UserGroupBlack.png", UriKind.Relative));
            BitmapImage imginfo = new BitmapImage(new Uri("/Icons/HelpBlack.png", UriKind.Relative));
            BitmapImage imgCreateInvoice = new BitmapImage(new Uri("/Icons/CreateBlack.png", UriKind.Relative));
            BitmapImage imgCreateInvoiceAsPDF = new BitmapImage(new Uri("/Icons/CreateAsBlack.png", UriKind.Relative));
            BitmapImage imgUndo = new BitmapImage(new Uri("/Icons/UndoBlack.png", UriKind.Relative));

            // Mirrors BtnGetDark_Click with black icons for the light background; keep the two
            // handlers' icon lists in step.
            ThemeManager.Current.ApplicationTheme = ApplicationTheme.Light;

            BtnGetLight.IsChecked = true;
            BtnGetDark.IsChecked = false;

            BtnIconOpen.Source = imgOpenBlack;
            BtnIconSave.Source = imgSaveBlack;
            BtnIconClose.Source = imgCloseBlack;
            BtnIconSaveAs.Source = imgSaveASBlack;
            BtnIconUndo.Source = imgUndo;
            BtnIconCreateInvoice.Source = imgCreateInvoice;
            BtnIconCreateInvoiceAsPDF.Source = imgCreateInvoiceAsPDF;
            BtnIconSelectAll.Source = imgselectBlack;
            BtnIconNote.Source = imginfo;
        }


        private void CreateResult(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                // Collects the IDs of checked rows in grid order, and this count picks which
                // branch runs.
                List<int> selItem = new List<int>();

                // At 96 DPI one pixel equals one device-independent unit, so the 800x535 canvas
                // matches the size LayOutContent arranges to. Pbgra32 is the pixel format
                // RenderTargetBitmap accepts.
                RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap(800, 535, 96, 96, PixelFormats.Pbgra32);
                PngBitmapEncoder pngImage = new PngBitmapEncoder();

                // Only UserModel rows carry a check box; the UserDataModel rows of the get-data
                // button are skipped.
                foreach (UserModel user in UserTable.Items.OfType<UserModel>())
                {
                    if (user.IsSelected == true)
                    {
                        selItem.Add(user.ID); //Speichert IDs und nur die IDs der selectierten Zeilen
                    }

                }
                // The three count tests do not overlap, so exactly one branch runs. With one
                // checked row the invoice window is built and rendered but never shown.
                if (selItem.Count() == 1)
                {

                    // The list holds exactly one element here, so ElementAtOrDefault(0) always
                    // returns the checked ID. The full ItemsSource is passed along with that ID.
                    InvoiceSecond result = new InvoiceSecond(selItem.ElementAtOrDefault(0), UserTable.ItemsSource);
                    renderTargetBitmap.Render(LayOutContent(result));
                    pngImage.Frames.Add(BitmapFrame.Create(renderTargetBitmap));
                    // File.Create truncates an existing file, so each single-invoice run
                    // overwrites the previous snapshot.
                    using (Stream fileStream = File.Create(@"C:\Users\user\Desktop\TestDatei\test.png"))
                    {
                        pngImage.Save(fileStream);
                    }
                }
                if (selItem.Count() > 1)
                {
                    // With several checked rows, each ID gets its own shown window and no snapshot
                    // is written. For example, checked IDs 3, 5 and 8 open three windows.
                    for (int i = 0; i < selItem.Count(); i++)
                    {

                        InvoiceSecond result = new InvoiceSecond(selItem.ElementAt(i), UserTable.ItemsSource);
                        result.Show();
                    }
                }
                // With no checkbox set, the focused cell decides the invoice; with no current cell,
                // or one outside a UserModel row, there is nothing to bill and the handler returns.
                if (selItem.Count() < 1)
                {
                    DataGridCellInfo cell = UserTable.CurrentCell;
                    if (cell.Column == null || !(cell.Item is UserModel))
                        return;
                    var item1 = cell.Item;
                    // The row's DataContext is the UserModel under the focused cell, and its ID
                    // selects the invoice.
                    InvoiceSecond result = new InvoiceSecond(((UserModel)cell.Column.GetCellContent(item1).DataContext).ID, UserTable.ItemsSource);
                    renderTargetBitmap.Render(LayOutContent(result));
                    pngImage.Frames.Add(BitmapFrame.Create(renderTargetBitmap));
                    using (Stream fileStream = File.Create(@"C:\Users\user\Desktop\TestDatei\test.png"))
                    {
                        pngImage.Save(fileStream);
                    }
                    // Shown only after the snapshot is written.
                    result.Show();
                }
            }
        }

        /// <summary>
        /// A window that was never shown is not laid out, so its content is measured and arranged
        /// at the 800x535 canvas size before it is rendered into the snapshot.
        /// </summary>
        private static UIElement LayOutContent(Window invoice)
        {
            // The cast throws InvalidCastException if the window's Content is not a UIElement.
            UIElement content = (UIElement)invoice.Content;
            content.Measure(new Size(800, 535));
            content.Arrange(new Rect(0, 0, 800, 535));
            // UpdateLayout forces any pending layout passes, so the render below sees final
            // positions.
            content.UpdateLayout();
            return content;
        }

        private void chkSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            // Only UserModel rows are changed; a grid bound to other row types is left as it is.
            foreach (var item in UserTable.Items.OfType<UserModel>())
            {
                item.IsSelected = true;
            }
        }
        private void chkSelectAll_Unchecked(object sender, RoutedEventArgs e)
        {
            foreach (var item in UserTable.Items.OfType<UserModel>())
            {
                item.IsSelected = false;
            }
        }

        private void UnAndSelect_Click(object sender, RoutedEventArgs e)
        {
            if (chkSelectAll.IsChecked == true)
            {
                // Setting the box first keeps it in step with the rows. The direct handler call
                // then applies the change, and if the box's events also reach these handlers, the
                // second pass writes the same values, so the result is unchanged.
                chkSelectAll.IsChecked = false;
                chkSelectAll_Unchecked(this, e);
            }
            else
            {
                chkSelectAll.IsChecked = true;
                chkSelectAll_Checked(this, e);
            }

        }

        private void DebugButton_Click(object sender, RoutedEventArgs e)
        {
            List<int> selItem = new List<int>();
            // Same selection scan as CreateResult.
            foreach (UserModel user in UserTable.Items.OfType<UserModel>())
            {
                if (user.IsSelected == true)
                {
                    selItem.Add(user.ID); //Speichert IDs und nur die IDs der selectierten Zeilen
                }

            }

            // With no checked row there is no ID to filter by, and ElementAt(0) would throw.
            if (selItem.Count == 0)
                return;

            // The query is deferred: it runs when Invoice enumerates it and re-reads the grid
            // items then. Only rows matching the first checked ID pass; with checked IDs 7 and 9,
            // only the rows with ID 7 are passed. Duplicate ID 7 rows all pass.
            IEnumerable<UserModel> userFilter = from item in UserTable.Items.OfType<UserModel>()
                                                       where item.ID == selItem.ElementAt(0)
                                                       select item;

            // Later checked rows are ignored, so at most one window opens per click.
            Invoice invoice = new Invoice(selItem.ElementAt(0), userFilter);

            invoice.Show();

        }

    }

}
