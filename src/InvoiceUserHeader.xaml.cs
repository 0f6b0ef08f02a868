/*
 * Shows a user's ID as text, written into the UserID element once InitializeComponent has created
 * it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace InvoiceApp
{
    /// <summary>
    /// Interaktionslogik für InvoiceUserHeader.xaml
    /// </summary>
    public partial class InvoiceUserHeader : UserControl
    {
        public InvoiceUserHeader(int ID)
        {
            InitializeComponent();
            UserID.Text = Convert.ToString(ID);
        }
    }
}
