/// <summary>
/// What a patch file entry asks for.
/// </summary>
public enum eFileUpdateType
{
}
