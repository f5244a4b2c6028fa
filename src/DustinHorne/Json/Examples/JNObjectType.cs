namespace DustinHorne.Json.Examples
{
    /// <summary>
    /// This is used to set the type of object that the controller should create when parsing
    /// 
    /// The descriminator for parsing the JSON
    /// </summary>
    public enum JNObjectType
    {
        /// <summary>
        /// We want the base class
        /// </summary>
        BaseClass,

        /// <summary>
        /// We want the sub class
        /// </summary>
        SubClass
    }
}
