/*
 * Turns DataBase's column-name-to-value maps into SQL on the embedded SQLite file. Table and
 * column names are DataBase's own constants; every value goes in as a parameter. Each call opens
 * its own connection, applies the schema if a table is missing, and closes it before returning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace FreeAdminTools_GarreVik
{
    class SQLiteImplementaion
    {
        /// <summary>
        /// Column order matters: DataBase reads several tables by position, e.g. RESOURCE_ID at 0
        /// and IS_AD_DOMAIN at 5. Only Resource and Task have a primary key, so a clashing random
        /// id makes the insert fail.
        /// </summary>
        const string Schema = @"
CREATE TABLE IF NOT EXISTS Resource(RESOURCE_ID INTEGER PRIMARY KEY, NAME TEXT, DOMAIN_NETBIOS_NAME TEXT, RESOURCE_TYPE INTEGER, IS_ACTIVE INTEGER, DB_ADDED_TIME TEXT, DB_UPDATED_TIME TEXT, CUSTOMER_ID INTEGER);
CREATE TABLE IF NOT EXISTS ManagedDomain(RESOURCE_ID INTEGER, AD_DOMAIN_NAME TEXT, DOMAIN_CONTROLLER_NAME TEXT, USER_NAME TEXT, PASSWORD TEXT, IS_AD_DOMAIN INTEGER, DNS_SUFFIX TEXT, HAS_MANAGED_COMPUTER INTEGER, COMPUTER_RESOLVED_BY INTEGER, CREDENTIAL_STATUS INTEGER, CREDENTIAL_VERIFIED_TIME TEXT, HAS_CREDENTIALS INTEGER);
CREATE TABLE IF NOT EXISTS ManagedComputer(RESOURCE_ID INTEGER, PLATFORM_TYPE TEXT, ADDED_TIME TEXT, MODIFIED_TIME TEXT, MANAGED_STATUS INTEGER, STATUS_UPDATED_TIME TEXT, REMARKS TEXT);
CREATE TABLE IF NOT EXISTS DomainToComputerRel(DOMAIN_RESOURCE_ID INTEGER, COMPUTER_RESOURCE_ID INTEGER);
CREATE TABLE IF NOT EXISTS CustomGroup(GROUP_RESOURCE_ID INTEGER, GROUP_TYPE INTEGER, DESCRIPTION TEXT, IS_EDITABLE INTEGER, CREATION_TIME TEXT, LAST_MODIFIED_TIME TEXT);
CREATE TABLE IF NOT EXISTS CustomGroupToMemberRel(GROUP_RESOURCE_ID INTEGER, MEMBER_RESOURCE_ID INTEGER);
CREATE TABLE IF NOT EXISTS Task(TASK_ID INTEGER PRIMARY KEY, TASK_NAME TEXT, INITIATED_TIME TEXT, STATUS INTEGER, STATUS_UPDATED_TIME TEXT, REMARKS TEXT);
CREATE TABLE IF NOT EXISTS TaskToResources(TASK_ID INTEGER, TASK_NAME TEXT, RESOURCE_ID INTEGER, STATUS INTEGER, APPLIED_TIME TEXT, REMARKS TEXT);
CREATE TABLE IF NOT EXISTS GroupTaskStatusSummary(GROUP_RESOURCE_ID INTEGER, TASK_ID INTEGER, TOTAL_TARGET_COUNT INTEGER, YET_TO_APPLY_COUNT INTEGER, SUCCESS_COUNT INTEGER, FAILED_COUNT INTEGER, NOT_APPLICABLE_COUNT INTEGER);
CREATE TABLE IF NOT EXISTS RecentTaskGroupRel(TASK_ID INTEGER, GROUP_RESOURCE_ID INTEGER, TOOL_ID INTEGER);
CREATE TABLE IF NOT EXISTS RecentTaskResourceRel(TASK_ID INTEGER, RESOURCE_ID INTEGER, TOOL_ID INTEGER);
CREATE TABLE IF NOT EXISTS ResourceExtn(RESOURCE_ID INTEGER, RESOURCE_TYPE INTEGER, MAC_ADDRESS TEXT, IP_ADDRESS TEXT, SUBNET_MASK TEXT);";

        public bool Insert(string table, Dictionary<string, object> values)
        {
            String sql = "INSERT INTO " + table + " (" + string.Join(", ", values.Keys) + ") VALUES (" + string.Join(", ", values.Keys.Select(k => "@v_" + k)) + ")";
            return executeNonQuery(sql, values, null);
        }

        /// <summary>
        /// SELECT * keeps the table's own column order. An empty criteria map returns every row;
        /// any error, such as a missing table, gives null.
        /// </summary>
        public DataTable selectWithCriteria(string table, Dictionary<string, object> criteria)
        {
            try
            {
                using (SQLiteConnection myconnection = openConnection())
                using (SQLiteCommand selectCommand = createCommand(myconnection, "SELECT * FROM " + table + whereClause(criteria), null, criteria))
                using (SQLiteDataReader reader = selectCommand.ExecuteReader())
                {
                    DataTable dataTable = new DataTable();
                    dataTable.Load(reader);
                    return dataTable;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool updateWithCriteria(string table, Dictionary<string, object> values, Dictionary<string, object> criteria)
        {
            String sql = "UPDATE " + table + " SET " + string.Join(", ", values.Keys.Select(k => k + " = @v_" + k)) + whereClause(criteria);
            return executeNonQuery(sql, values, criteria);
        }

        public bool deleteWithCriteria(string table, Dictionary<string, object> criteria)
        {
            return executeNonQuery("DELETE FROM " + table + whereClause(criteria), null, criteria);
        }

        /// <summary>
        /// True when the statement ran, also when it matched no row; false on any error, such as
        /// a taken primary key or a missing table.
        /// </summary>
        private bool executeNonQuery(String sql, Dictionary<string, object> values, Dictionary<string, object> criteria)
        {
            try
            {
                using (SQLiteConnection myconnection = openConnection())
                using (SQLiteCommand command = createCommand(myconnection, sql, values, criteria))
                {
                    command.ExecuteNonQuery();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private SQLiteConnection openConnection()
        {
            SQLiteConnection myconnection = new SQLiteConnection("Data Source=" + DataBase.DataBaseName + ";foreign keys=true;");
            myconnection.Open();
            using (SQLiteCommand schemaCommand = myconnection.CreateCommand())
            {
                schemaCommand.CommandText = Schema;
                schemaCommand.ExecuteNonQuery();
            }
            return myconnection;
        }

        /// <summary>
        /// Criteria are joined with AND; values and criteria get separate parameter prefixes so an
        /// update may set and match the same column.
        /// </summary>
        private static String whereClause(Dictionary<string, object> criteria)
        {
            if (criteria.Count == 0)
            {
                return "";
            }
            return " WHERE " + string.Join(" AND ", criteria.Keys.Select(k => k + " = @c_" + k));
        }

        private static SQLiteCommand createCommand(SQLiteConnection myconnection, String sql, Dictionary<string, object> values, Dictionary<string, object> criteria)
        {
            SQLiteCommand command = myconnection.CreateCommand();
            command.CommandText = sql;
            foreach (KeyValuePair<string, object> value in values ?? new Dictionary<string, object>())
            {
                command.Parameters.AddWithValue("@v_" + value.Key, value.Value);
            }
            foreach (KeyValuePair<string, object> criterion in criteria ?? new Dictionary<string, object>())
            {
                command.Parameters.AddWithValue("@c_" + criterion.Key, criterion.Value);
            }
            return command;
        }
    }
}
