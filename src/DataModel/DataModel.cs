/*
 * Holds the per-user records that Reader builds from a measurement XML file. UserModel carries one
 * user's counters, the user's measurement dates in several forms, and device header values that
 * are copied into every record. UserDataModel is a single dated measurement tied to a user by ID,
 * and Reader uses it to group dates per user. Only IsSelected raises PropertyChanged, so a binding
 * sees later changes to that property alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace InvoiceApp.DataModel
{
    class UserModel  : INotifyPropertyChanged
    {
        #region Event Handling

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }
        #endregion

        #region Properties
        private int _Position;

        private int _ID;

        private int _MeasureSum;

        private string _MeasureTime;

        /// <summary>
        /// Fixed at two slots, and used only by the indexer, not by the arrDate property.
        /// </summary>
        private string[] _arrDate = new string[2];

        private IEnumerable<string> _DateChain;

        private IEnumerable<string> _DateChainWM;

        private string _FirstDate;

        private string _LastDate;

        private int _MeasureAfterLastCal;

        private bool _isSelected;

        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

       
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public int MeasureSum
        {
            get { return _MeasureSum; }
            set { _MeasureSum = value; }
        }

        public string MeasureTime
        {
            get { return _MeasureTime; }
            set { _MeasureTime = value; }
        }


        /// <summary>
        /// Reader assigns one entry per dated measurement of this user, each in numbered form: a
        /// marker such as "1)  " followed by the date.
        /// </summary>
        public string[] arrDate { get; set; }

        /// <summary>
        /// Index must be 0 or 1 because _arrDate always has two slots; the arrDate property is a
        /// separate array and is not read here.
        /// </summary>
        public string this[int Index]
        {
            get
            {
                if (_arrDate.Length == 0)
                {
                    _arrDate[0] = "N/A";
                    
                    return _arrDate[0];
                }

                else
                {
                    return _arrDate[Index];
                }  
            }

            set
            {
                _arrDate[Index] = value;
            }
        }

        /// <summary>
        /// Holds numbered date strings as in arrDate; DateChainWM holds the same dates without the
        /// numbering prefix.
        /// </summary>
        public IEnumerable<string> DateChain
        {
            get { return _DateChain; }
            set { _DateChain = value; }
        }

        public IEnumerable<string> DateChainWM
        {
            get { return _DateChainWM; }
            set { _DateChainWM = value; }
        }

        /// <summary>
        /// FirstDate is the user's first-listed date and LastDate the final one; Reader leaves
        /// LastDate empty when the user has a single date.
        /// </summary>
        public string FirstDate
        {
            get { return _FirstDate; }
            set { _FirstDate = value; }
        }

        public string LastDate
        {
            get { return _LastDate; }
            set { _LastDate = value; }
        }

        /// <summary>
        /// Device header values; Reader copies the same four values into every UserModel from one
        /// file.
        /// </summary>
        private string _CaseID;

        private string _HardwareVersion;

        private string _SoftwareVersion;

        private string _LastCal;


        public string CaseID
        {
            get { return _CaseID; }
            set { _CaseID = value; }
        }
        public string HardwareVersion
        {
            get { return _HardwareVersion; }
            set { _HardwareVersion = value; }
        }
        public string SoftwareVersion
        {
            get { return _SoftwareVersion; }
            set { _SoftwareVersion = value; }
        }
        public string LastCal
        {
            get { return _LastCal; }
            set { _LastCal = value; }
        }
        /// <summary>
        /// Counts the entries in arrDate; for example, a user with three dated measurements yields
        /// 3.
        /// </summary>
        public int MeasureSumAfterLastCal
        {
            get { return Enumerable.Count(arrDate); }
           
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                // Raised with a literal name, so renaming the property also needs this string
                // changed.
                OnChanged("IsSelected");
            }
        }

        #endregion
    }

    /// <summary>
    /// One dated measurement; its ID matches the UserModel.ID of the user it belongs to.
    /// </summary>
    class UserDataModel
    {
        private int _ID;

        private string _Date;

        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public string Date
        {
            get { return _Date; }
            set { _Date = value; }
        }
    }
}
