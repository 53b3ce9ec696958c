// Stand-in for Steam's types (steamclientpublic.h / isteamremotestorage.h) that the localisation
// editor uses but cannot have here: only the members it uses, with Steam's numeric values, since
// the values travel to and from the native ParisSteam library as ints.

namespace Paris.Engine.Steam
{
    /// <summary>
    /// Result codes of Steam calls. Publishing polls until the result is no longer None.
    /// </summary>
    public enum EResult
    {
        k_EResultNone = 0,
        k_EResultOK = 1,
        k_EResultFileNotFound = 9
    }

    /// <summary>
    /// Kinds of Workshop item. The editor's type combo box lists them in this order and is
    /// selected by value.
    /// </summary>
    public enum EWorkshopFileType
    {
        k_EWorkshopFileTypeCommunity = 0,
        k_EWorkshopFileTypeMicrotransaction = 1
    }
}
