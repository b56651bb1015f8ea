namespace nMivorio.Utils { internal class TmpA {} }
namespace nMivorio.Utils.Extensions { internal class TmpB {} }
