// Stand-in for DbLinq's DataContext (DbLinq is not served by NuGet): it opens the ADO.NET connection
// that the connection string names, hands out tables, tracks the entities it reads and writes changed
// ones back. Only the members that MetroApp calls are here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.Linq.Mapping;
using System.Text.RegularExpressions;
using DbLinq.Vendor;

namespace DbLinq.Data.Linq
{
    public class DataContext : IDisposable
    {
        private readonly IDbConnection connection;
        private readonly bool ownsConnection;
        private readonly List<object> changedEntities = new List<object>();

        public DataContext(string connectionString)
            : this(CreateConnection(connectionString), null, null)
        {
            ownsConnection = true;
        }

        public DataContext(string connectionString, MappingSource mappingSource)
            : this(connectionString)
        {
        }

        public DataContext(IDbConnection connection, MappingSource mappingSource)
            : this(connection, mappingSource, null)
        {
        }

        public DataContext(IDbConnection connection, IVendor vendor)
            : this(connection, null, vendor)
        {
        }

        /// <summary>
        /// The mapping comes from the entities' own attributes and the SQL is plain enough for
        /// SQLite, so neither the mapping source nor the vendor changes anything here.
        /// </summary>
        public DataContext(IDbConnection connection, MappingSource mappingSource, IVendor vendor)
        {
            this.connection = connection;
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
        }

        internal IDbConnection Connection
        {
            get { return connection; }
        }

        /// <summary>
        /// DbLinqConnectionType names the connection class; the other DbLinq keys are dropped and the
        /// rest of the string is handed to that class.
        /// </summary>
        private static IDbConnection CreateConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            Type connectionType = Type.GetType((string)builder["DbLinqConnectionType"], true);
            builder.Remove("DbLinqConnectionType");
            builder.Remove("DbLinqProvider");
            IDbConnection connection = (IDbConnection)Activator.CreateInstance(connectionType);
            connection.ConnectionString = builder.ConnectionString;
            return connection;
        }

        public Table<T> GetTable<T>() where T : class, new()
        {
            return new Table<T>(this);
        }

        internal void Track(object entity)
        {
            INotifyPropertyChanged notifying = entity as INotifyPropertyChanged;
            if (notifying != null)
            {
                notifying.PropertyChanged += (sender, e) =>
                {
                    if (!changedEntities.Contains(sender))
                    {
                        changedEntities.Add(sender);
                    }
                };
            }
        }

        /// <summary>
        /// Writes every changed entity back with one UPDATE keyed on its primary key column.
        /// </summary>
        public void SubmitChanges()
        {
            foreach (object entity in changedEntities)
            {
                EntityMapping mapping = EntityMapping.For(entity.GetType());
                List<string> assignments = new List<string>();
                List<object> values = new List<object>();
                foreach (ColumnMapping column in mapping.Columns)
                {
                    if (column != mapping.Key)
                    {
                        assignments.Add(column.Name + " = {" + values.Count + "}");
                        values.Add(column.Storage.GetValue(entity));
                    }
                }
                values.Add(mapping.Key.Storage.GetValue(entity));
                ExecuteCommand("UPDATE " + mapping.TableName + " SET " + string.Join(", ", assignments.ToArray())
                    + " WHERE " + mapping.Key.Name + " = {" + (values.Count - 1) + "}", values.ToArray());
            }
            changedEntities.Clear();
        }

        /// <summary>
        /// Runs the command with each {n} in its text bound to parameters[n] as a parameter.
        /// </summary>
        public int ExecuteCommand(string command, params object[] parameters)
        {
            using (IDbCommand dbCommand = connection.CreateCommand())
            {
                dbCommand.CommandText = Regex.Replace(command, @"\{(\d+)\}", "@p$1");
                for (int i = 0; i < parameters.Length; i++)
                {
                    IDbDataParameter parameter = dbCommand.CreateParameter();
                    parameter.ParameterName = "@p" + i;
                    parameter.Value = parameters[i] ?? DBNull.Value;
                    dbCommand.Parameters.Add(parameter);
                }
                return dbCommand.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            if (ownsConnection)
            {
                connection.Dispose();
            }
        }
    }
}
