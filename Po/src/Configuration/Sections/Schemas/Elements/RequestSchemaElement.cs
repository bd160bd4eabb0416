/*
 * Request schema address, read from the inherited value attribute.
 */
using System.Configuration;
using Po.Configuration.Abstract;

namespace Po.Configuration.Sections.Schemas.Elements
{
    public class RequestSchemaElement : ValueElementBase
    {
        
    }
}
