/*
 * Three choices for a timeline export: none, joined or split.
 */
namespace ZennoLin.Data {
    public enum TimelineExportType {
        NoExport,
        Join,
        Split
    }
}
