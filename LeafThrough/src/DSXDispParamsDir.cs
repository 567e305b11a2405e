/*
 * Binding side of a document, left or right; the extra names are aliases of those two values.
 */
namespace LeafThrough
{
    /// <summary>
    /// 綴じ方向(左綴じ/右綴じ)
    /// </summary>
    public enum DSXDispParamsDir
    {
        DSCPARAM_DIR_LEFT,
        DSCPARAM_DIR_RIGHT,
        left = DSCPARAM_DIR_LEFT,
        DSX_DISP_PARAMS_DIR_UPWARD = DSCPARAM_DIR_LEFT,
        DSX_DISP_PARAMS_DIR_DOWNWARD = DSCPARAM_DIR_RIGHT
    }
}
