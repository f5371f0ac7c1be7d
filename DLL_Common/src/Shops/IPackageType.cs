namespace DLL_Common.Shops
{
    using DLL_Common.Enums;

    /// <summary>
    /// A package offer's order and type.
    /// </summary>
    public interface IPackageType
    {
        int PK_Order { get; set; }

        ePackType PackType { get; set; }
    }
}
