// Stand-in for SharePoint 2010 (Microsoft.SharePoint): web-scoped features. Activating one reads
// its Feature.xml and element manifests from the hive's TEMPLATE/FEATURES folder, provisions their
// fields, content types, lists, content type bindings and module files on the web, then calls the
// feature's receiver; deactivating calls the receiver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;
using Microsoft.SharePoint.Utilities;

namespace Microsoft.SharePoint
{
    public class SPFeatureReceiver
    {
        public virtual void FeatureActivated(SPFeatureReceiverProperties properties)
        {
        }

        public virtual void FeatureDeactivating(SPFeatureReceiverProperties properties)
        {
        }
    }

    public class SPFeatureReceiverProperties
    {
        public SPFeature Feature { get; internal set; }
    }

    public class SPFeature
    {
        public Guid DefinitionId { get; internal set; }
        public object Parent { get; internal set; }
        internal string Folder { get; set; }
    }

    public class SPFeatureCollection : IEnumerable
    {
        /// <summary>
        /// Only the $Resources:file,key; form is matched. A $Resources:key; token without a file
        /// name is left as written, unlike SharePoint, which looks it up in the feature's default
        /// resources.
        /// </summary>
        static readonly Regex resourceToken = new Regex(@"\$Resources:(\w+),(\w+);");
        readonly SPWeb web;
        readonly List<SPFeature> features = new List<SPFeature>();

        internal SPFeatureCollection(SPWeb web)
        {
            this.web = web;
        }

        /// <summary>The active feature with that id, or null.</summary>
        public SPFeature this[Guid featureId]
        {
            get { return features.FirstOrDefault(f => f.DefinitionId == featureId); }
        }

        public IEnumerator GetEnumerator()
        {
            return features.GetEnumerator();
        }

        /// <summary>
        /// Unlike SharePoint, the Scope and ActivationDependencies in Feature.xml are not checked,
        /// so any feature found in the folder is provisioned on this web.
        /// </summary>
        public SPFeature Add(Guid featureId)
        {
            if (this[featureId] != null) throw new SPException("The feature is already active on this web.");
            string folder = Directory.GetDirectories(SPUtility.GetGenericSetupPath("TEMPLATE/FEATURES"))
                .First(d => Guid.Parse((string)Load(Path.Combine(d, "Feature.xml")).Attribute("Id")) == featureId);
            var feature = new SPFeature { DefinitionId = featureId, Parent = web, Folder = folder };
            XElement definition = Load(Path.Combine(folder, "Feature.xml"));
            foreach (XElement manifest in definition.Descendants().Where(e => e.Name.LocalName == "ElementManifest"))
                foreach (XElement element in Load(Path.Combine(folder, (string)manifest.Attribute("Location"))).Elements())
                    Provision(folder, element);
            features.Add(feature);
            SPFeatureReceiver receiver = Receiver(definition);
            if (receiver != null) receiver.FeatureActivated(new SPFeatureReceiverProperties { Feature = feature });
            return feature;
        }

        public void Remove(Guid featureId)
        {
            SPFeature feature = this[featureId];
            if (feature == null) throw new SPException("The feature is not active on this web.");
            SPFeatureReceiver receiver = Receiver(Load(Path.Combine(feature.Folder, "Feature.xml")));
            if (receiver != null) receiver.FeatureDeactivating(new SPFeatureReceiverProperties { Feature = feature });
            features.Remove(feature);
        }

        static XElement Load(string path)
        {
            return XDocument.Load(path).Root;
        }

        static SPFeatureReceiver Receiver(XElement definition)
        {
            string type = (string)definition.Attribute("ReceiverClass");
            return type == null ? null : (SPFeatureReceiver)Activator.CreateInstance(Type.GetType(type + ", " + (string)definition.Attribute("ReceiverAssembly"), true));
        }

        /// <summary>Replaces each $Resources:file,key; token by that resource's text.</summary>
        static string Text(XElement element, string attribute)
        {
            string value = (string)element.Attribute(attribute);
            return value == null ? null : resourceToken.Replace(value, m => (string)HttpContext.GetGlobalResourceObject(m.Groups[1].Value, m.Groups[2].Value));
        }

        void Provision(string featureFolder, XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "Field":
                    // Only Type, Name and DisplayName are read; unlike SharePoint, the field's ID
                    // and attributes such as Group or Required are ignored.
                    web.SiteColumns.Add(CreateField(Text(element, "Type"), Text(element, "Name"), Text(element, "DisplayName")));
                    break;
                case "ContentType":
                    var id = new SPContentTypeId(Text(element, "ID"));
                    if (web.AvailableContentTypes[id] != null) break;
                    var type = new SPContentType(id, Text(element, "Name"), Text(element, "Group"), Text(element, "Description"));
                    type.FieldRefs.AddRange(element.Descendants().Where(e => e.Name.LocalName == "FieldRef").Select(e => Text(e, "Name")));
                    web.ContentTypes.Add(type);
                    break;
                case "ListInstance":
                    if (web.Lists.TryGetList(Text(element, "Title")) == null)
                        web.Lists.Add(Text(element, "Title"), Text(element, "Url"), (SPListTemplateType)int.Parse(Text(element, "TemplateType")));
                    break;
                case "ContentTypeBinding":
                    // Only the content type's fields are added to the list; unlike SharePoint, the
                    // content type itself is not bound to the list.
                    SPList list = web.Lists.All.First(l => l.RootFolder.Url.Equals(Text(element, "ListUrl"), StringComparison.OrdinalIgnoreCase));
                    foreach (string fieldName in web.AvailableContentTypes[new SPContentTypeId(Text(element, "ContentTypeId"))].FieldRefs)
                        list.Fields.Add(SiteColumn(fieldName));
                    break;
                case "Module":
                    SPFolder folder = web.RootFolder.EnsureFolder(Text(element, "Url") ?? "");
                    foreach (XElement fileElement in element.Elements().Where(e => e.Name.LocalName == "File"))
                    {
                        string source = Path.Combine(featureFolder, Text(element, "Path") ?? "", Text(fileElement, "Path") ?? Text(fileElement, "Url"));
                        SPFile file = folder.Files.Add(Text(fileElement, "Url"), File.ReadAllBytes(source), true);
                        foreach (XElement property in fileElement.Elements().Where(e => e.Name.LocalName == "Property"))
                            file.Item[Text(property, "Name")] = Text(property, "Value");
                    }
                    break;
            }
        }

        SPField SiteColumn(string name)
        {
            for (SPWeb w = web; w != null; w = w.ParentWeb)
                if (w.SiteColumns.ContainsField(name)) return w.SiteColumns[name];
            throw new SPException("No site column named " + name);
        }

        /// <summary>
        /// A field of a type registered in the hive's TEMPLATE/XML/fldtypes*.xml is made by the
        /// type's FieldTypeClass through its (SPFieldCollection, string) constructor.
        /// </summary>
        static SPField CreateField(string typeName, string name, string displayName)
        {
            var fields = new SPFieldCollection();
            string typeClass = Directory.GetFiles(SPUtility.GetGenericSetupPath("TEMPLATE/XML"), "fldtypes*.xml")
                .SelectMany(f => Load(f).Elements())
                .Where(t => t.Elements().Any(f => (string)f.Attribute("Name") == "TypeName" && f.Value == typeName))
                .SelectMany(t => t.Elements().Where(f => (string)f.Attribute("Name") == "FieldTypeClass").Select(f => f.Value.Trim()))
                .FirstOrDefault();
            SPField field = typeClass == null ? new SPField(fields, name) : (SPField)Activator.CreateInstance(Type.GetType(typeClass, true), fields, name);
            field.Title = displayName ?? name;
            return field;
        }
    }
}
