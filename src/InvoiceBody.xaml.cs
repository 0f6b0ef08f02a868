using InvoiceApp.DataModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace InvoiceApp
{
    /// <summary>
    /// Interaktionslogik für InvoiceBody.xaml
    /// </summary>
    public partial class InvoiceBody : UserControl
    {
        public InvoiceBody(string[] arrDate)
        {
            InitializeComponent();

            // The list shows the user's numbered measurement dates, one line each.
            IC.ItemsSource = arrDate;
            DataContext = arrDate;
        }
    }
}
