using Po.Configuration.Abstract;

namespace Po.Configuration.Sections.Schemas.Elements
{
    /// <summary>
    /// Holds the request schema location under the inherited "value" attribute.
    /// </summary>
    public class RequestSchemaElement : ValueElementBase
    {
    }
}
