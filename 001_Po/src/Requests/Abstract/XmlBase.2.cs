using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Net;
namespace Po.Requests.Abstract
{
    /// <summary>
    /// Base for every request and payload object; maps public instance properties to and from XML
    /// elements by reflection, and validates documents against schemas loaded from a URL.
    /// </summary>
    public abstract class XmlBase
    {
        /// <summary>
        /// Creates a xml node from the current instance
        /// </summary>
        /// <param name="instance">Instance of the current class</param>
        /// <param name="doc">Document that the xml node is appended to</param>
        public virtual XmlNode ToXml(object instance, XmlDocument doc)
        {
            Type current_type = instance.GetType();

            string xml_node_name = current_type.Name;
            // Only direct subclasses of RequestBase use XmlNodeName; deeper subclasses fall back
            // to the type name.
            if (current_type.BaseType == typeof(RequestBase))
            {
                xml_node_name = ((RequestBase)instance).XmlNodeName;
            }

            XmlNode xml_node = doc.CreateNode(XmlNodeType.Element, xml_node_name, null);
            foreach (var prop in current_type.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
            {
                object value = prop.GetValue(instance);
                // Null properties emit no element at all, so unset optional fields are simply
                // absent from the XML.
                if (value != null)
                {
                    // Any generic property value is treated as an IList; each item becomes its own
                    // element named after the item's type, with no wrapper element for the list.
                    if (value.GetType().IsGenericType)
                    {
                        foreach (var item in value as System.Collections.IList)
                        {
                            var node = ToXml(item, doc);
                            // Child nodes with no children and no text are dropped, so an empty
                            // nested object adds nothing.
                            if (ValidateXmlNode(node))
                                xml_node.AppendChild(node);
                        }
                    }
                    else if (value.GetType().BaseType == typeof(XmlNodeBase))
                    {
                        var node = ToXml(value, doc);
                        if (ValidateXmlNode(node))
                            xml_node.AppendChild(node);
                    }
                    else
                    {
                        var node = doc.CreateNode(XmlNodeType.Element, prop.Name, null);
                        // Values are written with ToString, so non-string properties use the
                        // current culture's formatting.
                        node.InnerText = value.ToString();
                        xml_node.AppendChild(node);
                    }
                }
            }
            return xml_node;
        }
        /// <summary>
        /// Validates if the current xml node has a value
        /// </summary>
        protected virtual bool ValidateXmlNode(XmlNode node)
        {
            // Returns false only for a node with no children and empty text; any node with
            // children returns true regardless of what the recursion finds.
            if (!node.HasChildNodes && string.IsNullOrEmpty(node.InnerText))
                return false;
            foreach (XmlNode item in node.ChildNodes)
            {
                if (ValidateXmlNode(item))
                    break;
            }
            return true;
        }
        /// <summary>
        /// Sets the current instance from the supplied xml node
        /// </summary>
        /// <param name="instance">Instance of the current class</param>
        /// <param name="node">Xml node from the request</param>
        public virtual XmlBase FromXml(object instance, XmlNode node)
        {
            Type current_type = instance.GetType();
            var props = current_type.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

            if (current_type.BaseType == typeof(RequestBase))
            {
                // Either the configured XmlNodeName or the class name is accepted as the root
                // element name.
                if (node.Name != ((RequestBase)instance).XmlNodeName && node.Name != current_type.Name)
                    throw new Exception("Invalid node name");
            }

            foreach (var prop in props)
            {
                if (prop.PropertyType.IsGenericType)
                {
                    // The existing list instance is appended to, so parsed items are added after
                    // any items already present.
                    var value = prop.GetValue(instance);
                    var child_type = prop.PropertyType.GetGenericArguments()[0];
                    var child_nodes = node.SelectNodes(child_type.Name);

                    foreach (XmlNode child in child_nodes)
                    {
                        // Items must be XmlNodeBase subclasses with a public parameterless
                        // constructor, otherwise the cast or creation throws.
                        var sub_instance = (XmlNodeBase)Activator.CreateInstance(child_type);
                        ((System.Collections.IList)value).Add(sub_instance.FromXml(sub_instance, child));
                    }
                    prop.SetValue(instance, value);
                }
                else if (prop.PropertyType.BaseType == typeof(XmlNodeBase))
                {
                    var sub_instance = (XmlNodeBase)Activator.CreateInstance(prop.PropertyType);
                    // If the element is missing, child is null and the nested FromXml will fail
                    // when it reads from it.
                    var child = node.SelectSingleNode(prop.Name);

                    prop.SetValue(instance, sub_instance.FromXml(sub_instance, child));
                }
                else
                {
                    var child = node.SelectSingleNode(prop.Name);
                    if (child != null)
                        prop.SetValue(instance, child.InnerText);
                }
            }

            return instance as XmlBase;
        }
        /// <summary>
        /// Sets the current instance from the xml response
        /// </summary>
        public virtual XmlBase FromXml(XmlNode xml)
        {
            // Round-trips the node through a stream so XmlSerializer can deserialize it into this
            // instance's runtime type; the result is a new object, not this one.
            using (var reader = new MemoryStream())
            using (var writer = new StreamWriter(reader))
            {
                writer.Write(xml.OuterXml);
                writer.Flush();

                reader.Position = 0;
                var x = new XmlSerializer(this.GetType());
                var y = (XmlBase)x.Deserialize(reader);
                return y;
            }
        }

        /// <summary>
        /// Validates the xml against the supplied schema
        /// </summary>
        public virtual void ValidareXML(XmlDocument xml, string xsd_url)
        {
            HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(xsd_url);
            string errorsValidareXML =  "";
            using (XmlTextReader schemaReader = new XmlTextReader(wr.GetResponse().GetResponseStream()))
            {
                // Stops the schema reader from fetching external resources referenced by the
                // schema.
                schemaReader.XmlResolver = null;
                XmlSchema schema = XmlSchema.Read(schemaReader, (s, e) =>
                {
                    switch (e.Severity)
                    {
                        case XmlSeverityType.Error:
                            // Errors and warnings are gathered together so that a single exception
                            // reports all of them; either kind causes the throw.
                            errorsValidareXML += "Error: " + e.Message + "<br/>";
                            break;
                        case XmlSeverityType.Warning:
                            errorsValidareXML += "Warning: " + e.Message + "<br/>";
                            break;
                    }
                });
                xml.Schemas.Add(schema);
                xml.Validate((s,e) =>
                {
                    switch (e.Severity)
                    {
                        case XmlSeverityType.Error:
                            errorsValidareXML += "Error: " + e.Message + "<br/>";
                            break;
                        case XmlSeverityType.Warning:
                            errorsValidareXML += "Warning: " + e.Message + "<br/>";
                            break;
                    }
                });

            }
            if (errorsValidareXML.Length > 0) { 
                // ChildNodes[1] assumes a declaration precedes the root element; a document
                // without one throws an index exception here.
                throw new Exception("<h4>INVALID XML (" + xml.ChildNodes[1].Name+ ")</h3>" + errorsValidareXML);
            }
        }
        /// <summary>
        /// Validates the current instance against the supplied schema
        /// </summary>
        public virtual void ValidareXML(string xsd_url)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // Serializes this instance into a new document, which has no declaration, hence
            // ChildNodes[0] below.
            xmlDoc.AppendChild(ToXml(this, xmlDoc));
            HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(xsd_url);
            string errorsValidareXML = "";
            using (XmlTextReader schemaReader = new XmlTextReader(wr.GetResponse().GetResponseStream()))
            {
                schemaReader.XmlResolver = null;
                XmlSchema schema = XmlSchema.Read(schemaReader, (s, e) =>
                {
                    switch (e.Severity)
                    {
                        case XmlSeverityType.Error:
                            errorsValidareXML += "Error: " + e.Message + "<br/>";
                            break;
                        case XmlSeverityType.Warning:
                            errorsValidareXML += "Warning: " + e.Message + "<br/>";
                            break;
                    }
                });
                xmlDoc.Schemas.Add(schema);
                xmlDoc.Validate((s, e) =>
                {
                    switch (e.Severity)
                    {
                        case XmlSeverityType.Error:
                            errorsValidareXML += "Error: " + e.Message + "<br/>";
                            break;
                        case XmlSeverityType.Warning:
                            errorsValidareXML += "Warning: " + e.Message + "<br/>";
                            break;
                    }
                });

            }
            if (errorsValidareXML.Length > 0)
            {
                throw new Exception("<h4>INVALID XML (" + xmlDoc.ChildNodes[0].Name + ")</h3>"+ errorsValidareXML);
            }
        }
    
    }
}
