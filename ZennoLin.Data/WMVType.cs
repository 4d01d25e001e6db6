/*
 * Three selectable WMV versions, seven to nine, valued from zero.
 */
namespace ZennoLin.Data {
    public enum WMVType {
        WMV_Version_7,
        WMV_Version_8,
        WMV_Version_9
    }
}
