/*
 * Image indexes for tree nodes where checked adds 1 and disabled adds 2, giving 0 to 3.
 */
namespace FENDADEX.EV.Setup.Library
{
    public enum TreeviewImageIndex
    {
        UncheckedEnabled = 0,
        CheckedEnabled = 1,
        UncheckedDisabled = 2,
        CheckedDisabled = 3
    }
}
