using System;
using PizzaService.Model;

namespace PizzaService.Entities
{
    /// <summary>
    /// Customer record; each setter raises PropertyChanged only on an actual change.
    /// </summary>
    public class Kunde : ViewModelBase
    {
//################## Fields #####################

        private int _id;
        private String _name;
        private String _vorname;
        private String _straße;
        private String _hausnummer;
        /// <summary>
        /// Kept as a string so codes with leading zeros keep them.
        /// </summary>
        private String _plz;
        private String _ort;
        private String _telefonnummer;
        private String _mail;

//############# Getter / Setter #################

        public int ID
        {
            get
            {
                return _id;
            }
            set
            {
                if(this._id != value)
                {
                    _id = value;
                    this.RaisePropertyChanged(() => this.ID);
                }
            }
        }

        public String Name 
        {
            get
            {
                return _name;
            }
            set
            {
                if (this._name != value)
                {
                    _name = value;
                    this.RaisePropertyChanged(() => this.Name);
                }
            }
        }
        public String Vorname
        {
            get
            {
                return _vorname;
            }
            set
            {
                if (this._vorname != value)
                {
                    _vorname = value;
                    this.RaisePropertyChanged(() => this.Vorname);
                }
            }
        }
        public String Straße
        {
            get
            {
                return _straße;
            }
            set
            {
                if (this._straße != value)
                {
                    _straße = value;
                    this.RaisePropertyChanged(() => this.Straße);
                }
            }
        }
        /// <summary>
        /// String because house numbers can carry letters, as in "12a".
        /// </summary>
        public String Hausnummer
        {
            get
            {
                return _hausnummer;
            }
            set
            {
                if (this._hausnummer != value)
                {
                    _hausnummer = value;
                    this.RaisePropertyChanged(() => this.Hausnummer);
                }
            }
        }
        public String Plz
        {
            get
            {
                return _plz;
            }
            set
            {
                if (this._plz != value)
                {
                    _plz = value;
                    this.RaisePropertyChanged(() => this.Plz);
                }
            }
        }
        public String Ort
        {
            get
            {
                return _ort;
            }
            set
            {
                if (this._ort != value)
                {
                    _ort = value;
                    this.RaisePropertyChanged(() => this.Ort);
                }
            }
        }
        public String Telefonnummer
        {
            get
            {
                return _telefonnummer;
            }
            set
            {
                if (this._telefonnummer != value)
                {
                    _telefonnummer = value;
                    this.RaisePropertyChanged(() => this.Telefonnummer);
                }
            }
        }
        public String Mail
        {
            get
            {
                return _mail;
            }
            set
            {
                if (this._mail != value)
                {
                    _mail = value;
                    this.RaisePropertyChanged(() => this.Mail);
                }
            }
        }

    }
}
