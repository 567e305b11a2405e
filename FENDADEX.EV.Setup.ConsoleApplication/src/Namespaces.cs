// using にだけ現れて、型を使わない名前空間
//   FENDADEX.Foundation.Install.Utility: clsPreference
namespace FENDADEX.Foundation.Install.Utility
{
}
