/*
 * Keeps the list of placed fields for each table name, and saves or loads all of them as one
 * binary block. Lists are created on demand as ObservableCollection instances, so callers of
 * GetMappings get a list they can add to directly. Write emits the table count, then for each
 * table its name, its field count and each field through FieldContent.Write. Read expects exactly
 * that order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Card_Builder.Template_Builder
{
    public class TableMappings
    {
        Dictionary<string, IList<FieldContent>> Fields;

        public TableMappings()
        {
            Fields = new Dictionary<string, IList<FieldContent>>();
        }

        public IList<FieldContent> GetMappings(string TableName)
        {
            // Asking for an unknown table, or one stored as null, adds an empty list for it. The
            // result is therefore never null, and the table then becomes part of what Write saves.
            if (!Fields.ContainsKey(TableName))
            {
                Fields.Add(TableName, new ObservableCollection<FieldContent>());
            }
            if (Fields[TableName] == null)
            {
                Fields[TableName] = new ObservableCollection<FieldContent>();
            }
            return Fields[TableName];
        }

        public void SetMappings<T>(string TableName, T Mappings)
            where T : IList<FieldContent>
        {
            // A null list is ignored, leaving any existing mapping for that table unchanged.
            if (Mappings == null) return;
            if (!Fields.ContainsKey(TableName))
            {
                Fields.Add(TableName, Mappings);
                return;
            }
            Fields[TableName] = Mappings;
        }

        public void AddField(string TableName, FieldContent Field)
        {
            if (!Fields.ContainsKey(TableName))
            {
                Fields.Add(TableName, new ObservableCollection<FieldContent>());
            }
            Fields[TableName].Add(Field);
        }

        public void Clear()
        {
            Fields.Clear();
        }

        public void Write(BinaryWriter Writer)
        {
            Writer.Write(Fields.Count);
            foreach (KeyValuePair<string, IList<FieldContent>> t_fields in Fields)
            {
                Writer.Write(t_fields.Key);
                Writer.Write(t_fields.Value.Count);
                foreach (FieldContent f in t_fields.Value)
                {
                    f.Write(Writer);
                }
            }
        }

        public static TableMappings Read(BinaryReader Reader)
        {
            int tableCount = Reader.ReadInt32();
            Dictionary<string, IList<FieldContent>> fields = new Dictionary<string, IList<FieldContent>>();

            for (int i = 0; i < tableCount; i++)
            {
                string tableName = Reader.ReadString();
                int mappingCount = Reader.ReadInt32();

                ObservableCollection<FieldContent> fieldList = new ObservableCollection<FieldContent>();
                for (int j = 0; j < mappingCount; j++)
                {
                    fieldList.Add(FieldContent.Read(Reader));
                }

                fields.Add(tableName, fieldList);
            }

            return new TableMappings()
            {
                Fields = fields
            };
        }

        public TableMappings Duplicate()
        {
            TableMappings mapping = new TableMappings();

            // The copy gets new lists, but they hold the same FieldContent objects. A table whose
            // list is empty is not carried over, because AddField is only called once per field.
            foreach (KeyValuePair<string, IList<FieldContent>> table in Fields)
                foreach (FieldContent content in table.Value)
                    mapping.AddField(table.Key, content);

            return mapping;
        }
    }
}
