/*
 * Holds one customer's ID, name, contact and address fields, and raises PropertyChanged through
 * ViewModelBase whenever a setter receives a different value, so bound views refresh. The copy
 * constructor gives an independent snapshot. PizzaDAL.UpdateKunde compares that snapshot field by
 * field with the edited instance to decide which columns to write.
 */
using PizzaService.Model;

namespace PizzaService.Entities
{
    public class Kunde : ViewModelBase
    {
        private int m_ID;
        private string m_Name;
        private string m_Vorname;
        private string m_Telefonnummer;
        private string m_PLZ;
        private string m_Ort;
        private string m_Straße;
        private string m_Hausnummer;
        private string m_E_Mail;

        // Constructors
        #region 

        public Kunde() {}
        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="oldCustomer">Old Customer to save the old values</param>
        public Kunde(Kunde oldCustomer)
        {
            // These assignments go through the setters, but a new object has no PropertyChanged
            // subscribers yet, so no notification reaches anyone.
            ID = oldCustomer.ID;
            Name = oldCustomer.Name;
            Vorname = oldCustomer.Vorname;
            Telefonnummer = oldCustomer.Telefonnummer;
            PLZ = oldCustomer.PLZ;
            Ort = oldCustomer.Ort;
            Straße = oldCustomer.Straße;
            Hausnummer = oldCustomer.Hausnummer;
            Mail = oldCustomer.Mail;
        }
        #endregion
        // Properties
        #region 
        public int ID
        {
            get { return m_ID; }
            set { 
                // Only an actual change raises PropertyChanged; assigning the same ID again does
                // nothing.
                if(value != m_ID)
                {
                    m_ID = value;
                    RaisePropertyChanged(() => ID);
                }
            }
        }
        public string Name
        {
            get { return m_Name; }
            set
            {
                // For strings, != compares content, so assigning an equal but separate string
                // raises no event.
                if (value != m_Name)
                {
                    m_Name = value;
                    RaisePropertyChanged(() => Name);
                }
            }
        }
        public string Vorname
        {
            get { return m_Vorname; }
            set
            {
                if (value != m_Vorname)
                {   
                    m_Vorname=value;
                    RaisePropertyChanged(() => Vorname);
                }                
            }
        }
        public string Telefonnummer
        {
            get { return m_Telefonnummer; }
            set
            {
                if (value != m_Telefonnummer)
                {
                    m_Telefonnummer = value;
                    RaisePropertyChanged(() => Telefonnummer);
                }
            }
        }
        public string PLZ
        {
            get { return m_PLZ; }
            set
            {
                if (value != m_PLZ)
                {
                    m_PLZ = value;
                    RaisePropertyChanged(() => PLZ);
                }
            }
        }
        public string Ort
        {
            get { return m_Ort; }
            set
            {
                if (value != m_Ort)
                {
                    m_Ort = value;
                    RaisePropertyChanged(() => Ort);
                }
            }
        }
        public string Straße
        {
            get { return m_Straße; }
            set
            {
                if (value != m_Straße)
                {
                    m_Straße = value;
                    RaisePropertyChanged(() => Straße);
                }
            }
        }
        public string Hausnummer
        {
            get { return m_Hausnummer; }
            set
            {
                if (value != m_Hausnummer)
                {
                    m_Hausnummer = value;
                    RaisePropertyChanged(() => Hausnummer);
                }
            }
        }
        public string Mail
        {
            // Backed by m_E_Mail; the property is named Mail, like the column that PizzaDAL reads
            // and writes.
            get { return m_E_Mail; }
            set
            {
                if (value != m_E_Mail)
                {
                    m_E_Mail = value;
                    RaisePropertyChanged(() => Mail);
                }
            }
        }
        #endregion
    }
}
