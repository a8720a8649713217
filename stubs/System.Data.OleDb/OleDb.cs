// Stand-in for the Jet OLE DB provider, which can't be had here (Mono's OleDb throws
// NotImplementedException). Only the members Form1 calls; the work is handed to SQLite through
// Mono.Data.Sqlite. The file named by "Data Source=" is a SQLite database.
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection SqliteConnection;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        /// <summary>
        /// Opens the file named by Data Source as written, and fails as Jet does when it is missing.
        /// Provider, User ID, Password and the Jet system database are taken and not checked.
        /// </summary>
        public void Open()
        {
            var builder = new SqliteConnectionStringBuilder();
            foreach (var part in ConnectionString.Split(';'))
            {
                var keyValue = part.Split(new[] { '=' }, 2);
                if (keyValue.Length == 2 && keyValue[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    builder.DataSource = keyValue[1].Trim();
                }
            }
            builder.FailIfMissing = true;
            SqliteConnection = new SqliteConnection(builder.ConnectionString);
            SqliteConnection.Open();
        }

        public void Close()
        {
            if (SqliteConnection != null)
            {
                SqliteConnection.Close();
            }
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(null, this);
        }

        public void Dispose()
        {
            if (SqliteConnection != null)
            {
                SqliteConnection.Dispose();
            }
        }
    }

    public class OleDbCommand
    {
        private readonly OleDbConnection connection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            this.connection = connection;
            Parameters = new OleDbParameterCollection();
        }

        public string CommandText { get; set; }

        public OleDbParameterCollection Parameters { get; private set; }

        /// <summary>
        /// The parameters bind by position to the "?" placeholders, as OLE DB does; their names are not used.
        /// </summary>
        public OleDbDataReader ExecuteReader()
        {
            var cmd = connection.SqliteConnection.CreateCommand();
            cmd.CommandText = CommandText;
            foreach (var value in Parameters.Values)
            {
                cmd.Parameters.Add(new SqliteParameter { Value = value });
            }
            return new OleDbDataReader(cmd.ExecuteReader());
        }
    }

    public class OleDbParameterCollection
    {
        internal readonly List<object> Values = new List<object>();

        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(value);
        }
    }

    public class OleDbDataReader
    {
        private readonly SqliteDataReader reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public bool Read()
        {
            return reader.Read();
        }

        /// <summary>
        /// Gives the column as the Jet type that its declared type names: INT as Int32, SINGLE as
        /// Single, TEXT as String; anything else (BLOB) as SQLite holds it.
        /// </summary>
        public object this[string name]
        {
            get
            {
                var ordinal = GetOrdinal(name);
                var value = reader.GetValue(ordinal);
                if (value is DBNull)
                {
                    return value;
                }
                switch (reader.GetDataTypeName(ordinal).ToUpperInvariant())
                {
                    case "INT":
                        return Convert.ToInt32(value);
                    case "SINGLE":
                        return Convert.ToSingle(value);
                    case "TEXT":
                        return Convert.ToString(value);
                    default:
                        return value;
                }
            }
        }

        public int GetOrdinal(string name)
        {
            return reader.GetOrdinal(name);
        }

        public string GetString(int ordinal)
        {
            return Convert.ToString(reader.GetValue(ordinal));
        }

        public int GetInt32(int ordinal)
        {
            return Convert.ToInt32(reader.GetValue(ordinal));
        }

        public float GetFloat(int ordinal)
        {
            return Convert.ToSingle(reader.GetValue(ordinal));
        }

        public long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }
    }
}
