namespace VHMediaCOMLib;

/// <summary>
/// Base of IVHCOMGraph. None of its members is called here, and its interface ID is not known, so
/// it declares neither.
/// </summary>
public interface IVHCOMPropertyMap
{
}
