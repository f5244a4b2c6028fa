/*
 * Id for a schema without one: none, type name, or assembly-qualified name.
 */
namespace Newtonsoft.Json.Schema
{
    public enum UndefinedSchemaIdHandling
    {
        None,
        UseTypeName,
        UseAssemblyQualifiedName
    }
}
