using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace InvoiceApp
{
    /// <summary>
    /// Interaktionslogik für Invoice.xaml
    /// </summary>
    public partial class Invoice : Window
    {
        /// <summary>
        /// Expects ModelClass to be an IEnumerable&lt;DataModel.UserModel&gt;; any other type
        /// throws InvalidCastException on the cast below.
        /// </summary>
        public Invoice(int ID, object ModelClass)
        {
            InitializeComponent();

            // Data is a deferred query, so each ElementAt(0) below reruns the filter. With no item
            // matching ID, the first ElementAt(0) throws ArgumentOutOfRangeException.
            var Data = ((IEnumerable<DataModel.UserModel>)ModelClass).Where(item => item.ID == ID);
            string Date1 = Convert.ToString(Data.ElementAt(0).CaseID);
            string Date2 = Convert.ToString(Data.ElementAt(0).MeasureSum);
            string Date3 = Convert.ToString(Data.ElementAt(0).arrDate.Count());
            string Date4 = Convert.ToString(Data.ElementAt(0).HardwareVersion);
            string Date5 = Convert.ToString(Data.ElementAt(0).SoftwareVersion);
            string Date6 = Convert.ToString(Data.ElementAt(0).LastCal);

            InvoiceBody IB = new InvoiceBody(Data.ElementAt(0).arrDate);
            InvoiceUserHeader IH = new InvoiceUserHeader(Data.ElementAt(0).ID);
            InvoiceHeader IHH = new InvoiceHeader(Date1, Date2, Date3, Date4, Date5, Date6);

            // Each part goes into its own row of MainGrid.
            GridHeader.Children.Add(IHH);
            UserHeader.Children.Add(IH);
            UserBody.Children.Add(IB);

        }
    }
}
