/*
 * Converts objects to and from XML by reflecting over their public instance properties, and checks
 * documents against a schema fetched over HTTP. ToXml walks the properties recursively: nested
 * XmlNodeBase values and generic list items become child elements, other values become text
 * elements named after the property, and ValidateXmlNode filters out empty children. FromXml
 * reverses that walk into an existing instance, while the single-argument overload hands the whole
 * node to XmlSerializer instead. Both ValidareXML overloads download the schema, add it to the
 * document and throw one exception that collects every reported error and warning.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Po.Requests.Abstract
{
    public abstract class XmlBase
    {
        public virtual XmlNode ToXml(object instance, XmlDocument doc)
        {
            Type t = instance.GetType();

            // Only types whose direct base is RequestBase count as roots; a deeper subclass fails
            // this test and is named by its type name instead of XmlNodeName.
            var isRoot = t.BaseType == typeof(RequestBase);

            string nodeName = t.Name;

            if (isRoot)
            {
                nodeName = ((RequestBase)instance).XmlNodeName;
            }

            XmlNode node = doc.CreateNode(XmlNodeType.Element, nodeName, null);

            // Child elements follow the order GetProperties returns, and a property whose value is
            // null produces no element at all.
            PropertyInfo[] properties = t.GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (PropertyInfo property in properties)
            {
                object value = property.GetValue(instance, null);

                if (value == null)
                {
                    continue;
                }

                // Any generic type is taken as a list and cast to IList; each item is serialized
                // on its own and appended only if ValidateXmlNode accepts it, so items with no
                // content are dropped.
                var isList = value.GetType().IsGenericType;

                if (isList)
                {
                    foreach (var itemValue in (IList)value)
                    {
                        var n = ToXml(itemValue, doc);

                        if (this.ValidateXmlNode(n))
                        {
                            node.AppendChild(n);
                        }
                    }
                }
                else
                {
                    // Only direct subclasses of XmlNodeBase become nested elements; everything
                    // else, including deeper subclasses, is written as text from ToString.
                    var isNode = value.GetType().BaseType == typeof(XmlNodeBase);

                    if (isNode)
                    {
                        var n = ToXml(value, doc);

                        if (this.ValidateXmlNode(n))
                        {
                            node.AppendChild(n);
                        }
                    }
                    else
                    {
                        XmlNode element = doc.CreateNode(XmlNodeType.Element, property.Name, null);
                        // Escape turns characters such as < and & into entities and InnerXml
                        // parses them back, so a value a&b is stored as the text a&b; ToString
                        // uses the current culture for numbers and dates.
                        element.InnerXml = SecurityElement.Escape(value.ToString());
                        node.AppendChild(element);
                    }
                }
            }

            return node;
        }

        /// <summary>
        /// Returns false only for a node with no children and no text; any other node is accepted,
        /// and the walk over its children stops at the first child that passes without changing the
        /// result.
        /// </summary>
        protected virtual bool ValidateXmlNode(XmlNode node)
        {
            if (!node.HasChildNodes && String.IsNullOrEmpty(node.InnerText) )
            {
                return false;
            }

            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (ValidateXmlNode(childNode))
                {
                    break;
                }
            }

            return true;
        }

        public virtual XmlBase FromXml(object instance, XmlNode node)
        {
            var t = instance.GetType();
            PropertyInfo[] properties = t.GetProperties(BindingFlags.Public | BindingFlags.Instance);

            // A root node must be named either XmlNodeName or the type name; any other name throws
            // before any property is set.
            var isRoot = t.BaseType == typeof(RequestBase);

            if (isRoot)
                if (node.Name != ((RequestBase)instance).XmlNodeName)
                    if (node.Name != t.Name)
                        throw new Exception("Invalid node name");

            foreach (PropertyInfo property in properties)
            {   
                // A generic property must already hold a list, and existing items are kept; each
                // child element named after the item type is built through a public parameterless
                // constructor, cast to XmlNodeBase, filled recursively and appended.
                if (property.PropertyType.IsGenericType)
                {
                    var instanceList = property.GetValue(instance, null);
                    var listTypeName = property.PropertyType.GetGenericArguments()[0];

                    var nodes = node.SelectNodes(listTypeName.Name);
                    
                    foreach (XmlNode n in nodes)
                    {
                        var newInstance = (XmlNodeBase)Activator.CreateInstance(listTypeName);
                        ((IList)instanceList).Add(newInstance.FromXml(newInstance, n));
                    }

                    property.SetValue(instance, instanceList, null);
                }
                else
                {
                    var isNode = property.PropertyType.BaseType == typeof(XmlNodeBase);

                    if (isNode)
                    {
                        XmlNodeBase newInstance = (XmlNodeBase)Activator.CreateInstance(property.PropertyType);

                        // A missing child element leaves the property untouched, and the freshly
                        // created instance is discarded.
                        XmlNode n = node.SelectSingleNode(property.Name);
                        if (n != null)
                        {
                            property.SetValue(instance, newInstance.FromXml(newInstance, n), null);
                        }
                    }
                    else
                    {
                        XmlNode n = node.SelectSingleNode(property.Name);

                        if (n != null)
                        {
                            try
                            {
                                // InnerText is converted to the property's type, reading what
                                // ToString wrote in the current culture; a failed conversion
                                // throws, and only its message is rethrown, prefixed with the
                                // property name, for example Amount: followed by the original
                                // text.
                                property.SetValue(instance, Convert.ChangeType(n.InnerText, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType), null);
                            }
                            catch (Exception ex)
                            {
                                throw (new Exception(property.Name + ": " + ex.Message));
                            }
                        }
                    }
                }                
            }

            // Returns null when the instance is not an XmlBase.
            return instance as XmlBase;
        }

        public virtual XmlBase FromXml(XmlNode xml)
        {
            // Round-trips OuterXml through a UTF-8 memory stream so XmlSerializer can read it; the
            // serializer targets the runtime type of this, so the result is a new object and this
            // is left unchanged.
            using (var xmlResponseAsMemoryStream = new MemoryStream())
            {
                using (var xmlWriter = new StreamWriter(xmlResponseAsMemoryStream))
                {
                    xmlWriter.Write(xml.OuterXml);
                    // Flush must come before the rewind, otherwise buffered characters have not
                    // reached the stream and the serializer reads an empty or partial document.
                    xmlWriter.Flush();
                    xmlResponseAsMemoryStream.Position = 0;
                    XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
                    XmlBase response = (XmlBase)xmlSerializer.Deserialize(xmlResponseAsMemoryStream);
                    return response;
                }
            }
        }

        /// <summary>
        /// Adds the schema at xsd_url to xml.Schemas, where it stays after return, and validates
        /// the whole document; schema read problems and validation messages collect in one string,
        /// so even a single warning makes the method throw.
        /// </summary>
        public virtual void ValidareXML(XmlDocument xml, string xsd_url)
        {
            string errorsValidareXML = "";
            var wb = (HttpWebRequest)WebRequest.Create(xsd_url);

            // Suport for TLS 1.2
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // SecurityProtocol is a process-wide setting, so the assignment above replaces the
            // protocol choice for every later connection in the application; it applies to this
            // download because the connection opens at GetResponse.
            using (XmlTextReader r = new XmlTextReader(wb.GetResponse().GetResponseStream()))
            {
                // The schema reader ignores DTDs and has no resolver, so it fetches no outside
                // resources while reading.
                r.DtdProcessing = DtdProcessing.Ignore;
                r.XmlResolver = null;

                XmlSchema schema = XmlSchema.Read(r, (sender, e) =>
                {
                    switch (e.Severity)
                    {
                        case XmlSeverityType.Error:
                            errorsValidareXML += "[Error] " + e.Message;
                            break;
                        case XmlSeverityType.Warning:
                            errorsValidareXML += "[Warning] " + e.Message;
                            break;
                    }
                });
                xml.Schemas.Add(schema);

                ValidationEventHandler eventHandler = (sender, e) =>
                {
                    switch (e.Severity)
                    {
                        case XmlSeverityType.Error:
                            errorsValidareXML += "[Error] " + e.Message;
                            break;
                        case XmlSeverityType.Warning:
                            errorsValidareXML += "[Warning] " + e.Message;
                            break;
                    }
                };

                xml.Validate(eventHandler);                
            }

            // Messages are joined with no separator, for example INVALID XML: [Error]
            // first[Warning] second.
            if (errorsValidareXML.Length > 0)
            {
                throw new Exception("INVALID XML: " + errorsValidareXML);
            }
        }

        /// <summary>
        /// Same check as the overload above, but on a new document whose root is built from this
        /// object by ToXml, so the schema must describe the element names ToXml produces.
        /// </summary>
        public virtual void ValidareXML(string xsd_url)
        {
            XmlDocument xml = new XmlDocument();
            xml.AppendChild(this.ToXml(this, xml));

            string errorsValidareXML = "";

            // Suport for TLS 1.2
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            var wb = (HttpWebRequest)WebRequest.Create(xsd_url);
            using (XmlTextReader r = new XmlTextReader(wb.GetResponse().GetResponseStream()))
            {
                r.DtdProcessing = DtdProcessing.Ignore;
                r.XmlResolver = null;

                XmlSchema schema = XmlSchema.Read(r, (sender, e) =>
                {
                    switch (e.Severity)
                    {
                        case XmlSeverityType.Error:
                            errorsValidareXML += "[Error] " + e.Message;
                            break;
                        case XmlSeverityType.Warning:
                            errorsValidareXML += "[Warning] " + e.Message;
                            break;
                    }
                });
                xml.Schemas.Add(schema);

                ValidationEventHandler eventHandler = (sender, e) =>
                {
                    switch (e.Severity)
                    {
                        case XmlSeverityType.Error:
                            errorsValidareXML += "[Error] " + e.Message;
                            break;
                        case XmlSeverityType.Warning:
                            errorsValidareXML += "[Warning] " + e.Message;
                            break;
                    }
                };

                xml.Validate(eventHandler);
            }

            if (errorsValidareXML.Length > 0)
            {
                throw new Exception("INVALID XML: " + errorsValidareXML);
            }
        }
    }
}
