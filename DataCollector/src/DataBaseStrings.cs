/*
 * Supplies the table names, column names and SQL column types for six tables through static
 * getters. For each table, the names array and the types array are paired by position, so the i-th
 * type belongs to the i-th column. A row getter joins the names into one comma-separated column
 * list, quoting each name, except in the record table's list. Every array getter builds a new
 * array on each call, so a caller that changes what it gets does not affect other callers.
 */
using System.Collections.Generic;

namespace DataCollector
{
    /// <summary>
    /// beinhaltet alle Definitionen für die verwendete Datenbank
    /// </summary>
    public static class DataBaseStrings
    {

        #region SensorListe
        public static string SensorListName
        {
            get { return "SensorListe"; }
        }


        public static string SensorListRow
        {
            get
            {
                string row = "";

                // Each name is wrapped in double quotes and followed by ", ", so every pass leaves
                // a trailing separator.
                foreach (var i in SensorListRowNames)
                {
                    row += "\"" + i + "\", ";
                }

                // Drops the final ", ", for example "\"IDNummer\", \"Adresse\", " becomes
                // "\"IDNummer\", \"Adresse\"". This needs at least one name, which the fixed
                // eight-entry array always has.
                return row.Remove(row.Length - 2);
            }
        }

        public static string[] SensorListRowNames
        {
            // These eight names line up by index with the eight entries of SensorListRowTypes; a
            // column added or moved here has to be added or moved there too.
            get { return new string[] { "IDNummer", "Adresse", "COMPort", "MessArt", "Einheit", "Offset", "Scale", "Virtual" }; }
        }

        public static string[] SensorListRowTypes
        {
            // Index 0 ("BIGINT NOT NULL") types IDNummer and index 7 ("VARCHAR(128)") types
            // Virtual.
            get { return new string[] { "BIGINT NOT NULL", "INTEGER", "INTEGER NOT NULL", "INTEGER", "INTEGER", "FLOAT", "FLOAT", "VARCHAR(128)" }; }
        }
        #endregion

        #region MessAufzeichnung
        /// <summary>
        /// Name der Tabelle
        /// </summary>
        public static string RecordTableName
        {

            get { return "Aufzeichnungen"; }
        }

        /// <summary>
        /// Die einzelnen Spaltennamen
        /// </summary>
        public static string RecordTableRow
        {
            get
            {
                string row = "";

                // Unlike the other row getters, this one leaves the names unquoted, giving
                // "ModulIndex, Aufzeichnung, ...".
                foreach (var i in RecordRowNames)
                {
                    row += i + ", ";
                }

                return row.Remove(row.Length - 2);
            }
        }

        public static string[] RecordRowNames
        {
            get
            {
                // Eleven names, matched by position to the eleven types in RecordRowTypes.
                return new string[] { "ModulIndex", "Aufzeichnung", "StartZeit", "StoppZeit", "Bezeichner", "DezimalPunkt", "MinAlarm",
                "MaxAlarm", "AlarmDelay", "CycleTime", "Virtual" };
            }
        }

        public static string[] RecordRowTypes
        {
            // StartZeit is "DATETIME NOT NULL" and StoppZeit is a nullable "DATETIME" at the next
            // index, so a record row can be stored before it has a stop time.
            get { return new string[] { "BIGINT", "BIGINT NOT NULL", "DATETIME NOT NULL", "DATETIME", "VARCHAR(64)", "INTEGER", "FLOAT", "FLOAT", "FLOAT", "FLOAT", "VARCHAR(64)" }; }
        }
        #endregion

        #region MessWerte

        /// <summary>
        /// Name der Tabelle
        /// </summary>
        public static string ValuesTableName
        {
            get { return "Messwerten"; }
        }


        public static string[] ValuesRowNames
        {
            // The six names match ValuesRowTypes index for index, with Zeit at index 2 paired with
            // "DATETIME NOT NULL".
            get { return new string[] { "ModulIndex", "Aufzeichnung", "Zeit", "FehlerCode", "FloatValue", "SystemStatus" }; }
        }

        public static string ValuesRow
        {
            get
            {
                string row = "";

                foreach (var i in ValuesRowNames)
                {
                    row += "\"" + i + "\", ";
                }

                // Removes the last two characters, which are the trailing ", " added by the loop.
                return row.Remove(row.Length - 2);
            }
        }

        public static string[] ValuesRowTypes
        {
            get { return new string[] { "BIGINT", "BIGINT NOT NULL", "DATETIME NOT NULL", "INTEGER", "FLOAT", "INTEGER" }; }
        }
        #endregion

        #region Aktionen
        /// <summary>
        /// Name der Tabelle
        /// </summary>
        public static string ActionTableName
        {
            get { return "Aktion"; }
        }


        public static string[] ActionRowNames
        {
            // These four names pair by position with ActionRowTypes, so Zeit is the required
            // DATETIME column.
            get { return new string[] { "Zeit", "Aktion", "BenutzerIndex", "QuittierungsIndex" }; }
        }

        public static string ActionRow
        {
            get
            {
                string row = "";

                foreach (var i in ActionRowNames)
                {
                    row += "\"" + i + "\", ";
                }

                return row.Remove(row.Length - 2);
            }
        }

        public static string[] ActionRowTypes
        {
            get { return new string[] { "DATETIME NOT NULL", "INTEGER", "BIGINT", "BIGINT" }; }
        }
        #endregion

        #region Quittierung

        /// <summary>
        /// Name der Tabelle
        /// </summary>
        public static string AcknowledgementTableName
        {
            get { return "Quittierung"; }
        }


        public static string[] AcknowledgementRowNames
        {
            // Two columns: QuittierungsText takes "WCHAR[500]" and Authentifiziert takes
            // "INTEGER", in that order.
            get { return new string[] { "QuittierungsText", "Authentifiziert" }; }
        }

        public static string AcknowledgementRow
        {
            get
            {
                string row = "";

                foreach (var i in AcknowledgementRowNames)
                {
                    row += "\"" + i + "\", ";
                }

                return row.Remove(row.Length - 2);
            }
        }

        public static string[] AcknowledgementRowTypes
        {
            get { return new string[] { "WCHAR[500]", "INTEGER" }; }
        }
        #endregion

        #region Benutzer

        /// <summary>
        /// Name der Tabelle
        /// </summary>
        public static string UserTableName
        {
            get { return "Benutzer"; }
        }


        public static string[] UserRowNames
        {
            get { return new string[] { "BenutzerName" }; }
        }

        public static string UserRow
        {
            get
            {
                string row = "";

                foreach (var i in UserRowNames)
                {
                    row += "\"" + i + "\", ";
                }

                // With a single name, "\"BenutzerName\", " is cut to "\"BenutzerName\"", so no
                // separator remains.
                return row.Remove(row.Length - 2);
            }
        }

        public static string[] UserRowTypes
        {
            // A one-entry array that matches the single column in UserRowNames.
            get { return new string[] { "WCHAR[250]" }; }
        }
        #endregion

    }

}
