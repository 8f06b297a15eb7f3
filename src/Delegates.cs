/*
 * Declares the kinds of sync log messages and the callback types for log text and progress
 * updates.
 */
namespace WarehousePro_1C
{
    public enum SyncInfoType
    {
        General,
        Error,
        Highlight
    }

    public delegate void AppendSyncInfoDelegate(string info, SyncInfoType type);
    public delegate void ProgressIncrementDelegate();
    public delegate void UpdateProgressInfoDelegate(int value);
}
