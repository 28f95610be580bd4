/*
 * Loads customers, dishes, ingredients and extra ingredients from a MySQL database into in-memory
 * collections, and writes customer inserts, updates and deletes back to it. Each collection
 * property loads its data on first read and keeps it until its setter replaces it. The dish load
 * first needs the ingredient collection and the dish–ingredient link rows, so that it can attach
 * ingredient objects to each dish. Every database call opens its own connection from the stored
 * connection string. Load failures are reported through ExceptionEv and rethrown, while the
 * customer write methods report, try a rollback and return false instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;
using PizzaService.Entities;
using PizzaService.Events;

namespace PizzaService.Connector
{
    class PizzaDAL
    {
        /// <summary>
        /// Used to open a fresh connection for each call; no connection is held between calls.
        /// </summary>
        private string m_ConnectionString;

        /// <summary>
        /// Subscribers receive only message text; the Exception property of the ExceptionEvent they
        /// get is never set here.
        /// </summary>
        public event ExceptionEventHandler ExceptionEv;
        public delegate void ExceptionEventHandler(object sender,ExceptionEvent e);

        protected void RaiseExceptionEvent(string exceptionText)
        {
            // With no subscriber nothing is raised, and errors then show only as a rethrown
            // exception or a false return value.
            if (ExceptionEv != null)
            {
                ExceptionEv(this, new ExceptionEvent(exceptionText));   
            }
        }

        /// <summary>
        /// These caches are null until first loaded, and a null cache makes its property getter
        /// query the database. Setting a property to null therefore forces a reload on the next
        /// read.
        /// </summary>
        private ObservableCollection<Kunde> m_Kunden;
        private List<Speise> m_Speisen;
        private ObservableCollection<Zutat> m_Zutaten;
        private List<ExtraZutat> m_ExtraZutaten;

        public ObservableCollection<Kunde> Kunden
        {
            get
            {
                if(m_Kunden == null)
                {
                    // generateKundenModel stores the collection through the Kunden setter itself,
                    // so its return value is not needed here.
                    generateKundenModel();
                }
                return m_Kunden;
            }
            set { m_Kunden= value; }
        }

        public List<Speise> Speisen
        {
            get
            {
                if(m_Zutaten == null)
                {
                    //Zwingt den Speisen Generator zuerst die Zutaten zu holen
                    generateZutatenModel();
                }
                if (m_Speisen == null)
                {
                    // If this load throws, m_Speisen stays null, so the next read tries the whole
                    // load again.
                    generateSpeisenModel();
                }
                return m_Speisen;
            }
            set { m_Speisen= value; }
        }

        public ObservableCollection<Zutat> Zutaten
        {
            get
            {
                if(m_Zutaten == null)
                {
                    generateZutatenModel();
                }
                return m_Zutaten;
            }
            set { m_Zutaten = value; }
        }

        public List<ExtraZutat> ExtraZutaten
        {
            get
            {
                if(m_ExtraZutaten == null)
                {
                    generateExtraZutatenModel();
                }
                return m_ExtraZutaten;
            }
            set { m_ExtraZutaten=value; }
        }

        public PizzaDAL(string connectionString)
        {
            m_ConnectionString = connectionString;
        }

        #region Get the Collections or throw Exceptions respectively to errors

        /// <summary>
        /// Reads each kunden row by column position, so the table's columns must come in the order
        /// ID, Name, Vorname, Telefonnummer, Mail, PLZ, Ort, Straße, Hausnummer; any other order
        /// misassigns fields or throws on a type mismatch.
        /// </summary>
        private ObservableCollection<Kunde> generateKundenModel()
        {
            using (MySqlConnection myConnection = new MySqlConnection(m_ConnectionString))
            {
                // Open runs before the try, so a connection failure propagates without raising
                // ExceptionEv.
                myConnection.Open();
                using (MySqlCommand myCommand = myConnection.CreateCommand())
                {
                    // get Customers from Database pizza_service
                    myCommand.CommandText = "SELECT * FROM kunden";
                    try
                    {
                        using (MySqlDataReader myReader = myCommand.ExecuteReader())
                        {
                            Kunde customer;
                            ObservableCollection<Kunde> custColl = new ObservableCollection <Kunde>();
                            while (myReader.Read())
                            {
                                customer = new Kunde();
                                customer.ID = myReader.GetInt32(0);
                                customer.Name = myReader.GetString(1);
                                customer.Vorname = myReader.GetString(2);
                                customer.Telefonnummer = myReader.GetString(3);
                                customer.Mail = myReader.GetString(4);
                                customer.PLZ = myReader.GetString(5);
                                customer.Ort = myReader.GetString(6);
                                customer.Straße = myReader.GetString(7);
                                customer.Hausnummer = myReader.GetString(8);

                                custColl.Add(customer);
                            }

                            // Set Attribute (for activating the Observable Collection so that the properties are set right)
                            this.Kunden = custColl;
                            return custColl;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Forward the Exception to the Logger
                        RaiseExceptionEvent(ex.Message);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the dish list in three steps: link rows from speisenzutaten, then the dishes
        /// themselves, then attaching ingredients to them. m_Speisen is assigned only after all
        /// steps succeed, so a failure leaves the previous value (null on the first load) in place.
        /// </summary>
        private void generateSpeisenModel()
        {
            // This call sits outside the try; generateSpeiseZutaten already reports its own
            // failures, so they are not reported twice.
            List<SpeiseZutaten> spZu = generateSpeiseZutaten();
            List<Speise> speisen = new List<Speise>();

            try
            {
                using (MySqlConnection myConnection = new MySqlConnection(m_ConnectionString))
                using (MySqlCommand myCommand = myConnection.CreateCommand())
                {
                    // getSpeisen
                    myCommand.CommandText = "SELECT * FROM speisen";
                    myConnection.Open();

                    using (MySqlDataReader myReader = myCommand.ExecuteReader())
                    {
                        while (myReader.Read())
                        {
                            Speise speise = new Speise();
                            // Columns by position: 0 ID, 1 type code, 2 name, 3 small price, 4
                            // large price.
                            speise.ID = myReader.GetInt32(0);
                            speise.Name = myReader.GetString(2);
                            speise.Preis_klein = myReader.GetDecimal(3);
                            speise.Preis_groß = myReader.GetDecimal(4);
                            // The type code maps 0 to Salat, 1 to Pizza and 2 to Pasta. A row with
                            // code 3, for example, throws and aborts the whole load instead of
                            // skipping that row.
                            switch (myReader.GetInt32(1))
                            {
                                case 0:
                                    speise.Typ = Speise.SpeiseTyp.Salat;
                                    break;
                                case 1:
                                    speise.Typ = Speise.SpeiseTyp.Pizza;
                                    break;
                                case 2:
                                    speise.Typ = Speise.SpeiseTyp.Pasta;
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException("Nur SpeiseTyp von 0-2 erlaubt");
                            }
                            speisen.Add(speise);
                        }
                    }
                }

                // Needs m_Zutaten to be loaded already, which the Speisen getter ensures before
                // this method runs; a null m_Zutaten would make the innermost foreach in
                // addZutatenToSpeisen throw.
                addZutatenToSpeisen(speisen, spZu);
                m_Speisen = speisen;
            }
            catch (Exception ex)
            {
                RaiseExceptionEvent(ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Adds to each Speise a List<Zutat> where the neccessary Zutaten are saved
        /// </summary>
        /// <param name="speisen">Generates List of "Speisen"</param>
        /// <param name="speiseZutaten">Dependency for generating the List<Zutat> in each Speise</param>
        private void addZutatenToSpeisen(List<Speise> speisen, List<SpeiseZutaten> speiseZutaten)
        {
            // For each link row this scans all dishes and all ingredients by ID, so the work grows
            // with links × dishes × ingredients. Example: link rows (1,3) and (1,5) give the dish
            // with ID 1 the ingredients 3 and 5, in link-row order. A duplicate link row adds the
            // same ingredient twice. A link to an unknown dish adds nothing, and a link to an
            // unknown ingredient still creates that dish's empty list.
            foreach (SpeiseZutaten spz in speiseZutaten)
            {
                foreach (Speise s in speisen)
                {
                    if (s.ID == spz.SpeiseID)
                    {
                        // Create List to save stuff if the Model wasn't generated yet
                        if (s.Zutaten == null)
                        {
                            s.Zutaten = new List<Zutat>();                            
                        }

                        // search for each Zutat to add it to the Speise
                        foreach (Zutat zutat in m_Zutaten)
                        {
                            if (zutat.ID == spz.ZutatID)
                            {
                                s.Zutaten.Add(zutat);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads ID and name from columns 0 and 1 of zutaten. Only the row reading sits inside the
        /// try, so failures in Open or ExecuteReader propagate without raising ExceptionEv.
        /// </summary>
        private void generateZutatenModel()
        {
            using (MySqlConnection myConnection = new MySqlConnection(m_ConnectionString))
            using (MySqlCommand myCommand = myConnection.CreateCommand())
            {
                // getZutaten
                myCommand.CommandText = "SELECT * FROM zutaten";
                myConnection.Open();

                using (MySqlDataReader myReader = myCommand.ExecuteReader())
                {
                    try
                    {
                        ObservableCollection<Zutat> zutaten = new ObservableCollection<Zutat>();
                        while (myReader.Read())
                        {
                            zutaten.Add(new Zutat() { ID = myReader.GetInt32(0), Name = myReader.GetString(1) });
                        }
                        // Assigned only after all rows are read, so a failure partway through
                        // leaves m_Zutaten null.
                        m_Zutaten = zutaten;
                    }
                    catch (Exception ex)
                    {
                        RaiseExceptionEvent(ex.Message);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the raw dish–ingredient pairs, with the dish ID in column 0 and the ingredient
        /// ID in column 1. Nothing is cached, so every dish load reads them again.
        /// </summary>
        private List<SpeiseZutaten> generateSpeiseZutaten()
        {
            using (MySqlConnection myConnection = new MySqlConnection(m_ConnectionString))
            using (MySqlCommand myCommand = myConnection.CreateCommand())
            {
                myCommand.CommandText = "SELECT * FROM speisenzutaten";
                try
                {
                    myConnection.Open();

                    using (MySqlDataReader myReader = myCommand.ExecuteReader())
                    {
                        List<SpeiseZutaten> speZu = new List<SpeiseZutaten>();
                        while (myReader.Read())
                        {
                            speZu.Add(new SpeiseZutaten() { SpeiseID = myReader.GetInt32(0), ZutatID = myReader.GetInt32(1) });
                        }
                        return speZu;
                    }
                }
                catch (Exception ex)
                {
                    RaiseExceptionEvent(ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reads ID, name and price from columns 0 to 2 of extra_zutaten; m_ExtraZutaten is set
        /// only after every row has been read.
        /// </summary>
        private void generateExtraZutatenModel()
        {
            using (MySqlConnection myConnection = new MySqlConnection(m_ConnectionString))
            using (MySqlCommand myCommand = myConnection.CreateCommand())
            {
                myCommand.CommandText = "SELECT * FROM extra_zutaten";
                try
                {
                    myConnection.Open();

                    using (MySqlDataReader myReader = myCommand.ExecuteReader())
                    {
                        List<ExtraZutat> extraZutaten = new List<ExtraZutat>();
                        while (myReader.Read())
                        {
                            extraZutaten.Add(new ExtraZutat()
                            {
                                ID = myReader.GetInt32(0),
                                Name = myReader.GetString(1),
                                Preis = myReader.GetDecimal(2)
                            });
                        }
                        m_ExtraZutaten = extraZutaten;
                    }
                }
                catch (Exception ex)
                {
                    RaiseExceptionEvent(ex.Message);
                    throw;
                }
            }
        }
        #endregion

        #region Database Functions

        /// <summary>
        /// Writes only the fields that differ between oldCustomer and newCustomer, one UPDATE per
        /// field, inside one transaction, so either all changes are stored or none. The row is
        /// chosen by newCustomer.ID; oldCustomer.ID is never read. Example: if only Name and Ort
        /// differ, two UPDATEs run and then commit; if nothing differs, an empty transaction
        /// commits and true is returned.
        /// </summary>
        internal bool UpdateKunde(Kunde oldCustomer, Kunde newCustomer)
        {
            using (MySqlConnection myConnection = new MySqlConnection(m_ConnectionString))
            using (MySqlCommand myCommand = myConnection.CreateCommand())
            {
                // Parameters accumulate on this single command across the UPDATEs. Each field uses
                // its own parameter name so they never collide, and all of them share @id.
                myCommand.Parameters.AddWithValue("@id", newCustomer.ID);

                MySqlTransaction myTransaction = null;
                try
                {
                    myConnection.Open();

                    // Start a local transaction
                    myTransaction = myConnection.BeginTransaction();

                    // Must assign both transaction object and connection
                    // to Command object for a pending local transaction
                    myCommand.Connection = myConnection;
                    myCommand.Transaction = myTransaction;

                    // Compare each property / execute each querry seperatly to
                    // keep track of the exceptions and roll back right 
                    if (oldCustomer.Name != newCustomer.Name)
                    {
                        myCommand.CommandText = "UPDATE kunden SET Name=@NameValue WHERE ID = @id";
                        myCommand.Parameters.AddWithValue("@NameValue", newCustomer.Name);
                        myCommand.ExecuteNonQuery();
                    }
                    if (oldCustomer.Vorname != newCustomer.Vorname)
                    {
                        myCommand.CommandText = "UPDATE kunden SET Vorname = @VornameValue WHERE ID = @id";
                        myCommand.Parameters.Add("@VornameValue", MySqlDbType.VarChar).Value = newCustomer.Vorname;
                        myCommand.ExecuteNonQuery();
                    }
                    if (oldCustomer.Straße != newCustomer.Straße)
                    {
                        myCommand.CommandText = "UPDATE kunden SET Straße = @Straße WHERE ID = @id";
                        myCommand.Parameters.Add("@Straße", MySqlDbType.VarChar).Value = newCustomer.Straße;
                        myCommand.ExecuteNonQuery();
                    }
                    if (oldCustomer.Hausnummer != newCustomer.Hausnummer)
                    {
                        myCommand.CommandText = "UPDATE kunden SET Hausnummer = @Hausnummer WHERE ID = @id";
                        myCommand.Parameters.Add("@Hausnummer", MySqlDbType.VarChar).Value = newCustomer.Hausnummer;
                        myCommand.ExecuteNonQuery();
                    }
                    if (oldCustomer.Ort != newCustomer.Ort)
                    {
                        myCommand.CommandText = "UPDATE kunden SET Ort = @Ort WHERE ID = @id";
                        myCommand.Parameters.Add("@Ort", MySqlDbType.VarChar).Value = newCustomer.Ort;
                        myCommand.ExecuteNonQuery();
                    }
                    if (oldCustomer.PLZ != newCustomer.PLZ)
                    {
                        myCommand.CommandText = "UPDATE kunden SET PLZ = @PLZ WHERE ID = @id";
                        myCommand.Parameters.Add("@PLZ", MySqlDbType.VarChar).Value = newCustomer.PLZ;
                        myCommand.ExecuteNonQuery();
                    }
                    if (oldCustomer.Telefonnummer != newCustomer.Telefonnummer)
                    {
                        myCommand.CommandText = "UPDATE kunden SET Telefonnummer = @Telefonnummer WHERE ID = @id";
                        myCommand.Parameters.Add("@Telefonnummer", MySqlDbType.VarChar).Value = newCustomer.Telefonnummer;
                        myCommand.ExecuteNonQuery();
                    }
                    if (oldCustomer.Mail != newCustomer.Mail)
                    {
                        myCommand.CommandText = "UPDATE kunden SET Mail = @Mail WHERE ID = @id";
                        myCommand.Parameters.Add("@Mail", MySqlDbType.VarChar).Value = newCustomer.Mail;
                        myCommand.ExecuteNonQuery();
                    }//if
                    // Reached only if every UPDATE that ran succeeded.
                    myTransaction.Commit();
                }
                catch (Exception)
                {
                    // The original exception is not passed on; callers see only this fixed text
                    // and the false return value.
                    RaiseExceptionEvent("Could not Update Customer, Trying Rollback");
                    // Attempt to roll back the transaction
                    try
                    {
                        if (myTransaction != null)
                        {
                            myTransaction.Rollback();
                        }
                    }
                    catch (MySqlException ex2)
                    {
                        if (myTransaction.Connection != null)
                        {
                            RaiseExceptionEvent("An exception of type " + ex2.GetType() +
                                " was encountered while attempting to roll back the transaction.");
                        }
                    }
                    // Returns false instead of rethrowing, unlike the load methods.
                    return false;
                }// Exception

            }// using

            // success
            return true;
        }// Update Kunde

        /// <summary>
        /// Inserts newkunde as a new row inside a transaction and returns false on any failure,
        /// after a rollback attempt. Like the other write methods, it leaves the cached Kunden
        /// collection unchanged.
        /// </summary>
        internal bool CreateKunde(Kunde newkunde)
        {

            using (MySqlConnection myConnection = new MySqlConnection(m_ConnectionString))
            using (MySqlCommand myCommand = myConnection.CreateCommand())
            {
                myCommand.Parameters.AddWithValue("@id", newkunde.ID);
                myCommand.Parameters.AddWithValue("@Name", newkunde.Name);
                myCommand.Parameters.AddWithValue("@Vorname", newkunde.Vorname);
                myCommand.Parameters.AddWithValue("@Telefonnummer", newkunde.Telefonnummer);
                myCommand.Parameters.AddWithValue("@Mail", newkunde.Mail);
                myCommand.Parameters.AddWithValue("@PLZ", newkunde.PLZ);
                myCommand.Parameters.AddWithValue("@Ort", newkunde.Ort);
                myCommand.Parameters.AddWithValue("@Straße", newkunde.Straße);
                myCommand.Parameters.AddWithValue("@Hausnummer", newkunde.Hausnummer);

                MySqlTransaction myTransaction = null;
                try
                {
                    myConnection.Open();

                    myTransaction = myConnection.BeginTransaction();

                    myCommand.Connection = myConnection;
                    myCommand.Transaction = myTransaction;

                    // ID is inserted as NULL, so the stored row's ID is not taken from
                    // newkunde.ID, and newkunde is not given that ID afterwards.
                    myCommand.CommandText = "INSERT INTO `pizza_service`.`kunden` (`ID`, `Name`, `Vorname`, `Telefonnummer`, `Mail`, `PLZ`, `Ort`, `Straße`, `Hausnummer`) \r\n                VALUES (NULL, @Name, @Vorname, @Telefonnummer, @Mail, @PLZ, @Ort, @Straße, @Hausnummer);";
                    myCommand.ExecuteNonQuery();

                    myTransaction.Commit();
                }
                catch (Exception)
                {
                    RaiseExceptionEvent("Could not Create Customer, Trying Rollback");
                    // Attempt to roll back the transaction
                    try
                    {
                        if (myTransaction != null)
                        {
                            myTransaction.Rollback();
                        }
                    }
                    catch (MySqlException ex2)
                    {
                        if (myTransaction.Connection != null)
                        {
                            RaiseExceptionEvent("An exception of type " + ex2.GetType() +
                                " was encountered while attempting to roll back the transaction.");
                        }
                    }
                    return false;
                }// Exception
            }//using
            // success
            return true;
        }// Create Kunde

        /// <summary>
        /// Deletes the row whose ID equals kunde.ID. The affected-row count is not checked, so an
        /// ID with no matching row deletes nothing and still returns true.
        /// </summary>
        internal bool DeleteKunde(Kunde kunde)
        {
            using (MySqlConnection myConnection = new MySqlConnection(m_ConnectionString))
            using (MySqlCommand myCommand = myConnection.CreateCommand())
            {
                myCommand.Parameters.AddWithValue("@id", kunde.ID);

                MySqlTransaction myTransaction = null;
                try
                {
                    myConnection.Open();

                    myTransaction = myConnection.BeginTransaction();

                    myCommand.Connection = myConnection;
                    myCommand.Transaction = myTransaction;

                    myCommand.CommandText = "DELETE from kunden WHERE ID = @id";
                    myCommand.ExecuteNonQuery();

                    myTransaction.Commit();
                }
                catch (Exception)
                {
                    RaiseExceptionEvent("Could not Delete Customer, Trying Rollback");
                    // Attempt to roll back the transaction
                    try
                    {
                        if (myTransaction != null)
                        {
                            myTransaction.Rollback();
                        }
                    }
                    catch (MySqlException ex2)
                    {
                        if (myTransaction.Connection != null)
                        {
                            RaiseExceptionEvent("An exception of type " + ex2.GetType() +
                                " was encountered while attempting to roll back the transaction.");
                        }
                    }
                    return false;
                }
            }//using
            return true;
        }//Delete Kunde

        #endregion
    }
}
