/*
 * Reads a device's measurement XML export and turns it into UserModel records. GetUserCount is the
 * entry point: it loads the file, checks the header counters and compares the format code against
 * _DocumentID. It then gathers every dated measurement from the numbered UserDate elements and
 * builds one UserModel per numbered UserCounter element, with that user's dates attached. It also
 * stores the file name, which Read and GetUserData later load again. ConvertToDate turns integer
 * dates, read as hexadecimal digits, into day.month.year text, and ConvertToTime turns measurement
 * counts into durations.
 */
using InvoiceApp.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;

namespace InvoiceApp.XmlReader
{
    class Reader

    {
        private string _Filename;

        private int _ID;

        private int _MeasureTime;

        private int _MeasureSum;

        private DateTime _Date;

        // Nur Lesbar, da Document ID Umgebungsabhänging 
        public readonly int _DocumentID = 165;

        private XmlDocument _Doc;

        private XmlDocument _CompletXML;

        private XmlDocument _HeaderNode;

        private XmlDocument _ChildNode;

        private XmlDocument _CountUser;

        private XmlDocument _CountData;

        
        /// <summary>
        /// Null until GetUserCount stores a path; Read and GetUserData load whatever path it last
        /// stored.
        /// </summary>
        public string Filename
        {
            get { return _Filename;}
        }

        public  int ID
        {
            get { return _ID; }
            set {_ID = value;}
        }

        public int MeasureTime
        {
            get { return _MeasureTime; }
            set { _MeasureTime = value; }
        }

        public int MeasureSum
        {
            get { return _MeasureSum; }
            set { _MeasureSum = value; }
        }

        public DateTime Date
        {
            get { return _Date; }
            set { _Date = value;}
        }

        public XmlDocument Doc
        {
            get { return _Doc; }
            set { _Doc = value; }
        }

        public XmlDocument CompletXML
        {
            get { return _CompletXML; }
            set { _CompletXML = value; }
        }
        

        /// <summary>
        /// Prints the root element to the console, then the first five child nodes of the root. The
        /// nodes are taken by position rather than by name, so the file must have at least five
        /// root children in that order.
        /// </summary>
        public void Read()
        {
           Doc = new XmlDocument();

            try
            {
                Doc.Load(Filename);
            }
            catch(System.IO.FileNotFoundException)
            {
                // Only a missing file is caught here; other load errors propagate to the caller.
                Console.WriteLine("Not Found");

                return;
            }

            Console.WriteLine(Doc.DocumentElement.OuterXml);

            XmlNode DocCheckNode = Doc.DocumentElement.FirstChild;

            Console.WriteLine("Header : ");

            Console.WriteLine(DocCheckNode.OuterXml);

            XmlNode DocCountUser = DocCheckNode.NextSibling;

            Console.WriteLine("User Count: ");

            Console.WriteLine(DocCountUser.OuterXml);

            XmlNode DocCountUserData = DocCountUser.NextSibling;

            Console.WriteLine("User Data: ");

            Console.WriteLine(DocCountUserData.OuterXml);

            XmlNode DocCheckDirectory = DocCountUserData.NextSibling;

            Console.WriteLine("Directory : ");

            Console.WriteLine(DocCheckDirectory.OuterXml);

            XmlNode DocCheckMeasure = DocCheckDirectory.NextSibling;

            Console.WriteLine("Measuremnt : ");

            Console.WriteLine(DocCheckMeasure.OuterXml);



        }

        //Get User Counter
        public IEnumerable<UserModel> GetUserCount(string Filename)
        {
            XmlDocument Doc = new XmlDocument();

            // GetUserData() and Read() load the file named here.
            _Filename = Filename;
            
            try 
            { 
                // Each handled failure shows a message box and returns null, so callers must check
                // for null; any other exception, such as a missing directory, propagates.
                Doc.Load(Filename);
            }
            catch(System.IO.FileNotFoundException)
            {
                System.Windows.MessageBox.Show("Datei im Verzeichnis : " + Filename + " wurde nicht gefunden");

                return null;
            }
            catch (System.Xml.XmlException)
            {
                System.Windows.MessageBox.Show("Datei : " + Filename + "Dokument ist nicht lesbar");

                return null;
            }
            catch(System.NotSupportedException)
            {
                System.Windows.MessageBox.Show("Falsches Format");
                return null;
            }

            //Header / Counter User Node auswählen
            XmlNode CounterUserNode = Doc.SelectSingleNode("//Header/CounterUser");

            //Counter Date Node auswählen
            XmlNode CounterDateNode = Doc.SelectSingleNode("//Header/CounterDate");
            
            //Case ID Node auswählen
            XmlNode SerialNumberNode = Doc.SelectSingleNode("//Header/SerialNumber");

            //Hardware Version Node auswählen
            XmlNode HardwareVersionNode = Doc.SelectSingleNode("//Header/HardwareVersion");

            //Software Version Node auswählen
            XmlNode SoftwareVersionNode = Doc.SelectSingleNode("//Header/SoftwareVersion");

            //Hardware LastCal Node auswählen
            XmlNode LastCalNode = Doc.SelectSingleNode("//Header/CalDate");

            // Document ID Node auswählen 
            XmlNode CodeNode = Doc.SelectSingleNode("//Header/Code");

            // Fehlahndlung falsches Format

            if (CounterUserNode == null || CounterDateNode == null || CodeNode == null)
            {
                System.Windows.MessageBox.Show("Falsches Format oder falsche Datensätze");

                return null;
            }
            // Anzahl der Datensätze 
            int CounterUserValue = int.Parse(CounterUserNode.InnerText);

            // int.Parse throws on non-numeric counter text; CounterDate is the number of UserDate
            // elements read below, CounterUserValue the number of UserCounter elements.
            int CounterDate = int.Parse(CounterDateNode.InnerText);

            int DocumentID = int.Parse(CodeNode.InnerText);
            
            // Inner Texte der einzelnen Nodes
            string CaseID = SerialNumberNode.InnerText;
            
            // SerialNumber, HardwareVersion, SoftwareVersion and CalDate are not null-checked
            // above, so each must exist in the header.
            string HardwareVersion = HardwareVersionNode.InnerText;
            
            string SoftwareVersion = SoftwareVersionNode.InnerText;
            
            // CalDate is stored as an integer and rendered by ConvertToDate, like the measurement
            // dates.
            string LastCal = ConvertToDate(Convert.ToInt32(LastCalNode.InnerText));

            List<UserModel> UserCount = new List<UserModel>();

            List<UserDataModel> UserData = new List<UserDataModel>();

            //Formatprüfung mit XML Datei, wenn nicht übereinstimmend  werden keine weiteren Daten ausgelesen 
            if (DocumentID != _DocumentID || DocumentID == 0)
            {
                // This format check runs only after every header value has been parsed, so a
                // non-numeric CalDate throws before an incompatible file is reported.
                System.Windows.MessageBox.Show("Achtung XML nicht kompatibel    " + Filename);
                return null;
            }

            // Element names carry a 1-based index: CounterDate 3 reads UserDate1, UserDate2 and
            // UserDate3. The counter must not exceed the number of elements present.
            for (int i = 1; i <= CounterDate; ++i)
            {
                XmlNode UserCounterData = Doc.SelectSingleNode("//UserDate/UserDate" + i.ToString() + "/Number");

                XmlNode UserCounterMeasureDate = Doc.SelectSingleNode("//UserDate/UserDate" + i.ToString() + "/MeasureDate");

                int UserCountID = Convert.ToInt32(UserCounterData.InnerText);

                string UserDate = ConvertToDate(Convert.ToInt32(UserCounterMeasureDate.InnerText));

                // Dates keep file order, and each user's dates are later listed in this order.
                UserData.Add(new UserDataModel() { ID = UserCountID, Date = UserDate });

            }

            // Position is the 1-based index i, so UserCounter2 becomes Position 2 whatever its
            // Number holds.
            for (int i = 1; i <= CounterUserValue; ++i)
            {
               
             XmlNode ID = Doc.SelectSingleNode("//UserCounter/UserCounter" + i.ToString() + "/Number");

             XmlNode MeasurementTime = Doc.SelectSingleNode("//UserCounter/UserCounter" + i.ToString() + "/CounterTime");

             XmlNode MeasurementSum = Doc.SelectSingleNode("//UserCounter/UserCounter" + i.ToString() + "/CounterMeasure");

                int UserCountID = Convert.ToInt32(ID.InnerText);

                // CounterMeasure feeds MeasureSum, while CounterTime is converted separately by
                // ConvertToTime in the initializer.
                int UserMeasurementCount = Convert.ToInt32(MeasurementSum.InnerText);

                List<string> DateChain = new List<string>();

                List<string> DateChainWithoutMarker = new List<string>();


                // A deferred query: every Count() and ElementAt() call below runs it again,
                // scanning UserData each time.
                IEnumerable<string> UserMeasureDateList =
                   UserData.Where(item => item.ID == UserCountID).Select(item => item.Date);

                // Both stay empty when the user has no dates, and LastDate also stays empty when
                // there is exactly one date.
                string FirstDate ="";

                string LastDate = "";

                string[] arrDate = new string[UserMeasureDateList.Count()];

                for (int j = 0; j < UserMeasureDateList.Count(); ++j)
                {

                    // Index 0 sets FirstDate and each later index overwrites LastDate; for dates
                    // A, B, C, FirstDate ends as A and LastDate as C.
                    if (j <= 0)

                    { FirstDate = UserMeasureDateList.ElementAt(j); }

                    else if (j >= 1 && j < UserMeasureDateList.Count())

                    { LastDate = UserMeasureDateList.ElementAt(j); }


                   // Builds the numbered form: the second date d becomes "2)  d", with two spaces,
                   // while DateChainWithoutMarker keeps d alone.
                   var ListDateString = (j+1).ToString() + ")  " + UserMeasureDateList.ElementAt(j);
                   
                   DateChain.Add(ListDateString); 

                   DateChainWithoutMarker.Add(UserMeasureDateList.ElementAt(j));

                   arrDate[j] = ListDateString;

                    if(DateChain[j].Count() == 0)
                    {
                        DateChain.Add("N/A");

                        arrDate[0] = "N/A";

                        break;
                    }
                    
                }
                          
                // Header values are copied into each record, so every user from one file shares
                // CaseID, both versions and LastCal.
                UserCount.Add(new UserModel()
                {
                    Position = i,
                    ID = UserCountID,
                    MeasureSum = UserMeasurementCount,
                    MeasureTime = ConvertToTime(MeasurementTime.InnerText),
                    arrDate = arrDate,
                    DateChain = DateChain,
                    DateChainWM = DateChainWithoutMarker,
                    FirstDate = FirstDate,
                    LastDate = LastDate,
                    CaseID = CaseID,
                    HardwareVersion = HardwareVersion,
                    SoftwareVersion = SoftwareVersion,
                    LastCal = LastCal
                    


                }) ;

  
            }

            // Returns an empty list when CounterUser is 0.
            return UserCount;
            
        }

        /// <summary>
        /// Lists every dated measurement in the file, unfiltered by user and unchecked against the
        /// format code; null when the file is missing or its header lacks a counter.
        /// </summary>
        public IEnumerable<UserDataModel> GetUserData()
        {
            // Loads Filename again, so GetUserCount must have run first to set it.
            XmlDocument Doc = new XmlDocument();

            try
            {
                Doc.Load(Filename);
            }
            catch (System.IO.FileNotFoundException)
            {
                Console.WriteLine("Not Found");

                return null;
            }

            XmlNode CounterUserNode = Doc.SelectSingleNode("//Header/CounterUser");

            XmlNode CounterDateNode = Doc.SelectSingleNode("//Header/CounterDate");

            if (CounterUserNode == null || CounterDateNode == null)
            {
                return null;
            }

            int CounterUser = int.Parse(CounterUserNode.InnerText);

            int CounterDate = int.Parse(CounterDateNode.InnerText);


            List<UserDataModel> UserData = new List<UserDataModel>();

            // Same numbered UserDate walk as in GetUserCount; CounterDate must not exceed the
            // number of UserDate elements present.
            for (int i = 1; i <= CounterDate; ++i)
            {
                XmlNode UserCounterData = Doc.SelectSingleNode("//UserDate/UserDate" + i.ToString() + "/Number");

                int UserMeasureDate = Convert.ToInt32(Doc.SelectSingleNode("//UserDate/UserDate" + i.ToString() + "/MeasureDate").InnerText);


                int UserCountID = Convert.ToInt32(UserCounterData.InnerText);


                UserData.Add(new UserDataModel() { ID = UserCountID, Date = ConvertToDate(UserMeasureDate) });

            }

            return UserData;
        }

        /// <summary>
        /// Treats the integer's lowercase hexadecimal digits as DDMMYYYY. With 8 digits, hex text
        /// 1a2b3c4d gives "1a.2b.3c4d"; with 7 digits the day has one digit and gains a leading
        /// zero, so hex text 1234567 gives "01.23.4567".
        /// </summary>
        public string ConvertToDate(int Date)
        {
            string HexDate;

            HexDate = Date.ToString("x");

            int valueCount = HexDate.Length;

            char[] Year = new char[4];

            char[] Month = new char[2];

            char[] Day = new char[2];

            char[] FormattedDate = new char[10];

            // Any length other than 7 or 8 leaves Day, Month and Year as '\0' characters, so only
            // the two dots are readable in the result.
            if (valueCount == 7)
            {
                HexDate.CopyTo(3, Year, 0, 4);

                HexDate.CopyTo(1, Month, 0, 2);

                // Copies the single day digit into Day[1]; Day[0] is then set to '0' to pad it.
                HexDate.CopyTo(0, Day, 1, 1);

                Day[0] = '0';
            }

            if (valueCount == 8)
            {
                HexDate.CopyTo(4, Year, 0, 4);

                HexDate.CopyTo(2, Month, 0, 2);

                HexDate.CopyTo(0, Day, 0, 2);

            }

            FormattedDate[0] = Day[0];

            FormattedDate[1] = Day[1];

            FormattedDate[2] = '.';

            FormattedDate[3] = Month[0];

            FormattedDate[4] = Month[1];

            FormattedDate[5] = '.';

            FormattedDate[6] = Year[0];

            FormattedDate[7] = Year[1];

            FormattedDate[8] = Year[2];

            FormattedDate[9] = Year[3];

            return new string(FormattedDate);
        }

        /// <summary>
        /// For example, "5" gives 5 × 30 / 60 = 2.5 minutes, which TimeSpan formats as "00:02:30";
        /// non-numeric text makes int.Parse throw.
        /// </summary>
        public string ConvertToTime(string Time)
        {
            // eine Messung hat 30 Sekunden 
            return TimeSpan.FromMinutes((int.Parse(Time) * 30f) / 60f).ToString();
        }



    }

}
