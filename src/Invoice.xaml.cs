/*
 * Builds an invoice window for one user by taking the first record whose ID matches, turning its
 * header values into strings and adding three child controls to the window's named panels. The
 * header gets the summary values, the user header gets the ID and the body gets the date array.
 */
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
        public Invoice(int ID, object ModelClass)
        {
            InitializeComponent();

            // Where is deferred, so each ElementAt(0) below runs the filter again; no matching ID
            // makes ElementAt throw, and with duplicate IDs the first match is used.
            var Data = ((IEnumerable<DataModel.UserModel>)ModelClass).Where(item => item.ID == ID);
            string CaseID = Convert.ToString(Data.ElementAt(0).CaseID);
            string MeasureSum = Convert.ToString(Data.ElementAt(0).MeasureSum);
            // The header shows how many dates the record has, not the dates themselves.
            string CountArray = Convert.ToString(Data.ElementAt(0).arrDate.Count());
            string HardwareVersion = Convert.ToString(Data.ElementAt(0).HardwareVersion);
            string SoftwareVersion = Convert.ToString(Data.ElementAt(0).SoftwareVersion);
            string LastCal = Convert.ToString(Data.ElementAt(0).LastCal);

            InvoiceBody IB = new InvoiceBody(Data.ElementAt(0).arrDate);
            InvoiceUserHeader IH = new InvoiceUserHeader(Data.ElementAt(0).ID);
            InvoiceHeader IHH = new InvoiceHeader(CaseID, MeasureSum, CountArray, HardwareVersion, SoftwareVersion, LastCal);

            GridHeader.Children.Add(IHH);
            UserHeader.Children.Add(IH);
            UserBody.Children.Add(IB);

        }
    }
}
