/*
 * Parameterless callback whose only job is to produce an IJsonWrapper instance.
 */
namespace LitJson
{
    public delegate IJsonWrapper WrapperFactory ();
}
