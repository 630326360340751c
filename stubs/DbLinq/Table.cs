// Stand-in for DbLinq's Table<T> (DbLinq is not served by NuGet): enumerates the rows of the table that
// T's [Table] attribute names, filling each [Column] into its Storage field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq.Mapping;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace DbLinq.Data.Linq
{
    public class Table<T> : IEnumerable<T> where T : class, new()
    {
        private readonly DataContext context;

        internal Table(DataContext context)
        {
            this.context = context;
        }

        public IEnumerator<T> GetEnumerator()
        {
            EntityMapping mapping = EntityMapping.For(typeof(T));
            List<T> rows = new List<T>();
            using (IDbCommand command = context.Connection.CreateCommand())
            {
                command.CommandText = "SELECT " + string.Join(", ", mapping.Columns.Select(c => c.Name).ToArray())
                    + " FROM " + mapping.TableName;
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        T row = new T();
                        for (int i = 0; i < mapping.Columns.Count; i++)
                        {
                            mapping.Columns[i].SetFromDatabase(row, reader.GetValue(i));
                        }
                        context.Track(row);
                        rows.Add(row);
                    }
                }
            }
            return rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal class EntityMapping
    {
        public string TableName;
        public List<ColumnMapping> Columns = new List<ColumnMapping>();
        public ColumnMapping Key;

        public static EntityMapping For(Type type)
        {
            EntityMapping mapping = new EntityMapping();
            mapping.TableName = type.GetCustomAttribute<TableAttribute>().Name;
            foreach (PropertyInfo property in type.GetProperties())
            {
                ColumnAttribute column = property.GetCustomAttribute<ColumnAttribute>();
                if (column != null)
                {
                    ColumnMapping columnMapping = new ColumnMapping();
                    columnMapping.Name = column.Name ?? property.Name;
                    columnMapping.Storage = type.GetField(column.Storage, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                    mapping.Columns.Add(columnMapping);
                    if (column.IsPrimaryKey)
                    {
                        mapping.Key = columnMapping;
                    }
                }
            }
            return mapping;
        }
    }

    internal class ColumnMapping
    {
        public string Name;
        public FieldInfo Storage;

        /// <summary>
        /// DBNull gives null; any other value is converted to the field's type (or the type under
        /// its Nullable).
        /// </summary>
        public void SetFromDatabase(object entity, object value)
        {
            if (value == DBNull.Value)
            {
                Storage.SetValue(entity, null);
                return;
            }
            Type target = Nullable.GetUnderlyingType(Storage.FieldType) ?? Storage.FieldType;
            Storage.SetValue(entity, Convert.ChangeType(value, target, CultureInfo.InvariantCulture));
        }
    }
}
