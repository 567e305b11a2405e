// using にだけ現れて、型を使わない名前空間
//   FENDADEX.EV.SetupLib: clsFileOperation, clsInstallInfo, clsResultXml
//   FENDADEX.Foundation.Install.Utility: clsPreference
namespace FENDADEX.EV.SetupLib
{
}

namespace FENDADEX.Foundation.Install.Utility
{
}
