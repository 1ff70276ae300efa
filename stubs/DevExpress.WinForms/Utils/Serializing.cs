// Stand-in for DevExpress.Utils.Serializing (commercial DevExpress library): the attributes that mark what a control's
// layout holds, the hook through which a control creates the items of its collections while a layout is read, and the
// stand-in's layout writer and reader (LayoutXml). A class with marked properties is written through those; a class
// with none (options, appearances) through its public read/write values and its DevExpress-typed sub-objects.
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace DevExpress.Utils.Serializing
{
    /// <summary>
    /// Only four visibilities exist in this stub; DevExpress also has kinds such as
    /// SimpleCollection, NameCollection and Reference.
    /// </summary>
    public enum XtraSerializationVisibility
    {
        Hidden,
        Visible,
        Collection,
        Content
    }

    /// <summary>
    /// Only None and DefaultValue are defined here, while DevExpress defines more flags.
    /// </summary>
    [Flags]
    public enum XtraSerializationFlags
    {
        None = 0,
        DefaultValue = 1
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyAttribute : Attribute
    {
        public XtraSerializablePropertyAttribute() : this(XtraSerializationVisibility.Visible)
        {
        }

        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility)
        {
            Visibility = visibility;
        }

        /// <summary>
        /// The flags argument is ignored, and the attribute here has no Flags property, unlike
        /// DevExpress, which keeps the flags on the attribute.
        /// </summary>
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility, bool useCreateItem, bool useFindItem,
            bool clearCollection, int order, XtraSerializationFlags flags) : this(visibility)
        {
            UseCreateItem = useCreateItem;
            UseFindItem = useFindItem;
            ClearCollection = clearCollection;
            Order = order;
        }

        public XtraSerializationVisibility Visibility { get; }
        /// <summary>A collection's items are made by the owner's CreateCollectionItem when it has one.</summary>
        public bool UseCreateItem { get; }
        /// <summary>A collection's item of the same Name is read into rather than made anew.</summary>
        public bool UseFindItem { get; }
        /// <summary>A collection is emptied before its items are read.</summary>
        public bool ClearCollection { get; }
        public int Order { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyIdAttribute : Attribute
    {
        public XtraSerializablePropertyIdAttribute(int id)
        {
            Id = id;
        }

        public int Id { get; }
    }

    public interface IXtraSupportDeserializeCollectionItem
    {
        object CreateCollectionItem(string propertyName, XtraItemEventArgs e);
        void SetIndexCollectionItem(string propertyName, XtraSetItemIndexEventArgs e);
    }

    public class XtraItemEventArgs : EventArgs
    {
        public XtraItemEventArgs(object owner, object collection, int index)
        {
            Owner = owner;
            Collection = collection;
            Index = index;
        }

        public object Owner { get; }
        public object Collection { get; }
        public int Index { get; }
    }

    public class XtraSetItemIndexEventArgs : XtraItemEventArgs
    {
        public XtraSetItemIndexEventArgs(object owner, object collection, int index, object item) : base(owner, collection, index)
        {
            Item = item;
        }

        public object Item { get; }
    }
}

namespace DevExpress.Utils.Serializing.Helpers
{
    /// <summary>Writes an object's layout as XML and reads it back into an object.</summary>
    public static class LayoutXml
    {
        /// <summary>
        /// This writes one element named after each property, with Item children for collections.
        /// DevExpress's own layout XML instead uses property elements with a name attribute inside
        /// an XtraSerializer root, so a layout file saved by DevExpress is not read by this reader.
        /// </summary>
        public static XElement Write(string name, object obj)
        {
            var element = new XElement(name);
            foreach (var property in Properties(obj.GetType()))
            {
                object value = property.Item1.GetValue(obj, null);
                if (value == null) continue;
                var visibility = property.Item2 == null ? XtraSerializationVisibility.Visible : property.Item2.Visibility;
                if (visibility == XtraSerializationVisibility.Collection)
                    element.Add(new XElement(property.Item1.Name, ((IEnumerable)value).Cast<object>().Select(i => Write("Item", i))));
                else if (IsSimple(value.GetType()) || value is MemoryStream)
                    element.Add(Simple(property.Item1, value));
                else if (IsOwn(value.GetType()))
                {
                    var content = Write(property.Item1.Name, value);
                    if (value.GetType() != property.Item1.PropertyType) content.SetAttributeValue("type", value.GetType().FullName);
                    element.Add(content);
                }
            }
            return element;
        }

        /// <summary>Reads what Write wrote into obj; what the XML does not hold keeps its value.</summary>
        public static void Read(XElement element, object obj)
        {
            foreach (var property in Properties(obj.GetType()))
            {
                var x = element.Element(property.Item1.Name);
                if (x == null) continue;
                var p = property.Item1;
                if (property.Item2 != null && property.Item2.Visibility == XtraSerializationVisibility.Collection)
                {
                    ReadCollection(obj, p, property.Item2, x);
                    continue;
                }
                var typeName = (string)x.Attribute("type");
                var type = typeName == null ? p.PropertyType : p.PropertyType.Assembly.GetType(typeName) ?? Type.GetType(typeName) ?? p.PropertyType;
                if (type == typeof(MemoryStream))
                {
                    if (p.CanWrite) p.SetValue(obj, new MemoryStream(Convert.FromBase64String(x.Value)), null);
                }
                else if (IsSimple(type))
                {
                    if (p.CanWrite) p.SetValue(obj, TypeDescriptor.GetConverter(type).ConvertFromInvariantString(x.Value), null);
                }
                else
                {
                    object current = p.GetValue(obj, null);
                    if (current != null && current.GetType() == type)
                        Read(x, current);
                    else if (p.CanWrite && type.GetConstructor(Type.EmptyTypes) != null)
                    {
                        var made = Activator.CreateInstance(type);
                        Read(x, made);
                        p.SetValue(obj, made, null);
                    }
                }
            }
        }

        static void ReadCollection(object owner, PropertyInfo p, XtraSerializablePropertyAttribute attribute, XElement x)
        {
            var list = p.GetValue(owner, null) as IList;
            if (list == null) return;
            if (attribute.ClearCollection) list.Clear();
            var itemType = p.PropertyType.GetProperties().Where(i => i.Name == "Item" && i.GetIndexParameters().Select(a => a.ParameterType).SequenceEqual(new[] { typeof(int) }))
                .Select(i => i.PropertyType).OrderBy(t => t == typeof(object)).FirstOrDefault() ?? typeof(object);
            int index = 0;
            foreach (var itemElement in x.Elements("Item"))
            {
                object item = null;
                var name = (string)itemElement.Element("Name");
                if (attribute.UseFindItem && !string.IsNullOrEmpty(name))
                    item = list.Cast<object>().FirstOrDefault(i => name.Equals(i.GetType().GetProperty("Name")?.GetValue(i, null)));
                if (item == null && attribute.UseCreateItem && owner is IXtraSupportDeserializeCollectionItem creator)
                    item = creator.CreateCollectionItem(p.Name, new XtraItemEventArgs(owner, list, index));
                if (item == null && itemType.GetConstructor(Type.EmptyTypes) != null)
                {
                    item = Activator.CreateInstance(itemType);
                    var add = list.GetType().GetMethods().Where(m => m.Name == "Add" && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(item))
                        .OrderByDescending(m => Depth(m.DeclaringType)).FirstOrDefault();
                    if (add != null) add.Invoke(list, new[] { item }); else list.Add(item);
                }
                if (item != null) Read(itemElement, item);
                index++;
            }
        }

        static XElement Simple(PropertyInfo p, object value)
        {
            var stream = value as MemoryStream;
            var element = new XElement(p.Name, stream != null ? Convert.ToBase64String(stream.ToArray())
                : TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value));
            if (value.GetType() != p.PropertyType) element.SetAttributeValue("type", value.GetType().FullName);
            return element;
        }

        /// <summary>The marked properties, or for a class with none its public values and sub-objects; base class first.</summary>
        static Tuple<PropertyInfo, XtraSerializablePropertyAttribute>[] Properties(Type type)
        {
            var all = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0)
                .GroupBy(p => p.Name).Select(g => g.OrderByDescending(p => Depth(p.DeclaringType)).First())
                .Select(p => Tuple.Create(p, (XtraSerializablePropertyAttribute)Attribute.GetCustomAttribute(p, typeof(XtraSerializablePropertyAttribute))))
                .OrderBy(t => t.Item2?.Order ?? 0).ThenBy(t => Depth(t.Item1.DeclaringType)).ThenBy(t => t.Item1.MetadataToken).ToArray();
            if (all.Any(t => t.Item2 != null)) return all.Where(t => t.Item2 != null && t.Item2.Visibility != XtraSerializationVisibility.Hidden).ToArray();
            return all.Where(t => t.Item1.CanRead && (t.Item1.CanWrite && t.Item1.GetSetMethod() != null && IsSimple(t.Item1.PropertyType) || IsOwn(t.Item1.PropertyType))).ToArray();
        }

        static int Depth(Type type)
        {
            int depth = 0;
            for (; type != null; type = type.BaseType) depth++;
            return depth;
        }

        static bool IsOwn(Type type)
        {
            return type.Namespace != null && type.Namespace.StartsWith("DevExpress") && type.IsClass && !typeof(IEnumerable).IsAssignableFrom(type)
                && !typeof(System.ComponentModel.IComponent).IsAssignableFrom(type);
        }

        static bool IsSimple(Type type)
        {
            if (type == typeof(object) || type == typeof(MemoryStream)) return false;
            var converter = TypeDescriptor.GetConverter(type);
            return converter.CanConvertTo(typeof(string)) && converter.CanConvertFrom(typeof(string)) && (type.IsValueType || type == typeof(string)
                || type == typeof(System.Drawing.Font));
        }
    }
}
