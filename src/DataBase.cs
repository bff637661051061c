/*
 * Wraps the embedded SQLite database with one method per table operation: each turns its arguments
 * into a column-name-to-value dictionary and passes it with a table name to SQLiteImplementaion's
 * Insert, selectWithCriteria, updateWithCriteria or deleteWithCriteria. Resource is the hub: a
 * domain, computer or group first gets a Resource row from insertIntoResourceTable, and that id
 * then keys ManagedDomain, ManagedComputer, CustomGroup, DomainToComputerRel and the task and
 * extension tables. Removing domains or computers sets Resource.IS_ACTIVE to 0 and deletes their
 * ManagedComputer or ManagedDomain rows. Calls share no state beyond the file name, and times are
 * stored as local-clock text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.SQLite;

namespace FreeAdminTools_GarreVik
{
    /// <summary>
    /// Has no constructor and no per-instance state beyond the file name, so an instance can be
    /// created just for one call. Each method that reads or writes the database makes its own
    /// SQLiteImplementaion, or in createDbIfEmpty its own SQLiteConnection, rather than sharing one
    /// across calls.
    /// </summary>
    class DataBase
    {
        /// <summary>
        /// A relative file name, so createDbIfEmpty opens and deletes it in the process's current
        /// working directory. The other methods go through SQLiteImplementaion, which opens this same
        /// file.
        /// </summary>
        internal const string DataBaseName = "DCFreeWindowsAdminToolsDB.db";
        /// <summary>
        /// Builds the column map for a Resource row without writing it. The keys match the insert
        /// branch of insertIntoResourceTable, but here the caller supplies the id and the timestamp
        /// string, and both DB_ADDED_TIME and DB_UPDATED_TIME get currDate.
        /// </summary>
        public Dictionary<string, object> insertNewResource(int returnUniqueResourceId, String ResourceName, String Domain_Netbios_Name, int Resource_Type, int Is_Active, int CustId, String currDate)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("RESOURCE_ID", returnUniqueResourceId);
            values.Add("NAME", ResourceName);
            values.Add("DOMAIN_NETBIOS_NAME", Domain_Netbios_Name);
            values.Add("RESOURCE_TYPE", Resource_Type);
            values.Add("IS_ACTIVE", Is_Active);
            values.Add("DB_ADDED_TIME", currDate);
            values.Add("DB_UPDATED_TIME", currDate);
            values.Add("CUSTOMER_ID", CustId);
            return values;
        }

        /// <summary>
        /// Returns the map insertIntoManagedComputerTable would insert, with ADDED_TIME,
        /// MODIFIED_TIME and STATUS_UPDATED_TIME all set to the same moment. Nothing is written and
        /// no default-group membership is added.
        /// </summary>
        public Dictionary<string, object> getInsertManagedComputerTableQuery(int compResourceId, String Platform_Type, int Managed_Status, String remarks)
        {
            DateTime date = DateTime.Now;
            // "MM/dd/yyyy hh:mm tt" gives month/day/year on a 12-hour clock with minute precision
            // and an AM/PM marker. In .NET the "/" and "tt" parts follow the current culture, so
            // the stored text depends on the machine's regional settings. Because the year comes
            // last, sorting these strings as text does not give time order.
            String dateString = date.ToString("MM/dd/yyyy hh:mm tt");
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("RESOURCE_ID", compResourceId);
            values.Add("PLATFORM_TYPE", Platform_Type);
            values.Add("ADDED_TIME", dateString);
            values.Add("MODIFIED_TIME", dateString);
            values.Add("MANAGED_STATUS", Managed_Status);
            values.Add("STATUS_UPDATED_TIME", dateString);
            values.Add("REMARKS", remarks);
           
            return values;
        }

        /// <summary>
        /// Adds or revives a Resource row and encodes the outcome in the sign of the result. The
        /// lookup matches NAME, RESOURCE_TYPE, DOMAIN_NETBIOS_NAME and CUSTOMER_ID together. With
        /// no match, a new row is inserted and its id is returned as is, e.g. 5123. With a match,
        /// the existing row is set active and its id is returned negated, so 5123 becomes -5123,
        /// and callers take the absolute value before using it as a key. A failed select, insert or
        /// update yields -1.
        /// </summary>
        public int insertIntoResourceTable(String ResourceName, String Domain_Netbios_Name, int Resource_Type, int Is_Active, int CustId)
        {
            int returnUniqueResourceId = -1;
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("NAME", ResourceName);
            checkEntityKeys.Add("RESOURCE_TYPE", Resource_Type);
            checkEntityKeys.Add("DOMAIN_NETBIOS_NAME", Domain_Netbios_Name);
            checkEntityKeys.Add("CUSTOMER_ID", CustId);
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            // A null table means the lookup itself failed; then nothing is written and -1 is
            // returned.
            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("Resource", checkEntityKeys);
            DateTime date = DateTime.Now;
            String dateString = date.ToString("MM/dd/yyyy hh:mm tt");
            if (dataTable != null)
            {
                if (dataTable.Rows.Count == 0)
                {
                    // The id comes from RandomNumberGeneration.RandomCards. It is written as
                    // RESOURCE_ID and returned positive if the insert succeeds.
                    returnUniqueResourceId = RandomNumberGeneration.RandomCards();


                    Dictionary<string, object> insertValues = new Dictionary<string, object>();
                    insertValues.Add("RESOURCE_ID", returnUniqueResourceId);
                    insertValues.Add("NAME", ResourceName);
                    insertValues.Add("DOMAIN_NETBIOS_NAME", Domain_Netbios_Name);
                    insertValues.Add("RESOURCE_TYPE", Resource_Type);
                    insertValues.Add("IS_ACTIVE", Is_Active);
                    insertValues.Add("DB_ADDED_TIME", dateString);
                    insertValues.Add("DB_UPDATED_TIME", dateString);
                    insertValues.Add("CUSTOMER_ID", CustId);

                    // On insert failure, the id drawn above is dropped and -1 is returned, so
                    // callers only see an id that was stored.
                    bool forAddResource = sqlite_implementation_instance.Insert("Resource", insertValues);
                    if (!forAddResource)
                    {
                        returnUniqueResourceId = -1;
                    }
                }
                else
                {
                    // Only the first matching row is used. Column 0 is read as the resource id,
                    // which relies on RESOURCE_ID being the table's first column. int.Parse throws
                    // if the text is not an integer.
                    String resID = dataTable.Rows[0][0].ToString();
                    // An empty id leaves the result at -1 and updates nothing.
                    if (!string.IsNullOrEmpty(resID))
                    {
                        Dictionary<string, object> updateCriteria = new Dictionary<string, object>();
                        returnUniqueResourceId = int.Parse(resID);
                        updateCriteria.Add("RESOURCE_ID", returnUniqueResourceId);

                        Dictionary<string, object> updateColumns = new Dictionary<string, object>();
                        // For an existing row the caller's Is_Active is ignored and the flag is
                        // set back to 1. Only IS_ACTIVE and DB_UPDATED_TIME change, since the
                        // looked-up keys already equal the arguments.
                        updateColumns.Add("IS_ACTIVE", 1);
                        updateColumns.Add("DB_UPDATED_TIME", dateString);

                        bool forUpdateResource = sqlite_implementation_instance.updateWithCriteria("Resource", updateColumns, updateCriteria);
                        if (forUpdateResource)
                        {
                            // Negation marks a revived row: an existing id 42 comes back as -42.
                            returnUniqueResourceId = -returnUniqueResourceId;
                        }
                        else
                        {
                            returnUniqueResourceId = -1;
                        }
                    }

                }
            }
            return returnUniqueResourceId;
        }

        /// <summary>
        /// Overwrites the name, domain, type, active flag and update time of the row with this
        /// RESOURCE_ID, and returns updateWithCriteria's result unchanged. No lookup is done first,
        /// and DB_ADDED_TIME and CUSTOMER_ID are left as they are.
        /// </summary>
        public bool updateResourceTable(int resourceId, String ResourceName, String Domain_Netbios_Name, int Resource_Type, int Is_Active, int CustId)
        {
            DateTime date = DateTime.Now;
            String dateString = date.ToString("MM/dd/yyyy hh:mm tt");
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();

            Dictionary<string, object> updateColumns = new Dictionary<string, object>();
            updateColumns.Add("NAME", ResourceName);
            updateColumns.Add("DOMAIN_NETBIOS_NAME", Domain_Netbios_Name);
            updateColumns.Add("RESOURCE_TYPE", Resource_Type);
            updateColumns.Add("IS_ACTIVE", Is_Active);
            updateColumns.Add("DB_UPDATED_TIME", dateString);

            Dictionary<string, object> updateCriteria = new Dictionary<string, object>();
            updateCriteria.Add("RESOURCE_ID", resourceId);

            bool forUpdateResource = sqlite_implementation_instance.updateWithCriteria("Resource", updateColumns, updateCriteria);
            if (forUpdateResource)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens the file directly, reads the Resource rows, and deletes the whole file when there
        /// are none. Any exception, for example when the Resource table does not exist, is caught
        /// and ignored, leaving the file where it is; the connection is disposed either way. Under
        /// System.Data.SQLite's default settings, Open creates the file if it is missing.
        /// </summary>
        public void createDbIfEmpty()
        {
            try
            {

                // "foreign keys=true" turns on SQLite foreign key enforcement for this connection
                // only.
                using SQLiteConnection myconnection = new SQLiteConnection("Data Source=" + DataBaseName + ";foreign keys=true;");
                myconnection.Open();

                using SQLiteCommand selectCommand = myconnection.CreateCommand();
                selectCommand.CommandText = @"SELECT * FROM Resource";
                SQLiteDataReader reader = selectCommand.ExecuteReader();

                DataTable dataTable = new DataTable();
                dataTable.Load(reader);
                // The connection is closed before File.Delete so the file is not removed while
                // this connection still has it open.
                myconnection.Close();

                // Zero Resource rows leads to deletion of the entire file, whatever the other
                // tables hold.
                if (dataTable == null || dataTable.Rows.Count <= 0)
                {
                    File.Delete(DataBaseName);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Passes an empty criteria map, so which rows come back depends on how selectWithCriteria
        /// treats no criteria. Rows with IS_ACTIVE 0 are not filtered out here.
        /// </summary>
        public DataTable getResourceTable()
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();

            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("Resource", checkEntityKeys);

            return dataTable;
        }

        /// <summary>
        /// Same lookup as getThisComputer: the Resource rows with this RESOURCE_ID, whatever their
        /// resource type or active flag.
        /// </summary>
        public DataTable getParticulerResource(int ResourceId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("RESOURCE_ID", ResourceId);
            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("Resource", checkEntityKeys);

            return dataTable;
        }

        /// <summary>
        /// True only when exactly one ManagedDomain row has this RESOURCE_ID. A failed select, no
        /// row, or two or more rows all give false.
        /// </summary>
        public bool checkManagedDomainTableEntry(int ResourceId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("RESOURCE_ID", ResourceId);
            DataTable forAddDomain = sqlite_implementation_instance.selectWithCriteria("ManagedDomain", checkEntityKeys);
            if (forAddDomain != null)
            {
                if (forAddDomain.Rows.Count == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Inserts one ManagedDomain row keyed by an existing resource id. CREDENTIAL_VERIFIED_TIME
        /// is stamped with the current time whatever Credential_Status is, and the password is
        /// stored as passed in, with no change made here. Only rows with CREDENTIAL_STATUS 1 are
        /// later listed by getManagedDomainTable and getManagedDomainResourceIds.
        /// </summary>
        public bool insertIntoManagedDomainTable(int ResourceId, String AD_Domain_Name, String Domain_Controller_Name, String User_Name, String Password, int is_AD_Domain, String DNS_Suffix, int Has_Managed_Computer, int Computer_Resolved_By, int Credential_Status, int hasCredentials)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            DateTime date = DateTime.Now;
            String dateString = date.ToString("MM/dd/yyyy hh:mm tt");
            Dictionary<string, object> insertvalues = new Dictionary<string, object>();

            insertvalues.Add("RESOURCE_ID", ResourceId);
            insertvalues.Add("AD_DOMAIN_NAME", AD_Domain_Name);
            insertvalues.Add("DOMAIN_CONTROLLER_NAME", Domain_Controller_Name);
            insertvalues.Add("USER_NAME", User_Name);
            insertvalues.Add("PASSWORD", Password);
            insertvalues.Add("IS_AD_DOMAIN", is_AD_Domain);
            insertvalues.Add("DNS_SUFFIX", DNS_Suffix);
            insertvalues.Add("HAS_MANAGED_COMPUTER", Has_Managed_Computer);
            insertvalues.Add("COMPUTER_RESOLVED_BY", Computer_Resolved_By);
            insertvalues.Add("CREDENTIAL_STATUS", Credential_Status);
            insertvalues.Add("CREDENTIAL_VERIFIED_TIME", dateString);
            insertvalues.Add("HAS_CREDENTIALS", hasCredentials);
            bool forAddDomain = sqlite_implementation_instance.Insert("ManagedDomain", insertvalues);

            return forAddDomain;
        }

        /// <summary>
        /// Reactivates the domain's Resource row, rewrites its ManagedDomain settings, then, for
        /// each computer linked in DomainToComputerRel, sets that computer's Resource row inactive
        /// and deletes its ManagedComputer row. Returns false if the ManagedDomain update fails or
        /// any ManagedComputer delete fails; the results of the Resource updates do not decide the
        /// outcome.
        /// </summary>
        public bool updateManagedDomainTable(int ResourceId, String AD_Domain_Name, String Domain_Controller_Name, String User_Name, String Password, int is_AD_Domain, String DNS_Suffix, int Has_Managed_Computer, int Computer_Resolved_By, int Credential_Status, int hasCredentials)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            DateTime date = DateTime.Now;
            String dateString = date.ToString("MM/dd/yyyy hh:mm tt");
            Dictionary<string, object> criteriaKeys = new Dictionary<string, object>();
            criteriaKeys.Add("RESOURCE_ID", ResourceId);


            Dictionary<string, object> updatevaluesForResource = new Dictionary<string, object>();
            updatevaluesForResource.Add("DB_UPDATED_TIME", dateString);
            updatevaluesForResource.Add("IS_ACTIVE", 1);
            // The result of this Resource update is not checked; forUpdateResource is reused below
            // for the per-computer steps.
            bool forUpdateResource = sqlite_implementation_instance.updateWithCriteria("Resource", updatevaluesForResource, criteriaKeys);

            Dictionary<string, object> updatevaluesForManagedDomain = new Dictionary<string, object>();
            updatevaluesForManagedDomain.Add("AD_DOMAIN_NAME", AD_Domain_Name);
            updatevaluesForManagedDomain.Add("DOMAIN_CONTROLLER_NAME", Domain_Controller_Name);
            updatevaluesForManagedDomain.Add("USER_NAME", User_Name);
            updatevaluesForManagedDomain.Add("PASSWORD", Password);
            updatevaluesForManagedDomain.Add("IS_AD_DOMAIN", is_AD_Domain);
            updatevaluesForManagedDomain.Add("DNS_SUFFIX", DNS_Suffix);
            updatevaluesForManagedDomain.Add("HAS_MANAGED_COMPUTER", Has_Managed_Computer);
            updatevaluesForManagedDomain.Add("COMPUTER_RESOLVED_BY", Computer_Resolved_By);
            updatevaluesForManagedDomain.Add("CREDENTIAL_STATUS", Credential_Status);
            updatevaluesForManagedDomain.Add("CREDENTIAL_VERIFIED_TIME", dateString);
            updatevaluesForManagedDomain.Add("HAS_CREDENTIALS", hasCredentials);
            Dictionary<string, object> updateCriteria = new Dictionary<string, object>();
            updateCriteria.Add("RESOURCE_ID", ResourceId);
            bool forUpdateManagedDomain = sqlite_implementation_instance.updateWithCriteria("ManagedDomain", updatevaluesForManagedDomain, updateCriteria);
            // The computer clean-up runs only after the ManagedDomain update succeeds. Otherwise
            // the Resource change made above stays and false is returned.
            if (forUpdateManagedDomain)
            {
                Dictionary<string, object> selectCrit = new Dictionary<string, object>();
                selectCrit.Add("DOMAIN_RESOURCE_ID", ResourceId);
                DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("DomainToComputerRel", selectCrit);
                List<int> computerResourceId = new List<int>();
                if (dataTable != null)
                {
                    // The inner loop acts only when j is 1, so each row contributes the value in
                    // its second column. That is the computer id in DomainToComputerRel's key
                    // order; a table with one column adds nothing.
                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        for (int j = 0; j < dataTable.Columns.Count; j++)
                        {
                            if (j == 1)
                            {
                                computerResourceId.Add(int.Parse(dataTable.Rows[i][j].ToString()));
                            }

                        }
                    }

                    foreach (int r_id in computerResourceId)
                    {
                        Dictionary<string, object> delCriteria = new Dictionary<string, object>();
                        delCriteria.Add("RESOURCE_ID", r_id);


                        Dictionary<string, object> updatevalues = new Dictionary<string, object>();
                        updatevalues.Add("IS_ACTIVE", 0);
                        updatevalues.Add("DB_UPDATED_TIME", dateString);
                        // Only the delete's result is kept, because the IS_ACTIVE update's result
                        // is overwritten on the next line. A failed delete returns false at once,
                        // leaving earlier computers already detached and later ones untouched.
                        forUpdateResource = sqlite_implementation_instance.updateWithCriteria("Resource", updatevalues, delCriteria);
                        forUpdateResource = sqlite_implementation_instance.deleteWithCriteria("ManagedComputer", delCriteria);
                        if (!forUpdateResource)
                        {
                            return false;
                        }

                    }

                }
                // A null relation table skips the clean-up but still returns true, as does a
                // domain with no linked computers.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lists domains whose CREDENTIAL_STATUS is 1 as a display table. Columns are read by
        /// position: 0 id, 1 domain name, 2 controller, 3 user name and 5 the AD-domain flag, which
        /// lines up with the key order in insertIntoManagedDomainTable. A flag of "1" shows
        /// "Domain" and any other value shows "Workgroup". The password at index 4 is not copied.
        /// </summary>
        public DataTable getManagedDomainTable()
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("CREDENTIAL_STATUS", 1);
            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("ManagedDomain", checkEntityKeys);
            DataTable managedDomainTable = new DataTable();

            // "Resource ID" is typed int; the four columns added after it are string columns.
            managedDomainTable.Columns.Add("Resource ID", typeof(int));
            managedDomainTable.Columns.Add("Domain Name");
            managedDomainTable.Columns.Add("Domain Type");
            managedDomainTable.Columns.Add("Domain Controller Name");
            managedDomainTable.Columns.Add("User Name");

            for (int i = 0; dataTable != null && i < dataTable.Rows.Count; i++)
            {
                DataRow newRow = managedDomainTable.NewRow();
                newRow[0] = dataTable.Rows[i][0].ToString();
                newRow[1] = dataTable.Rows[i][1].ToString();

                if (dataTable.Rows[i][5].ToString().Equals("1"))
                {
                    newRow[2] = "Domain";
                }
                else
                {
                    newRow[2] = "Workgroup";
                }
                newRow[3] = dataTable.Rows[i][2].ToString();
                newRow[4] = dataTable.Rows[i][3].ToString();

                managedDomainTable.Rows.Add(newRow);
            }

            return managedDomainTable;
        }

        /// <summary>
        /// Returns the RESOURCE_IDs of domains with CREDENTIAL_STATUS 1, in the order the select
        /// returns them. The result is null when the select fails and an empty list when none
        /// match. int.Parse throws on a non-numeric id.
        /// </summary>
        public List<int> getManagedDomainResourceIds()
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("CREDENTIAL_STATUS", 1);
            List<int> resourceIdList = null;
            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("ManagedDomain", checkEntityKeys);
            if (dataTable != null)
            {
                resourceIdList = new List<int>();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    resourceIdList.Add(int.Parse(Convert.ToString(dataTable.Rows[i][0])));
                }
            }
            return resourceIdList;
        }

        /// <summary>
        /// Returns one display row per ManagedDomain row with this id, including the stored
        /// password. Unlike getManagedDomainTable, "Domain Type" holds the raw IS_AD_DOMAIN text,
        /// such as "1", rather than "Domain" or "Workgroup", and CREDENTIAL_STATUS is not filtered.
        /// A failed select gives an empty table with no columns.
        /// </summary>
        public DataTable getThisDomain(int Resource_Id)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("RESOURCE_ID", Resource_Id);
            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("ManagedDomain", checkEntityKeys);
            DataTable managedDomainTable = new DataTable();
            if (dataTable != null)
            {
                managedDomainTable.Columns.Add("Domain Name");
                managedDomainTable.Columns.Add("Domain Type");
                managedDomainTable.Columns.Add("Domain Controller Name");
                managedDomainTable.Columns.Add("User Name");
                managedDomainTable.Columns.Add("Password");


                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    DataRow newRow = managedDomainTable.NewRow();
                    newRow[0] = dataTable.Rows[i][1].ToString();
                    newRow[1] = dataTable.Rows[i][5].ToString();
                    newRow[2] = dataTable.Rows[i][2].ToString();
                    newRow[3] = dataTable.Rows[i][3].ToString();
                    newRow[4] = dataTable.Rows[i][4].ToString();

                    managedDomainTable.Rows.Add(newRow);
                }
            }
            return managedDomainTable;
        }

        /// <summary>
        /// Removes a domain together with its computers. Each computer linked in
        /// DomainToComputerRel is set inactive in Resource and its ManagedComputer row is deleted.
        /// Then the ManagedDomain row is deleted and the domain's own Resource row is set inactive.
        /// DB_UPDATED_TIME is not touched, and this method does not remove the DomainToComputerRel
        /// rows.
        /// </summary>
        public bool deleteThisDomain(int Resource_Id)
        {
            bool status = false;
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("DOMAIN_RESOURCE_ID", Resource_Id);
            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("DomainToComputerRel", checkEntityKeys);
            // If the relation lookup fails, nothing is changed and false, the initial status, is
            // returned.
            if (dataTable != null)
            {
                List<int> computerResourceId = new List<int>();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    computerResourceId.Add(int.Parse(Convert.ToString(dataTable.Rows[i][1])));
                }
                foreach (int r_id in computerResourceId)
                {
                    Dictionary<string, object> delCriteria = new Dictionary<string, object>();
                    delCriteria.Add("RESOURCE_ID", r_id);

                    Dictionary<string, object> updatevalues = new Dictionary<string, object>();
                    updatevalues.Add("IS_ACTIVE", 0);
                    sqlite_implementation_instance.updateWithCriteria("Resource", updatevalues, delCriteria);

                    Dictionary<string, object> deleteCrit = new Dictionary<string, object>();
                    deleteCrit.Add("RESOURCE_ID", r_id);
                    status = sqlite_implementation_instance.deleteWithCriteria("ManagedComputer", deleteCrit);
                    // A failed ManagedComputer delete stops here with false, before the domain's
                    // own rows are touched.
                    if (!status)
                    {
                        return false;
                    }
                }
                Dictionary<string, object> domainDeleteCrit = new Dictionary<string, object>();
                domainDeleteCrit.Add("RESOURCE_ID", Resource_Id);
                // This delete's result is overwritten by the Resource update on the next lines, so
                // the returned status reflects only that final update.
                status = sqlite_implementation_instance.deleteWithCriteria("ManagedDomain", domainDeleteCrit);
                Dictionary<string, object> domainCriteria = new Dictionary<string, object>();
                domainCriteria.Add("RESOURCE_ID", Resource_Id);
                Dictionary<string, object> domainUpdateValues = new Dictionary<string, object>();
                domainUpdateValues.Add("IS_ACTIVE", 0);
                status = sqlite_implementation_instance.updateWithCriteria("Resource", domainUpdateValues, domainCriteria);
            }
            return status;
        }

        /// <summary>
        /// True only when exactly one ManagedComputer row carries this RESOURCE_ID; otherwise,
        /// including a failed select, false.
        /// </summary>
        public bool checkManagedComputerTableEntry(int ResourceId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("RESOURCE_ID", ResourceId);
            DataTable forAddComputer = sqlite_implementation_instance.selectWithCriteria("ManagedComputer", checkEntityKeys);
            if (forAddComputer != null)
            {
                if (forAddComputer.Rows.Count == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Inserts a ManagedComputer row and, only after that succeeds, adds the computer to the
        /// default group if that group exists. The return value reports the ManagedComputer insert
        /// alone; a failed group step does not change it.
        /// </summary>
        public bool insertIntoManagedComputerTable(int compResourceId, String Platform_Type, int Managed_Status, String remarks)
        {
            DateTime date = DateTime.Now;
            String dateString = date.ToString("MM/dd/yyyy hh:mm tt");
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> insertvalues = new Dictionary<string, object>();
            insertvalues.Add("RESOURCE_ID", compResourceId);
            insertvalues.Add("PLATFORM_TYPE", Platform_Type);
            insertvalues.Add("ADDED_TIME", dateString);
            insertvalues.Add("MODIFIED_TIME", dateString);
            insertvalues.Add("MANAGED_STATUS", Managed_Status);
            insertvalues.Add("STATUS_UPDATED_TIME", dateString);
            insertvalues.Add("REMARKS", remarks);
            bool forAddComputer = sqlite_implementation_instance.Insert("ManagedComputer", insertvalues);

            if (forAddComputer)
            {
                insertThisComputerIntoDefaultGroup(compResourceId);
            }
            return forAddComputer;
        }

        /// <summary>
        /// Finds the built-in group's Resource row by the same four keys insertIntoResourceTable
        /// matches on: name "Default Group", type 4, netbios name "Custom_Group" and customer 1.
        /// Returns its id only when exactly one row matches; no match, several matches or a failed
        /// select give -1.
        /// </summary>
        private int getDefaultGroup()
        {
            int returnUniqueResourceId = -1;
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("NAME", "Default Group");
            checkEntityKeys.Add("RESOURCE_TYPE", 4);
            checkEntityKeys.Add("DOMAIN_NETBIOS_NAME", "Custom_Group");
            checkEntityKeys.Add("CUSTOMER_ID", 1);
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("Resource", checkEntityKeys);
            if (dataTable != null)
            {
                if (dataTable.Rows.Count == 1)
                {
                    // Column 0 is taken as the resource id, as in insertIntoResourceTable.
                    returnUniqueResourceId= int.Parse(dataTable.Rows[0][0].ToString());
                }
            }
            return returnUniqueResourceId;
        }

        /// <summary>
        /// Puts a computer in the default group when that group is found, has a CustomGroup row,
        /// and does not already list the computer. The membership insert's result is discarded, so
        /// this method reports nothing back.
        /// </summary>
        private void insertThisComputerIntoDefaultGroup(int compResourceId)
        {
            int defaultGroup = getDefaultGroup();
            if(defaultGroup != -1)
            {
                // Any negative id other than -1 is made positive before use, e.g. -37 becomes 37.
                // The value -1 itself means "not found" and is excluded above.
                if(defaultGroup < 0)
                {
                    defaultGroup= Math.Abs(defaultGroup);
                }
                // The Resource row alone is not enough: without a matching CustomGroup row,
                // nothing is added.
                if (checkCustomGroupEntry(defaultGroup))
                {
                    // This existence check keeps the same computer from being linked to the group
                    // twice through this path.
                    if (!checkCustomGroupToMemberRelEntry(defaultGroup, compResourceId))
                    {
                        insertIntoCustomGroupToMemberRel(defaultGroup, compResourceId);
                    }
                }
            }
        }

        /// <summary>
        /// Records that a computer belongs to a domain, storing only the two ids. Readers such as
        /// getComputersFromDomain and getDomainIdFromComputerId read these values by column
        /// position, 0 for the domain and 1 for the computer, which matches this key order.
        /// </summary>
        public bool insertIntoDomainToComputerTable(int DomainResourceId, int computerResourceId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> insertvalues = new Dictionary<string, object>();
            insertvalues.Add("DOMAIN_RESOURCE_ID", DomainResourceId);
            insertvalues.Add("COMPUTER_RESOURCE_ID", computerResourceId);
            bool forAddComputer = sqlite_implementation_instance.Insert("DomainToComputerRel", insertvalues);

            return forAddComputer;
        }

        /// <summary>
        /// Returns the computer ids linked to a domain, read from column 1 of DomainToComputerRel.
        /// The result is null when the select fails and an empty list when the domain has no
        /// computers.
        /// </summary>
        public List<int> getComputersFromDomain(int domain_Resource_Id)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("DOMAIN_RESOURCE_ID", domain_Resource_Id);
            List<int> computerResourceId = null;
            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("DomainToComputerRel", checkEntityKeys);
            if (dataTable != null)
            {
                computerResourceId = new List<int>();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    computerResourceId.Add(int.Parse(Convert.ToString(dataTable.Rows[i][1])));
                }
            }
            return computerResourceId;
        }

        /// <summary>
        /// Reverse lookup: the domain ids, read from column 0, of relation rows that name this
        /// computer. A computer linked under several domains yields several ids.
        /// </summary>
        public List<int> getDomainIdFromComputerId(int computer_Resource_Id)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("COMPUTER_RESOURCE_ID", computer_Resource_Id);
            List<int> resourceIdList = null;
            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("DomainToComputerRel", checkEntityKeys);
            if (dataTable != null)
            {
                resourceIdList = new List<int>();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    resourceIdList.Add(int.Parse(Convert.ToString(dataTable.Rows[i][0])));
                }
            }
            return resourceIdList;
        }

        /// <summary>
        /// Reads from Resource, not ManagedComputer, so it returns the row for any resource type
        /// with this id, including rows already marked inactive.
        /// </summary>
        public DataTable getThisComputer(int Resource_Id)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("RESOURCE_ID", Resource_Id);
            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("Resource", checkEntityKeys);

            return dataTable;
        }

        /// <summary>
        /// Detaches a computer: its Resource row is set inactive and, only if that update succeeds,
        /// its ManagedComputer row is deleted. The result is the update's result when the update
        /// fails and the delete's result otherwise. Group memberships, domain links and
        /// DB_UPDATED_TIME stay as they are.
        /// </summary>
        public bool removeThisComputer(int computerResourceId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> delCriteria = new Dictionary<string, object>();
            delCriteria.Add("RESOURCE_ID", computerResourceId);

            Dictionary<string, object> updatevalues = new Dictionary<string, object>();
            updatevalues.Add("IS_ACTIVE", 0);
            bool status = sqlite_implementation_instance.updateWithCriteria("Resource", updatevalues, delCriteria);
            bool forDelete = status;
            if (status)
            {
                Dictionary<string, object> deleteCrit = new Dictionary<string, object>();
                deleteCrit.Add("RESOURCE_ID", computerResourceId);
                forDelete = sqlite_implementation_instance.deleteWithCriteria("ManagedComputer", deleteCrit);
            }
            
            return forDelete;

        }

        /// <summary>
        /// Adds group details for a Resource row created beforehand; CREATION_TIME and
        /// LAST_MODIFIED_TIME get the same moment. insertThisComputerIntoDefaultGroup adds members
        /// only after checkCustomGroupEntry finds exactly one such row for the group.
        /// </summary>
        public bool insertIntoCustomGroup(int ResourceId, int groupType, String description, int is_editable)
        {
            DateTime date = DateTime.Now;
            String dateString = date.ToString("MM/dd/yyyy hh:mm tt");
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> insertvalues = new Dictionary<string, object>();
            insertvalues.Add("GROUP_RESOURCE_ID", ResourceId);
            insertvalues.Add("GROUP_TYPE", groupType);
            insertvalues.Add("DESCRIPTION", description);
            insertvalues.Add("IS_EDITABLE", is_editable);
            insertvalues.Add("CREATION_TIME", dateString);
            insertvalues.Add("LAST_MODIFIED_TIME", dateString);
            bool forAddCustomGroup = sqlite_implementation_instance.Insert("CustomGroup", insertvalues);

            return forAddCustomGroup;
        }

        /// <summary>
        /// True only for exactly one CustomGroup row with this GROUP_RESOURCE_ID; zero rows,
        /// several rows or a failed select give false.
        /// </summary>
        public bool checkCustomGroupEntry(int ResourceId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("GROUP_RESOURCE_ID", ResourceId);
            DataTable forAddCustomGroup = sqlite_implementation_instance.selectWithCriteria("CustomGroup", checkEntityKeys);
            if (forAddCustomGroup != null)
            {
                if (forAddCustomGroup.Rows.Count == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Inserts the membership without checking for an existing pair. Callers that need to avoid
        /// duplicates call checkCustomGroupToMemberRelEntry first, as
        /// insertThisComputerIntoDefaultGroup does.
        /// </summary>
        public bool insertIntoCustomGroupToMemberRel(int group_resourceId, int computer_ResourceId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> insertvalues = new Dictionary<string, object>();
            insertvalues.Add("GROUP_RESOURCE_ID", group_resourceId);
            insertvalues.Add("MEMBER_RESOURCE_ID", computer_ResourceId);
            bool forCustomGrpToMemberRel = sqlite_implementation_instance.Insert("CustomGroupToMemberRel", insertvalues);

            return forCustomGrpToMemberRel;
        }

        /// <summary>
        /// Deletes only the CustomGroup row; this method does not change the group's Resource row
        /// or its CustomGroupToMemberRel rows.
        /// </summary>
        public bool removeThisCustomGroup(int group_resourceId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("GROUP_RESOURCE_ID", group_resourceId);
            bool forDelete = sqlite_implementation_instance.deleteWithCriteria("CustomGroup", checkEntityKeys);

            return forDelete;
        }

        /// <summary>
        /// No criteria are passed, so the rows returned depend on how selectWithCriteria handles an
        /// empty map.
        /// </summary>
        public DataTable getCustomGroup()
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();

            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("CustomGroup", checkEntityKeys);

            return dataTable;
        }

        /// <summary>
        /// Returns the membership rows for one group, each holding the group id and a member
        /// resource id.
        /// </summary>
        public DataTable getCustomGroupToMemberRel(int group_resourceId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("GROUP_RESOURCE_ID", group_resourceId);
            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("CustomGroupToMemberRel", checkEntityKeys);

            return dataTable;
        }

        /// <summary>
        /// Returns true only when exactly one row links this group and member, so a pair stored
        /// twice reads as false.
        /// </summary>
        public bool checkCustomGroupToMemberRelEntry(int group_resourceId, int computer_ResourceId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("GROUP_RESOURCE_ID", group_resourceId);
            checkEntityKeys.Add("MEMBER_RESOURCE_ID", computer_ResourceId);
            DataTable forAddMember = sqlite_implementation_instance.selectWithCriteria("CustomGroupToMemberRel", checkEntityKeys);
            if (forAddMember != null)
            {
                if (forAddMember.Rows.Count == 1)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// The criteria name both ids, so only this computer's link to this group is targeted.
        /// </summary>
        public bool deleteCustomGroupToMemberRelEntry(int group_resourceId, int computer_ResourceId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("GROUP_RESOURCE_ID", group_resourceId);
            checkEntityKeys.Add("MEMBER_RESOURCE_ID", computer_ResourceId);
            bool forDelete = sqlite_implementation_instance.deleteWithCriteria("CustomGroupToMemberRel", checkEntityKeys);

            return forDelete;
        }

        /// <summary>
        /// Deletes the Task row only; this method does not touch TaskToResources,
        /// GroupTaskStatusSummary or recent-task rows with this TASK_ID.
        /// </summary>
        public bool deleteThisTask(int taskId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> delCrit = new Dictionary<string, object>();
            delCrit.Add("TASK_ID", taskId);
            bool status = sqlite_implementation_instance.deleteWithCriteria("Task", delCrit);
            return status;
        }

        /// <summary>
        /// Creates a Task row with an id from RandomNumberGeneration.RandomCards and returns that
        /// id, or -1 when the insert fails. INITIATED_TIME and STATUS_UPDATED_TIME start equal;
        /// later, updateATask moves only STATUS_UPDATED_TIME and updateATaskInitiatedTime moves
        /// only INITIATED_TIME.
        /// </summary>
        public int insertIntoTask(String task_name, int status, String remarks)
        {
            DateTime date = DateTime.Now;
            String dateString = date.ToString("MM/dd/yyyy hh:mm tt");
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> values = new Dictionary<string, object>();
            int returnUniqueTaskId = -1;
            
           

            returnUniqueTaskId = RandomNumberGeneration.RandomCards();
            values.Add("TASK_ID", returnUniqueTaskId);
            values.Add("TASK_NAME", task_name);
            values.Add("INITIATED_TIME", dateString);
            values.Add("STATUS", status);
            values.Add("STATUS_UPDATED_TIME", dateString);
            values.Add("REMARKS", remarks);

            bool forTask = sqlite_implementation_instance.Insert("Task", values);
            if (!forTask)
            {
                returnUniqueTaskId = -1;
            }

            return returnUniqueTaskId;
        }

        public DataTable getTask(int taskId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("TASK_ID", taskId);
            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("Task", checkEntityKeys);

            return dataTable;
        }

        /// <summary>
        /// Updates name and status together with STATUS_UPDATED_TIME. The name argument is always
        /// written, so passing the current name keeps it. REMARKS is not changed.
        /// </summary>
        public bool updateATask(int TASK_ID, String taskName, int status)
        {
            DateTime date = DateTime.Now;
            String dateString = date.ToString("MM/dd/yyyy hh:mm tt");
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("TASK_ID", TASK_ID);

            Dictionary<string, object> updatevalues = new Dictionary<string, object>();
            updatevalues.Add("STATUS_UPDATED_TIME", dateString);
            updatevalues.Add("STATUS", status);
            updatevalues.Add("TASK_NAME", taskName);
            bool forTaskUpdate = sqlite_implementation_instance.updateWithCriteria("Task", updatevalues, checkEntityKeys);

            return forTaskUpdate;
        }

        /// <summary>
        /// Resets INITIATED_TIME to now, leaving status, name and STATUS_UPDATED_TIME as they are.
        /// </summary>
        public bool updateATaskInitiatedTime(int TASK_ID)
        {
            DateTime date = DateTime.Now;
            String dateString = date.ToString("MM/dd/yyyy hh:mm tt");
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("TASK_ID", TASK_ID);

            Dictionary<string, object> updatevalues = new Dictionary<string, object>();
            updatevalues.Add("INITIATED_TIME", dateString);
            bool forTaskUpdate = sqlite_implementation_instance.updateWithCriteria("Task", updatevalues, checkEntityKeys);

            return forTaskUpdate;
        }

        /// <summary>
        /// Records one task's outcome on one resource. TASK_NAME is stored again here alongside
        /// TASK_ID, and APPLIED_TIME is the moment of insert.
        /// </summary>
        public bool insertIntoTaskToResources(int TASK_ID, int resourceId, String taskName, int status, String remarks)
        {

            DateTime date = DateTime.Now;
            String dateString = date.ToString("MM/dd/yyyy hh:mm tt");
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("TASK_ID", TASK_ID);
            values.Add("TASK_NAME", taskName);
            values.Add("RESOURCE_ID", resourceId);
            values.Add("STATUS", status);
            values.Add("APPLIED_TIME", dateString);
            values.Add("REMARKS", remarks);

            bool forTaskToResources = sqlite_implementation_instance.Insert("TaskToResources", values);
            return forTaskToResources;
        }

        /// <summary>
        /// Matches on TASK_ID and RESOURCE_ID together and rewrites name, status, remarks and
        /// APPLIED_TIME. This method does not create a row for a missing pair;
        /// insertIntoTaskToResources does that.
        /// </summary>
        public bool updateTaskToResources(int TASK_ID, int resourceId, string taskName, int status, string remarks)
        {

            DateTime date = DateTime.Now;
            String dateString = date.ToString("MM/dd/yyyy hh:mm tt");
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("TASK_ID", TASK_ID);
            checkEntityKeys.Add("RESOURCE_ID", resourceId);

            Dictionary<string, object> updatevalues = new Dictionary<string, object>();
            updatevalues.Add("TASK_NAME", taskName);
            updatevalues.Add("STATUS", status);
            updatevalues.Add("APPLIED_TIME", dateString);
            updatevalues.Add("REMARKS", remarks);
            bool forTaskToResources = sqlite_implementation_instance.updateWithCriteria("TaskToResources", updatevalues, checkEntityKeys);
            return forTaskToResources;
        }

        /// <summary>
        /// Returns all per-resource rows for a task.
        /// </summary>
        public DataTable getTaskToResources(int taskId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("TASK_ID", taskId);
            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("TaskToResources", checkEntityKeys);

            return dataTable;
        }

        /// <summary>
        /// Returns the rows for one task and one resource, the same pair that updateTaskToResources
        /// uses as its key.
        /// </summary>
        public DataTable getTaskToParticularResource(int taskId, int resourceID)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("TASK_ID", taskId);
            checkEntityKeys.Add("RESOURCE_ID", resourceID);
            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("TaskToResources", checkEntityKeys);

            return dataTable;
        }

        /// <summary>
        /// Stores a group's roll-up for a task. YET_TO_APPLY_COUNT is the total minus the finished
        /// counts: a total of 10 with 4 successes, 2 failures and 1 not applicable stores 3.
        /// Nothing bounds it, so counts adding up to more than the total store a negative number,
        /// e.g. total 5 with 3, 2 and 1 gives -1.
        /// </summary>
        public bool insertIntoTaskToGroup(int TASK_ID,int groupId, int totalResources, int successCount, int failedCount, int notApplicable)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("GROUP_RESOURCE_ID", groupId);
            values.Add("TASK_ID", TASK_ID);
            values.Add("TOTAL_TARGET_COUNT", totalResources);
            values.Add("YET_TO_APPLY_COUNT", totalResources - (successCount + notApplicable + failedCount));
            values.Add("SUCCESS_COUNT", successCount);
            values.Add("FAILED_COUNT", failedCount);
            values.Add("NOT_APPLICABLE_COUNT", notApplicable);

            bool forGroupTaskSummary = sqlite_implementation_instance.Insert("GroupTaskStatusSummary", values);
            return forGroupTaskSummary;
        }

        /// <summary>
        /// Rewrites all counts for the group and task pair, deriving YET_TO_APPLY_COUNT with the
        /// same formula as insertIntoTaskToGroup. Callers therefore pass full running totals, not
        /// increments.
        /// </summary>
        public bool updateTaskToGroup(int TASK_ID, int groupId, int totalResources, int successCount, int failedCount, int notApplicable)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("GROUP_RESOURCE_ID", groupId);
            checkEntityKeys.Add("TASK_ID", TASK_ID);

            Dictionary<string, object> updatevalues = new Dictionary<string, object>();
            updatevalues.Add("TOTAL_TARGET_COUNT", totalResources);
            updatevalues.Add("YET_TO_APPLY_COUNT", totalResources - (successCount + notApplicable + failedCount));
            updatevalues.Add("SUCCESS_COUNT", successCount);
            updatevalues.Add("FAILED_COUNT", failedCount);
            updatevalues.Add("NOT_APPLICABLE_COUNT", notApplicable);
            bool forTaskUpdate = sqlite_implementation_instance.updateWithCriteria("GroupTaskStatusSummary", updatevalues, checkEntityKeys);

            return forTaskUpdate;
        }

        /// <summary>
        /// Links a task to a group for a given tool. Calling deleteRecentTaskGroupRel for the same
        /// group and tool before this insert removes the earlier links for that pair.
        /// </summary>
        public bool insertIntoRecentTaskGroupRel(int TASK_ID, int groupId, int toolId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("TASK_ID", TASK_ID);
            values.Add("GROUP_RESOURCE_ID", groupId);
            values.Add("TOOL_ID", toolId);
            bool forRecentGroupRelSummary = sqlite_implementation_instance.Insert("RecentTaskGroupRel", values);
            return forRecentGroupRelSummary;
        }

        /// <summary>
        /// TASK_ID is not part of the criteria, so the match is on group and tool alone, whatever
        /// task each link points to.
        /// </summary>
        public bool deleteRecentTaskGroupRel(int groupId, int toolId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("GROUP_RESOURCE_ID", groupId);
            checkEntityKeys.Add("TOOL_ID", toolId);
            
            bool forDelete = sqlite_implementation_instance.deleteWithCriteria("RecentTaskGroupRel", checkEntityKeys);

            return forDelete;
        }

        /// <summary>
        /// Looks up by group and tool, the same pair deleteRecentTaskGroupRel uses; the TASK_ID in
        /// the rows found gives the linked task.
        /// </summary>
        public DataTable getRecentTaskGroupRel(int groupId, int toolId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("GROUP_RESOURCE_ID", groupId);
            checkEntityKeys.Add("TOOL_ID", toolId);

            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("RecentTaskGroupRel", checkEntityKeys);

            return dataTable;
        }

        /// <summary>
        /// Resource counterpart of insertIntoRecentTaskGroupRel, keyed by resource and tool.
        /// </summary>
        public bool insertIntoRecentTaskResourceRel(int TASK_ID, int resourceId, int toolId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("TASK_ID", TASK_ID);
            values.Add("RESOURCE_ID", resourceId);
            values.Add("TOOL_ID", toolId);
            bool forRecentResourceRelSummary = sqlite_implementation_instance.Insert("RecentTaskResourceRel", values);
            return forRecentResourceRelSummary;
        }

        /// <summary>
        /// As in the group version, TASK_ID is left out, so links for this resource and tool are
        /// matched regardless of task.
        /// </summary>
        public bool deleteRecentTaskResourceRel(int resourceId, int toolId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("RESOURCE_ID", resourceId);
            checkEntityKeys.Add("TOOL_ID", toolId);

            bool forDelete = sqlite_implementation_instance.deleteWithCriteria("RecentTaskResourceRel", checkEntityKeys);

            return forDelete;
        }

        /// <summary>
        /// Returns the rows for one resource and tool; read their TASK_ID to find the linked task.
        /// </summary>
        public DataTable getRecentTaskResourceRel(int resourceId, int toolId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("RESOURCE_ID", resourceId);
            checkEntityKeys.Add("TOOL_ID", toolId);

            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("RecentTaskResourceRel", checkEntityKeys);

            return dataTable;
        }

        /// <summary>
        /// Stores network details for a resource. MAC, IP and subnet mask are kept as text in the
        /// form passed in, with no format check here.
        /// </summary>
        public bool insertIntoResourceExtn(int resourceId, int resourceType, string macAddress, string ipAddress, String subnetMask)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("RESOURCE_ID", resourceId);
            values.Add("RESOURCE_TYPE", resourceType);
            values.Add("MAC_ADDRESS", macAddress);
            values.Add("IP_ADDRESS", ipAddress);
            values.Add("SUBNET_MASK", subnetMask);
            bool forResourceExtnSummary = sqlite_implementation_instance.Insert("ResourceExtn", values);
            return forResourceExtnSummary;
        }

        /// <summary>
        /// Keyed by RESOURCE_ID only. Besides the IP, it rewrites RESOURCE_TYPE and SUBNET_MASK, so
        /// callers must pass current values for those too. MAC_ADDRESS is left as is.
        /// </summary>
        public bool updateResourceExtnIpAddress(int resourceId, int resourceType, string ipAddress, String subnetMask)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("RESOURCE_ID", resourceId);

            Dictionary<string, object> updatevalues = new Dictionary<string, object>();
            updatevalues.Add("RESOURCE_TYPE", resourceType);
            updatevalues.Add("IP_ADDRESS", ipAddress);
            updatevalues.Add("SUBNET_MASK", subnetMask);
            bool forResourceExtnUpdate = sqlite_implementation_instance.updateWithCriteria("ResourceExtn", updatevalues, checkEntityKeys);

            return forResourceExtnUpdate;
        }

        /// <summary>
        /// Mirror of updateResourceExtnIpAddress: it rewrites MAC_ADDRESS, RESOURCE_TYPE and
        /// SUBNET_MASK and leaves IP_ADDRESS alone.
        /// </summary>
        public bool updateResourceExtnMacAddress(int resourceId, int resourceType, string MacAddress, String subnetMask)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("RESOURCE_ID", resourceId);

            Dictionary<string, object> updatevalues = new Dictionary<string, object>();
            updatevalues.Add("RESOURCE_TYPE", resourceType);
            updatevalues.Add("MAC_ADDRESS", MacAddress);
            updatevalues.Add("SUBNET_MASK", subnetMask);

            bool forResourceExtnUpdate = sqlite_implementation_instance.updateWithCriteria("ResourceExtn", updatevalues, checkEntityKeys);

            return forResourceExtnUpdate;
        }

        /// <summary>
        /// Returns the extension rows for one resource; a resource never passed to
        /// insertIntoResourceExtn has no rows here.
        /// </summary>
        public DataTable getResourceExtn(int resourceId)
        {
            SQLiteImplementaion sqlite_implementation_instance = new SQLiteImplementaion();
            Dictionary<string, object> checkEntityKeys = new Dictionary<string, object>();
            checkEntityKeys.Add("RESOURCE_ID", resourceId);

            DataTable dataTable = sqlite_implementation_instance.selectWithCriteria("ResourceExtn", checkEntityKeys);

            return dataTable;
        }
    }
}
