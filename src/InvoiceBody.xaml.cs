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

            // The list shows 200 generated entries, "0) TestObjekt" through "199) TestObjekt".
            // arrDate only becomes the DataContext and does not fill the list.
            IList<string> Objekts = new List<string>();
            for (int i = 0; i < 200; i++)
            {
                var TestObjekt = i.ToString() + ") TestObjekt";
                Objekts.Add(TestObjekt);
            }

            IC.ItemsSource = Objekts;
            DataContext = arrDate;
        }
    }
}
