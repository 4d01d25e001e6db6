/*
 * Four named compression format choices, valued from zero in declaration order.
 */
namespace ZennoLin.Data {
    public enum CompressionTypes {
        Wmv,
        Avi,
        FLV,
        MPEG2
    }
}
