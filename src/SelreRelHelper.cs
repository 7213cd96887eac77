namespace SelreRel.Helper
{
    /// <summary>
    /// UiDoubleCash names this namespace in a using directive and takes nothing from it; a namespace
    /// needs one type to exist.
    /// </summary>
    internal static class HelperNamespace
    {
    }
}
