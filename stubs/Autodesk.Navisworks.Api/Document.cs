// Stand-in for Autodesk.Navisworks.Api.Document and its model tree, selection and values. A document file is a SQLite file; its model tree is the table NW_ModelItem(Id, Parent, ClassDisplayName, InstanceGuid).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Navisworks.Api.Data;
using Autodesk.Navisworks.Api.DocumentParts;
using Autodesk.Navisworks.Api.Takeoff;

namespace Autodesk.Navisworks.Api
{
    public class Document
    {
        private readonly DocumentTakeoff takeoff;

        internal Document()
        {
            Database = new DocumentDatabase(this);
            takeoff = new DocumentTakeoff(this);
        }

        public event EventHandler FileNameChanged;

        public string FileName { get; private set; } = string.Empty;
        public string CurrentFileName => FileName;
        public string Title => Path.GetFileName(FileName);
        public bool IsModified { get; internal set; }
        public DocumentModels Models { get; } = new DocumentModels();
        public DocumentCurrentSelection CurrentSelection { get; } = new DocumentCurrentSelection();
        public DocumentDatabase Database { get; }

        public DocumentTakeoff GetTakeoff()
        {
            return takeoff;
        }

        internal void OpenFile(string fileName)
        {
            Database.Load(fileName);
            Models.Load(Database.Value);
            CurrentSelection.SelectedItems.Clear();
            FileName = fileName;
            IsModified = false;
            Database.RaiseLoaded();
            FileNameChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SaveFile(string fileName)
        {
            Database.Save(fileName);
            IsModified = false;
            if (FileName != fileName)
            {
                FileName = fileName;
                FileNameChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class Model
    {
        internal Model(ModelItem rootItem) { RootItem = rootItem; }
        internal ModelItem RootItem { get; }
    }

    public class DocumentModels : IEnumerable<Model>
    {
        private readonly List<Model> models = new List<Model>();

        public IEnumerable<ModelItem> RootItemDescendantsAndSelf => models.SelectMany(x => x.RootItem.DescendantsAndSelf);

        public void SetHidden(IEnumerable<ModelItem> items, bool hidden)
        {
            foreach (var item in items)
                item.IsHidden = hidden;
            Application.ActiveDocument.IsModified = true;
        }

        public void ResetAllHidden()
        {
            SetHidden(RootItemDescendantsAndSelf.Where(x => x.IsHidden).ToList(), false);
        }

        internal void Load(NavisworksConnection connection)
        {
            models.Clear();
            var items = new Dictionary<long, ModelItem>();
            var parents = new Dictionary<long, long>();
            using (var cmd = new NavisworksCommand("SELECT Id, Parent, ClassDisplayName, InstanceGuid FROM NW_ModelItem ORDER BY Id", connection))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    var id = (long)reader["Id"];
                    items[id] = new ModelItem(reader["ClassDisplayName"] as string, reader["InstanceGuid"] is Guid guid ? guid : Guid.Empty);
                    parents[id] = reader["Parent"] is long parent ? parent : 0;
                }
            }
            foreach (var pair in parents)
            {
                if (items.TryGetValue(pair.Value, out var parent))
                    parent.AddChild(items[pair.Key]);
                else
                    models.Add(new Model(items[pair.Key]));
            }
        }

        public IEnumerator<Model> GetEnumerator() => models.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ModelItem
    {
        private readonly List<ModelItem> children = new List<ModelItem>();

        internal ModelItem(string classDisplayName, Guid instanceGuid)
        {
            ClassDisplayName = classDisplayName;
            InstanceGuid = instanceGuid;
        }

        public string ClassDisplayName { get; }
        public Guid InstanceGuid { get; }
        public ModelItem Parent { get; private set; }
        public IEnumerable<ModelItem> Children => children;
        public bool IsHidden { get; internal set; }

        public IEnumerable<ModelItem> AncestorsAndSelf
        {
            get
            {
                for (var item = this; item != null; item = item.Parent)
                    yield return item;
            }
        }

        internal IEnumerable<ModelItem> DescendantsAndSelf => new[] { this }.Concat(children.SelectMany(x => x.DescendantsAndSelf));

        internal void AddChild(ModelItem child)
        {
            child.Parent = this;
            children.Add(child);
        }
    }

    public class ModelItemCollection : List<ModelItem>
    {
    }

    public class DocumentCurrentSelection
    {
        public ModelItemCollection SelectedItems { get; } = new ModelItemCollection();

        public void CopyFrom(IEnumerable<ModelItem> items)
        {
            var copy = items.ToList();
            SelectedItems.Clear();
            SelectedItems.AddRange(copy);
        }
    }

    // A value as the viewer reports it: SQLite's REAL, INTEGER, boolean and TEXT values, or none.
    public class VariantData
    {
        private readonly object value;

        internal VariantData(object value)
        {
            this.value = value is DBNull ? null : value;
        }

        public bool IsNone => value == null;
        public bool IsAnyDouble => value is double;
        public bool IsBoolean => value is bool;
        public bool IsInt32 => value is int || value is long;
        public bool IsDisplayString => value is string;
        public double ToAnyDouble() => (double)value;
        public bool ToBoolean() => (bool)value;
        public int ToInt32() => Convert.ToInt32(value);
        public string ToDisplayString() => Convert.ToString(value, CultureInfo.CurrentCulture);
    }
}
