// Stand-in for Telbebex.Common.WHProSettings from the maker's library, which can't be had here:
// the Warehouse Pro settings that ActionManager.InitWarehouseProSettings reads.
namespace Telbebex.Common
{
    public struct WHProSettings
    {
        public bool VatIsIncluded;
        public bool WorkWithNegativeQttys;
        public bool WorkWithLots;
    }
}
