/*
 * Fills the header's text fields from the six constructor strings and stamps today's date. The
 * values are shown exactly as passed in.
 */
using InvoiceApp.DataModel;
using System;
using System.Windows.Controls;

namespace InvoiceApp
{
    public partial class InvoiceHeader : UserControl
    {
        public InvoiceHeader(string _CaseID, string _MeasureSum, string _CountArray, string _HardwareVersion, string _SoftwareVersion, string _LastCal)
        {
            InitializeComponent();
            CaseID.Text = _CaseID;
            MeasureSum.Text = _MeasureSum;
            MeasureSumArray.Text = _CountArray;
            HardwareVersion.Text = _HardwareVersion;
            SoftwareVersion.Text = _SoftwareVersion;
            LastCal.Text = _LastCal;
            // Today has a zero time part, so the culture-formatted text also shows midnight after
            // the date.
            CurrentDate.Text = Convert.ToString(DateTime.Today);
        }
    }
}
