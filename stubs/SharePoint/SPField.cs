// Stand-in for SharePoint 2010 (Microsoft.SharePoint): fields (columns), multi-column values and
// content types with their ids.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint.WebControls;

namespace Microsoft.SharePoint
{
    public class SPField
    {
        public SPField(SPFieldCollection fields, string fieldName)
        {
            InternalName = Title = fieldName;
        }

        /// <summary>
        /// The typeName argument is ignored here, so every field made this way is a plain SPField
        /// named after displayName; in SharePoint this constructor uses typeName as the type of the
        /// new field.
        /// </summary>
        public SPField(SPFieldCollection fields, string typeName, string displayName)
        {
            InternalName = Title = displayName;
        }

        public string InternalName { get; internal set; }
        public string Title { get; internal set; }

        /// <summary>A text control for the field's value.</summary>
        public virtual BaseFieldControl FieldRenderingControl
        {
            get { return new TextField { FieldName = InternalName }; }
        }
    }

    public class SPFieldMultiColumn : SPField
    {
        public SPFieldMultiColumn(SPFieldCollection fields, string fieldName) : base(fields, fieldName)
        {
        }

        public SPFieldMultiColumn(SPFieldCollection fields, string typeName, string displayName) : base(fields, typeName, displayName)
        {
        }
    }

    public class SPFieldMultiColumnValue
    {
        readonly string[] values;

        public SPFieldMultiColumnValue(int size)
        {
            values = new string[size];
        }

        public string this[int index]
        {
            get { return values[index]; }
            set { values[index] = value; }
        }

        public override string ToString()
        {
            return ";#" + string.Join(";#", values) + ";#";
        }
    }

    public class SPFieldCollection : IEnumerable
    {
        readonly List<SPField> fields = new List<SPField>();

        public SPField this[string name]
        {
            get
            {
                SPField field = Find(name);
                if (field == null) throw new ArgumentException("No field named " + name);
                return field;
            }
        }

        public bool ContainsField(string name)
        {
            return Find(name) != null;
        }

        public IEnumerator GetEnumerator()
        {
            return fields.GetEnumerator();
        }

        internal void Add(SPField field)
        {
            if (!ContainsField(field.InternalName)) fields.Add(field);
        }

        SPField Find(string name)
        {
            return fields.FirstOrDefault(f => f.InternalName == name) ?? fields.FirstOrDefault(f => f.Title == name);
        }
    }

    public class SPContentType
    {
        internal readonly List<string> FieldRefs = new List<string>();

        internal SPContentType(SPContentTypeId id, string name, string group, string description)
        {
            Id = id;
            Name = name;
            Group = group;
            Description = description;
        }

        public SPContentTypeId Id { get; private set; }
        public string Name { get; set; }
        public string Group { get; set; }
        public string Description { get; set; }
    }

    public class SPContentTypeCollection : IEnumerable
    {
        readonly List<SPContentType> types = new List<SPContentType>();

        /// <summary>The content type with that id, or null when there is none.</summary>
        public SPContentType this[SPContentTypeId id]
        {
            get { return types.FirstOrDefault(t => t.Id.Equals(id)); }
        }

        public IEnumerator GetEnumerator()
        {
            return types.GetEnumerator();
        }

        internal void Add(SPContentType type)
        {
            types.Add(type);
        }
    }

    /// <summary>
    /// A content type id: its parent's id followed by two hex digits, or by "00" and a GUID's 32
    /// hex digits.
    /// </summary>
    public struct SPContentTypeId
    {
        const int constGuidPartLength = 34;
        readonly string id;

        public SPContentTypeId(string id)
        {
            if (id == null || !id.StartsWith("0x", StringComparison.OrdinalIgnoreCase) || id.Length % 2 != 0
                || !id.Substring(2).All(Uri.IsHexDigit))
                throw new ArgumentException("Not a content type id: " + id);
            this.id = "0x" + id.Substring(2).ToUpperInvariant();
        }

        public SPContentTypeId Parent
        {
            get
            {
                if (id.Length <= 4) return this;
                bool guidPart = id.Length >= 4 + constGuidPartLength && id.Substring(id.Length - constGuidPartLength, 2) == "00";
                return new SPContentTypeId(id.Substring(0, id.Length - (guidPart ? constGuidPartLength : 2)));
            }
        }

        public override string ToString()
        {
            return id;
        }
    }
}
